/*
 * Holds state shared by the editor's methods: the dictionary, the remote-actions object that
 * Settings replaces, settings, the trip being edited, a re-entry flag and the tracking code.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Timers;
using NewCustomerApplication.RecorderUploaderService;
using CustomerClasses.Domain;
using CustomerClasses.Domain.Dictionaries;
using NewCustomerApplication.Tools;
using NewCustomerApplication.Tools.Common;
using NewCustomerApplication.Tools.Settings;
using NewCustomerApplication.Tools.Language;

namespace NewCustomerApplication.Controls
{
    using log4net;

    public partial class RecorderDataEditor : UserControl {
        #region Variables

        private Dictionary _dictionary;
        private RemoteActions _remoteActions;
        private DefaultShippingData _shippingData = new DefaultShippingData();
        private NetworkSettings _settings = new NetworkSettings();
        private TripInfo _recorderData;
        /// <summary>
        /// Set while a Bind method refills a combo box, so the TextChanged that the refill raises
        /// returns at once.
        /// </summary>
        private Boolean _updating = false;
        private static ILog _logger = LogManager.GetLogger(typeof(RecorderDataEditor));

        #endregion

        #region Methods

        #region GetPreRegistered Recorder

        /// <summary>
        /// Set from the pre-registered recorder, and replaced when the user picks another existing
        /// trip before upload.
        /// </summary>
        private String _trackingCode = "";

        #endregion

        #endregion
    }

}
