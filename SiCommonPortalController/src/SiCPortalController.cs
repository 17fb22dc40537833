/*
 * Loads a portal client from a downloadable assembly, keeps the client entries in a list looked up
 * by client type, and routes visibility, environment, case status and order messages between the
 * host and those clients. The constructor first installs the newest pending "Rev" update folder
 * into the assembly folder and picks a registry base path. Unless a debugger is attached, it then
 * starts a short-lived date-time client in the background and drops it from the list once that
 * task ends. Initialize reuses a listed client of the requested type, or loads the assembly
 * through a lazily created SiCPortalAssemblyManager, instantiates the client and initializes it
 * once; on certain failures it deletes the assembly file and retries a single time. The registry
 * base path is static state that several steps overwrite, so the step that ran last decides which
 * settings are read.
 */
namespace SiCommonPortalController
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using SiCommonPortalInterface;

    public partial class SiCPortalController : SiIPortalController
    {
        /// <summary>
        /// Marker file name: an update folder that contains this file is not installed by
        /// checkForClientUpdate.
        /// </summary>
        private const string updateLogFileName = "user.log";
        private const string portalClientAssemblyName = "Evvovik.PortalClient.dll";
        /// <summary>
        /// Subfolder next to the executing assembly that holds the client assembly and the "Rev"
        /// update folders.
        /// </summary>
        private const string portalClientAssemblyFolder = "ConnectPortal";
        /// <summary>
        /// Only subfolders whose names start with this prefix are treated as pending updates.
        /// </summary>
        private const string updatePrefix = "Rev";
        /// <summary>
        /// Key path under the static registry base path where the WebServiceURL value is read.
        /// </summary>
        private const string registryConnectPath = "ConnectPortal";

        /// <summary>
        /// Created on the first assembly load in getOrCreatePortalClient and reused for later
        /// client types; Initialize sets it to null before a retry so the next load builds a new
        /// manager.
        /// </summary>
        private SiCPortalAssemblyManager AssemblyController { get; set; }

        /// <summary>
        /// Set to the newly created entry when it is a model download, order download or app link
        /// client.
        /// </summary>
        private SiCPortalClientData stepMenuClient;

        /// <summary>
        /// Starts at ShowOptions and is overwritten by CaseStatusChanged.
        /// </summary>
        private SiEPortalCaseStatus caseStatus = SiEPortalCaseStatus.ShowOptions;

        public List<PortalClientUpdate> PortalClientUpdates = new List<PortalClientUpdate>();

        public string OrderNumber { get; set; }

        private bool showOrderEnabled = true;

        private SiCPortalUserLoginData userLoginData;
        /// <summary>
        /// Once true, every later Initialize marks its control data as update-forbidden; nothing in
        /// this file sets it back to false.
        /// </summary>
        private bool isUpdateForbiddenByHost;

        private object currentClientOrder;

        /// <summary>
        /// Entries are matched by ClientType, and every lookup in this file takes the first match.
        /// </summary>
        private readonly List<SiCPortalClientData> portalClientList = new List<SiCPortalClientData>();
        private readonly List<Uri> addedResources = new List<Uri>();

        private SiEPortalOrderStatus orderStatus;
        private SiEPortal3DModelStatus modelStatus;



        public SiCPortalController(SiCPortalControlData.SiSPortalComProductInfo productInfo)
        {
            try
            {
                // Resolves the client folder next to the executing assembly, so the update install
                // and later loads use the same location.
                string portalClientBaseFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), portalClientAssemblyFolder);

                // Runs before any assembly load, so an installed update replaces the client file
                // before it can be opened.
                checkForClientUpdate(portalClientBaseFolder);

                SiCPortalRegistryHelper.basePath = "Software/EVVOVIK Dental Systems/CADCAM/Cerec Connect/Settings/";
                // The WebServiceURL value is read under the first base path; an empty result means
                // that settings tree is not configured, and the second base path is used instead.
                string WebserviceURL = SiCPortalRegistryHelper.GetConfigString(SiCPortalRegistryHelper.SiERegistryScope.System, registryConnectPath, "WebServiceURL", "");
                if (string.IsNullOrEmpty(WebserviceURL))
                {
                    SiCPortalRegistryHelper.basePath = "Software/EVVOVIK Dental Systems/CADCAM/InLab/Settings/";
                }

                // With a debugger attached, the background date-time client is skipped entirely.
                bool isInDebugMode = Debugger.IsAttached;
                
                if (!isInDebugMode)
                {
                    SiCPortalLogger.Instance.Debug("PortalClient will be loaded");
                    startDateTimeClient(productInfo);
                }
            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Warn("Initialization failed", ex);
            }
        }



        /// <summary>
        /// Builds a control data set in DateTimeService modus, creates or reuses the matching
        /// client entry, and runs the service on a pool thread.
        /// </summary>
        private void startDateTimeClient(SiCPortalControlData.SiSPortalComProductInfo productInfo)
        {
            try
            {
                SiCPortalControlData controlData = new SiCPortalControlData();
                controlData.m_infoConfigGui = new SiCPortalControlData.SiSPortalGuiConfigurationInfo();
                controlData.m_infoConfigGui.m_ePortalClientModus = SiCPortalControlData.SiEPortalClientModus.DateTimeService;
                controlData.m_infoProduct.m_sProduct = productInfo.m_sProduct;
                controlData.m_infoProduct.m_sVersion = productInfo.m_sVersion;
                // Uses the same folder as the constructor, so the assembly manager created here is
                // the one later Initialize calls reuse.
                controlData.m_infoConfigGui.m_sDownloadFolderAssembly = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), portalClientAssemblyFolder);

                SiCPortalEnvironmentData envData = new SiCPortalEnvironmentData();

                SiCPortalClientData clientData = getOrCreatePortalClient(controlData);

                // ContinueWith without options runs whether the task succeeded or faulted, so the
                // date-time entry is removed either way. The continuation is scheduled on the
                // synchronization context current at this call; without one,
                // FromCurrentSynchronizationContext throws, and the catch below logs it.
                Task.Factory.StartNew(() => callDateTimeService(clientData.PortalClient, controlData, envData))
                    .ContinueWith((Task _) => { removeDateTimeClientFromClientList(); }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Warn("Could not load PortalClient at startup", ex);
            }
        }

        /// <summary>
        /// If the client could not be loaded, portalClient is null and the first call throws; the
        /// catch logs it and the task still completes, so the continuation removes the entry.
        /// </summary>
        private void callDateTimeService(SiIPortalInterface portalClient, SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData)
        {
            try
            {
                portalClient.Initialize(controlData, environmentData);

                SiCPortalDateTimeData dateTimeData = new SiCPortalDateTimeData();

                // The handler copies the received data, tags it with the client id from
                // controlData, and logs the UTC time; the local is not read elsewhere.
                portalClient.SetDateTime += (message, data) =>
                {
                    dateTimeData = data;
                    dateTimeData.portalClientID = controlData.m_sPortalClientId;
                    SiCPortalLogger.Instance.Info(string.Format("DateTime service client started at {0} (UTC)", dateTimeData.dateTimeUTC));
                };

                // StartAsync is not awaited, so the surrounding task ends, and the entry is
                // removed, once this call returns.
                portalClient.StartAsync(null, null);
            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Warn("Calling DateTime service failed", ex);
            }
        }

        /// <summary>
        /// Removes only the first entry whose type is DateTime; when no such entry exists, the list
        /// is left unchanged.
        /// </summary>
        private void removeDateTimeClientFromClientList()
        {
            SiCPortalClientData dateTimeClientData = portalClientList.FirstOrDefault(clientData => clientData.ClientType == SiEPortalClientType.DateTime);

            if (dateTimeClientData != null)
            {
                portalClientList.Remove(dateTimeClientData);
            }
        }

        /// <summary>
        /// Makes at most two attempts. The first allows the client to check for updates. The
        /// second, run only for the three failure codes below, passes checkForUpdate as false, so
        /// it marks the control data update-forbidden and sets the host flag. Its result is
        /// returned as is.
        /// </summary>
        public SiEPortalControlMessage Initialize(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData, object guiContainer)
        {
            SiEPortalControlMessage retVal = initializePortalClientAssembly(controlData, environmentData, guiContainer, true);

            if(retVal == SiEPortalControlMessage.PortalClientNotInstulized ||
                retVal == SiEPortalControlMessage.ErrorVersionNumberNotMatch ||
                retVal == SiEPortalControlMessage.PortalClientNull)
            {
                // The assembly reference is cleared before the file delete, and an entry whose
                // client did not finish Initialize is dropped. The manager is then rebuilt on the
                // retry and loads the assembly again.
                portalClientList.RemoveAll(c => c.ClientType == ConvertClientModeToType(controlData.m_infoConfigGui.m_ePortalClientModus) && c.ControlData == null);
                if (AssemblyController != null)
                {
                    AssemblyController.UsedAssembly = null;
                    AssemblyController = null;
                }

                if (File.Exists(Path.Combine(controlData.m_infoConfigGui.m_sDownloadFolderAssembly, portalClientAssemblyName)))
                {
                    File.Delete(Path.Combine(controlData.m_infoConfigGui.m_sDownloadFolderAssembly, portalClientAssemblyName));
                }

                retVal = initializePortalClientAssembly(controlData, environmentData, guiContainer, false);
            }

            return retVal;
        }

        /// <summary>
        /// NoGui modus loads no assembly; every other modus goes through getOrCreatePortalClient.
        /// The return value is OK unless the client has no instance or any step throws, which both
        /// yield PortalClientNotInstulized.
        /// </summary>
        private SiEPortalControlMessage initializePortalClientAssembly(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData, object guiContainer, bool checkForUpdate)
        {
            SiEPortalControlMessage controlMsg = SiEPortalControlMessage.OK;

            if (controlData.m_infoConfigGui.m_ePortalClientModus == SiCPortalControlData.SiEPortalClientModus.NoGui)
            {
                // A NoGui entry is a DesignAssist record with no PortalClient instance; it is
                // created once and only its id is refreshed on later calls.
                SiCPortalClientData clientData = getRunningPortalClient(SiEPortalClientType.DesignAssist);

                if (clientData == null)
                {
                    clientData = new SiCPortalClientData();
                    clientData.ClientType = SiEPortalClientType.DesignAssist;
                    portalClientList.Add(clientData);
                }

                clientData.PortalClientId = controlData.m_sPortalClientId;
                // Forwards Designing to a running app link client, if one exists, and stores it as
                // the current case status.
                CaseStatusChanged(SiEPortalCaseStatus.Designing);

                controlMsg = SiEPortalControlMessage.OK;
            }
            else
            {
                try
                {
                    // The product name picks the registry tree by a case-insensitive substring
                    // test; a name matching neither keeps the current base path. A null product
                    // name throws in ToLower, which the catch only logs.
                    if (controlData.m_infoProduct.m_sProduct.ToLower().Contains("cerec"))
                    {
                        SiCPortalRegistryHelper.basePath = "Software/EVVOVIK Dental Systems/CADCAM/Cerec Connect/Settings/";
                    }
                    else if (controlData.m_infoProduct.m_sProduct.ToLower().Contains("inlab"))
                    {
                        SiCPortalRegistryHelper.basePath = "Software/EVVOVIK Dental Systems/CADCAM/InLab/Settings/";
                    }
                }
                catch
                {
                    SiCPortalLogger.Instance.Warn("unhandled exception occured");
                }
                SiCPortalLogger.Instance.EnterCall("Start Initialize");
                try
                {
                    // A null return (the instance could not be created) makes the PortalClient
                    // access below throw, and the outer catch turns that into
                    // PortalClientNotInstulized.
                    SiCPortalClientData clientData = getOrCreatePortalClient(controlData);

                    if (null == clientData.PortalClient)
                    {
                        controlMsg = SiEPortalControlMessage.PortalClientNotInstulized;
                    }
                    else
                    {
                        // Example: the first call with checkForUpdate true, no host flag and a
                        // modus other than DateTimeService leaves updates allowed. A retry, an
                        // earlier forbid, or the date-time service forces both the per-call flag
                        // and the sticky host flag.
                        if (!checkForUpdate || isUpdateForbiddenByHost ||
                            controlData.m_infoConfigGui.m_ePortalClientModus == SiCPortalControlData.SiEPortalClientModus.DateTimeService)
                        {
                            controlData.m_infoConfigGui.m_bUpdateForbidden = true;
                            isUpdateForbiddenByHost = true;
                        }

                        // The client's Initialize runs once per entry. A reused entry keeps the
                        // control data, environment data and GUI container from its first call,
                        // and the new arguments are not passed to the client.
                        if (clientData.ControlData == null)
                        {
                            clientData.PortalClient.Initialize(controlData, environmentData, Guid.Empty, guiContainer);
                            clientData.EnvironmentData = environmentData;
                            clientData.ControlData = controlData;
                            clientData.GuiControl = guiContainer;
                            // After any entry is initialized, the host flag is set, so later
                            // Initialize calls for every client type run with updates forbidden.
                            isUpdateForbiddenByHost = true;
                        }

                    }
                    // Also runs for an entry without an instance, so any entry returned here is
                    // flagged as being in the foreground.
                    clientData.IsInBackground = false;

                }
                catch (Exception ex)
                {
                    SiCPortalLogger.Instance.Error("Error unknown Initializing PortalClient Assemblies");
                    SiCPortalLogger.Instance.Error(ex);
                    SiCPortalLogger.Instance.LeaveCall("Start Initialize");
                    controlMsg = SiEPortalControlMessage.PortalClientNotInstulized;
                }

            }

            return controlMsg;
        }

        /// <summary>
        /// Returns the first entry of the given type, or null when the list holds none.
        /// </summary>
        private SiCPortalClientData getRunningPortalClient(SiEPortalClientType type)
        {
            SiCPortalClientData portalClientData = this.portalClientList.FirstOrDefault(c => c.ClientType == type);
            return portalClientData;
        }

        /// <summary>
        /// Returns the listed entry of the mapped type with a refreshed id, without loading
        /// anything. Otherwise it builds a new entry, loads the assembly and creates the client. If
        /// the assembly fails to load, the new entry is returned unlisted with a null PortalClient.
        /// If CreateInstance yields null, the method returns null.
        /// </summary>
        private SiCPortalClientData getOrCreatePortalClient(SiCPortalControlData controlData)
        {
            SiCPortalControlData.SiEPortalClientModus clientModus = controlData.m_infoConfigGui.m_ePortalClientModus;
            SiCPortalClientData clientData = null;

            SiEPortalClientType clientType = ConvertClientModeToType(clientModus);
            try
            {
                bool runningClientFound = false;
                clientData = portalClientList.FirstOrDefault(c => c.ClientType == clientType);
                if (clientData != null)
                {
                    // A reused entry takes the caller's client id, so later messages for this type
                    // carry the latest id.
                    clientData.PortalClientId = controlData.m_sPortalClientId;
                    runningClientFound = true;
                    SiCPortalLogger.Instance.Debug("running Client found in List of Clients");
                }


                if (!runningClientFound)
                {
                    clientData = new SiCPortalClientData();

                    if (AssemblyController == null)
                    {
                        SiCPortalLogger.Instance.Debug("Create AssemblyController");
                        // The manager is tied to the download folder of the first call that
                        // creates it; later calls with another folder reuse it until Initialize
                        // clears it.
                        AssemblyController = new SiCPortalAssemblyManager(controlData.m_infoConfigGui.m_sDownloadFolderAssembly, portalClientAssemblyName);
                    }

                    SiCPortalLogger.Instance.Debug("Load Assembly");
                    SiCPortalAssemblyManager.LoadAssemblyStates loadStatus = AssemblyController.LoadAssembly();

                    if (loadStatus == SiCPortalAssemblyManager.LoadAssemblyStates.Success)
                    {
                        SiCPortalLogger.Instance.Debug("Load Assembly successful");

                        try
                        {
                            //Create Instance and attach Events

                            SiCPortalLogger.Instance.Info("Create PortalClient Instance");

                            // The instance is created by the manager's fixed type name from the
                            // loaded assembly; a null result is reported through OnLogError and
                            // the entry is never listed.
                            Object portalClientInstance = AssemblyController.UsedAssembly.CreateInstance(SiCPortalAssemblyManager.PortalManagerHubName);

                            if (null == portalClientInstance)
                            {
                                OnLogError("could not instanciate PortalClient", null, GetType().ToString(), AssemblyController.ToString(), 0);
                                return null;
                            }

                            // The "as" cast yields null rather than throwing when the instance
                            // does not implement SiIPortalInterface.
                            clientData.PortalClient = portalClientInstance as SiIPortalInterface;

                            // The entry is listed before its type and id are set, so those fields
                            // take their values on the lines below.
                            this.portalClientList.Add(clientData);

                            AddEventHandlers(clientData.PortalClient);

                            clientData.ClientType = clientType;
                            clientData.PortalClientId = controlData.m_sPortalClientId;
                            SiCPortalLogger.Instance.Info("Create PortalClient Instance successful");

                        }
                        catch (Exception ex)
                        {
                            SiCPortalLogger.Instance.Warn(string.Format("Error unknown in Get PortalClient Assembly: {0}", ex));
                            SiCPortalLogger.Instance.LeaveCall("Start Initialize");
                            // If a later step throws, the entry may already be listed and hold an
                            // instance; the partly filled entry is returned to the caller.
                            return clientData;
                        }

                        // Download clients switch the static registry base path to the first tree
                        // and the app link client to the second, overriding the choice made from
                        // the product name.
                        if (clientType == SiEPortalClientType.OrderDownload || clientType == SiEPortalClientType.ModelDownload)
                        {
                            SiCPortalRegistryHelper.basePath = "Software/EVVOVIK Dental Systems/CADCAM/Cerec Connect/Settings/";
                        }
                        else if (clientType == SiEPortalClientType.InLabAppLink)
                        {
                            SiCPortalRegistryHelper.basePath = "Software/EVVOVIK Dental Systems/CADCAM/InLab/Settings/";
                        }
                    }
                    else if (loadStatus == SiCPortalAssemblyManager.LoadAssemblyStates.ErrorUnknown)
                    {
                        SiCPortalLogger.Instance.Error("Error unknown");
                        SiCPortalLogger.Instance.LeaveCall("Start Initialize");
                        // Each load failure returns the unlisted entry with a null PortalClient,
                        // which the caller reports as PortalClientNotInstulized.
                        return clientData;
                    }
                    else if (loadStatus == SiCPortalAssemblyManager.LoadAssemblyStates.ErrorFileNotFound)
                    {
                        SiCPortalLogger.Instance.Error("Error File not found");
                        SiCPortalLogger.Instance.LeaveCall("Start Initialize");
                        return clientData;
                    }
                    else
                    {
                        // any other error unexpected
                        SiCPortalLogger.Instance.Error("Error unknown");
                        SiCPortalLogger.Instance.LeaveCall("Start Initialize");
                        return clientData;
                    }

                    if (clientType == SiEPortalClientType.ModelDownload || clientType == SiEPortalClientType.OrderDownload || clientType == SiEPortalClientType.InLabAppLink)
                    {
                        this.stepMenuClient = clientData;
                    }
                }

                // For every modus except WebPortal, including reused entries, the static step menu
                // callback of SiCPortalStepMenuManager is pointed at this controller, but only
                // while OwnStepMenuItemFunction is null.
                if (controlData.m_infoConfigGui.m_ePortalClientModus != SiCPortalControlData.SiEPortalClientModus.WebPortal)
                {
                    if (OwnStepMenuItemFunction == null)
                    {
                        SiCPortalStepMenuManager.DoOwnStepMenuItemFunction = new Func<Object,Task>(onOwnStepMenuItemFunctionAsync);
                    }
                }

                return clientData;
            }
            catch (Exception ex)
            {
                SiCPortalLogger.Instance.Error("Error unknown");
                SiCPortalLogger.Instance.Error(ex);
                SiCPortalLogger.Instance.LeaveCall("Start Initialize");
                return clientData;
            }
        }

        /// <summary>
        /// Keeps only the newest "Rev" subfolder by creation time and deletes the others with their
        /// contents. Example: with one folder created at 10:00 and another at 11:00, the 10:00
        /// folder is deleted whatever order GetDirectories returns them in. On equal times the
        /// folder seen first is kept.
        /// </summary>
        private void checkForClientUpdate(string baseFolder)
        {
            if (Directory.Exists(baseFolder))
            {
                // All new versions of Assembly starts with "Rev"
                DirectoryInfo latestUpdateDirInfo = null;
                string[] validDirectories = Directory.GetDirectories(baseFolder);

                foreach (string directory in validDirectories)
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(directory);
                    string name = directoryInfo.Name;

                    if (name.StartsWith(updatePrefix))
                    {
                        if (latestUpdateDirInfo == null)
                        {
                            latestUpdateDirInfo = directoryInfo;
                        }
                        else
                        {
                            try
                            {
                                DateTime currentCreation = directoryInfo.CreationTime;
                                DateTime latestCreation = latestUpdateDirInfo.CreationTime;
                                if (currentCreation > latestCreation)
                                {
                                    Directory.Delete(latestUpdateDirInfo.FullName, true);
                                    latestUpdateDirInfo = directoryInfo;
                                }
                                else
                                {
                                    Directory.Delete(directory, true);
                                }                               
                            }
                            catch (Exception ex)
                            {
                                // A failed time read or delete is logged and the scan continues
                                // with the current newest folder unchanged.
                                SiCPortalLogger.Instance.Warn("Error while parsing Version number", ex);
                            }
                        }
                    }
                }

                if (latestUpdateDirInfo != null)
                {
                    string latestUpdateLogPath = Path.Combine(latestUpdateDirInfo.FullName, updateLogFileName);

                    // The newest folder is installed only when it has no log file. Its assembly is
                    // copied over the one in the base folder through InstallClientUpdate, and the
                    // folder is then deleted. A folder with a log file is left in place and not
                    // installed.
                    if (!File.Exists(latestUpdateLogPath))
                    {
                        try
                        {
                            InstallClientUpdate(Path.Combine(latestUpdateDirInfo.FullName, portalClientAssemblyName), Path.Combine(baseFolder, portalClientAssemblyName));
                            Directory.Delete(latestUpdateDirInfo.FullName, true);
                        }
                        catch (Exception ex)
                        {
                            SiCPortalLogger.Instance.Warn("Error while accessing Assembly-Files", ex);
                        }
                    }
                }
            }
        }

        //--------------------------------- functions of the control client functionality ---------------------------------
        public void PassVisibilityToClient(SiEPortalVisibilityMode mode, SiEPortalClientType clientToInform)
        {
            // Every entry of the requested type that has an instance receives the mode; entries
            // without an instance, such as NoGui records, are skipped.
            foreach (SiCPortalClientData clientData in portalClientList)
            {
                if (clientData.ClientType == clientToInform)
                {
                    if (clientData.PortalClient != null) 
                    {
                        clientData.PortalClient.SetVisibilityMode(mode);
                    }
                }
            }
        }

        public void PassEnvironmentDataToClient(SiCPortalEnvironmentData environmentData)
        {
            List<Task> taskList = new List<Task>();

            // Entries with no instance are skipped; with no clients the array is empty and WaitAll
            // returns at once.
            foreach (var clientData in portalClientList)
            {
                if (clientData.PortalClient != null)
                {

                    // Each client gets its own task, and the call blocks until all of them finish.
                    // The task of SetEnvironmentDataAsync is unwrapped, so WaitAll covers the whole
                    // call. A fault in a task makes WaitAll throw an AggregateException to the
                    // caller.
                    taskList.Add(Task.Factory.StartNew(() => clientData.PortalClient.SetEnvironmentDataAsync(environmentData)).Unwrap());

                }
            }

            Task.WaitAll(taskList.ToArray());
        }


        /// <summary>
        /// Only the first app link entry is informed, and its PortalClient must be set. The status
        /// is stored after forwarding, so if forwarding throws, the old status stays.
        /// </summary>
        public void CaseStatusChanged(SiEPortalCaseStatus status)
        {
            SiCPortalClientData clientData = getRunningPortalClient(SiEPortalClientType.InLabAppLink);
            if (clientData != null)
            {
                clientData.PortalClient.CaseStatusChanged(status);
            }

            this.caseStatus = status;
        }

        //-----------------------------------------------------------------------------------------------------------
        //------------------------ Events: received from asembly and send to client server --------------------------
        //-----------------------------------------------------------------------------------------------------------

        public event Action<SiEPortalReceiveOrderMessage, string, string, string> OnSendReceiveOrderMessageResponse;
        /// <summary>
        /// Raises OnSendReceiveOrderMessageResponse with all four values; with no subscribers, only
        /// the two log lines are written. orderNumber defaults to null.
        /// </summary>
        public void DoSendReceiveOrderMessage(SiEPortalReceiveOrderMessage message, string portalClientId, string fileName, string orderNumber = null)
        {

            SiCPortalLogger.Instance.EnterCall("Start to Core: ReceiveOrderMessage " + message.ToString() + " " + fileName);

            if (OnSendReceiveOrderMessageResponse != null)
                OnSendReceiveOrderMessageResponse(message, portalClientId, fileName, orderNumber);

            SiCPortalLogger.Instance.LeaveCall("Start to Core: ReceiveOrderMessage " + message.ToString() + " " + fileName);
        }

        /// <summary>
        /// Needs a listed app link entry: its client id is sent with the open request, and the
        /// restoration list is then maximized. Without that entry, only an error is logged.
        /// </summary>
        public void OnOpenCaseFile(string fileName, string orderNumber)
        {
            SiCPortalClientData clientData = getRunningPortalClient(SiEPortalClientType.InLabAppLink);

            if (clientData != null)
            {
                DoSendReceiveOrderMessage(SiEPortalReceiveOrderMessage.OpenCaseFile, clientData.PortalClientId, fileName, orderNumber);
                OnVisibilityModeChanged(SiEPortalVisibilityMode.RestorationListMaximized, SiEPortalClientType.InLabAppLink);
            }
            else
            {
                SiCPortalLogger.Instance.Error("No inlabClient started to Load ReceiveOrder");
            }
        }

        /// <summary>
        /// Toggles the 3D preview from the current list state: a maximized list is minimized and
        /// the preview is closed with an empty file name, while a minimized list is maximized and
        /// the given file is previewed. Any other mode throws, but only when an app link entry
        /// exists.
        /// </summary>
        public void OnRequest3DModelVisibility(SiEPortalVisibilityMode visibility, string fileNameRestoration)
        {
            SiCPortalLogger.Instance.EnterCall("Start to Core: ReceiveOrderMessage Preview3DModel  " + fileNameRestoration);

            SiCPortalClientData clientData = getRunningPortalClient(SiEPortalClientType.InLabAppLink);

            if (clientData != null)
            {
                switch (visibility)
                {
                    case SiEPortalVisibilityMode.RestorationListMaximized:
                        OnVisibilityModeChanged(SiEPortalVisibilityMode.RestorationListMinimized, SiEPortalClientType.InLabAppLink);
                        DoSendReceiveOrderMessage(SiEPortalReceiveOrderMessage.Close3DModelPreview, clientData.PortalClientId, string.Empty);
                        break;

                    case SiEPortalVisibilityMode.RestorationListMinimized:
                        OnVisibilityModeChanged(SiEPortalVisibilityMode.RestorationListMaximized, SiEPortalClientType.InLabAppLink);
                        DoSendReceiveOrderMessage(SiEPortalReceiveOrderMessage.Preview3DModel, clientData.PortalClientId, fileNameRestoration);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException("visibility");
                }
            }
            else
            {
                SiCPortalLogger.Instance.Error("OnRequest3DModel called from non-inLab-Client");
            }

            SiCPortalLogger.Instance.LeaveCall("Start to Core: ReceiveOrderMessage Preview3DModel  " + fileNameRestoration);
        }
    }
}
