using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using ObveBex.Jeopardy.Models;
using ObveBex.Jeopardy.Repositories;
using ObveBex.Models;
using Xunit;

namespace ObveBex.Tests
{
    /// <summary>The Jeopardy library authenticating, fetching commands and answering them against the command API stand-in.</summary>
    public class JeopardyTests
    {
        /// <summary>
        /// Only the URL and token matter to these calls; the name is fixed.
        /// </summary>
        private static Company Company(string url, string token) => new Company { CompanyName = "Alfa", ApiUrl = url, ApiToken = token };

        [Fact]
        public async Task authenticate_is_true_only_for_the_accepted_token()
        {
            using (var api = ServiceFixture.StartApi("right", out var url))
            {
                Assert.True(await new CommandsRepository().AuthenticateAsync(Company(url, "right")));
                Assert.False(await new CommandsRepository().AuthenticateAsync(Company(url, "wrong")));
            }
            // The constructor also takes a string argument. With an unreachable URL the result is
            // false rather than an exception.
            Assert.False(await new CommandsRepository("1.0").AuthenticateAsync(Company("http://127.0.0.1:1", "right")));
        }

        [Fact]
        public async Task get_commands_gives_the_list_and_nothing_when_the_api_cannot_be_reached()
        {
            using (var api = ServiceFixture.StartApi("t", out var url))
            {
                // The trailing pair becomes one filter, with key "number" and value "1".
                api.AddCommand(ServiceFixture.Command("GET", "CUSTOMER", null, "number", "1"));

                var command = Assert.Single(await new CommandsRepository().GetCommandsAsync(Company(url, "t")));

                Assert.Equal("CUSTOMER", command.resource);
                Assert.Equal("number", command.filter.Single().key);
            }
            Assert.Empty(await new CommandsRepository().GetCommandsAsync(Company("http://127.0.0.1:1", "t")));
        }

        [Fact]
        public async Task answers_go_as_pages_by_post_and_as_the_final_answer_by_put()
        {
            using (var api = ServiceFixture.StartApi("t", out var url))
            {
                api.AddCommand(ServiceFixture.Command("GET", "UNIT"));
                var repository = new CommandsRepository();
                var command = (await repository.GetCommandsAsync(Company(url, "t"))).Single();

                // POST sends an intermediate page of data; PUT sends the final answer together
                // with its status.
                await repository.AnswerCommandAsync(Company(url, "t"), HttpMethod.Post, command, new CommandAnswerPage { Data = new[] { 1 } });
                await repository.AnswerCommandAsync(Company(url, "t"), HttpMethod.Put, command, new CommandAnswer { Data = new int[0], Status = 200 });

                Assert.Equal(new[] { "POST", "PUT" }, api.Answers.Select(a => (string)a["method"]));
                Assert.Equal(200, (int)api.Answers[1]["status"]);
                // Once the final answer is in, the command drops out of the list.
                Assert.Empty(await repository.GetCommandsAsync(Company(url, "t")));
                command.id = 999;
                await Assert.ThrowsAsync<HttpRequestException>(() => repository.AnswerCommandAsync(Company(url, "t"), HttpMethod.Put, command, new CommandAnswer()));
            }
        }
    }
}
