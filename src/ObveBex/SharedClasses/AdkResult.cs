/*
 * Carries the outcome of an ADK call, or of a check the service makes itself, as an HTTP status
 * plus the ADK's error details, so the error controller can report it. FromADKError converts an
 * ADK error struct into this shape.
 */
using System.Collections.Generic;
using System.Net;
using AdkNet4Wrapper;

namespace ObveBex.SharedClasses
{
    public class AdkResult
    {
        public int ResultCode { get; set; }
        /// <summary>
        /// Defaults to 200, so a result built without setting it reads as success.
        /// </summary>
        public HttpStatusCode HttpStatusCode { get; set; } = HttpStatusCode.OK;
        public string ResultMessage{get;set;}
        public string DbTable { get; set; }
        public string Field { get; set; }
        public string Function { get; set; }
        public string ProgramPart { get; set; }
        public List<Dictionary<string,object>> Data { get; set; }

        /// <summary>
        /// A zero return code gives a bare 200 with no message. Otherwise the code and four error
        /// texts are copied, and lProgramPart 1 forces 500 before the code is checked. For example,
        /// lRc 78 gives 404 with lProgramPart 0 but 500 with lProgramPart 1, and any code not
        /// listed gives 400.
        /// </summary>
        public static AdkResult FromADKError(Api.ADKERROR adkError)
        {
            var res = new AdkResult();
            if (adkError.lRc == 0)
            {
                res.HttpStatusCode = HttpStatusCode.OK;
            }
            else
            {
                res.ResultCode = adkError.lRc;
                res.ResultMessage = Api.AdkGetErrorText(adkError, Api.ADK_ERROR_TEXT_TYPE.AE_TYP_TEXT);
                res.DbTable = Api.AdkGetErrorText(adkError, Api.ADK_ERROR_TEXT_TYPE.AE_TYP_TABELL);
                res.Field = Api.AdkGetErrorText(adkError, Api.ADK_ERROR_TEXT_TYPE.AE_TYP_FALT);
                res.Function = Api.AdkGetErrorText(adkError, Api.ADK_ERROR_TEXT_TYPE.AE_TYP_FUNCTION);
                if (adkError.lProgramPart == 1)
                {
                    res.HttpStatusCode = HttpStatusCode.InternalServerError;
                }
                else
                {
                    switch (adkError.lRc)
                    {
                        case 1: // ADK has not been initialized
                        case 1000: // Unexpected error
                            res.HttpStatusCode = HttpStatusCode.InternalServerError;
                            break;
                        case 78: // No data was found
                        case 79: // There are no more records within the specified search criteria
                        case 115: // There are no accounting periods within the specified search criteria
                            res.HttpStatusCode = HttpStatusCode.NotFound;
                            break;
                        default:
                            res.HttpStatusCode = HttpStatusCode.BadRequest;
                            break;
                    }
                }
            }

            return res;
        }
    }
}
