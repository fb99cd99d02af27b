namespace NewCustomerApplication.Tools.ZoomedTripInfo
{
    /// <summary>
    /// Which samples a table shows: the zoomed range, the samples after or before stop, or the
    /// whole trip (SpatialZoom and AllTrip).
    /// </summary>
    public enum TabularMode
    {
        ZoomedIN,
        AfterStop,
        BeforeStop,
        SpatialZoom,
        AllTrip
    }
}
