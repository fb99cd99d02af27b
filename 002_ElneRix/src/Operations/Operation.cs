/*
 * Base for device commands. Subclasses implement DoAction against a serial port and executor, and
 * the base forwards status text and progress updates to optional listeners.
 */
using log4net;
using ElneRix.IProgressable;
using ElneRix.IStatusable;

namespace ElneRix.Operations
{
    public abstract class Operation : IProgressable.IProgressable
    {
        public delegate void EndHandler(GetInfoOperation op);
        public delegate void SetMaxSamplesHandler(int maxValue);
        public delegate void AddValueHandler(int valueToAdd);

        public PrintStatusDelegate status;
        protected IProgressable.IProgressable _progress;
        protected IStatusable.IStatusable _statusObj;
        public string contextMessage = "";
        public string printInfo;
        private static ILog _logger = LogManager.GetLogger(typeof(Operation));
        public abstract bool DoAction(QCSerial sPort, Executor executor);
        /// <summary>
        /// Sends the text to the delegate and to the status object, each only when it is set; with
        /// neither set, nothing happens.
        /// </summary>
        public void SetStatus(string str)
        {
            if (status != null)
                status(str);
            if (_statusObj != null)
                _statusObj.ShowStatus(str);
        }

        public Operation()
        {
        }
        /// <summary>
        /// Among these constructors only this one sets _progress; with the others the progress
        /// methods below do nothing.
        /// </summary>
        public Operation(IProgressable.IProgressable progress)
            : this()
        {
            this._progress = progress;
        }
        public Operation(PrintStatusDelegate status)
            : this()
        {
            this.status = status;
        }

        /// <summary>
        /// Each progress method does nothing when no progress object was given.
        /// </summary>
        public void SetMaximum(int value)
        {
            if (_progress != null)
                _progress.SetMaximum(value);
        }

        public void AddValue(int value)
        {
            if (_progress != null)
                _progress.AddValue(value);
        }


        public void Clear()
        {
            if (_progress != null)
                _progress.Clear();
        }

        public void Hide()
        {
            if (_progress != null)
                _progress.Hide();            
        }
    }
}
