using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using Lorsalix.App.Common;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    public class SerialPortHelperTests
    {
        // Mono lists /dev/ttyS*, /dev/ttyUSB* and /dev/ttyACM* as serial ports. A socat pseudo-terminal linked
        // there is listed, but Mono 6.8 cannot open it (the modem line ioctl fails on a pty), so it stands in
        // for a port that does not open; the machine's UART /dev/ttyS0 is the port that opens.
        [Fact]
        public void OnlyPortsThatOpenAreAvailable()
        {
            var link = "/dev/ttyUSB" + Process.GetCurrentProcess().Id;
            var socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + link + " pty,raw,echo=0") { UseShellExecute = false });
            try
            {
                for (var i = 0; i < 100 && !File.Exists(link); i++) Thread.Sleep(20);
                Assert.Contains(link, SerialPort.GetPortNames());

                var ports = SerialPortHelper.GetAvailablePorts();
                Assert.DoesNotContain(link, ports);
                Assert.Contains("/dev/ttyS0", ports);
                Assert.False(SerialPortHelper.CanOpenPort(link));
                Assert.True(SerialPortHelper.CanOpenPort("/dev/ttyS0"));
            }
            finally
            {
                socat.Kill();
                socat.WaitForExit();
                File.Delete(link);
            }
        }
    }
}
