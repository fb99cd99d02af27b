/*
 * Wraps a recorder upload web service client so the application can merge dictionaries with the
 * server, fetch pre-registered recorder data and existing trips, and upload recorder data, both as
 * blocking calls and through Begin/End asynchronous calls. The constructor builds the service URL
 * and proxy from the network settings and registers a state GUID with the service. Later calls
 * pass that same GUID, and Dispose tries to delete it. Asynchronous results arrive in private
 * Finished callbacks, which decompress the returned bytes, merge or wrap them, and raise the
 * matching event with any caught exception carried in an EventArgsWithException subclass. When the
 * settings say work offline or anonymous upload, the dictionary, pre-registered and trip Start
 * methods raise their events at once with empty results instead of calling the service.
 */
using System;
using System.Net;
using System.Windows.Forms;
using CustomerClasses.Domain;
using CustomerClasses.Domain.Dictionaries;
using NewCustomerApplication.RecorderUploaderService;
using NewCustomerApplication.Tools.Settings;
using CustomerClasses.ZipCompress;
using Dictionary = CustomerClasses.Domain.Dictionaries.Dictionary;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using NewCustomerApplication.Messages;
using TripInfo = CustomerClasses.Domain.TripInfo;

namespace NewCustomerApplication.Tools.Common
{
    /// <summary>
    /// Base event data for every RemoteActions event; a null Exception means the operation finished
    /// without a caught exception, including the offline short-circuit cases.
    /// </summary>
    class EventArgsWithException : EventArgs
    {
        private Exception _exception;

        public EventArgsWithException(Exception exception)
        {
            _exception = exception;
        }

        public Exception Exception { get { return _exception; } }
    }

    /// <summary>
    /// The callers in RemoteActions never pass a null recorder: offline, an empty response or a
    /// failed call all yield a freshly constructed PreRegisteredRecorder, so handlers must check
    /// Exception rather than Recorder to detect failure.
    /// </summary>
    class GetPreRegisteredRecorderEventArgs : EventArgsWithException
    {
        private PreRegisteredRecorder _recorder;
        public GetPreRegisteredRecorderEventArgs(PreRegisteredRecorder recorder, Exception exception)
            : base(exception)
        {
            _recorder = recorder;
        }

        public PreRegisteredRecorder Recorder
        {
            get
            {
                return _recorder;
            }
        }
    }

    /// <summary>
    /// Values are copied from the service's RecorderUploadResult; when the End call threw, both
    /// strings and the error message are null and Success is false. Unlike the other values,
    /// SilentMode can be changed after construction.
    /// </summary>
    class UploadRecorderEventArgs : EventArgsWithException
    {
        private string _trackingCode;
        private string _permalink;
        private bool _success;
        private string _errorMessage;

        public UploadRecorderEventArgs( 
            string trackingCode, 
            string permalink,
            bool success,
            string errorMessage,
            Exception exception
            , bool silentMode)
            : base(exception)
        {
            _trackingCode = trackingCode;
            _permalink = permalink;
            _success = success;
            _errorMessage = errorMessage;            
            SilentMode = silentMode;
        }

        public string TrackingCode { get { return _trackingCode; } }
        public string Permalink { get { return _permalink; } }
        public bool Success { get { return _success; } }
        public string ErrorMessage { get { return _errorMessage; } }

        public  bool SilentMode{get;set;}
    }

    /// <summary>
    /// RemoteActions passes an empty array rather than null when offline or when the call fails.
    /// </summary>
    class ExistingTripsEventArgs : EventArgsWithException
    {
        private ExistingRecorderDataItem[] _recorderData;

        public ExistingTripsEventArgs(ExistingRecorderDataItem[] recorderData, Exception exception)
            : base(exception)
        {
            _recorderData = recorderData;
        }

        public ExistingRecorderDataItem[] RecorderData { get { return _recorderData; } }
    }

    class RemoteActions : IDisposable
    {
        readonly log4net.ILog _logger =
        log4net.LogManager.GetLogger(typeof(RemoteActions));

        private NetworkSettings _settings;
        private RecorderUploader _service = new RecorderUploader();
        /// <summary>
        /// Matches the shape of both dictionary End methods, so one completion callback can finish
        /// either download.
        /// </summary>
        private delegate byte[] EndDownloadDictionaryDelegate(IAsyncResult asyncResult);
        /// <summary>
        /// Set by each dictionary Start method just before its Begin call, because
        /// MergeDictionaryFinished invokes whatever End method this holds when the result arrives.
        /// </summary>
        private EndDownloadDictionaryDelegate _caller;
        
