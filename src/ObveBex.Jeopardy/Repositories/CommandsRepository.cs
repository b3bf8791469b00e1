/*
 * Each call opens a new JeopardyHttpClient and disposes it when the call ends; the optional
 * program version is added to that client's User-Agent. Authentication is checked by fetching
 * commands and reporting whether the request succeeded. Fetching returns an empty sequence instead
 * of throwing when the request fails, while answering lets every exception propagate to the
 * caller.
 */
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ObveBex.Models;
using ObveBex.Jeopardy.Http;
using ObveBex.Jeopardy.Models;
using System.Collections.Generic;

namespace ObveBex.Jeopardy.Repositories
{
    public class CommandsRepository
    {
        private readonly string _vismaProgramVersion;

        /// <summary>
        /// With this constructor the version stays null, so the clients send the plain User-Agent.
        /// </summary>
        public CommandsRepository()
        {

        }

        public CommandsRepository(string vismaProgramVersion)
        {
            _vismaProgramVersion = vismaProgramVersion;
        }

        public async Task<bool> AuthenticateAsync(Company company)
        {
            // Only HttpRequestException turns into false. It covers non-success status codes as
            // well as unreachable hosts. Other exceptions, such as a malformed ApiUrl, still
            // propagate.
            try
            {
                using (var apiClient = new JeopardyHttpClient(company, _vismaProgramVersion))
                {
                    await apiClient.GetCommandAsync();

                    return true;
                }
            } catch (HttpRequestException)
            {
                //API not callable (Hosting machine has issues with url unreachable / not well configured DNS)
                return false;
            }
        }

        public async Task<IEnumerable<Command>> GetCommandsAsync(Company company)
        {
            try
            {
                using (var apiClient = new JeopardyHttpClient(company, _vismaProgramVersion))
                {
                    return await apiClient.GetCommandAsync();
                }
            }
            catch(HttpRequestException)
            {
                //API not callable (Hosting machine has issues with url unreachable / not well configured DNS)
                return Enumerable.Empty<Command>();
            }
        }

        public async Task AnswerCommandAsync(Company company, HttpMethod method, Command command, BaseCommandAnswer commandAnswer)
        {
            using (var apiClient = new JeopardyHttpClient(company, _vismaProgramVersion))
            {
                await apiClient.SendAnswerAsync(method, command, commandAnswer);
            }
        }
    }
}
