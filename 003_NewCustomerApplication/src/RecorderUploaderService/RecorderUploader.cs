// Client of the recorder upload web service, written by hand: the service description is not
// available, so this file fixes the contract a server must follow.
//
// SOAP 1.1, document/literal, wrapped, XML namespace "http://tempuri.org/" for every element.
// Url: <scheme>://<host>/webservices/RecorderUploader.asmx (RemoteActions builds it from
// NetworkSettings.ServiceUrl; the default comes from Properties.Settings).
// Each call is a POST with SOAPAction "http://tempuri.org/<Method>" and the body
//     <Method xmlns="http://tempuri.org/"><param1>..</param1><param2>..</param2>..</Method>
// with one element per parameter, named as the parameter below, in the order below. Values:
// string as text, byte[] as base64, Guid as "xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx", long as a
// number, DateTime as xsd:dateTime, bool as "true"/"false".
// The answer body is <MethodResponse xmlns="http://tempuri.org/"><MethodResult>..</MethodResult>
// </MethodResponse>; a void method answers an empty <MethodResponse/>. A structured result holds
// one element per field of its class below (e.g. <Success>true</Success><ErrorMessage/>...), an
// UploadResults value is its member name. A server error is a SOAP Fault.
//
// Methods (payloads are 004 ZipCompressor zips):
//   AddState(stateId) / DeleteState(stateId)         open / drop the progress state of a client
//   GetState(stateId) -> RecorderUploadState          progress of the running request
//   DownloadDictionaries(login, password, stateId) -> byte[]            entry "Dictionary"
//   DownloadDictionaryItemsForRecorder(login, password, serialNumber, startDate, stateId) -> byte[]
//   GetPreRegisteredRecorderData(login, password, serialNumber, startDate, stateId) -> byte[]
//                                                     entry "PreRegistered", or empty when none
//   UploadDictionaries(login, password, dictionary, stateId) -> byte[]  server dictionaries back
//   GetAvailableTrips(login, password, serialNumber, startDate, stateId) -> byte[]
//                                                     entry "ExistingTrips"
//   UploadRecorderData(login, password, recorder, trackingCode, stateId) -> RecorderUploadResult
//                                                     recorder: entry "RecorderData"
//   UploadRecorder(recorder, overwrite) -> UploadRecorderResult   anonymous upload, no login
using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace NewCustomerApplication.RecorderUploaderService
{
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "RecorderUploaderSoap", Namespace = RecorderUploader.ServiceNamespace)]
    public class RecorderUploader : SoapHttpClientProtocol
    {
        public const string ServiceNamespace = "http://tempuri.org/";

        public RecorderUploader()
        {
            this.Url = global::NewCustomerApplication.Properties.Settings.Default.ApplicationStart_RecorderUploaderService_RecorderUploader;
        }

        [SoapDocumentMethod(ServiceNamespace + "AddState", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void AddState(Guid stateId)
        {
            this.Invoke("AddState", new object[] { stateId });
        }

        [SoapDocumentMethod(ServiceNamespace + "DeleteState", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void DeleteState(Guid stateId)
        {
            this.Invoke("DeleteState", new object[] { stateId });
        }

        [SoapDocumentMethod(ServiceNamespace + "GetState", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RecorderUploadState GetState(Guid stateId)
        {
            object[] results = this.Invoke("GetState", new object[] { stateId });
            return (RecorderUploadState)results[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "DownloadDictionaries", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] DownloadDictionaries(string login, string password, Guid stateId)
        {
            object[] results = this.Invoke("DownloadDictionaries", new object[] { login, password, stateId });
            return (byte[])results[0];
        }

        public IAsyncResult BeginDownloadDictionaries(string login, string password, Guid stateId, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("DownloadDictionaries", new object[] { login, password, stateId }, callback, asyncState);
        }

        public byte[] EndDownloadDictionaries(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (byte[])results[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "DownloadDictionaryItemsForRecorder", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] DownloadDictionaryItemsForRecorder(string login, string password, long serialNumber, DateTime startDate, Guid stateId)
        {
            object[] results = this.Invoke("DownloadDictionaryItemsForRecorder", new object[] { login, password, serialNumber, startDate, stateId });
            return (byte[])results[0];
        }

        public IAsyncResult BeginDownloadDictionaryItemsForRecorder(string login, string password, long serialNumber, DateTime startDate, Guid stateId, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("DownloadDictionaryItemsForRecorder", new object[] { login, password, serialNumber, startDate, stateId }, callback, asyncState);
        }

        public byte[] EndDownloadDictionaryItemsForRecorder(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (byte[])results[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetPreRegisteredRecorderData", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetPreRegisteredRecorderData(string login, string password, long serialNumber, DateTime startDate, Guid stateId)
        {
            object[] results = this.Invoke("GetPreRegisteredRecorderData", new object[] { login, password, serialNumber, startDate, stateId });
            return (byte[])results[0];
        }

        public IAsyncResult BeginGetPreRegisteredRecorderData(string login, string password, long serialNumber, DateTime startDate, Guid stateId, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetPreRegisteredRecorderData", new object[] { login, password, serialNumber, startDate, stateId }, callback, asyncState);
        }

        public byte[] EndGetPreRegisteredRecorderData(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (byte[])results[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "UploadDictionaries", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] UploadDictionaries(string login, string password, byte[] dictionary, Guid stateId)
        {
            object[] results = this.Invoke("UploadDictionaries", new object[] { login, password, dictionary, stateId });
            return (byte[])results[0];
        }

        public IAsyncResult BeginUploadDictionaries(string login, string password, byte[] dictionary, Guid stateId, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("UploadDictionaries", new object[] { login, password, dictionary, stateId }, callback, asyncState);
        }

        public byte[] EndUploadDictionaries(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (byte[])results[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetAvailableTrips", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetAvailableTrips(string login, string password, long serialNumber, DateTime startDate, Guid stateId)
        {
            object[] results = this.Invoke("GetAvailableTrips", new object[] { login, password, serialNumber, startDate, stateId });
            return (byte[])results[0];
        }

        public IAsyncResult BeginGetAvailableTrips(string login, string password, long serialNumber, DateTime startDate, Guid stateId, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetAvailableTrips", new object[] { login, password, serialNumber, startDate, stateId }, callback, asyncState);
        }

        public byte[] EndGetAvailableTrips(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (byte[])results[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "UploadRecorderData", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public RecorderUploadResult UploadRecorderData(string login, string password, byte[] recorder, string trackingCode, Guid stateId)
        {
            object[] results = this.Invoke("UploadRecorderData", new object[] { login, password, recorder, trackingCode, stateId });
            return (RecorderUploadResult)results[0];
        }

        public IAsyncResult BeginUploadRecorderData(string login, string password, byte[] recorder, string trackingCode, Guid stateId, AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("UploadRecorderData", new object[] { login, password, recorder, trackingCode, stateId }, callback, asyncState);
        }

        public RecorderUploadResult EndUploadRecorderData(IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return (RecorderUploadResult)results[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "UploadRecorder", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public UploadRecorderResult UploadRecorder(byte[] recorder, bool overwrite)
        {
            object[] results = this.Invoke("UploadRecorder", new object[] { recorder, overwrite });
            return (UploadRecorderResult)results[0];
        }
    }

    /// <summary>
    /// Answer of an upload with a login: the tracking code and permalink of the trip on the site.
    /// </summary>
    [XmlType(Namespace = RecorderUploader.ServiceNamespace)]
    public class RecorderUploadResult
    {
        public bool Success;
        public string ErrorMessage;
        public string TrackingCode;
        public string Permalink;
    }

    /// <summary>
    /// Progress of the request running under a state id, with its last log line.
    /// </summary>
    [XmlType(Namespace = RecorderUploader.ServiceNamespace)]
    public class RecorderUploadState
    {
        public int TotalSteps;
        public int CurrentStep;
        public string Log;
    }

    /// <summary>
    /// Answer of an anonymous upload.
    /// </summary>
    [XmlType(Namespace = RecorderUploader.ServiceNamespace)]
    public class UploadRecorderResult
    {
        public UploadResults result;
        public string error;
    }

    [XmlType(Namespace = RecorderUploader.ServiceNamespace)]
    public enum UploadResults
    {
        uploaded,
        uploadError,
        recorederAlreadyUploaded
    }
}
