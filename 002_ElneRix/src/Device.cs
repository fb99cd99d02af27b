/*
 * Keeps a process-wide Device object that records the operations run against a recorder and
 * answers questions from those records. Operations are appended through AddOperation or
 * AddOperations, then looked up by type or, for GetDataOperation, by address. Adding a
 * GetTypeOfRecorderOperation also updates the static RecorderType. GetFirmwareDate and
 * GetIsReusable read these records, and GetFirmwareDate runs a new type query through the executor
 * when none is recorded. DeviceInstance stays null until CreateDevice is called.
 */
using log4net;
using System.Collections.Generic;
using System;
using ElneRix.Operations;
using ElneRix.RecorderType;

namespace ElneRix
{
    public class Device
    {
        public static readonly DateTime BoomerangFirstFirmwareDate = new DateTime(2011, 12, 22);
        private PrintStatusDelegate status;
        /// <summary>
        /// Operations are kept in the order they were added; lookups scan from the front, so the
        /// earliest match wins.
        /// </summary>
        private List<object> _lastOperations;
        private Executor executor;

        /// <summary>
        /// Static and shared by all Device instances; AddOperation sets it whenever it receives a
        /// GetTypeOfRecorderOperation.
        /// </summary>
        public static ElneRix.RecorderType.RecorderType RecorderType { get; set; }

        public static Device DeviceInstance;

        /// <summary>
        /// Creates singleton instance of device
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static Device CreateDevice(PrintStatusDelegate status, Executor executor)
        {
            // Each call replaces DeviceInstance, so an earlier instance and its recorded
            // operations are no longer reachable through it.
            DeviceInstance = new Device(status, executor);
            return DeviceInstance;
        }

        private Device(PrintStatusDelegate status, Executor executor)
        {
            this.status = status;
            _lastOperations = new List<object>();
            this.executor = executor;
        }

        public void AddOperation(Operation operation)
        {
            if (operation is GetTypeOfRecorderOperation)
            {
                var op = operation as GetTypeOfRecorderOperation;
                RecorderType = op.RecorderTypeExt;
            }
            _lastOperations.Add(operation);
        }

        public void AddOperations(IEnumerable<object> operations)
        {
            // Unlike AddOperation, this does not update RecorderType. An operation already recorded
            // is not added again.
            foreach (var operation in operations)
            {
                if (!_lastOperations.Contains(operation))
                    _lastOperations.Add(operation);
            }
        }

        /// <summary>
        /// Starts the process of the temperatures reading
        /// </summary>
        public void StartTest()
        {
            // Uses its own executor for port COM1 instead of the executor field; the cast throws
            // InvalidCastException if that instance is not an ExecutorWithoutEnd.
            ExecutorWithoutEnd executor = (ExecutorWithoutEnd)Executor.GetExecutorInstance("COM1", status);
            status(ElneRix.Tools.Language.Language.STARTING___);
            executor.Execute(new StartTestOperation());
            status(ElneRix.Tools.Language.Language.ENDING___);
        }

        /// <summary>
        /// Returns the firmware date
        /// </summary>
        /// <returns></returns>
        public DateTime GetFirmwareDate()
        {
            var OpGetTypeOfRecorder = GetLastOperationByType<GetTypeOfRecorderOperation>();
            if (OpGetTypeOfRecorder == null)
            {
                OpGetTypeOfRecorder = new GetTypeOfRecorderOperation();

                // After a successful run the list is searched again, so this only succeeds if
                // executing the operation recorded it here. If Execute returns false, the date is
                // read from the new, unrecorded operation.
                if (executor.Execute(OpGetTypeOfRecorder))
                {
                    OpGetTypeOfRecorder = GetLastOperationByType<GetTypeOfRecorderOperation>();
                    if (OpGetTypeOfRecorder == null)
                        throw new Exception("Cannot detect firmware date");
                }

            }

            return OpGetTypeOfRecorder.FirmwareDate;
        }

        public bool GetIsReusable()
        {
            // Boomerang USB recorders and firmware older than BoomerangFirstFirmwareDate are not
            // reusable. Because || short-circuits, BoomerangUsb skips GetFirmwareDate; otherwise
            // that call may query the device or throw.
            if (RecorderType == ElneRix.RecorderType.RecorderType.BoomerangUsb ||  GetFirmwareDate() < BoomerangFirstFirmwareDate)
                return false;
            
            // A recorded behavior-flags answer takes precedence over the info answer; with neither
            // recorded, an exception is thrown.
            var behaviorFlagsOperation = GetLastOperationByType<GetBehaviorFlagsOperation>();
            if (behaviorFlagsOperation != null)
                return behaviorFlagsOperation.IsReusable;

            var op = GetLastOperationByType<GetInfoOperation>();
            if (op != null)
                return op.isReusable;

            if (behaviorFlagsOperation == null && op == null)
                throw new Exception("Cannot detect behavior flag");

            return false;
        }

        /// <summary>
        /// Fetches first object by type from performed operations
        /// </summary>
        /// <typeparam name="T">type to search by</typeparam>
        /// <returns></returns>
        public T GetLastOperationByType<T>()
        {
            // Returns the earliest recorded entry of type T, not the most recent. With no match it
            // returns default(T), which is null for reference types.
            foreach (var obj in _lastOperations)
            {
                if (obj is T)
                    return (T)obj;
            }

            return default(T);
        }

        /// <summary>
        /// Checks if specific operation was performed before in the main loop
        /// </summary>
        /// <typeparam name="T">operation type</typeparam>
        /// <returns></returns>
        public bool LastOperationByTypePerformed<T>()
        {
            foreach (var obj in _lastOperations)
            {
                if (obj is T)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the packet read by a performed GetDataOperation at the given address
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        public Packets.Packet GetDataOperationResult(int addr)
        {
            foreach (var op in _lastOperations)
            {
                // The first GetDataOperation recorded for addr wins; null means no read at that
                // address was recorded.
                if (op is GetDataOperation && (op as GetDataOperation).Address == addr)
                    return (op as GetDataOperation).ReadPacket;
            }
            return null;
        }

    }
}
