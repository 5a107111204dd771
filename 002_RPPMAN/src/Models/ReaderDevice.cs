/*
 * Lists reader devices and turns a selected name into a SerialPort. The list always starts with a
 * fixed keyboard-mode HID entry, followed by each Plug and Play entity whose WMI Caption contains
 * a "(COMn)" suffix. CreateSerialPort resolves a name by exact caption, then by port name, then by
 * caption with the COM suffix removed, and falls back to parsing the name or using it directly.
 * The HID entry yields no serial port.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;

namespace RPPMAN.Models
{
    public class ReaderDevice : IReaderDevice
    {
        private readonly ManagementObject port;

        public ReaderDevice(ManagementObject port)
        {
            this.port = port;
        }
        /// <summary>
        /// Each enumeration queries WMI again, so Find may run the query up to three times.
        /// </summary>
        public static IEnumerable<IReaderDevice> List
        {
            get
            {
                yield return new HIDReaderDevice();
                var myClass = new ManagementClass("Win32_PnPEntity");
                foreach (ManagementObject item in myClass.GetInstances())
                {
                    var device = new ReaderDevice((ManagementObject)item);
                    // Entities whose caption has no "(COMn)" part are skipped.
                    if (device.PortName == null) continue;
                    yield return device;
                }
            }
        }
        public static SerialPort CreateSerialPort(string name)
        {
            var device = Find(name);
            // Keyboard mode reads no serial port, so callers get null here.
            if (device is HIDReaderDevice) return null;
            if (device != null) {
                return new SerialPort(device.PortName);
            }
            var portName = GetPortName(name);
            if (portName != null) {
                return new SerialPort(portName);
            }
            // No COM suffix was found, so the name itself is taken as the port name, e.g. "COM7".
            return new SerialPort(name);
        }
        private static IReaderDevice Find(string name)
        {
            var matched = List.FirstOrDefault(d => d.Caption == name);
            if (matched != null) return matched;
            matched = List.FirstOrDefault(item => item.PortName == name);
            if (matched != null) return matched;
            // Lets "Reader (COM3)" match a device now shown as "Reader (COM5)"; the HID entry
            // never matches at this step.
            matched = List.FirstOrDefault(item => item.IsSameCaptionWithoutPort(name));
            if (matched != null) return matched;
            return null;
        }
        public bool IsSameCaptionWithoutPort(string name)
        {
            // Every "(COMn)" group is removed, so only the rest of both captions is compared.
            var regex = new Regex(@"\((COM\d+)\)");
            var target1 = regex.Replace(name, "");
            var target2 = regex.Replace(this.Caption, "");
            return target1 == target2;
        }
        private static string GetPortName(string caption)
        {
            if (caption == null) return null;
            var regex = new Regex(@"\((COM\d+)\)");
            var matching = regex.Match(caption);
            if (!matching.Success) return null;
            // Group 1 holds the name without parentheses: "USB Serial (COM3)" gives "COM3".
            return matching.Groups[1].Value;
        }
        public string Caption
        {
            get { return (string)port.GetPropertyValue("Caption"); }
        }
        public string PortName
        {
            get { return GetPortName(Caption); }
        }

        public SerialPort CreateSerialPort()
        {
            return new SerialPort(this.PortName);
        }

    }
    public class HIDReaderDevice : IReaderDevice
    {
        public string PortName
        {
            get { return "HID"; }
        }
        public string Caption
        {
            get { return "キーボードモード (HID)"; }
        }

        public bool IsSameCaptionWithoutPort(string name)
        {
            return false;
        }
    }
}
