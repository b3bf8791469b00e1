using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using AdkNet4Wrapper;
using log4net.Appender;
using log4net.Config;
using Newtonsoft.Json.Linq;
using Xunit;
using static ObveBex.Tests.ServiceFixture;

namespace ObveBex.Tests
{
    /// <summary>Commands in through the command API stand-in, carried out in the ADK stand-in, answers out.</summary>
    public class ServiceTests : IClassFixture<ServiceFixture>
    {
        private readonly ServiceFixture _service;

        public ServiceTests(ServiceFixture service)
        {
            _service = service;
        }

        /// <summary>
        /// A shortcut for commands sent to Company A's API.
        /// </summary>
        private JToken Answer(JObject command, out int status) => _service.Answer(command, out status);

        /// <summary>The ADK data structures open in the ADK stand-in.</summary>
        private static int OpenStructures() => ((IDictionary)typeof(Api).GetField("Handles", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Count;

        /// <summary>Waits for the command in hand to free its data structures.</summary>
        private static void AssertStructuresFreed(int before)
        {
            // The answer can arrive before the structures are released, so the count is polled for
            // up to five seconds before the final check.
            var deadline = DateTime.Now.AddSeconds(5);
            while (DateTime.Now < deadline && OpenStructures() != before)
                Thread.Sleep(50);
            Assert.Equal(before, OpenStructures());
        }

        [Fact]
        public void each_company_is_polled_with_its_own_commands_and_books()
        {
            // Created through Company B's API, so the record lands in the books of the other
            // folder.
            _service.Answer(Command("POST", "WAY_OF_DELIVERY", new { code = "B1", text = "Bud" }), out var status, _service.OtherApi);
            Assert.Equal(200, status);

            Answer(Command("GET", "WAY_OF_DELIVERY", null, "code", "B1"), out status);
            // Company A's books do not have it, so the two companies' books are kept apart.
            Assert.Equal(404, status);
            var found = _service.Answer(Command("GET", "WAY_OF_DELIVERY", null, "code", "B1"), out status, _service.OtherApi);
            Assert.Equal(200, status);
            Assert.Equal("Bud", (string)found[0]["text"]);
        }

        [Fact]
        public void get_answers_the_records_that_the_filter_matches()
        {
            Answer(Command("POST", "TERMS_OF_DELIVERY", new { code = "T1", text = "Fritt vårt lager" }), out _);
            Answer(Command("POST", "TERMS_OF_DELIVERY", new { code = "T2", text = "Fritt kund" }), out _);
            // Counted after the POSTs so that only the GET's structures are measured.
            var structures = OpenStructures();

            var records = Answer(Command("GET", "TERMS_OF_DELIVERY", null, "code", "T2"), out var status);

            Assert.Equal(200, status);
            Assert.Equal("Fritt kund", (string)Assert.Single(records)["text"]);
            AssertStructuresFreed(structures);
        }

        [Fact]
        public void an_answer_past_the_page_size_is_sent_in_pages()
        {
            // With a page size of 2, the three records go out as a page of two, a page of one and
            // an empty final answer that carries the status.
            foreach (var code in new[] { "P1", "P2", "P3" })
                Answer(Command("POST", "PROJECT", new { code_of_project = code }), out _);

            var answers = _service.Run(Command("GET", "PROJECT"));

            Assert.Equal(new[] { "POST", "POST", "PUT" }, answers.Select(a => (string)a["method"]));
            Assert.Equal(new[] { "P1", "P2" }, answers[0]["answer"].Select(r => (string)r["code_of_project"]));
            Assert.Equal("P3", (string)Assert.Single(answers[1]["answer"])["code_of_project"]);
            Assert.Empty(answers[2]["answer"]);
            Assert.Equal(200, (int)answers[2]["status"]);
        }

        [Fact]
        public void timestamp_filter_gives_the_records_changed_since_in_change_order()
        {
            Answer(Command("POST", "PRICE", new { price_list = "A", article_number = "1" }), out _);
            Answer(Command("POST", "PRICE", new { price_list = "C", article_number = "1" }), out _);
            // Taken after A and C are created, so only B's creation and A's update fall after it.
            // The answer comes in change order, B then A, not in price-list order.
            var since = DateTime.UtcNow.ToString("o");
            Answer(Command("POST", "PRICE", new { price_list = "B", article_number = "1" }), out _);
            Answer(Command("PUT", "PRICE", new { price = 10 }, "price_list", "A"), out _);

            var records = Answer(Command("GET", "PRICE", null, "timestamp", since), out var status);

            Assert.Equal(200, status);
            Assert.Equal(new[] { "B", "A" }, records.Select(r => (string)r["price_list"]));
        }

        [Fact]
        public void verification_timestamp_filter_keeps_to_the_booking_year_of_its_date()
        {
            Answer(Command("POST", "VERIFICATION", new { aar_id = "2025", info = "last year" }), out _);
            Answer(Command("POST", "VERIFICATION", new { aar_id = "2024", info = "older" }), out _);

            // Both records were just created, so both changed after the given time. Only the one
            // whose aar_id matches the year of the filter date is returned.
            var records = Answer(Command("GET", "VERIFICATION", null, "timestamp", "2025-01-01T00:00:00Z"), out var status);

            Assert.Equal(200, status);
            Assert.Equal("last year", (string)Assert.Single(records)["info"]);
        }

        [Fact]
        public void post_stores_the_record_with_its_rows_and_answers_it_read_back()
        {
            // An invoice with two rows, to check that rows are stored and read back in their given
            // order.
            var invoice = new
            {
                document_number = 100, customer_name = "Acme AB", document_date1 = "2026-03-01T10:00:00Z",
                rows = new object[] { new { article_number = "A1", quantity1 = 2.456 }, new { article_number = "A2", text = "Frakt" } }
            };

            var record = Assert.Single(Answer(Command("POST", "INVOICE", invoice), out var status));

            Assert.Equal(200, status);
            // Numbers come back as JSON numbers, so the document number reads as a double.
            Assert.Equal(100.0, (double)record["document_number"]);
            Assert.Equal("2026-03-01T10:00:00Z", (string)record["document_date1"]);
            Assert.Equal(new[] { "A1", "A2" }, record["rows"].Select(r => (string)r["article_number"]));
            // 2.456 comes back rounded to 2.46.
            Assert.Equal(2.46, (double)record["rows"][0]["quantity1"]);
            Assert.Equal("Frakt", (string)record["rows"][1]["text"]);
        }

        [Fact]
        public void put_updates_the_record_the_filter_finds_and_answers_404_when_none()
        {
            Answer(Command("POST", "WAY_OF_DELIVERY", new { code = "U1", text = "Post" }), out _);

            // PUT answers with the updated record, and the GET below confirms that the change was
            // stored.
            var record = Assert.Single(Answer(Command("PUT", "WAY_OF_DELIVERY", new { text = "Postpaket" }, "code", "U1"), out var status));
            Assert.Equal(200, status);
            Assert.Equal("Postpaket", (string)record["text"]);
            Assert.Equal("Postpaket", (string)Answer(Command("GET", "WAY_OF_DELIVERY", null, "code", "U1"), out _)[0]["text"]);

            var structures = OpenStructures();
            // No record matches, so the answer is 404, and the structures opened for the lookup
            // must still be freed.
            Answer(Command("PUT", "WAY_OF_DELIVERY", new { text = "x" }, "code", "none"), out status);
            Assert.Equal(404, status);
            AssertStructuresFreed(structures);
        }

        [Fact]
        public void delete_removes_the_record_and_answers_204()
        {
            Answer(Command("POST", "TERMS_OF_PAYMENT", new { code = "D1" }), out _);
            var structures = OpenStructures();
            // Captures log events so that the deletion message can be checked.
            var log = new MemoryAppender();
            BasicConfigurator.Configure(log);

            // A successful DELETE answers 204.
            Answer(Command("DELETE", "TERMS_OF_PAYMENT", null, "code", "D1"), out var status);
            Assert.Equal(204, status);

            Answer(Command("GET", "TERMS_OF_PAYMENT", null, "code", "D1"), out status);
            Assert.Equal(404, status);
            AssertStructuresFreed(structures);
            // Matched on the exact message text, which ends with the filter value.
            Assert.Contains(log.GetEvents(), e => e.RenderedMessage == "Tog bort posten med ID: D1 i Visma");
        }

        [Fact]
        public void attachment_is_downloaded_into_the_document_folder_and_stored_with_its_path()
        {
            // Served by Api from the fixture's files folder under the /files path.
            File.WriteAllText(Path.Combine(_service.Files, "order.pdf"), "%PDF order");

            var record = Assert.Single(Answer(Command("POST", "ATTACHMENT",
                new { document_number = 7, document_type = "O", row_number = 1, path = _service.Url + "/files/order.pdf" }), out var status));

            Assert.Equal(200, status);
            var path = (string)record["path"];
            // The stored name begins with a fixed prefix and the document number and keeps the
            // extension of the source.
            Assert.StartsWith(Path.Combine(_service.Documents, "Orderbilaga 7 "), path);
            Assert.EndsWith(".pdf", path);
            Assert.Equal("%PDF order", File.ReadAllText(path));

            var error = Answer(Command("POST", "ATTACHMENT", new { document_number = 8, path = _service.Url + "/files/missing.pdf" }), out status);
            Assert.Equal(500, status);
            Assert.StartsWith("Error fetching the file from S3", (string)error["Error"]["ResultMessage"]);
        }

        [Fact]
        public void supplier_invoice_document_is_downloaded_and_connected_to_the_invoice()
        {
            File.WriteAllText(Path.Combine(_service.Files, "scan.png"), "png");
            // A longer file already sits under the target name. The content check below shows that
            // it is replaced, not written over in part.
            File.WriteAllText(Path.Combine(_service.Documents, "Leverantörsfaktura 12.png"), "an older, longer scan");
            Answer(Command("POST", "SUPPLIER_INVOICE", new { given_number = 12, supplier_name = "Lev AB" }), out _);
            var body = new { document = _service.Url + "/files/scan.png" };

            // The filter picks invoice 12 by given_number.
            var record = Assert.Single(Answer(Command("POST", "SUPPLIER_INVOICE_FILE_CONNECTION", body, "given_number", "12"), out var status));

            Assert.Equal(200, status);
            Assert.Equal(Path.Combine(_service.Documents, "Leverantörsfaktura 12.png"), (string)record["document"]);
            Assert.Equal("png", File.ReadAllText((string)record["document"]));

            // There is no invoice 13, so the connection is answered 404.
            Answer(Command("POST", "SUPPLIER_INVOICE_FILE_CONNECTION", body, "given_number", "13"), out status);
            Assert.Equal(404, status);
        }

        [Fact]
        public void unknown_resource_or_method_is_answered_404()
        {
            // An unknown resource, a method no resource supports, and a method that ATTACHMENT
            // lacks all give 404.
            foreach (var command in new[] { Command("GET", "NOPE"), Command("PATCH", "CUSTOMER"), Command("GET", "ATTACHMENT") })
            {
                Answer(command, out var status);
                Assert.Equal(404, status);
            }
        }

        [Fact]
        public void bad_filter_or_field_is_answered_400_naming_the_field()
        {
            // In each case the 400 answer names the offending field: an unknown filter key, a
            // filter key the resource does not take, a field that cannot be written, and a value
            // that does not parse as a date.
            Assert.Equal("colour", Error(Command("GET", "CUSTOMER", null, "colour", "red")));
            Assert.Equal("name_timestamp", Error(Command("GET", "ARTICLE_NAME", null, "name_timestamp", "2026-01-01")));
            Assert.Equal("quantity_in_stock", Error(Command("POST", "ARTICLE", new { number = "A9", quantity_in_stock = 5 })));
            Assert.Equal("date_of_beginning", Error(Command("POST", "PROJECT", new { code_of_project = "X", date_of_beginning = "soon" })));
        }

        private string Error(JObject command)
        {
            var answer = Answer(command, out var status);
            Assert.Equal(400, status);
            // The field name sits under Error.Field in the answer.
            return (string)answer["Error"]["Field"];
        }

        [Fact]
        public void a_command_that_fails_three_times_is_answered_503()
        {
            // A DELETE with no filter fails on every attempt. After three attempts the answer is
            // 503, and its message begins with the text checked below.
            var answer = Answer(Command("DELETE", "CUSTOMER"), out var status);

            Assert.Equal(503, status);
            Assert.StartsWith("Kommandot misslyckades efter 3 försök", (string)answer["Error"]["ResultMessage"]);
        }
    }
}