        /// <summary>
        /// Generated once per instance, registered in the constructor, sent with almost every
        /// service call, and deleted in Dispose.
        /// </summary>
        private Guid _stateId = Guid.NewGuid();        

        public event EventHandlerWithException LocalDictionaryMerged;
        public event GetPreRegisteredRecorderEventHandler PreRegisteredRecorderGot;
        public event EventHandlerWithException RemoteDictionaryMerged;        
        public event ExistingTripsEventHandler ExistingTripsGot;
        public event UploadRecorderEventHandler RecorderUploaded;

        /// <summary>
        /// When working offline and not forced, it returns before any URL, proxy or state setup, so
        /// the service keeps its default URL and no state is registered; the Start methods then
        /// rely on the offline check instead.
        /// </summary>
        public RemoteActions(NetworkSettings settings,bool forceConnect,bool silentMode)
        {
            _settings = settings;
            if (_settings.WorkOffline && !forceConnect) return;            
           
            try
            {
                // Validate Web Service URL
                bool httpsRequested = _settings.ServiceUrl.StartsWith("https://", StringComparison.Ordinal);
                string strHostName = Regex.Replace(_settings.ServiceUrl, @"(^https?://)|(/$)", "");
                string strScheme = httpsRequested || strHostName.Equals("www.uploadservice.example", StringComparison.OrdinalIgnoreCase) ? "https" : "http";
                _service.Url = string.Format("{0}://{1}/webservices/RecorderUploader.asmx", strScheme, strHostName);
                var permission = new WebPermission(NetworkAccess.Connect, _service.Url);
                permission.AddPermission(NetworkAccess.Accept, _service.Url);
                // Demand throws a SecurityException if connect or accept access to this URL is not
                // granted; that lands in the general catch, which disposes the client and
                // rethrows.
                permission.Demand();

            if (_settings.Proxy.UseProxy)
            {

                ICredentials credentials;
                if (!_settings.Proxy.UseGlobal)
                {
                    string[] loginSplit = Regex.Split(_settings.Proxy.ProxyLogin, @"\\");
                    if (loginSplit.Length > 1)
                    {
                        credentials = new NetworkCredential(
                            loginSplit[1].Trim(),
                            _settings.Proxy.ProxyPassword.Trim(),
                            loginSplit[0].Trim());
                    }
                    else
                    {
                        credentials = new NetworkCredential(
                            _settings.Proxy.ProxyLogin.Trim(),
                            _settings.Proxy.ProxyPassword.Trim());
                    }
                }
                else
                {
                    // A global proxy authenticates as the current process's user rather than with
                    // the stored login.
                    credentials = CredentialCache.DefaultCredentials;
                }

                var proxy =
                    _settings.Proxy.UseGlobal
                    ? WebProxy.GetDefaultProxy()
                    : new WebProxy(
                        _settings.Proxy.ProxyAddress,
                        int.Parse(_settings.Proxy.ProxyPort));
                proxy.Credentials = credentials;

                _service.Proxy = proxy;

            }
            // Reached only when URL validation and proxy setup have succeeded, so the state is
            // registered only for a fully configured client.
            _service.AddState(_stateId);
        }
        catch (WebException ex)
        {
            // The proxy is kept: this instance is still returned, and its Dispose releases it.
            _logger.Error(ex);            
            // Answering Yes switches the shared settings object to offline, so the Start methods
            // and GetState short-circuit from then on. Either way the exception is swallowed and
            // construction completes.
            if (!silentMode && MessageBox.Show("Could not connect to web service. Would you like to work offline?"
                , "Error connecting to server"
                , MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
            {                
                _settings.WorkOffline = true;
            }
        }
        catch (Exception ex)
        {
            // Any other failure disposes the client and propagates, so the caller never receives
            // an instance.
            _service.Dispose();
            _logger.Error(ex);
            if (!silentMode)
            {             
             AppMessages.ShowError(ex.Message);
            }
            throw ex;
        }
        }

        /// <summary>
        /// The merged result arrives via LocalDictionaryMerged. In the offline case the event fires
        /// synchronously with a null exception, so callers can always wait on the event in the same
        /// way.
        /// </summary>
        public void StartMergeDictionaryForRecorder(Dictionary localDictionary,long serial,DateTime startDate)
        {
            if (_settings.WorkOffline || _settings.AnonymousUpload)
            {
                if (LocalDictionaryMerged != null) LocalDictionaryMerged(this,
                    new EventArgsWithException(null));
                return;
            }
            try
            {                
                // Must be assigned before the Begin call, because the callback reads it to finish
                // the download.
                _caller = _service.EndDownloadDictionaryItemsForRecorder;
                AsyncCallback callback = MergeDictionaryFinished;                
                // localDictionary travels as the async state and is read back from
                // result.AsyncState in MergeDictionaryFinished.
                _service.BeginDownloadDictionaryItemsForRecorder( _settings.IMATLogin, _settings.IMATPassword, serial,startDate,_stateId,
                    callback,localDictionary);
            }
            catch (WebException ex)
            {
                _logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Shared completion for both dictionary downloads. Failures from the End call,
        /// decompression or Merge are logged and handed to the event instead of being thrown, since
        /// no caller is on the stack to catch them.
        /// </summary>
        private void MergeDictionaryFinished(IAsyncResult result)
        {
            Dictionary localDictionary = result.AsyncState as Dictionary;
            var _compressor = new ZipCompressor();
            Exception exception = null;
            try
            {
                var buffer = _caller(result);
                var dict = _compressor.DecompressDictionaries(buffer);
                localDictionary.Merge(dict);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                exception = ex;
            }
            if (LocalDictionaryMerged != null)
                LocalDictionaryMerged(this, new EventArgsWithException(exception));
        }

        /// <summary>
        /// Same flow as StartMergeDictionaryForRecorder, but it downloads all dictionaries without
        /// a serial or date filter and shares its completion callback through _caller.
        /// </summary>
        public void StartMergeDictionary(Dictionary localDictionary)
        {
            if (_settings.WorkOffline || _settings.AnonymousUpload)
            {
                if (LocalDictionaryMerged != null) LocalDictionaryMerged(this,
                    new EventArgsWithException(null));
                return;
            }
            try
            {                
                _caller = _service.EndDownloadDictionaries;
                AsyncCallback callback = MergeDictionaryFinished;
                _service.BeginDownloadDictionaries(_settings.IMATLogin, _settings.IMATPassword, 
                    _stateId
                    , callback, localDictionary);
            }
            catch (WebException ex)
            {
                _logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Blocking version with no offline check; only WebException is caught and logged, so
        /// decompression or merge errors still propagate to the caller.
        /// </summary>
        public void MergeLocalDictionary(Dictionary localDictionary)
        {   
            try
            {   
                var buffer = _service.DownloadDictionaries(_settings.IMATLogin, _settings.IMATPassword,_stateId);
                var _compressor = new ZipCompressor();
                var dict = _compressor.DecompressDictionaries(buffer);
                localDictionary.Merge(dict);
            }
            catch (WebException ex) { _logger.Error(ex); }
            
        }

        /// <summary>
        /// An empty response leaves the default empty recorder, and the event is raised whether or
        /// not the call succeeded.
        /// </summary>
        private void DownloadPreRegisteredDataFinished(IAsyncResult result)
        {

            var _compressor = new ZipCompressor();
            var recorder = new PreRegisteredRecorder();
            Exception exception = null;
            try
            {
                var buffer = _service.EndGetPreRegisteredRecorderData(result);
                if (buffer.Length > 0)
                recorder = _compressor.DecompressPreRegisteredRecorder(buffer);
                
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                exception = ex;
            }
            PreRegisteredRecorderGot(this, new GetPreRegisteredRecorderEventArgs(recorder, exception));            
        }

        /// <summary>
        /// The async state is a throwaway object because the callback needs no context. A
        /// WebException from the Begin call is only logged, and no event is raised for it.
        /// </summary>
        public void StartDownloadPreRegisteredData(long serialNumber,DateTime startDate)
        {
            if (_settings.WorkOffline || _settings.AnonymousUpload)
            {
                PreRegisteredRecorderGot(this, new GetPreRegisteredRecorderEventArgs(new PreRegisteredRecorder(), null));                
                return;
            }
            try
            {
                AsyncCallback callback = DownloadPreRegisteredDataFinished;
                _service.BeginGetPreRegisteredRecorderData(
                    _settings.IMATLogin
                    , _settings.IMATPassword, serialNumber, startDate,_stateId, callback
                    , new object());
               
            }
            catch (WebException ex)
            {
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Blocking version with no offline check; on WebException it logs and returns an empty
        /// recorder.
        /// </summary>
        public PreRegisteredRecorder DownloadPreRegisteredData(long serialNumber, DateTime startDate)
        {
            var recorder = new PreRegisteredRecorder();
            try
            {
                var buffer = _service.GetPreRegisteredRecorderData(
                    _settings.IMATLogin
                    , _settings.IMATPassword, serialNumber, startDate,_stateId);
                var _compressor = new ZipCompressor();
                // As in DownloadPreRegisteredDataFinished, an empty response leaves the recorder empty.
                if (buffer.Length > 0)
                recorder = _compressor.DecompressPreRegisteredRecorder(buffer);
            }
            catch (WebException ex)
            {
                _logger.Error(ex);
            }
            return recorder;
        }

        /// <summary>
        /// The upload response holds the server's dictionaries, which are merged back into the
        /// local one, so one round trip syncs both directions.
        /// </summary>
        private void MergeRemoteDictionaryFinished(IAsyncResult result)
        {
            var _compressor = new ZipCompressor();
            Dictionary localDictionary = result.AsyncState as Dictionary;
            Exception exception = null;
            try
            {
                var buffer = _service.EndUploadDictionaries(result);
                var dict = _compressor.DecompressDictionaries(buffer);
                localDictionary.Merge(dict);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                exception = ex;
            }
            RemoteDictionaryMerged(this, new EventArgsWithException(exception));            
        }

        /// <summary>
        /// The local dictionary is compressed before anything is sent; errors from compression
        /// other than WebException propagate to the caller instead of raising
        /// RemoteDictionaryMerged.
        /// </summary>
        public void StartMergeRemoteDictionary(Dictionary localDictionary)
        {
            if (_settings.WorkOffline || _settings.AnonymousUpload)
            {
                RemoteDictionaryMerged(this, new EventArgsWithException(null));
                return;
            }
            try
            {   
                var _compressor = new ZipCompressor();
                var buffer = _compressor.CompressDictionary(localDictionary);

                AsyncCallback callback = MergeRemoteDictionaryFinished;
                _service.BeginUploadDictionaries(_settings.IMATLogin, _settings.IMATPassword,buffer,_stateId,
                     callback, localDictionary);                
            }
            catch (WebException ex) { _logger.Error(ex); }
        }

        /// <summary>
        /// Blocking two-way sync: it compresses and uploads the local dictionary, then merges the
        /// server's reply into it; only WebException is caught.
        /// </summary>
        public void MergeRemoteDictionary(Dictionary localDictionary)
        {
            try
            {
                var _compressor = new ZipCompressor();
                var localBuffer = _compressor.CompressDictionary(localDictionary);

                var remoteBuffer = _service.UploadDictionaries(_settings.IMATLogin, _settings.IMATPassword,
                    localBuffer,_stateId);
                var dict = _compressor.DecompressDictionaries(remoteBuffer);
                localDictionary.Merge(dict);
            }
            catch (WebException ex) { _logger.Error(ex); }            
        }

        /// <summary>
        /// Starts from an empty array, so a failed End call or decompression still delivers a
        /// non-null array alongside the exception.
        /// </summary>
        private void GetExistingTripsFinished(IAsyncResult result)
        {
            var remoteTrips = new ExistingRecorderDataItem[0];
            var _compressor = new ZipCompressor();
            Exception exception = null;
            try
            {
                var buffer= _service.EndGetAvailableTrips(result);
                remoteTrips = _compressor.DecompressRecorderDataItems(buffer);
            }
            catch (Exception ex) { _logger.Error(ex); exception = ex; }
            var args = new ExistingTripsEventArgs(remoteTrips, exception);
            ExistingTripsGot(this, args);
        }

        /// <summary>
        /// As with the other Start methods, a WebException from the Begin call is only logged, and
        /// ExistingTripsGot is not raised for it.
        /// </summary>
        public void StartGetExistingTrips(long serialNumber,DateTime startDate)
        {
            if (_settings.WorkOffline || _settings.AnonymousUpload)
            {
                var args = new ExistingTripsEventArgs(new ExistingRecorderDataItem[0], null);
                ExistingTripsGot(this, args);
                return;
            }
            try
            {
                AsyncCallback callback = GetExistingTripsFinished;
                _service.BeginGetAvailableTrips( _settings.IMATLogin, _settings.IMATPassword, serialNumber,
                    startDate,_stateId, callback, new object());
            }
            catch (WebException ex) { _logger.Error(ex); }       
        }

        /// <summary>
        /// Blocking version; returns an empty array on WebException and has no offline check.
        /// </summary>
        public ExistingRecorderDataItem[] GetExistingTrips(long serialNumber, DateTime startDate)
        {
            var remoteTrips = new ExistingRecorderDataItem[0];
            try
            {
                var buffer= _service.GetAvailableTrips(_settings.IMATLogin, _settings.IMATPassword, serialNumber,
                    startDate,_stateId);
                var _compressor = new ZipCompressor();
                remoteTrips = _compressor.DecompressRecorderDataItems(buffer);
            }
            catch (WebException ex) { _logger.Error(ex); }
            return remoteTrips;
        }

        /// <summary>
        /// Each field is null-guarded because uploadResult stays null when the End call throws;
        /// SilentMode is always false for events raised here.
        /// </summary>
        private void UploadRecorderDataFinished(IAsyncResult result)
        {
            RecorderUploadResult uploadResult=null;
            Exception exception = null;
            try
            {
                uploadResult=_service.EndUploadRecorderData(result);
            }
            catch (Exception ex) { _logger.Error(ex); exception = ex; }
            RecorderUploaded(this, new UploadRecorderEventArgs(
                uploadResult != null ? uploadResult.TrackingCode : null,
                uploadResult != null ? uploadResult.Permalink : null,
                uploadResult != null && uploadResult.Success,
                uploadResult != null ? uploadResult.ErrorMessage : null, 
                exception,false));
        }

        /// <summary>
        /// Unlike the other Start methods there is no offline or anonymous check, so an upload is
        /// attempted whenever this is called.
        /// </summary>
        public void StartUploadRecorderData(TripInfo recorder,string trackingCode)
        {
           
            var _compressor = new ZipCompressor();
            try
            {
                var buffer = _compressor.CompressRecorder(recorder);
                AsyncCallback callback = UploadRecorderDataFinished;
                _service.BeginUploadRecorderData(_settings.IMATLogin, _settings.IMATPassword, 
                    buffer,trackingCode,_stateId,callback, new object());
            }
            catch (WebException ex)
            {
                _logger.Error(ex);            
            }

        }

        /// <summary>
        /// Returns null when a WebException occurs, so callers must null-check before reading the
        /// result.
        /// </summary>
        public RecorderUploadResult UploadRecorderData(TripInfo recorder,string trackingCode)
        {
            RecorderUploadResult result = null;
            try
            {
                var _compressor = new ZipCompressor();
                var buffer = _compressor.CompressRecorder(recorder);
                result= _service.UploadRecorderData(_settings.IMATLogin, _settings.IMATPassword, 
                    buffer, trackingCode, _stateId);
            }
            catch (WebException ex) { _logger.Error(ex); }
            return result;
        }

        /// <summary>
        /// Sends neither the login nor the state GUID. Every exception, including one from
        /// compression, is converted into an uploadError result, so this method does not throw.
        /// </summary>
        public UploadRecorderResult UploadRecorder(TripInfo recorder,bool overwrite)
        {
            UploadRecorderResult result;
            try
            {
                var _compressor = new ZipCompressor();
                var buffer = _compressor.CompressRecorder(recorder);
                result = _service.UploadRecorder(buffer, overwrite);
            }
            catch (WebException webEx)
            {
                // A WebException is reported as a connectivity problem rather than with the
                // exception text, which the general branch below uses instead.
                result = new UploadRecorderResult()
                {
                    error = "Cannot connect to ALSALIN service, " +
                    "the cause of the problem " +
                    "may be No Internet connection or Firewall restriction",
                    result = UploadResults.uploadError
                };
                _logger.Error(webEx);
            }
            catch (Exception ex)
            {
                result =  new UploadRecorderResult()
                {
                    error = ex.ToString()
                    ,
                    result = UploadResults.uploadError
                };
                _logger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Offline or anonymous, it returns a new empty state without contacting the service, since
        /// no state may have been registered.
        /// </summary>
        public RecorderUploadState GetState()
        {
            if (_settings.WorkOffline || _settings.AnonymousUpload)
            {
                return new RecorderUploadState();
            }
            return _service.GetState(_stateId);
        }


        #region IDisposable Members

        /// <summary>
        /// DeleteState errors are ignored so the client is still disposed, for example when the
        /// constructor returned early and never registered the state.
        /// </summary>
        public void Dispose()
        {
            try
            {
                _service.DeleteState(_stateId);
            }
            catch (Exception) { }
            _service.Dispose();
        }

        #endregion
    }
}
