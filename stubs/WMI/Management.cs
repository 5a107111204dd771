// Stand-in for WMI (System.Management), the Windows service that ReaderDevice asks for the
// Win32_PnPEntity devices to find the QR reader's serial port, off Windows, where Mono's
// System.Management is not implemented. It lists this machine's serial ports (as
// SerialPort.GetPortNames finds them: /dev/ttyS*, /dev/ttyUSB*, /dev/ttyACM*) as PnP entities
// whose Caption names a COM port as Windows does: /dev/ttyS0 is "通信ポート (COM1)", a USB port
// takes the next numbers after the last ttyS port.
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementClass
    {
        private readonly string className;

        public ManagementClass(string path)
        {
            this.className = path;
        }

        /// <summary>
        /// The instances of the class: for Win32_PnPEntity, one a serial port.
        /// </summary>
        public IEnumerable<ManagementObject> GetInstances()
        {
            if (className != "Win32_PnPEntity")
                throw new NotSupportedException("WMI class " + className);

            var ports = SerialPort.GetPortNames()
                .Select(name => Regex.Match(name, @"^/dev/tty(S|USB|ACM)(\d+)$"))
                .Where(m => m.Success)
                .OrderBy(m => m.Groups[1].Value).ThenBy(m => int.Parse(m.Groups[2].Value))
                .ToList();
            var next = ports.Where(m => m.Groups[1].Value == "S").Select(m => int.Parse(m.Groups[2].Value) + 2).DefaultIfEmpty(1).Max();
            foreach (var port in ports)
            {
                int com;
                string caption;
                switch (port.Groups[1].Value)
                {
                    case "S":
                        com = int.Parse(port.Groups[2].Value) + 1;
                        caption = "通信ポート";
                        break;
                    case "ACM":
                        com = next++;
                        caption = "USB シリアル デバイス";
                        break;
                    default:
                        com = next++;
                        caption = "USB Serial Port";
                        break;
                }
                yield return new ManagementObject(string.Format("{0} (COM{1})", caption, com));
            }
        }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public ManagementObject(string caption)
        {
            properties["Caption"] = caption;
        }

        public object GetPropertyValue(string propertyName)
        {
            return properties[propertyName];
        }
    }
}
