/*
 * Unit checks that need no running service. They cover how AdkResult turns an ADK error into an
 * HTTP status, a message and a function name, and how the print-option, double and date field
 * models write to and read from an ADK data structure. They also check that the logger's Company
 * property follows the thread that logged the line.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using AdkNet4Wrapper;
using log4net.Appender;
using log4net.Config;
using ObveBex.Mappers;
using ObveBex.SharedClasses;
using Xunit;

namespace ObveBex.Tests
{
    /// <summary>The rules the jobs rest on: ADK errors to HTTP statuses, the field mappers, and the log's command fields.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Code 0 is success. 78, 79 and 115 give not found, 42 gives a bad request, and 1 and 1000
        /// give a server error. With program part 1, code 78 becomes 500 as well.
        /// </summary>
        [Theory]
        [InlineData(0, 0, HttpStatusCode.OK)]
        [InlineData(1, 0, HttpStatusCode.InternalServerError)]
        [InlineData(1000, 0, HttpStatusCode.InternalServerError)]
        [InlineData(78, 0, HttpStatusCode.NotFound)]
        [InlineData(79, 0, HttpStatusCode.NotFound)]
        [InlineData(115, 0, HttpStatusCode.NotFound)]
        [InlineData(42, 0, HttpStatusCode.BadRequest)]
        [InlineData(78, 1, HttpStatusCode.InternalServerError)]
        public void Adk_errors_map_to_http_statuses(int code, int programPart, HttpStatusCode expected)
        {
            var result = AdkResult.FromADKError(new Api.ADKERROR { lRc = code, lProgramPart = programPart });

            Assert.Equal(expected, result.HttpStatusCode);
            // The raw ADK code is kept beside the mapped status.
            Assert.Equal(code, result.ResultCode);
        }

        [Fact]
        public void Adk_error_texts_say_what_failed()
        {
            // Closing first makes AdkFirst fail, so the result carries an error text and the name
            // of the failing function.
            Api.AdkClose();
            var result = AdkResult.FromADKError(Api.AdkFirst(Api.AdkCreateData(6)));

            Assert.Equal(HttpStatusCode.InternalServerError, result.HttpStatusCode);
            Assert.False(string.IsNullOrEmpty(result.ResultMessage));
            Assert.Equal("AdkFirst", result.Function);
        }

        [Fact]
        public void Print_options_are_written_and_read_by_name()
        {
            var field = new PrintOptionFieldModel("printoption_invoice", 113, FieldPermission.RW);
            var data = Api.AdkCreateData(0);

            // Written by enum name; what gets stored is the numeric value of
            // ADK_PRINT_CHOICE.EMAIL.
            field.Write(data, "EMAIL");
            Assert.Equal("EMAIL", field.Read(data));
            Api.AdkGetNumeric(data, 113, out var stored);
            Assert.Equal((double)Api.ADK_PRINT_CHOICE.EMAIL, stored);

            // An unknown name overwrites the stored EMAIL with 0, which reads back as the enum
            // member whose value is 0.
            field.Write(data, "CARRIER_PIGEON");
            Assert.Equal(Enum.GetName(typeof(Api.ADK_PRINT_CHOICE), 0), field.Read(data));
        }

        [Fact]
        public void Numbers_are_rounded_to_the_fields_decimals_and_dates_read_in_iso_format()
        {
            var data = Api.AdkCreateData(6);
            var number = new DoubleFieldModel("total", 61);
            var date = new DateFieldModel("document_date1", 8);

            // 12.3456 reads back as 12.35, rounded to two decimals.
            number.Write(data, "12.3456");
            // The date reads back in the same UTC ISO form, time of day included.
            date.Write(data, "2026-05-17T08:30:00Z");

            Assert.Equal(12.35, number.Read(data));
            Assert.Equal("2026-05-17T08:30:00Z", date.Read(data));
        }

        [Fact]
        public void Log_lines_carry_the_company_of_the_thread_that_logs_them()
        {
            // Two threads log 500 lines each at the same time. On every line, the Company property
            // must equal the company its own thread passed, so the property cannot leak from one
            // thread to the other.
            GlobalLogger.InitializeLogger();
            var log = new MemoryAppender();
            BasicConfigurator.Configure(log);
            var companies = new[] { "Company A", "Company B" };
            var threads = companies.Select(company => new Thread(() => { for (int i = 0; i < 500; i++) GlobalLogger.Info(company, company); })).ToList();
            threads.ForEach(t => t.Start());
            threads.ForEach(t => t.Join());

            // Filtering by message leaves out events logged elsewhere in the process.
            Assert.All(log.GetEvents().Where(e => companies.Contains(e.RenderedMessage)), e => Assert.Equal(e.RenderedMessage, e.LookupProperty("Company")));
        }
    }
}
