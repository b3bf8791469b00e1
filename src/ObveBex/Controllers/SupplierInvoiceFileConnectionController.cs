/*
 * Attaches a document file to an existing supplier invoice. The invoice's ADK data structure is
 * obtained from the command, and its given number is read to name the file. The file at the body's
 * "document" URL is then downloaded from S3 into the company's document directory, and the local
 * path is written into the invoice's document field. On OK the invoice is read back and returned.
 * Download failures and Visma exceptions become 500 answers, and not-found cases use their own
 * result.
 */
using System;
using ObveBex_Configuration.Utils;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ObveBex.Communication_Visma;
using Exceptions = ObveBex.Communication_Visma.Exceptions;
using ObveBex.Jeopardy.Models;
using ObveBex.Jeopardy.Repositories;
using ObveBex.Models;
using ObveBex.ResourceModels;
using ObveBex.SharedClasses;

namespace ObveBex.Controllers
{
    internal class SupplierInvoiceFileConnectionController : BaseController
    {

        public SupplierInvoiceFileConnectionController(CommandsRepository commandsRepository, AppConfigModel appSettings) : base(commandsRepository, appSettings)
        {
        }

        /// <param name="supplierInvoice">
        /// Does not contain the actual document file, but contains everything needed to fetch and insert the
        /// document in the database for this supplier invoice.
        /// </param>
        public async Task HandlePostRequest(Command command, SupplierInvoice supplierInvoice, Company company)
        {
            try
            {
                var adkDataStructure = UpdateResource.GetAdkDataStructure(command, supplierInvoice);
                // The given number is read before the download because it forms the downloaded
                // file's name.
                var givenNumber = GetGivenNumberFromVisma(adkDataStructure, supplierInvoice);

                AdkResult result;
                using (var httpClient = new S3HttpClient())
                {
                    // The path written to the invoice is the location returned by the download.
                    var filePath = await httpClient.DownloadAsync(GetS3URLFromCommand(command), company.DocumentFilePath, $"Leverantörsfaktura {givenNumber}");
                    result = SaveDocumentToVisma(adkDataStructure, supplierInvoice, filePath);
                }

                // Only an OK save leads to the read-back; a read-back without data is answered as
                // an error with that read result.
                if (result.HttpStatusCode == HttpStatusCode.OK)
                {
                    result = GetResource.GetResourceList(adkDataStructure, supplierInvoice, company);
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
            catch (HttpRequestException httpRequestException)
            {
                var error = new AdkResult
                {
                    ResultMessage = "Error fetching the file from S3: " + httpRequestException.Message,
                    HttpStatusCode = HttpStatusCode.InternalServerError
                };
                await AnswerWithErrorAsync(error, company, command);
            }

            catch (Exceptions.VismaException vismaException)
            {
                // ResourceFieldException derives from VismaException, so one escaping the earlier
                // calls lands here as a 500 without a field name; the save step catches its own
                // and answers with a 400.
                var error = new AdkResult
                {
                    ResultMessage = vismaException.Message,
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
            // The URL comes from the "document" key; a body without it throws
            // KeyNotFoundException, which this controller does not catch.
            return command.body.ToObject<System.Collections.Generic.Dictionary<string, object>>()["document"].ToString();
        }

        private object GetGivenNumberFromVisma(int adkDataStructure, SupplierInvoice supplierInvoice)
        {
            // First throws InvalidOperationException if the model has no field with this name.
            return UpdateResource.ReadField(supplierInvoice.Fields.First(x => x.Name == SupplierInvoice.FIELD_GIVEN_NUMBER), adkDataStructure);
        }

        private AdkResult SaveDocumentToVisma(int adkDataStructure, SupplierInvoice supplierInvoice, string documentPath)
        {
            try
            {
                // UpdateField's return value is converted into an AdkResult, so an ADK failure
                // reaches the caller as the save result.
                return AdkResult.FromADKError(UpdateResource.UpdateField(supplierInvoice.Fields.First(x => x.Name == SupplierInvoice.FIELD_DOCUMENT), adkDataStructure, documentPath));
            }
            catch (ResourceFieldException rfe)
            {
                return new AdkResult
                {
                    Field = rfe.FieldName,
                    ResultMessage = rfe.Message,
                    HttpStatusCode = HttpStatusCode.BadRequest
                };
            }
        }
    }
}
