namespace NewCustomerApplication.Tools.Common
{
    /// <summary>
    /// Handlers of the RemoteActions events; a non-null Exception in the arguments marks failure.
    /// </summary>
    delegate void EventHandlerWithException(object sender, EventArgsWithException e);
    delegate void GetPreRegisteredRecorderEventHandler(object sender, GetPreRegisteredRecorderEventArgs e);
    delegate void ExistingTripsEventHandler(object sender, ExistingTripsEventArgs e);
    delegate void UploadRecorderEventHandler(object sender, UploadRecorderEventArgs e);
}
