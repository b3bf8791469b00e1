/*
 * Handles an attachment upload command. The file at the S3 URL in the body's "path" is downloaded
 * into the company's document directory. The body's "path" is then rewritten to the local or
 * report-directory location, and the attachment record is added through ADK. On success the new
 * record is read back from the same data structure and sent as the answer. Failures become error
 * answers, with missing records, field errors and download errors each mapped to their own result.
 */
using System;
using ObveBex_Configuration.Utils;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ObveBex.Communication_Visma;
using Exceptions = ObveBex.Communication_Visma.Exceptions;
using ObveBex.Jeopardy.Repositories;
using ObveBex.Jeopardy.Models;
using ObveBex.Mappers;
using ObveBex.Models;
using ObveBex.ResourceModels;
using ObveBex.SharedClasses;
using Newtonsoft.Json.Linq;

namespace ObveBex.Controllers
{
    internal class AttachmentController : BaseController
    {
        public AttachmentController(CommandsRepository commandsRepository, AppConfigModel appSettings) : base(commandsRepository, appSettings)
        {
        }

        /// <param name="attachment">
        /// Does not contain the actual file attachment, but contains everything needed to fetch and insert the
        /// file in the database.
        /// </param>
        public async Task HandlePostRequest(Command command, Attachment attachment, Company company)
        {
            try
            {
                //Fetch the file
                var s3URL = GetS3URLFromCommand(command);

                // body is the same JObject as command.body, so the path written into it is what
                // the later add call receives with the command.
                var body = command.body;

                // Download file
                using (var httpClient = new S3HttpClient())
                {
                    var filePath = await httpClient.DownloadAsync(s3URL, company.DocumentFilePath, GenerateFileName(body));
                    // When a report document directory is configured, the stored path points to
                    // that directory with the downloaded file's name, while the file itself was
                    // saved under DocumentFilePath.
                    if (!string.IsNullOrWhiteSpace(company.ReportDocumentFilePath))
                    {
                        filePath = Path.Combine(company.ReportDocumentFilePath, Path.GetFileName(filePath));
                    }
                    body["path"] = filePath;
                }

                AdkResult result = AddResource.AddResourceList(command, attachment, company, out int adkDataStructure);


                // Only an OK add result leads to the read-back; a read-back without data falls
                // through to the error answer with that read result.
                if (result.HttpStatusCode == HttpStatusCode.OK)
                {
                    result = GetResource.GetResourceList(adkDataStructure, attachment, company);
                    if (result.Data != null)
                    {
                        await AnswerWithDataAsync(result, company, command);
                        return;
                    }
                }
                await AnswerWithErrorAsync(result, company, command);
            }
            catch (Exceptions.NotFoundException ex)
            {
                await AnswerWithErrorAsync(ex.AdkResult, company, command);
            }
            catch (ResourceFieldException rfe)
            {
                var error = new AdkResult
                {
                    Field = rfe.FieldName,
                    ResultMessage = rfe.Message,
                    HttpStatusCode = HttpStatusCode.BadRequest
                };

                await AnswerWithErrorAsync(error, company, command);
            }

            catch (HttpRequestException httpRequestException)
            {
                // A failed download is reported as 500 with the HTTP client's message; exception
                // types not listed here propagate to the caller.
                var error = new AdkResult
                {
                    ResultMessage = "Error fetching the file from S3: " + httpRequestException.Message,
                    HttpStatusCode = HttpStatusCode.InternalServerError
                };
                await AnswerWithErrorAsync(error, company, command);
            }
        }

        /// <summary>
        /// Gets an S3 url from a command body
        /// </summary>
        /// <param name="command"> The command to get the url from</param>
        /// <returns>The url as a string</returns>
        private string GetS3URLFromCommand(Command command)
        {
            // A body without a "path" entry throws KeyNotFoundException from the dictionary
            // lookup.
            return command.body.ToObject<System.Collections.Generic.Dictionary<string, object>>()["path"].ToString();
        }

        public string GenerateFileName(JObject body)
        {
            // Missing keys give null, which the interpolation below renders as empty, so no
            // document number yields the title followed by two spaces and the time stamp.
            string documentNumber = body["document_number"]?.ToString();
            string documentType = body["document_type"]?.ToString();
            // Local time down to milliseconds: year, month and day, a dash, then hours, minutes,
            // seconds and milliseconds.
            string dateTime = DateTime.Now.ToString("yyyyMMdd-HHmmssfff");

            string title;

            // The title is picked by document type; an unknown or missing type falls back to the
            // generic title.
            switch (documentType)
            {
                case Attachment.TYPE_INVOICE:
                    title = "Kundfakturabilaga";
                    break;
                case Attachment.TYPE_QUOTATION:
                    title = "Offertbilaga";
                    break;
                case Attachment.TYPE_ORDER:
                    title = "Orderbilaga";
                    break;
                case Attachment.TYPE_AGREEMENT:
                    title = "Avtalbilaga";
                    break;
                default:
                    title = "Bilaga";
                    break;
            }

            return $"{title} {documentNumber} {dateTime}";

        }
    }
}
