/*
 * Wraps a SOAP web service as a client proxy. Each remote operation has a blocking method that
 * packs its arguments in order into an object array and passes it to Invoke. It then unpacks the
 * reply array, where slot 0 holds the returned status and later slots fill the out parameters in
 * declaration order. Each operation also has a pair of ...Async methods: the short one passes a
 * null userState to the full one, which hands a lazily created callback to InvokeAsync, and the
 * matching On...OperationCompleted method raises the ...Completed event with a typed argument
 * object. The constructor takes the endpoint from application settings, and the Url and
 * UseDefaultCredentials overrides share one flag that decides whether moving away from a local
 * endpoint switches default credentials off. Warning 1591, the missing XML comment warning for
 * visible members, is turned off here and restored after the namespace.
 */
#pragma warning disable 1591

namespace MeldeVik.GIObjectWebService {
    using System;
    
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="GIObjectWebServiceSoap", Namespace="http://tempuri.org/")]
    public partial class GIObjectWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Every ...OperationCompleted field below follows the same rule. It stays null until its
        /// ...Async method first runs, then holds one delegate that every later async call of that
        /// operation reuses. The delegate holds no per-call data: that travels in the userState and
        /// in the InvokeCompletedEventArgs that the library passes back.
        /// </summary>
        private System.Threading.SendOrPostCallback LoadOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteOperationCompleted;
        
        private System.Threading.SendOrPostCallback LoadReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback CreateReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback ConfirmReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback FileReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback SummerizeReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReportStatsOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExportFDAServerOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearPendingNotificationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearAllPendingNotificationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPendingNotificationsCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback LoadReadOnlyOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSiteInformationOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetComputerInformationOperationCompleted;
        
        private System.Threading.SendOrPostCallback ComputerPingOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReportNotificationProcessOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearPendingJobsOperationCompleted;
        
        private System.Threading.SendOrPostCallback Method1OperationCompleted;
        
        /// <summary>
        /// False only while the constructor has switched default credentials on for a local
        /// endpoint. Any assignment through the UseDefaultCredentials property below sets it to
        /// true. From then on the Url setter never changes credentials again.
        /// </summary>
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <summary>
        /// Reads the endpoint from settings and decides whether default credentials are switched
        /// on, based on that endpoint alone.
        /// </summary>
        public GIObjectWebService() {
            // This assignment runs the overriding Url setter. base.Url is still unset here, so the
            // local check on the old address returns false at once and the value is stored without
            // touching credentials. The settings property casts its stored value to string.
            this.Url = global::MeldeVik.Properties.Settings.Default.NorveRia_GIObjectWebService_GIObjectWebService;
            // For a localhost endpoint on port 1024 or above, default credentials are switched on.
            // That assignment goes through the overriding property, which sets the flag to true,
            // so the next line must put it back to false. Without it, a later move to a non-local
            // address would leave default credentials switched on.
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                // For any other endpoint the flag is true from the start. Credentials keep
                // whatever value the base class holds, and later Url changes never alter them.
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <summary>
        /// Hides the base Url so that changing the endpoint can undo the credentials the
        /// constructor switched on for a local address.
        /// </summary>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                // All three conditions must hold: the current address is local, credentials were
                // switched on implicitly, and the new address is not local. Example: built with
                // localhost on port 8080, credentials are on and the flag is false. Assigning an
                // address on another host then clears credentials. Assigning a localhost address
                // again later does not switch them back on, since no branch here sets them to
                // true.
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    // Writes the base property directly, so the flag keeps its false value and the
                    // change still counts as implicit rather than a caller's choice.
                    base.UseDefaultCredentials = false;
                }
                // The new address is stored only after the check, because the check reads the old
                // address through base.Url.
                base.Url = value;
            }
        }
        
        /// <summary>
        /// Hides the base property so that any assignment by a caller, true or false, is recorded
        /// as explicit. The Url setter then leaves credentials alone.
        /// </summary>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <summary>
        /// Each ...Completed event is raised from its On...OperationCompleted method once the
        /// matching ...Async call finishes. If no handler is attached when the call completes,
        /// nothing is raised and the result and any error are dropped.
        /// </summary>
        public event LoadCompletedEventHandler LoadCompleted;
        
        public event CreateCompletedEventHandler CreateCompleted;
        
        public event SaveCompletedEventHandler SaveCompleted;
        
        public event DeleteCompletedEventHandler DeleteCompleted;
        
        public event LoadReportCompletedEventHandler LoadReportCompleted;
        
        public event CreateReportCompletedEventHandler CreateReportCompleted;
        
        public event DeleteReportCompletedEventHandler DeleteReportCompleted;
        
        public event SaveReportCompletedEventHandler SaveReportCompleted;
        
        public event ConfirmReportCompletedEventHandler ConfirmReportCompleted;
        
        public event FileReportCompletedEventHandler FileReportCompleted;
        
        public event SummerizeReportCompletedEventHandler SummerizeReportCompleted;
        
        public event GetReportStatsCompletedEventHandler GetReportStatsCompleted;
        
        public event ExportFDAServerCompletedEventHandler ExportFDAServerCompleted;
        
        public event ClearPendingNotificationsCompletedEventHandler ClearPendingNotificationsCompleted;
        
        public event ClearAllPendingNotificationsCompletedEventHandler ClearAllPendingNotificationsCompleted;
        
        public event GetPendingNotificationsCountCompletedEventHandler GetPendingNotificationsCountCompleted;
        
        public event LoadReadOnlyCompletedEventHandler LoadReadOnlyCompleted;
        
        public event GetSiteInformationCompletedEventHandler GetSiteInformationCompleted;
        
        public event GetComputerInformationCompletedEventHandler GetComputerInformationCompleted;
        
        public event ComputerPingCompletedEventHandler ComputerPingCompleted;
        
        public event ReportNotificationProcessCompletedEventHandler ReportNotificationProcessCompleted;
        
        public event ClearPendingJobsCompletedEventHandler ClearPendingJobsCompleted;
        
        public event Method1CompletedEventHandler Method1Completed;
        
        /// <summary>
        /// Sends five arguments and gets back three values: the status in slot 0, the XML text in
        /// slot 1 and the lock key in slot 2. bReadOnly is forwarded unchanged; this proxy does not
        /// act on it. A SOAP fault or a transport failure comes out of Invoke as an exception, not
        /// as a status value.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Load", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE Load(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, bool bReadOnly, out string strXMLData, out string strLockKey) {
            // Invoke finds the method to serialize by the name passed as the first argument. That
            // string must stay equal to this method's name, and the array must follow the
            // parameter order of the method's in parameters.
            object[] results = this.Invoke("Load", new object[] {
                        strApplicationData,
                        eObjectType,
                        strObjectKey,
                        strSessionToken,
                        bReadOnly});
            // These are unboxing casts of deserialized values. The out parameters come after the
            // return value in the reply array, so strXMLData is slot 1 and strLockKey slot 2, even
            // though the status at slot 0 is read last.
            strXMLData = ((string)(results[1]));
            strLockKey = ((string)(results[2]));
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts Load without waiting and without a userState. With a null userState, this call
        /// cannot be singled out later through CancelAsync.
        /// </summary>
        public void LoadAsync(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, bool bReadOnly) {
            this.LoadAsync(strApplicationData, eObjectType, strObjectKey, strSessionToken, bReadOnly, null);
        }
        
        /// <summary>
        /// Returns as soon as the request is queued; the reply arrives later through
        /// OnLoadOperationCompleted. userState comes back in the event arguments, so a caller with
        /// several Load calls in flight can tell the replies apart, and it is also the key that
        /// CancelAsync takes.
        /// </summary>
        public void LoadAsync(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, bool bReadOnly, object userState) {
            // Creates the callback only on the first async Load and keeps it for later calls, so
            // repeated calls allocate no new delegate.
            if ((this.LoadOperationCompleted == null)) {
                this.LoadOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoadOperationCompleted);
            }
            this.InvokeAsync("Load", new object[] {
                        strApplicationData,
                        eObjectType,
                        strObjectKey,
                        strSessionToken,
                        bReadOnly}, this.LoadOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the library's completion data into the typed LoadCompletedEventArgs. Its
        /// Results array has the same layout as the reply in Load: status, XML, then lock key.
        /// </summary>
        private void OnLoadOperationCompleted(object arg) {
            if ((this.LoadCompleted != null)) {
                // InvokeAsync passes an InvokeCompletedEventArgs as the callback argument, so this
                // cast matches what the library hands back to every async completion of this
                // operation.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LoadCompleted(this, new LoadCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends the XML body as the fifth argument in place of the read-only flag. The reply has
        /// two slots: status at 0 and lock key at 1, the only out value here.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Create", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE Create(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, string strXMLData, out string strLockKey) {
            object[] results = this.Invoke("Create", new object[] {
                        strApplicationData,
                        eObjectType,
                        strObjectKey,
                        strSessionToken,
                        strXMLData});
            // Slot 1 is the lock key because it is the single out parameter. There is no XML slot,
            // unlike Load.
            strLockKey = ((string)(results[1]));
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts Create without a userState.
        /// </summary>
        public void CreateAsync(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, string strXMLData) {
            this.CreateAsync(strApplicationData, eObjectType, strObjectKey, strSessionToken, strXMLData, null);
        }
        
        /// <summary>
        /// Same pattern as LoadAsync, but it caches CreateOperationCompleted and sends the five
        /// Create arguments, XML body included.
        /// </summary>
        public void CreateAsync(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, string strXMLData, object userState) {
            if ((this.CreateOperationCompleted == null)) {
                this.CreateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateOperationCompleted);
            }
            this.InvokeAsync("Create", new object[] {
                        strApplicationData,
                        eObjectType,
                        strObjectKey,
                        strSessionToken,
                        strXMLData}, this.CreateOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the reply, with status at slot 0 and lock key at slot 1, into
        /// CreateCompletedEventArgs for any CreateCompleted handlers.
        /// </summary>
        private void OnCreateOperationCompleted(object arg) {
            if ((this.CreateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateCompleted(this, new CreateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends six arguments: the XML body and then a lock key as input, the kind of key that
        /// Load and Create return as output. Only slot 0, the status, is read back, so Save has no
        /// out parameters.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Save", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE Save(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, string strXMLData, string strLockKey) {
            // The lock key is the last entry, matching its position after strXMLData in the
            // parameter list.
            object[] results = this.Invoke("Save", new object[] {
                        strApplicationData,
                        eObjectType,
                        strObjectKey,
                        strSessionToken,
                        strXMLData,
                        strLockKey});
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts Save without a userState.
        /// </summary>
        public void SaveAsync(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, string strXMLData, string strLockKey) {
            this.SaveAsync(strApplicationData, eObjectType, strObjectKey, strSessionToken, strXMLData, strLockKey, null);
        }
        
        /// <summary>
        /// Caches SaveOperationCompleted on first use and queues the six Save arguments in the same
        /// order as the blocking Save.
        /// </summary>
        public void SaveAsync(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, string strXMLData, string strLockKey, object userState) {
            if ((this.SaveOperationCompleted == null)) {
                this.SaveOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSaveOperationCompleted);
            }
            this.InvokeAsync("Save", new object[] {
                        strApplicationData,
                        eObjectType,
                        strObjectKey,
                        strSessionToken,
                        strXMLData,
                        strLockKey}, this.SaveOperationCompleted, userState);
        }
        
        /// <summary>
        /// The reply carries only the status, wrapped into SaveCompletedEventArgs.
        /// </summary>
        private void OnSaveOperationCompleted(object arg) {
            if ((this.SaveCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SaveCompleted(this, new SaveCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends the object type, key, session token and lock key, but no XML. Only the status in
        /// slot 0 comes back.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Delete", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE Delete(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, string strLockKey) {
            object[] results = this.Invoke("Delete", new object[] {
                        strApplicationData,
                        eObjectType,
                        strObjectKey,
                        strSessionToken,
                        strLockKey});
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts Delete without a userState.
        /// </summary>
        public void DeleteAsync(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, string strLockKey) {
            this.DeleteAsync(strApplicationData, eObjectType, strObjectKey, strSessionToken, strLockKey, null);
        }
        
        /// <summary>
        /// Caches DeleteOperationCompleted on first use and queues the five Delete arguments.
        /// </summary>
        public void DeleteAsync(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, string strSessionToken, string strLockKey, object userState) {
            if ((this.DeleteOperationCompleted == null)) {
                this.DeleteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteOperationCompleted);
            }
            this.InvokeAsync("Delete", new object[] {
                        strApplicationData,
                        eObjectType,
                        strObjectKey,
                        strSessionToken,
                        strLockKey}, this.DeleteOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises DeleteCompleted with a status-only reply.
        /// </summary>
        private void OnDeleteOperationCompleted(object arg) {
            if ((this.DeleteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteCompleted(this, new DeleteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes no object type, unlike Load: four arguments, including the read-only flag. The
        /// reply has the same three slots: status, XML text and lock key.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LoadReport", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE LoadReport(string strApplicationData, string strObjectKey, string strSessionToken, bool bReadOnly, out string strXMLData, out string strLockKey) {
            // The name passed here must match this method's name, because Invoke looks up the
            // serialization details by that name.
            object[] results = this.Invoke("LoadReport", new object[] {
                        strApplicationData,
                        strObjectKey,
                        strSessionToken,
                        bReadOnly});
            // The out values follow the same slot order as in Load: XML at 1, lock key at 2.
            strXMLData = ((string)(results[1]));
            strLockKey = ((string)(results[2]));
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts LoadReport without a userState.
        /// </summary>
        public void LoadReportAsync(string strApplicationData, string strObjectKey, string strSessionToken, bool bReadOnly) {
            this.LoadReportAsync(strApplicationData, strObjectKey, strSessionToken, bReadOnly, null);
        }
        
        /// <summary>
        /// Caches LoadReportOperationCompleted on first use and queues the four LoadReport
        /// arguments.
        /// </summary>
        public void LoadReportAsync(string strApplicationData, string strObjectKey, string strSessionToken, bool bReadOnly, object userState) {
            if ((this.LoadReportOperationCompleted == null)) {
                this.LoadReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoadReportOperationCompleted);
            }
            this.InvokeAsync("LoadReport", new object[] {
                        strApplicationData,
                        strObjectKey,
                        strSessionToken,
                        bReadOnly}, this.LoadReportOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the three-slot reply into LoadReportCompletedEventArgs.
        /// </summary>
        private void OnLoadReportOperationCompleted(object arg) {
            if ((this.LoadReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LoadReportCompleted(this, new LoadReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends four arguments, the XML body last, and gets back the status and a lock key in
        /// slots 0 and 1. There is no object type argument, as in every report operation here.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CreateReport", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE CreateReport(string strApplicationData, string strObjectKey, string strSessionToken, string strXMLData, out string strLockKey) {
            object[] results = this.Invoke("CreateReport", new object[] {
                        strApplicationData,
                        strObjectKey,
                        strSessionToken,
                        strXMLData});
            // The single out value sits at slot 1.
            strLockKey = ((string)(results[1]));
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts CreateReport without a userState.
        /// </summary>
        public void CreateReportAsync(string strApplicationData, string strObjectKey, string strSessionToken, string strXMLData) {
            this.CreateReportAsync(strApplicationData, strObjectKey, strSessionToken, strXMLData, null);
        }
        
        /// <summary>
        /// Caches CreateReportOperationCompleted on first use and queues the four CreateReport
        /// arguments.
        /// </summary>
        public void CreateReportAsync(string strApplicationData, string strObjectKey, string strSessionToken, string strXMLData, object userState) {
            if ((this.CreateReportOperationCompleted == null)) {
                this.CreateReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateReportOperationCompleted);
            }
            this.InvokeAsync("CreateReport", new object[] {
                        strApplicationData,
                        strObjectKey,
                        strSessionToken,
                        strXMLData}, this.CreateReportOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the two-slot reply into CreateReportCompletedEventArgs.
        /// </summary>
        private void OnCreateReportOperationCompleted(object arg) {
            if ((this.CreateReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CreateReportCompleted(this, new CreateReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes only the application data, key and session token. Unlike Delete, it passes no lock
        /// key. Only the status comes back.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteReport", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE DeleteReport(string strApplicationData, string strObjectKey, string strSessionToken) {
            object[] results = this.Invoke("DeleteReport", new object[] {
                        strApplicationData,
                        strObjectKey,
                        strSessionToken});
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts DeleteReport without a userState.
        /// </summary>
        public void DeleteReportAsync(string strApplicationData, string strObjectKey, string strSessionToken) {
            this.DeleteReportAsync(strApplicationData, strObjectKey, strSessionToken, null);
        }
        
        /// <summary>
        /// Caches DeleteReportOperationCompleted on first use and queues the three DeleteReport
        /// arguments.
        /// </summary>
        public void DeleteReportAsync(string strApplicationData, string strObjectKey, string strSessionToken, object userState) {
            if ((this.DeleteReportOperationCompleted == null)) {
                this.DeleteReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeleteReportOperationCompleted);
            }
            this.InvokeAsync("DeleteReport", new object[] {
                        strApplicationData,
                        strObjectKey,
                        strSessionToken}, this.DeleteReportOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises DeleteReportCompleted with a status-only reply.
        /// </summary>
        private void OnDeleteReportOperationCompleted(object arg) {
            if ((this.DeleteReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DeleteReportCompleted(this, new DeleteReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends five arguments: the XML body and then the lock key. Only the status comes back, as
        /// with Save.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SaveReport", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE SaveReport(string strApplicationData, string strObjectKey, string strSessionToken, string strXMLData, string strLockKey) {
            object[] results = this.Invoke("SaveReport", new object[] {
                        strApplicationData,
                        strObjectKey,
                        strSessionToken,
                        strXMLData,
                        strLockKey});
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts SaveReport without a userState.
        /// </summary>
        public void SaveReportAsync(string strApplicationData, string strObjectKey, string strSessionToken, string strXMLData, string strLockKey) {
            this.SaveReportAsync(strApplicationData, strObjectKey, strSessionToken, strXMLData, strLockKey, null);
        }
        
        /// <summary>
        /// Caches SaveReportOperationCompleted on first use and queues the five SaveReport
        /// arguments in the blocking method's order.
        /// </summary>
        public void SaveReportAsync(string strApplicationData, string strObjectKey, string strSessionToken, string strXMLData, string strLockKey, object userState) {
            if ((this.SaveReportOperationCompleted == null)) {
                this.SaveReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSaveReportOperationCompleted);
            }
            this.InvokeAsync("SaveReport", new object[] {
                        strApplicationData,
                        strObjectKey,
                        strSessionToken,
                        strXMLData,
                        strLockKey}, this.SaveReportOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the status-only reply into SaveReportCompletedEventArgs.
        /// </summary>
        private void OnSaveReportOperationCompleted(object arg) {
            if ((this.SaveReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SaveReportCompleted(this, new SaveReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends the key, session token and lock key with no XML body, and reads back only the
        /// status.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ConfirmReport", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE ConfirmReport(string strApplicationData, string strObjectKey, string strSessionToken, string strLockKey) {
            object[] results = this.Invoke("ConfirmReport", new object[] {
                        strApplicationData,
                        strObjectKey,
                        strSessionToken,
                        strLockKey});
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts ConfirmReport without a userState.
        /// </summary>
        public void ConfirmReportAsync(string strApplicationData, string strObjectKey, string strSessionToken, string strLockKey) {
            this.ConfirmReportAsync(strApplicationData, strObjectKey, strSessionToken, strLockKey, null);
        }
        
        /// <summary>
        /// Caches ConfirmReportOperationCompleted on first use and queues the four ConfirmReport
        /// arguments.
        /// </summary>
        public void ConfirmReportAsync(string strApplicationData, string strObjectKey, string strSessionToken, string strLockKey, object userState) {
            if ((this.ConfirmReportOperationCompleted == null)) {
                this.ConfirmReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnConfirmReportOperationCompleted);
            }
            this.InvokeAsync("ConfirmReport", new object[] {
                        strApplicationData,
                        strObjectKey,
                        strSessionToken,
                        strLockKey}, this.ConfirmReportOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises ConfirmReportCompleted with a status-only reply.
        /// </summary>
        private void OnConfirmReportOperationCompleted(object arg) {
            if ((this.ConfirmReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ConfirmReportCompleted(this, new ConfirmReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Has the same argument list and reply shape as ConfirmReport. Only the operation name
        /// sent to the service differs.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/FileReport", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE FileReport(string strApplicationData, string strObjectKey, string strSessionToken, string strLockKey) {
            // The name string is what selects this operation on the service. Two methods with
            // identical arguments differ only by this string.
            object[] results = this.Invoke("FileReport", new object[] {
                        strApplicationData,
                        strObjectKey,
                        strSessionToken,
                        strLockKey});
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts FileReport without a userState.
        /// </summary>
        public void FileReportAsync(string strApplicationData, string strObjectKey, string strSessionToken, string strLockKey) {
            this.FileReportAsync(strApplicationData, strObjectKey, strSessionToken, strLockKey, null);
        }
        
        /// <summary>
        /// Caches FileReportOperationCompleted on first use and queues the four FileReport
        /// arguments.
        /// </summary>
        public void FileReportAsync(string strApplicationData, string strObjectKey, string strSessionToken, string strLockKey, object userState) {
            if ((this.FileReportOperationCompleted == null)) {
                this.FileReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFileReportOperationCompleted);
            }
            this.InvokeAsync("FileReport", new object[] {
                        strApplicationData,
                        strObjectKey,
                        strSessionToken,
                        strLockKey}, this.FileReportOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises FileReportCompleted with a status-only reply.
        /// </summary>
        private void OnFileReportOperationCompleted(object arg) {
            if ((this.FileReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FileReportCompleted(this, new FileReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes the key and session token but no lock key, and reads back only the status. The
        /// operation name is spelled as the service expects it and must stay that way.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SummerizeReport", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE SummerizeReport(string strApplicationData, string strObjectKey, string strSessionToken) {
            object[] results = this.Invoke("SummerizeReport", new object[] {
                        strApplicationData,
                        strObjectKey,
                        strSessionToken});
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts SummerizeReport without a userState.
        /// </summary>
        public void SummerizeReportAsync(string strApplicationData, string strObjectKey, string strSessionToken) {
            this.SummerizeReportAsync(strApplicationData, strObjectKey, strSessionToken, null);
        }
        
        /// <summary>
        /// Caches SummerizeReportOperationCompleted on first use and queues the three arguments.
        /// </summary>
        public void SummerizeReportAsync(string strApplicationData, string strObjectKey, string strSessionToken, object userState) {
            if ((this.SummerizeReportOperationCompleted == null)) {
                this.SummerizeReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSummerizeReportOperationCompleted);
            }
            this.InvokeAsync("SummerizeReport", new object[] {
                        strApplicationData,
                        strObjectKey,
                        strSessionToken}, this.SummerizeReportOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises SummerizeReportCompleted with a status-only reply.
        /// </summary>
        private void OnSummerizeReportOperationCompleted(object arg) {
            if ((this.SummerizeReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SummerizeReportCompleted(this, new SummerizeReportCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Needs only the application data and session token. The reply has five slots: status,
        /// then three integers and a string, in the order of the out parameters.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetReportStats", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE GetReportStats(string strApplicationData, string strSessionToken, out int iNumberAquire, out int iNumberFull, out int iNumberSummary, out string strOldestReport) {
            object[] results = this.Invoke("GetReportStats", new object[] {
                        strApplicationData,
                        strSessionToken});
            // Slots 1 to 3 are the three integers in declaration order, and slot 4 is the string.
            // Adding or moving an out parameter means renumbering every later index.
            iNumberAquire = ((int)(results[1]));
            iNumberFull = ((int)(results[2]));
            iNumberSummary = ((int)(results[3]));
            strOldestReport = ((string)(results[4]));
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts GetReportStats without a userState.
        /// </summary>
        public void GetReportStatsAsync(string strApplicationData, string strSessionToken) {
            this.GetReportStatsAsync(strApplicationData, strSessionToken, null);
        }
        
        /// <summary>
        /// Caches GetReportStatsOperationCompleted on first use and queues the two arguments.
        /// </summary>
        public void GetReportStatsAsync(string strApplicationData, string strSessionToken, object userState) {
            if ((this.GetReportStatsOperationCompleted == null)) {
                this.GetReportStatsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetReportStatsOperationCompleted);
            }
            this.InvokeAsync("GetReportStats", new object[] {
                        strApplicationData,
                        strSessionToken}, this.GetReportStatsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the five-slot reply into GetReportStatsCompletedEventArgs.
        /// </summary>
        private void OnGetReportStatsOperationCompleted(object arg) {
            if ((this.GetReportStatsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetReportStatsCompleted(this, new GetReportStatsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The only operation here with no return value. Whatever Invoke returns is ignored, so a
        /// caller learns of failure only through an exception.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ExportFDAServer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ExportFDAServer(string strApplicationData, string strSessionToken, string strReportID) {
            this.Invoke("ExportFDAServer", new object[] {
                        strApplicationData,
                        strSessionToken,
                        strReportID});
        }
        
        /// <summary>
        /// Starts ExportFDAServer without a userState.
        /// </summary>
        public void ExportFDAServerAsync(string strApplicationData, string strSessionToken, string strReportID) {
            this.ExportFDAServerAsync(strApplicationData, strSessionToken, strReportID, null);
        }
        
        /// <summary>
        /// Caches ExportFDAServerOperationCompleted on first use and queues the three arguments,
        /// the report ID last.
        /// </summary>
        public void ExportFDAServerAsync(string strApplicationData, string strSessionToken, string strReportID, object userState) {
            if ((this.ExportFDAServerOperationCompleted == null)) {
                this.ExportFDAServerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnExportFDAServerOperationCompleted);
            }
            this.InvokeAsync("ExportFDAServer", new object[] {
                        strApplicationData,
                        strSessionToken,
                        strReportID}, this.ExportFDAServerOperationCompleted, userState);
        }
        
        /// <summary>
        /// There is no result to pass on, so the event gets the plain AsyncCompletedEventArgs,
        /// carrying only the error, the cancelled flag and the userState. invokeArgs.Results is not
        /// used.
        /// </summary>
        private void OnExportFDAServerOperationCompleted(object arg) {
            if ((this.ExportFDAServerCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ExportFDAServerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends a session token and a notification value under the parameter name
        /// strNotificationPnuemonic, and reads back only the status.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ClearPendingNotifications", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE ClearPendingNotifications(string strApplicationData, string strSessionToken, string strNotificationPnuemonic) {
            object[] results = this.Invoke("ClearPendingNotifications", new object[] {
                        strApplicationData,
                        strSessionToken,
                        strNotificationPnuemonic});
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts ClearPendingNotifications without a userState.
        /// </summary>
        public void ClearPendingNotificationsAsync(string strApplicationData, string strSessionToken, string strNotificationPnuemonic) {
            this.ClearPendingNotificationsAsync(strApplicationData, strSessionToken, strNotificationPnuemonic, null);
        }
        
        /// <summary>
        /// Caches ClearPendingNotificationsOperationCompleted on first use and queues the three
        /// arguments.
        /// </summary>
        public void ClearPendingNotificationsAsync(string strApplicationData, string strSessionToken, string strNotificationPnuemonic, object userState) {
            if ((this.ClearPendingNotificationsOperationCompleted == null)) {
                this.ClearPendingNotificationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnClearPendingNotificationsOperationCompleted);
            }
            this.InvokeAsync("ClearPendingNotifications", new object[] {
                        strApplicationData,
                        strSessionToken,
                        strNotificationPnuemonic}, this.ClearPendingNotificationsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises ClearPendingNotificationsCompleted with a status-only reply.
        /// </summary>
        private void OnClearPendingNotificationsOperationCompleted(object arg) {
            if ((this.ClearPendingNotificationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ClearPendingNotificationsCompleted(this, new ClearPendingNotificationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same as ClearPendingNotifications without the notification argument: two arguments,
        /// status only in reply.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ClearAllPendingNotifications", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE ClearAllPendingNotifications(string strApplicationData, string strSessionToken) {
            object[] results = this.Invoke("ClearAllPendingNotifications", new object[] {
                        strApplicationData,
                        strSessionToken});
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts ClearAllPendingNotifications without a userState.
        /// </summary>
        public void ClearAllPendingNotificationsAsync(string strApplicationData, string strSessionToken) {
            this.ClearAllPendingNotificationsAsync(strApplicationData, strSessionToken, null);
        }
        
        /// <summary>
        /// Caches ClearAllPendingNotificationsOperationCompleted on first use and queues the two
        /// arguments.
        /// </summary>
        public void ClearAllPendingNotificationsAsync(string strApplicationData, string strSessionToken, object userState) {
            if ((this.ClearAllPendingNotificationsOperationCompleted == null)) {
                this.ClearAllPendingNotificationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnClearAllPendingNotificationsOperationCompleted);
            }
            this.InvokeAsync("ClearAllPendingNotifications", new object[] {
                        strApplicationData,
                        strSessionToken}, this.ClearAllPendingNotificationsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises ClearAllPendingNotificationsCompleted with a status-only reply.
        /// </summary>
        private void OnClearAllPendingNotificationsOperationCompleted(object arg) {
            if ((this.ClearAllPendingNotificationsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ClearAllPendingNotificationsCompleted(this, new ClearAllPendingNotificationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes the same three arguments as ClearPendingNotifications, but the reply adds one
        /// integer count at slot 1 after the status.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPendingNotificationsCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE GetPendingNotificationsCount(string strApplicationData, string strSessionToken, string strNotificationPnuemonic, out int iCount) {
            object[] results = this.Invoke("GetPendingNotificationsCount", new object[] {
                        strApplicationData,
                        strSessionToken,
                        strNotificationPnuemonic});
            // Unboxes slot 1 as int. The service reply must carry an integer in that position.
            iCount = ((int)(results[1]));
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts GetPendingNotificationsCount without a userState.
        /// </summary>
        public void GetPendingNotificationsCountAsync(string strApplicationData, string strSessionToken, string strNotificationPnuemonic) {
            this.GetPendingNotificationsCountAsync(strApplicationData, strSessionToken, strNotificationPnuemonic, null);
        }
        
        /// <summary>
        /// Caches GetPendingNotificationsCountOperationCompleted on first use and queues the three
        /// arguments.
        /// </summary>
        public void GetPendingNotificationsCountAsync(string strApplicationData, string strSessionToken, string strNotificationPnuemonic, object userState) {
            if ((this.GetPendingNotificationsCountOperationCompleted == null)) {
                this.GetPendingNotificationsCountOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetPendingNotificationsCountOperationCompleted);
            }
            this.InvokeAsync("GetPendingNotificationsCount", new object[] {
                        strApplicationData,
                        strSessionToken,
                        strNotificationPnuemonic}, this.GetPendingNotificationsCountOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the two-slot reply into GetPendingNotificationsCountCompletedEventArgs.
        /// </summary>
        private void OnGetPendingNotificationsCountOperationCompleted(object arg) {
            if ((this.GetPendingNotificationsCountCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetPendingNotificationsCountCompleted(this, new GetPendingNotificationsCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Like Load, but with no session token, no read-only flag and no lock key. Three arguments
        /// go out, and the reply holds the status and the XML text in slots 0 and 1.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LoadReadOnly", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE LoadReadOnly(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, out string strXMLData) {
            // Only three entries go out; this call carries no session token.
            object[] results = this.Invoke("LoadReadOnly", new object[] {
                        strApplicationData,
                        eObjectType,
                        strObjectKey});
            strXMLData = ((string)(results[1]));
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts LoadReadOnly without a userState.
        /// </summary>
        public void LoadReadOnlyAsync(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey) {
            this.LoadReadOnlyAsync(strApplicationData, eObjectType, strObjectKey, null);
        }
        
        /// <summary>
        /// Caches LoadReadOnlyOperationCompleted on first use and queues the three arguments.
        /// </summary>
        public void LoadReadOnlyAsync(string strApplicationData, eGI_OBJECT_TYPE eObjectType, string strObjectKey, object userState) {
            if ((this.LoadReadOnlyOperationCompleted == null)) {
                this.LoadReadOnlyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoadReadOnlyOperationCompleted);
            }
            this.InvokeAsync("LoadReadOnly", new object[] {
                        strApplicationData,
                        eObjectType,
                        strObjectKey}, this.LoadReadOnlyOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the two-slot reply into LoadReadOnlyCompletedEventArgs.
        /// </summary>
        private void OnLoadReadOnlyOperationCompleted(object arg) {
            if ((this.LoadReadOnlyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.LoadReadOnlyCompleted(this, new LoadReadOnlyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends three arguments and receives a 23-slot reply: the status at slot 0 and 22 integers
        /// at slots 1 to 22. The integers follow the out parameter order, from iCountRecorders to
        /// iWeekAvgExtractionECGUploadMinutes.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSiteInformation", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE GetSiteInformation(string strApplicationData, string strSessionToken, string strSiteID, out int iCountRecorders, out int iCountComputers, out int iCountAndroid, out int lCountHolterAcquire, out int iCountHolterUpload, out int iCountHolterFULL, out int iCountECGUpload, out int iCountECGFULL, out int iCountSnippetECGUpload, out int iCountSnippetECGFULL, out int iCountExtractionECGUpload, out int iCountExtractionECGFULL, out int iCountPatients, out int iCountUsers, out int iAvgHolterUploadMinutes, out int iAvgECGUploadMinutes, out int iAvgSnippetECGUploadMinutes, out int iAvgExtractionECGUploadMinutes, out int iWeekAvgHolterUploadMinutes, out int iWeekAvgECGUploadMinutes, out int iWeekAvgSnippetECGUploadMinutes, out int iWeekAvgExtractionECGUploadMinutes) {
            // The site ID is the last argument, after the session token.
            object[] results = this.Invoke("GetSiteInformation", new object[] {
                        strApplicationData,
                        strSessionToken,
                        strSiteID});
            // Each index equals the out parameter's position in the list plus one. For example,
            // iCountPatients is the 13th out parameter, so it reads slot 13. Inserting or removing
            // one out parameter means shifting every later index, or values land in the wrong
            // outputs without any error.
            iCountRecorders = ((int)(results[1]));
            iCountComputers = ((int)(results[2]));
            iCountAndroid = ((int)(results[3]));
            // lCountHolterAcquire is declared int like its neighbours, so it is unboxed as int
            // from slot 4.
            lCountHolterAcquire = ((int)(results[4]));
            iCountHolterUpload = ((int)(results[5]));
            iCountHolterFULL = ((int)(results[6]));
            iCountECGUpload = ((int)(results[7]));
            iCountECGFULL = ((int)(results[8]));
            iCountSnippetECGUpload = ((int)(results[9]));
            iCountSnippetECGFULL = ((int)(results[10]));
            iCountExtractionECGUpload = ((int)(results[11]));
            iCountExtractionECGFULL = ((int)(results[12]));
            iCountPatients = ((int)(results[13]));
            iCountUsers = ((int)(results[14]));
            // From here the slots hold the eight average values. The first four are read from
            // slots 15 to 18, and the four iWeekAvg values from slots 19 to 22.
            iAvgHolterUploadMinutes = ((int)(results[15]));
            iAvgECGUploadMinutes = ((int)(results[16]));
            iAvgSnippetECGUploadMinutes = ((int)(results[17]));
            iAvgExtractionECGUploadMinutes = ((int)(results[18]));
            iWeekAvgHolterUploadMinutes = ((int)(results[19]));
            iWeekAvgECGUploadMinutes = ((int)(results[20]));
            iWeekAvgSnippetECGUploadMinutes = ((int)(results[21]));
            iWeekAvgExtractionECGUploadMinutes = ((int)(results[22]));
            // The status is read last but comes from slot 0.
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts GetSiteInformation without a userState.
        /// </summary>
        public void GetSiteInformationAsync(string strApplicationData, string strSessionToken, string strSiteID) {
            this.GetSiteInformationAsync(strApplicationData, strSessionToken, strSiteID, null);
        }
        
        /// <summary>
        /// Caches GetSiteInformationOperationCompleted on first use and queues the three arguments.
        /// </summary>
        public void GetSiteInformationAsync(string strApplicationData, string strSessionToken, string strSiteID, object userState) {
            if ((this.GetSiteInformationOperationCompleted == null)) {
                this.GetSiteInformationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSiteInformationOperationCompleted);
            }
            this.InvokeAsync("GetSiteInformation", new object[] {
                        strApplicationData,
                        strSessionToken,
                        strSiteID}, this.GetSiteInformationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the 23-slot reply into GetSiteInformationCompletedEventArgs, whose Results array
        /// keeps the same indexes as the blocking method.
        /// </summary>
        private void OnGetSiteInformationOperationCompleted(object arg) {
            if ((this.GetSiteInformationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSiteInformationCompleted(this, new GetSiteInformationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends a computer name instead of a site ID. The reply has 18 slots: the status, then 17
        /// integers starting with lCountHolterAcquire. It carries no recorder, computer, Android,
        /// patient or user counts.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetComputerInformation", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE GetComputerInformation(string strApplicationData, string strSessionToken, string strComputerName, out int lCountHolterAcquire, out int iCountHolterUpload, out int iCountHolterFULL, out int iCountECGUpload, out int iCountECGFULL, out int iCountSnippetECGUpload, out int iCountSnippetECGFULL, out int iCountExtractionECGUpload, out int iCountExtractionECGFULL, out int iAvgHolterUploadMinutes, out int iAvgECGUploadMinutes, out int iAvgSnippetECGUploadMinutes, out int iAvgExtractionECGUploadMinutes, out int iWeekAvgHolterUploadMinutes, out int iWeekAvgECGUploadMinutes, out int iWeekAvgSnippetECGUploadMinutes, out int iWeekAvgExtractionECGUploadMinutes) {
            object[] results = this.Invoke("GetComputerInformation", new object[] {
                        strApplicationData,
                        strSessionToken,
                        strComputerName});
            // Indexes here start one lower than the same names in GetSiteInformation. For example,
            // lCountHolterAcquire is slot 1 here but slot 4 there, so index lists cannot be copied
            // between the two methods.
            lCountHolterAcquire = ((int)(results[1]));
            iCountHolterUpload = ((int)(results[2]));
            iCountHolterFULL = ((int)(results[3]));
            iCountECGUpload = ((int)(results[4]));
            iCountECGFULL = ((int)(results[5]));
            iCountSnippetECGUpload = ((int)(results[6]));
            iCountSnippetECGFULL = ((int)(results[7]));
            iCountExtractionECGUpload = ((int)(results[8]));
            iCountExtractionECGFULL = ((int)(results[9]));
            // The eight averages fill slots 10 to 17: the four overall values first, then the four
            // iWeekAvg values.
            iAvgHolterUploadMinutes = ((int)(results[10]));
            iAvgECGUploadMinutes = ((int)(results[11]));
            iAvgSnippetECGUploadMinutes = ((int)(results[12]));
            iAvgExtractionECGUploadMinutes = ((int)(results[13]));
            iWeekAvgHolterUploadMinutes = ((int)(results[14]));
            iWeekAvgECGUploadMinutes = ((int)(results[15]));
            iWeekAvgSnippetECGUploadMinutes = ((int)(results[16]));
            iWeekAvgExtractionECGUploadMinutes = ((int)(results[17]));
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts GetComputerInformation without a userState.
        /// </summary>
        public void GetComputerInformationAsync(string strApplicationData, string strSessionToken, string strComputerName) {
            this.GetComputerInformationAsync(strApplicationData, strSessionToken, strComputerName, null);
        }
        
        /// <summary>
        /// Caches GetComputerInformationOperationCompleted on first use and queues the three
        /// arguments.
        /// </summary>
        public void GetComputerInformationAsync(string strApplicationData, string strSessionToken, string strComputerName, object userState) {
            if ((this.GetComputerInformationOperationCompleted == null)) {
                this.GetComputerInformationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetComputerInformationOperationCompleted);
            }
            this.InvokeAsync("GetComputerInformation", new object[] {
                        strApplicationData,
                        strSessionToken,
                        strComputerName}, this.GetComputerInformationOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the 18-slot reply into GetComputerInformationCompletedEventArgs.
        /// </summary>
        private void OnGetComputerInformationOperationCompleted(object arg) {
            if ((this.GetComputerInformationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetComputerInformationCompleted(this, new GetComputerInformationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes no session token. It sends six arguments, two of them integers (free space and
        /// device type). The reply has five slots: status, XML text, then three booleans.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ComputerPing", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE ComputerPing(string strApplicationData, string strComputerName, string strFTSLastError, int iFreeSpace, string strTimeZone, int iDeviceType, out string strXMLData, out bool bOffline, out bool bArchived, out bool bDeepCleanClient) {
            // The integer arguments go out boxed in the array, at positions 4 and 6, matching the
            // parameter list.
            object[] results = this.Invoke("ComputerPing", new object[] {
                        strApplicationData,
                        strComputerName,
                        strFTSLastError,
                        iFreeSpace,
                        strTimeZone,
                        iDeviceType});
            // Slot 1 is the XML text. Slots 2 to 4 are unboxed as bool in the order bOffline,
            // bArchived, bDeepCleanClient.
            strXMLData = ((string)(results[1]));
            bOffline = ((bool)(results[2]));
            bArchived = ((bool)(results[3]));
            bDeepCleanClient = ((bool)(results[4]));
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts ComputerPing without a userState.
        /// </summary>
        public void ComputerPingAsync(string strApplicationData, string strComputerName, string strFTSLastError, int iFreeSpace, string strTimeZone, int iDeviceType) {
            this.ComputerPingAsync(strApplicationData, strComputerName, strFTSLastError, iFreeSpace, strTimeZone, iDeviceType, null);
        }
        
        /// <summary>
        /// Caches ComputerPingOperationCompleted on first use and queues the six arguments in the
        /// blocking method's order.
        /// </summary>
        public void ComputerPingAsync(string strApplicationData, string strComputerName, string strFTSLastError, int iFreeSpace, string strTimeZone, int iDeviceType, object userState) {
            if ((this.ComputerPingOperationCompleted == null)) {
                this.ComputerPingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnComputerPingOperationCompleted);
            }
            this.InvokeAsync("ComputerPing", new object[] {
                        strApplicationData,
                        strComputerName,
                        strFTSLastError,
                        iFreeSpace,
                        strTimeZone,
                        iDeviceType}, this.ComputerPingOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the five-slot reply into ComputerPingCompletedEventArgs.
        /// </summary>
        private void OnComputerPingOperationCompleted(object arg) {
            if ((this.ComputerPingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ComputerPingCompleted(this, new ComputerPingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends only the application data, with no session token, and reads back only the status.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ReportNotificationProcess", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE ReportNotificationProcess(string strApplicationData) {
            object[] results = this.Invoke("ReportNotificationProcess", new object[] {
                        strApplicationData});
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts ReportNotificationProcess without a userState.
        /// </summary>
        public void ReportNotificationProcessAsync(string strApplicationData) {
            this.ReportNotificationProcessAsync(strApplicationData, null);
        }
        
        /// <summary>
        /// Caches ReportNotificationProcessOperationCompleted on first use and queues the single
        /// argument.
        /// </summary>
        public void ReportNotificationProcessAsync(string strApplicationData, object userState) {
            if ((this.ReportNotificationProcessOperationCompleted == null)) {
                this.ReportNotificationProcessOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReportNotificationProcessOperationCompleted);
            }
            this.InvokeAsync("ReportNotificationProcess", new object[] {
                        strApplicationData}, this.ReportNotificationProcessOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises ReportNotificationProcessCompleted with a status-only reply.
        /// </summary>
        private void OnReportNotificationProcessOperationCompleted(object arg) {
            if ((this.ReportNotificationProcessCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReportNotificationProcessCompleted(this, new ReportNotificationProcessCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends the application data and session token and reads back only the status.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ClearPendingJobs", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE ClearPendingJobs(string strApplicationData, string strSessionToken) {
            object[] results = this.Invoke("ClearPendingJobs", new object[] {
                        strApplicationData,
                        strSessionToken});
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts ClearPendingJobs without a userState.
        /// </summary>
        public void ClearPendingJobsAsync(string strApplicationData, string strSessionToken) {
            this.ClearPendingJobsAsync(strApplicationData, strSessionToken, null);
        }
        
        /// <summary>
        /// Caches ClearPendingJobsOperationCompleted on first use and queues the two arguments.
        /// </summary>
        public void ClearPendingJobsAsync(string strApplicationData, string strSessionToken, object userState) {
            if ((this.ClearPendingJobsOperationCompleted == null)) {
                this.ClearPendingJobsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnClearPendingJobsOperationCompleted);
            }
            this.InvokeAsync("ClearPendingJobs", new object[] {
                        strApplicationData,
                        strSessionToken}, this.ClearPendingJobsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises ClearPendingJobsCompleted with a status-only reply.
        /// </summary>
        private void OnClearPendingJobsOperationCompleted(object arg) {
            if ((this.ClearPendingJobsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ClearPendingJobsCompleted(this, new ClearPendingJobsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unlike every other operation here, the first argument is strKey rather than
        /// strApplicationData. Four arguments go out, one of them an integer. The reply holds the
        /// status and one string, strParam4, at slot 1.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Method1", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public eGI_STATUS_VALUE Method1(string strKey, string strParam1, int iParam2, string strParam3, out string strParam4) {
            object[] results = this.Invoke("Method1", new object[] {
                        strKey,
                        strParam1,
                        iParam2,
                        strParam3});
            // The single out string sits at slot 1.
            strParam4 = ((string)(results[1]));
            return ((eGI_STATUS_VALUE)(results[0]));
        }
        
        /// <summary>
        /// Starts Method1 without a userState.
        /// </summary>
        public void Method1Async(string strKey, string strParam1, int iParam2, string strParam3) {
            this.Method1Async(strKey, strParam1, iParam2, strParam3, null);
        }
        
        /// <summary>
        /// Caches Method1OperationCompleted on first use and queues the four arguments.
        /// </summary>
        public void Method1Async(string strKey, string strParam1, int iParam2, string strParam3, object userState) {
            if ((this.Method1OperationCompleted == null)) {
                this.Method1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnMethod1OperationCompleted);
            }
            this.InvokeAsync("Method1", new object[] {
                        strKey,
                        strParam1,
                        iParam2,
                        strParam3}, this.Method1OperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the two-slot reply into Method1CompletedEventArgs.
        /// </summary>
        private void OnMethod1OperationCompleted(object arg) {
            if ((this.Method1Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.Method1Completed(this, new Method1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the base class and exposes cancellation on this type. It cancels the pending
        /// async call that was started with this same userState object. Calls started with a null
        /// userState cannot be targeted this way.
        /// </summary>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        /// <summary>
        /// Returns true only for an absolute address whose host text is localhost, in any letter
        /// case, and whose port is 1024 or above. Both the constructor and the Url setter use it to
        /// decide on default credentials.
        /// </summary>
        private bool IsLocalFileSystemWebService(string url) {
            // A null or empty address counts as not local and is never parsed. That is why the
            // constructor's first Url assignment, while base.Url is still unset, cannot throw
            // here.
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            // The Uri constructor throws UriFormatException for a relative or malformed address. A
            // bad settings value therefore makes the proxy's constructor throw at this point.
            System.Uri wsUri = new System.Uri(url);
            // Port is the explicit port or the scheme default. Example: an http address on
            // localhost with no port gets 80 and returns false, while port 8080 returns true. A
            // numeric loopback address returns false, because only the host text is compared, not
            // what it resolves to.
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}

#pragma warning restore 1591
