/*
 * Runs the connector's polling loop on its own thread. On each pass it checks the network. Then,
 * for each configured company, it fetches pending commands from the command repository, opens an
 * ADK session, and routes every command through a resource lookup to a verb controller or a
 * file-connection controller, retrying failures and reporting them through the error controller.
 * Start creates the thread; Stop raises the shared stop flag and waits for the loop while
 * IsHandlingCommands is set. The constructor must succeed first: it loads the configuration, reads
 * the ADK version and builds controllers that all share one repository and one app config.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Sentry;
using ObveBex_Configuration.Utils;
using ObveBex.Controllers;
using ObveBex.Jeopardy.Repositories;
using ObveBex.SharedClasses;
using ObveBex.ResourceModels;

public class ApplicationController
{
    /// <summary>
    /// Total attempts per command, counting the first one; with 3, a command that keeps throwing is
    /// tried three times, with a one-second pause after each of the first two failures.
    /// </summary>
    private const int maxRetries = 3;
    private Thread CommandsThread;
    /// <summary>
    /// Set while a company's commands are being fetched or run; Stop polls it to decide whether to
    /// keep waiting for the worker thread.
    /// </summary>
    private bool IsHandlingCommands;
    private readonly CommandsRepository _commandsRepository;
    private readonly ErrorController _errorController;
    private readonly GetMethodController _getMethodController;
    private readonly PostMethodController _postMethodController;
    private readonly PutMethodController _putMethodController;
    private readonly DeleteMethodController _deleteMethodController;
    private readonly SupplierInvoiceFileConnectionController _supplierInvoiceFileConnectionController;
    private readonly AttachmentController _attachmentController;
    /// <summary>
    /// Built once per controller, so every command with the same resource name is handed the same
    /// model instance from its table.
    /// </summary>
    private readonly AdkResourceMappingResolver AdkResourceMappingResolver = new AdkResourceMappingResolver();
    private readonly ConfigRepository _configRepository;

    /// <summary>
    /// Read from config on every use; callers multiply by 1000 because Thread.Sleep takes
    /// milliseconds, so a value of 30 gives a 30000 ms pause.
    /// </summary>
    private int SyncWaitSeconds => _configRepository.AppConfig.SyncWaitSeconds;

    public ApplicationController()
    {
        // The logger is set up before anything else because the config failure paths below log
        // through it.
        GlobalLogger.InitializeLogger();
        // Both shared flags are reset so a new controller starts in a running state even if an
        // earlier one stopped in the same process.
        GlobalThreadCommunication.HasStopSignal = false;
        GlobalThreadCommunication.IsServiceCleaned = false;
        try
        {
            _configRepository = new ConfigRepository();
        }catch(Exception ex)
        {
            GlobalLogger.Logger.Fatal("Fel i konfigurationsfilen, vänligen kolla dina inställningar för tjänsten och företag: " + ex.Message);
            // The caught exception is kept as the inner exception, so a failed service start
            // carries both the localized message and its cause.
            throw new Exception("Fel i konfigurationsfilen, vänligen kolla dina inställningar för tjänsten och företag: " + ex.Message,ex);
        }
        // A config that loads but reports no settings is treated as missing and also stops
        // construction.
        if (!_configRepository.AppConfig.IsSettingsSet)
        {
            GlobalLogger.Logger.Fatal("Saknar konfigurationsfil");
            throw new Exception("Saknar konfigurationsfil");
        }

        int lRelease = 0;
        int lVersion = 0;
        try
        {
            // The ADK release and version are read once; if the call throws, the process exits
            // with code 1 instead of the constructor throwing.
            AdkNet4Wrapper.Api.AdkGetProgramVersion(out lRelease, out lVersion);
        }
        catch (Exception e)
        {
            GlobalLogger.Logger.Fatal(e.Message, e);
            Environment.Exit(1);
        }
        // The repository gets the version as "release.version"; for example, release 5 and version
        // 12 give "5.12".
        _commandsRepository = new CommandsRepository($"{lRelease}.{lVersion}");
        // All controllers share this one repository and the same AppConfig instance.
        _errorController = new ErrorController(_commandsRepository,_configRepository.AppConfig);
        _getMethodController = new GetMethodController(_commandsRepository,_configRepository.AppConfig);
        _postMethodController = new PostMethodController(_commandsRepository,_configRepository.AppConfig);
        _putMethodController = new PutMethodController(_commandsRepository,_configRepository.AppConfig);
        _deleteMethodController = new DeleteMethodController(_commandsRepository,_configRepository.AppConfig);
        _supplierInvoiceFileConnectionController = new SupplierInvoiceFileConnectionController(_commandsRepository,_configRepository.AppConfig);
        _attachmentController = new AttachmentController(_commandsRepository,_configRepository.AppConfig);
    }

    /// <summary>
    /// Meant to be called once after construction; it does not check whether a worker thread
    /// already exists.
    /// </summary>
    public void Start()
    {
        /* tråden lever tills kommandoslingan är klar, så att Stop väntar in pågående arbete */
        CommandsThread = new Thread(() => { var commandLoop = ReadAndHandleCommands(); while (!commandLoop.IsCompleted) try { commandLoop.Wait(); } catch (ThreadInterruptedException) { } });
        CommandsThread.Name = "SyncService";
        CommandsThread.Start();
    }

    /// <summary>
    /// Raises the shared stop flag, then checks the worker once a second: a thread in WaitSleepJoin
    /// is interrupted, and a stopped thread ends the wait. If IsHandlingCommands is already false,
    /// it returns at once.
    /// </summary>
    public void Stop()
    {
        GlobalLogger.Logger.Info("Stop signal received");
        GlobalThreadCommunication.HasStopSignal = true;
        while (IsHandlingCommands)
        {
            GlobalLogger.Logger.Info("Is still handling commands: " + CommandsThread.ThreadState);
            /* först ska tråden sova, om den sover blir den avbruten*/
            if (CommandsThread.ThreadState == ThreadState.WaitSleepJoin)
            {
                GlobalLogger.Logger.Info("Calling interrupt");
                CommandsThread.Interrupt();
                
            }
            else if (CommandsThread.ThreadState == ThreadState.Stopped)
            {
                IsHandlingCommands = false;
                break;
            }

            Thread.Sleep(1000);
        }

        // OnStop polls this flag, so it is set only after the wait above has ended.
        GlobalThreadCommunication.IsServiceCleaned = true;
    }

    /// <summary>
    /// Each pass visits every company and then sleeps SyncWaitSeconds; the stop flag is checked
    /// only between passes, not inside one.
    /// </summary>
    private async Task ReadAndHandleCommands()
    {
        /* under förutsättningen att inte tjänsten har fått en stopsignal så kommer
           detta kommando köras med det konfigurerade intervallet */
        while (!GlobalThreadCommunication.HasStopSignal)
        {
            /* Om man ej har nätverksåtekomst sov tjänsten i X sekunder och försök sedan igen*/
            if (!NetworkChecker.IsNetWorkConnected())
            {
                GlobalLogger.Logger.Info("Ingen internetanslutning, kolla din uppkoppling");
                // Without a network the pass is skipped and no company is contacted until the next
                // check.
                Thread.Sleep(SyncWaitSeconds*1000);
            }
            else
            {
                // One try covers all companies, so an exception that escapes one company's command
                // handling skips the remaining companies until the next pass.
                try
                {
                    foreach (var company in _configRepository.Companies)
                    {
                        // Sentry tags and the Company context are replaced for each company so
                        // captured exceptions are attributed to it.
                        SentrySdk.ConfigureScope(scope =>
                        {
                            scope.SetTags(company.GetTags());
                            scope.Contexts["Company"] = company.GetScope();
                        });
                        // Raised before the fetch so Stop also waits while commands are being
                        // read, then lowered again if the fetch returns none.
                        IsHandlingCommands = true;
                        /* Plocka ut datat från kommandorgistret */
                        var commands = await _commandsRepository.GetCommandsAsync(company);
                        IsHandlingCommands = commands.Any();
                        /* Finns det kommandon som behöver hanteras */
                        if (commands.Any())
                        {
                            GlobalLogger.Info($"Har {commands.Count()} kommandon att utföra.",company.CompanyName);
                            /* First open a Visma connection */
                            if (!ConnectToVismaADK.ConnectVismaADK(company))
                            {
                                // A failed connection skips this company; the connect helper also
                                // raises the global stop flag on failure, so the loop ends after
                                // the current pass.
                                GlobalLogger.Info("Kunde inte öppna en anslutning mot Vismas SDK",company.CompanyName);
                                IsHandlingCommands = false;
                                continue;
                            }
                            foreach (var command in commands)
                            {
                                GlobalLogger.Info($"Bearbetar kommandot",company.CompanyName,command.resource,command.method,command.id);
                                // Get ADK Resource Mapping.
                                var adkResourceMapping = AdkResourceMappingResolver.Resources.FirstOrDefault(x => x.Name == command.resource);
                                // The lookup is an exact, case-sensitive match on Name; an unknown
                                // resource is reported once as 404 and is not retried.
                                if (adkResourceMapping == null)
                                {
                                    GlobalLogger.Error($"Misslyckades att hämta data. Resursen existerar ej",company.CompanyName,command.resource,command.method,command.id);
                                    var result = new AdkResult
                                    {
                                        ResultMessage = "Resursen existerar inte",
                                        HttpStatusCode = HttpStatusCode.NotFound
                                    };
                                    await _errorController.HandleErrorAsync(command, result,company);
                                    continue;
                                }
                                // Only exceptions cause a retry; a handler that returns normally
                                // ends the loop after one attempt, whatever result it reported.
                                bool shouldRetry = true;
                                int retries = 0;
                                while (shouldRetry)
                                {
                                    try
                                    {
                                        switch (adkResourceMapping.TypeOfController)
                                        {
                                            case TypeOfController.DefaultRest:
                                                await HandleRestRequestAsync(command, adkResourceMapping, company);
                                                break;
                                            case TypeOfController.FileConnection:
                                                await HandleFileConnectionRequestAsync(command, adkResourceMapping, company);
                                                break;
                                        }
                                        // Success, no need to retry
                                        shouldRetry = false;

                                    }catch (Exception ex)
                                    {
                                        SentrySdk.CaptureException(ex); // To get logging we need a sentry issue ..
                                        // Handle specific exception or general exception
                                        retries++;
                                        // With maxRetries 3, failures one and two log an error and
                                        // sleep one second; the third builds a 503 result whose
                                        // message reports 3 attempts, sends it to the error
                                        // controller and ends the loop.
                                        if (retries >= maxRetries)
                                        {
                                            // Log the error and break out of the loop
                                            var result = new AdkResult
                                            {
                                                ResultMessage = $"Kommandot misslyckades efter {retries} försök: {ex.Message}",
                                                HttpStatusCode = HttpStatusCode.ServiceUnavailable
                                            };
                                            GlobalLogger.Fatal(result.ResultMessage,company.CompanyName,command.resource,command.method,command.id);
                                            await _errorController.HandleErrorAsync(command, result, company);
                                            shouldRetry = false;
                                        }
                                        else
                                        {
                                            GlobalLogger.Error(ex.Message,company.CompanyName,command.resource,command.method,command.id);
                                            // Log the error and retry
                                            Thread.Sleep(1000); // Wait for 1 second before retrying
                                        }
                                    }
                                }
                                
                            }

                            // The ADK session opened for this company is closed after its last
                            // command, before the next company opens its own.
                            AdkNet4Wrapper.Api.AdkClose();
                            IsHandlingCommands = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from fetching commands or from the error controller land here;
                    // the flag is cleared and the ADK closed so the next pass opens a fresh
                    // session.
                    IsHandlingCommands = false;
                    AdkNet4Wrapper.Api.AdkClose();
                    GlobalLogger.Logger.Fatal(ex.Message);
                    SentrySdk.CaptureException(ex);
                }
                /* sov i det konfigurerade antalet sekunder innan tråden läser av nytt */
                Thread.Sleep(SyncWaitSeconds * 1000);
            }
        }
        // Reached once the stop flag ends the loop; the ADK is closed once more on the way out.
        if (GlobalThreadCommunication.HasStopSignal)
        {
            AdkNet4Wrapper.Api.AdkClose();
        }
    }

    /// <summary>
    /// Dispatches on the command's method string, which must match the upper-case verbs exactly.
    /// Any other verb gets a 404 result through the error controller rather than an exception, so
    /// it is not retried.
    /// </summary>
    private async Task HandleRestRequestAsync(ObveBex.Jeopardy.Models.Command command, ResourceMap adkResourceMapping, ObveBex.Models.Company company)
    {
        if (command.method == "GET")
        {
            await _getMethodController.HandleGetResourceAsync(command, adkResourceMapping.ResourceModel, company);
        }
        else if (command.method == "PUT")
        {
            await _putMethodController.HandlePutResourceAsync(command, adkResourceMapping.ResourceModel,company);
        }
        else if (command.method == "POST")
        {
            await _postMethodController.HandlePostResourceAsync(command, adkResourceMapping.ResourceModel,company);
        }
        else if (command.method == "DELETE")
        {
            await _deleteMethodController.HandleDeleteResourceAsync(command, adkResourceMapping.ResourceModel,company);
        }
        else
        {
            var result = new AdkResult
            {
                ResultMessage = "Metoden hanteras inte på denna resursen",
                HttpStatusCode = HttpStatusCode.NotFound
            };
            await _errorController.HandleErrorAsync(command, result, company);
        }
    }

    /// <summary>
    /// Only POST is accepted, and the mapping's model type picks the handler. Both FileConnection
    /// entries in the resource table use SupplierInvoice or Attachment, so the ArgumentException
    /// branch is reached only by a FileConnection entry with another model; it is thrown into the
    /// caller's retry loop and reported after three attempts.
    /// </summary>
    private async Task HandleFileConnectionRequestAsync(ObveBex.Jeopardy.Models.Command command, ResourceMap adkResourceMap, ObveBex.Models.Company company)
    {
        if (command.method == "POST")
        {
            switch(adkResourceMap.ResourceModel)
            {
                case SupplierInvoice supplierInvoice:
                    await _supplierInvoiceFileConnectionController.HandlePostRequest(command, supplierInvoice, company);
                    break;
                case Attachment attachment:
                    await _attachmentController.HandlePostRequest(command, attachment, company);
                    break;
                default:
                    throw new ArgumentException($"Unexpected ResourceModel {adkResourceMap.ResourceModel.GetType().Name}", nameof(adkResourceMap));
            }
        }
        else
        {
            var result = new AdkResult
            {
                ResultMessage = "Metoden hanteras inte på denna resursen",
                HttpStatusCode = HttpStatusCode.NotFound
            };
            await _errorController.HandleErrorAsync(command, result, company);
        }
    }
}
