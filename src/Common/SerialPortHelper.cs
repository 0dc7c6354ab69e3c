/*
 * Finds serial ports that can be opened right now. Each port name the system reports is opened at
 * 115200 baud and closed again. A name whose open throws, for example because another process
 * holds the port, is dropped.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;

#endregion

namespace Lorsalix.App.Common
{
    public class SerialPortHelper
    {
        public static IList<string> GetAvailablePorts()
        {
            var availablePorts = SerialPort.GetPortNames();

            return availablePorts.Where(CanOpenPort).ToList();
        }

        public static bool CanOpenPort(string port)
        {
            try
            {
                using (var testPort = new SerialPort {PortName = port, BaudRate = 115200})
                {
                    testPort.Open();
                    testPort.Close();

                    return true;
                }
            }
            catch (Exception)
            {
                //exception is thrown when port is blocked                
            }

            return false;
        } 
    }
}
