using System;
using System.Collections;
using System.Linq;
using NewCustomerApplication.Messages;
using NewCustomerApplication.Tools.Language;
using NewCustomerApplication.Tools;

namespace NewCustomerApplication.Tools
{
    /// <summary>
    /// Holds up to six trip recordings for overlay, with currentDevice tracking the one last
    /// fetched or left selected after a removal.
    /// </summary>
    public class DevicesList
    {
        #region Attributes
        #region Public
        /// <summary>
        /// Untyped list; every element is cast to TripInfoWithFileName, so only that type may be
        /// added.
        /// </summary>
        public System.Collections.ArrayList devices = new System.Collections.ArrayList();
        public TripInfoWithFileName currentDevice = new TripInfoWithFileName();
        #endregion
        #endregion
        #region Methods
        #region Public
        /// <summary>
        /// This method checks the tripInfoWithFileName, and asks to save them if they were not saved
        /// </summary>
        /// <param name="tripInfoWithFileName"></param>
        public static void CheckAndSave(TripInfoWithFileName tripInfoWithFileName)
        {
            CheckAndSave(tripInfoWithFileName, false);
        }
        /// <summary>
        ///     This method checks the tripInfoWithFileName, and asks to save them if they were not saved
        /// </summary>
        /// <param name="tripInfoWithFileName"></param>
        /// <param name="previous"></param>
        public static void CheckAndSave(TripInfoWithFileName tripInfoWithFileName, bool previous)
        {
            // Already saved trips pass through without any prompt.
            if (!tripInfoWithFileName.isSaved)
            {

                string message = Language.Language.DO_YOU_WANT_TO_SAVE_DATA;
                // The previous flag only switches the prompt text; the saving step is the same.
                if (previous)
                {
                    message = Language.Language.DO_YOU_WANT_TO_SAVE_DATA_PREVIOUS;
                }
                if (AppMessages.ShowQuestion(String.Format(message, tripInfoWithFileName.tripInfo.referenceNumber, tripInfoWithFileName.tripInfo.serialNumber)))
                {
                    CommonActions commonActions = new CommonActions();
                    // The path from the save is stored so the trip knows where its data now lives.
                    tripInfoWithFileName.path = commonActions.SaveAndUpdateList(tripInfoWithFileName.tripInfo);
                }
            }
        
        }
        /// <summary>
        /// This method return if the device passed as parameter is in the list
        /// </summary>
        /// <param name="tripInfoWF"></param>
        /// <returns></returns>
        public bool IsDeviceAlreadyInList(TripInfoWithFileName tripInfoWF)
        {
            foreach (TripInfoWithFileName  devInList in devices)
            {
                // Serial numbers are compared after trimming, so "A1 " and "A1" count as the same
                // device when reference numbers match.
                if (devInList.tripInfo.referenceNumber == tripInfoWF.tripInfo.referenceNumber
                    && tripInfoWF.tripInfo.serialNumber.Trim()== devInList.tripInfo.serialNumber.Trim())
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Adds a device to the list
        /// </summary>
        /// <param name="tripInfoWithFileName"></param>
        public void Add(TripInfoWithFileName tripInfoWithFileName)
        {
            // The limit of six is checked before duplicates, so a full list reports the maximum
            // even for a repeated trip.
            if (devices.Count >= 6)
            {
                AppMessages.ShowError(
                    String.Format(
                        NewCustomerApplication.Tools.Language.Language.MAXIMUM_EXCEDEED, 6));
                return;
            }

            if (IsDeviceAlreadyInList(tripInfoWithFileName))
            {
                AppMessages.ShowError(NewCustomerApplication.Tools.Language.Language.YOU_CANNOT_OVERLAY_THE_SAME);
                return;
            }
            devices.Add(tripInfoWithFileName);
        }
        /// <summary>
        ///     This method saves all unsaved elements from the list
        /// </summary>
        /// <param name="prev"></param>
        public void SaveUnsaved(bool prev)
        {
            foreach (TripInfoWithFileName tfn in this.devices)
            {
                CheckAndSave(tfn, prev);
            }
        }
        /// <summary>
        ///     Clears the list
        /// </summary>
        public void Clear()
        {
            // Unsaved trips are offered for saving before they are dropped; declining still clears
            // them.
            SaveUnsaved(true);
            devices.Clear();
        }
        /// <summary>
        ///     Removes a device at the index position
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            // An index outside the list is ignored, leaving the list and currentDevice unchanged.
            if (this.devices.Count > index && index >= 0)
            {
                if (devices.Count > 0)
                {
                    TripInfoWithFileName tfn = devices[index] as TripInfoWithFileName;
                    // The save prompt must come before removal, while the trip is still reachable.
                    CheckAndSave(tfn);
                    devices.RemoveAt(index);
                    // Selection moves to the item that slid into the removed slot, else to the new
                    // last item, else to an empty trip; removing index 2 of 3 selects the new
                    // index 1.
                    if (devices.Count > index)
                        currentDevice = devices[index] as TripInfoWithFileName;
                    else
                        if (devices.Count > 0)
                            currentDevice = devices[devices.Count - 1] as TripInfoWithFileName;
                        else
                            currentDevice = new TripInfoWithFileName();
                }
                else
                    currentDevice = new TripInfoWithFileName();
            }
        }
        /// <summary>
        /// Retruns the biggest number of the aitems after stop
        /// </summary>
        /// <returns></returns>
        public int GetMaxCountAfterStop()
        {
            // Starting at zero means an empty list, or trips with no samples, gives 0.
            int max = 0;
            foreach (TripInfoWithFileName tfn in devices)
            {
                // Compares countOfSpecialSamples; GetMaxCountBeforeStop uses countOfSamples
                // instead.
                if (tfn.tripInfo.countOfSpecialSamples > max)
                {
                    max = tfn.tripInfo.countOfSpecialSamples;
                }
            }
            return max;
        }
        /// <summary>
        ///   Retruns the biggest number of the aitems before stop
        /// </summary>
        /// <returns></returns>
        public int GetMaxCountBeforeStop()
        {
            int max = 0;
            foreach (TripInfoWithFileName tfn in devices)
            {
                if (tfn.tripInfo.countOfSamples > max)
                {
                    max = tfn.tripInfo.countOfSamples;
                }
            }
            return max;
        }
        /// <summary>
        ///   Get the item retrieved at position index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public TripInfoWithFileName GetAt(int index)
        {
            // Reading an item also makes it the current device; an out-of-range index throws.
            currentDevice = devices[index] as TripInfoWithFileName;
            return currentDevice;
        }
        #endregion
        #endregion
    }
}
