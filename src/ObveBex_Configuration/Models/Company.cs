/*
 * Holds one configured company: its API address and token, Visma file paths, and Visma login.
 * Companies are stored as a list in the shared XML configuration.
 */
using System.Collections.Generic;

namespace ObveBex.Models
{
    public class Company
    {
        public string CompanyName { get; set; }
        public string ApiUrl { get; set; }
        public string ApiToken { get; set; }
        public string CommonFilePath { get; set; }
        public string CompanyFilePath { get; set; }
        public string DocumentFilePath { get; set; }
        public string ReportDocumentFilePath { get; set; }
        public string VismaUsername { get; set; }
        public string VismaPassword { get; set; }

        /// <summary>Sentry tags: the company's name and API address, never a token or password.</summary>
        public Dictionary<string, string> GetTags()
        {
            return new Dictionary<string, string> { { "company", CompanyName }, { "api_url", ApiUrl } };
        }

        /// <summary>
        /// Returns the same pairs as GetTags, built as a new dictionary on each call.
        /// </summary>
        public Dictionary<string, string> GetScope()
        {
            return GetTags();
        }
    }
}
