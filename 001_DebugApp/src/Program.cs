/*
 * Runs a console loop that turns each typed line into an operation for the Executor. Input
 * containing "exit", or the end of input, ends all download sessions and stops the loop. Input
 * containing "open" searches for the connected device port. Lines starting with r or c read or
 * clear 32 bytes at a hex address, and any other line is parsed as hex and sent as raw bytes. Any
 * exception inside a command is reported as an invalid command, and the loop keeps running.
 */
using System;
using ElneRix.Operations;
using ElneRix;
using System.Collections.Generic;

namespace DebugApp
{
    class Program
    {
        Executor _executor;
        static void Main(string[] args)
        {
            Console.WriteLine("Commands: exit, open, 00-FE-01-00-05-A1(write bytes),");
            Console.WriteLine("r01-00 (read 32 byte from), c01-00 (clear 32 byte from)");
            var exit = "exit";
            var open = "open";
            while(true)
            {
                var command = Console.ReadLine();

                try
                {
                    // IndexOf matches anywhere in the line, so any input containing "exit" ends
                    // the loop and closes all download sessions first; so does the end of input.
                    if (command == null || command.IndexOf(exit) > -1)
                    {
                        Executor.EndAllDownloadSessions();
                        break;
                    }
                    else if (command.IndexOf(open) > -1)
                    {
                        // Creates the executor for "com1" with a status callback that discards
                        // every message. An empty port string prints nothing.
                        string port = Executor.GetExecutorInstance("com1", new PrintStatusDelegate((str) =>  {
                        })).FindDeviceConnectedPort();
                        if (port != "")
                        {
                            Console.WriteLine("Opened port: " + port);
                        }
                    }
                    else
                    {
                        if (command.IndexOf("r") == 0)
                        {
                            // Replace strips every 'r' and dash, so "r01-00" becomes "0100" and
                            // then the bytes {0x01, 0x00}.
                            var addrArray = StrToByteArray(command.Replace("r", "").Replace("-", ""));
                            short address;
                            if (addrArray.Length == 2)
                            {
                                // ToInt16 uses machine byte order, so on a little-endian machine
                                // the first typed byte is the low byte: "r01-00" gives address 1.
                                // With more than two bytes, only the first two are used.
                                address = BitConverter.ToInt16(addrArray, 0);
                            }
                            else
                            {
                                // A single byte gets a zero high byte, so "r05" gives address 5.
                                // Empty input makes addrArray[0] throw, and the catch reports it
                                // as an invalid command.
                                address = BitConverter.ToInt16(new byte[] { addrArray[0], 0 }, 0);
                            }
                            var operation = new GetDataOperation(address);
                            // The packet is printed before execution, and the R line is printed
                            // only when Execute returns true.
                            Console.WriteLine("W:" + BitConverter.ToString(operation.GetPacket().GetBytesArr()));
                            if (Executor.GetExecutorInstance().Execute(operation))
                            {
                                Console.WriteLine("R:" + BitConverter.ToString(operation.ReadPacket.GetBytesArr()));

                            }

                        }
                        else if(command.IndexOf("c") == 0)
                        {
                            // Address parsing matches the read branch, with 'c' stripped in place
                            // of 'r'.
                            var addrArray = StrToByteArray(command.Replace("c", "").Replace("-", ""));
                            short address;
                            if (addrArray.Length == 2)
                            {
                                address = BitConverter.ToInt16(addrArray, 0);
                            }
                            else
                            {
                                address = BitConverter.ToInt16(new byte[] { addrArray[0], 0 }, 0);
                            }
                            var operation = new Fill32BytesFromAddressOperation(address, 0);
                            Console.WriteLine("W:" + BitConverter.ToString(operation.GetPacket().GetBytesArr()));
                            if (Executor.GetExecutorInstance().Execute(operation))
                            {
                                // Only success or failure is reported; no response bytes are shown
                                // for a clear.
                                Console.WriteLine("ok" );

                            }
                            else
                            {
                                Console.WriteLine("fail");
                            }
                        } 
                        else
                        {
                            // Any line that is not exit, open, r or c is sent as raw bytes.
                            var strCommand = command.Replace("-", "");
                            var operation = new WriteRawDataOperation(StrToByteArray(strCommand));
                            if (Executor.GetExecutorInstance().Execute(operation))
                            {
                                Console.WriteLine("Response: " + BitConverter.ToString(operation.readBytes));
                            }
                            else
                            {
                                Console.WriteLine("No response for command: " + command);
                            }
                        }
                        
                    }
                }
                catch (Exception)
                {
                    // Catches parse failures from StrToByteArray, such as odd length, lowercase or
                    // non-hex pairs, along with errors thrown by the operations.
                    Console.WriteLine("Invalid command: " + command);
                }
            }
        }
        /// <summary>
        /// Builds a lookup of the 256 uppercase two-digit keys "00" to "FF" on every call, then
        /// maps each pair of characters, so "FE01" gives {0xFE, 0x01}. A lowercase or non-hex pair
        /// throws KeyNotFoundException, and an odd length makes Substring throw.
        /// </summary>
        public static byte[] StrToByteArray(string str)
        {
            var dic = new Dictionary<string, byte>();
            for (int i = 0; i <= 0xff; i++)
            {
                dic.Add(i.ToString("X2"), (byte)i);
            }

            List<byte> list = new List<byte>();
            for (int i = 0; i < str.Length; i += 2)
            {
                list.Add(dic[str.Substring(i, 2)]);
            }

            return list.ToArray();
        }
    }
}
