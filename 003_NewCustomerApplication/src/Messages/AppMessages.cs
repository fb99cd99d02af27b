using log4net;
using NewCustomerApplication.Controls.Messages;
using NewCustomerApplication.Tools.Language;

using System;
using System.Windows.Forms;

namespace NewCustomerApplication.Messages
{
    // this class describes the messages to be displayed for the operator
    // commonly through a simple MessageBox element.
    public class AppMessages
    {
        public enum MessagePosition { Default, Center }
        private static ILog _logger = LogManager.GetLogger(typeof(AppMessages));

        /// <summary>
        /// Single shared popup reused by every ShowMessage call.
        /// </summary>
        public static MessageForm messageForm = new MessageForm();

        public AppMessages() { }

        /// <summary>
        /// Displays a simple messagebox
        /// </summary>
        /// <param name="messageText">string contaning the message to be displayed</param>
        public static void ShowSimpleMessage(string messageText)
        {
            MessageBox.Show(messageText, "Freight Monitor Console");
        }

        /// <summary>
        /// Shows a 'please wait' type messagebox to the operator
        /// </summary>
        /// <param name="messageText">string containing message to be displayed</param>
        public static void ShowMessage(string messageText)
        {
            ShowMessage(messageText, -1, -1);
        }

        public static void ShowMessage(string messageText, MessagePosition position, Form parent)
        {
            // -1 means keep the form's current position; only non-negative values are applied
            // below.
            int x = -1, y = -1;

            switch (position)
            {
                case MessagePosition.Center:
                    // Centres a 200 by 50 box on the parent, e.g. parent Left 100, Width 800 gives
                    // x = 100 + 400 - 100 = 400. Throws if parent is null when Center is chosen.
                    x = (parent.Left + (parent.Width / 2)) - (200 / 2);
                    y = (parent.Top + (parent.Height / 2)) - (50 / 2);
                    break;

                default:
                    break;
            }

            ShowMessage(messageText, x, y);
        }

        public static void ShowMessage(string messageText, int left, int top)
        {
            // Recreates the shared popup only when the field was set to null; a disposed but
            // non-null form is reused as is.
            if (messageForm == null)
                messageForm = new MessageForm();

            if (left >= 0)
                messageForm.Left = left;

            if (top >= 0)
                messageForm.Top = top;

            // Show is non-modal, so the caller keeps running while the popup stays up until
            // HideMessage.
            messageForm.Show();
            messageForm.lblMessage.Text = messageText;
            messageForm.Refresh();
            // Pumps pending window messages so the label repaints before the caller starts
            // blocking work.
            Application.DoEvents();
        }

        //Show detailed error messages only form update aplication errors
        public static void ShowErrorWithTroubleshooting(string errorText, Form formOwner)
        {
            // Modal; blocks until the operator closes the troubleshooting dialog, then disposed.
            using (DownloadErrorDialog userDataDownloadError = new DownloadErrorDialog(errorText))
                userDataDownloadError.ShowDialog(formOwner);
        }

        /// <summary>
        /// Hides the 'please wait' message to the operator.
        /// </summary>
        public static void HideMessage()
        {
            // Hides rather than closes, so the same form instance is shown again on the next call.
            messageForm.Hide();
        }

        /// <summary>
        /// Shows the standard 'error' messagebox..
        /// </summary>
        /// <param name="errorText">string containing the error to be displayed to the operator</param>
        public static void ShowError(string errorText)
        {
            MessageBox.Show(errorText, Language.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Shows the standard information messagebox.
        /// </summary>
        /// <param name="simpleText">string containing the message to be displayed to the operator</param>
        public static void ShowExclamation(string simpleText)
        {
            ShowExclamation(simpleText, null);
        }

        public static void ShowExclamation(string simpleText, IWin32Window owner)
        {
            // A null owner leaves the box without an owner window.
            MessageBox.Show(owner, simpleText, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Shows a messagebox inquiring a Yes/No response
        /// </summary>
        /// <param name="questionText">string to be displayed to the operator</param>
        /// <returns>true if yes, false otherwise.</returns>
        public static bool ShowQuestion(string questionText)
        {
            // Closing the box any way other than Yes counts as false.
            return (MessageBox.Show(questionText, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
        }

        /// <summary>
        /// Shows a simple messagebox with a warning icon
        /// </summary>
        /// <param name="simpleText">string to be displayed to the operator</param>
        public static void ShowSimple(string simpleText)
        {
            MessageBox.Show(simpleText, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
