using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Lorsalix.App.Common.Loggers;
using Lorsalix.App.IO.Common;

namespace Lorsalix.App.IO.Maco
{
    /// <summary>
    /// The devices of a DALI line: control gear and control devices, each keyed by short address.
    /// </summary>
    public class MacoDevices : IMacoDevices
    {
        public MacoDevices()
        {
            ControlGears = new Dictionary<short, IMacoDevice>();
            ControlDevices = new Dictionary<short, IMacoDevice>();
        }

        public IDictionary<short, IMacoDevice> ControlGears { get; set; }

        public IDictionary<short, IMacoDevice> ControlDevices { get; set; }

        /// <summary>
        /// Reads the devices written by SaveAsXml. A missing or unreadable file is logged and gives null.
        /// </summary>
        public IMacoDevices LoadXml(string fileName)
        {
            try
            {
                return FromXml(XElement.Load(fileName));
            }
            catch (Exception ex)
            {
                AppLoggerService.DefaultService.Error(string.Format("Unable to load the devices from '{0}'.", fileName), ex);
                return null;
            }
        }

        /// <summary>
        /// Writes the devices with their settings, one element per device named by its class.
        /// </summary>
        public void SaveAsXml(IMacoDevices device, string fileName)
        {
            ToXml(device).Save(fileName);
        }

        internal static XElement ToXml(IMacoDevices devices)
        {
            return new XElement("MacoDevices", devices.ControlGears.Values.Concat(devices.ControlDevices.Values).Select(WriteObject));
        }

        internal static IMacoDevices FromXml(XElement element)
        {
            MacoDevices devices = new MacoDevices();

            foreach (XElement device in element.Elements())
            {
                devices.AddDevice((IMacoDevice)ReadObject(device, null));
            }

            return devices;
        }

        /// <summary>
        /// The settings of an object are its properties kept in a field of their own name, settable or a list:
        /// properties computed from others (Delay1, IsPIREnabled, LEDColor of a switch...) are left out.
        /// </summary>
        private static IEnumerable<PropertyInfo> Settings(Type type)
        {
            return type.GetProperties().Where(property =>
                (property.GetSetMethod() != null || property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(IList<>))
                && property.DeclaringType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Any(field => string.Equals(field.Name, "_" + property.Name, StringComparison.OrdinalIgnoreCase)));
        }

        private static XElement WriteObject(object item)
        {
            XElement element = new XElement(item.GetType().Name);

            foreach (PropertyInfo property in Settings(item.GetType()))
            {
                object value = property.GetValue(item, null);

                if (value != null)
                {
                    element.Add(new XElement(property.Name, WriteValue(value)));
                }
            }

            return element;
        }

        private static object WriteValue(object value)
        {
            if (value is IList)
            {
                return ((IList)value).Cast<object>().Select(item => item is IConvertible ? new XElement("Item", WriteValue(item)) : WriteValue(item));
            }

            if (value is IConvertible)
            {
                return value is double ? ((double)value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
            }

            return WriteObject(value);
        }

        /// <summary>
        /// Fills the item, or a new object of the element's class, from the element. Lists are filled in place.
        /// </summary>
        private static object ReadObject(XElement element, object item)
        {
            item = item ?? Activator.CreateInstance(typeof(MacoDevices).Assembly.GetType(typeof(MacoDevices).Namespace + "." + element.Name.LocalName, true));

            foreach (XElement child in element.Elements())
            {
                PropertyInfo property = item.GetType().GetProperty(child.Name.LocalName);
                IList list = property.GetValue(item, null) as IList;

                if (list != null)
                {
                    ReadList(child, list);
                }
                else
                {
                    property.SetValue(item, ReadValue(child, property.PropertyType), null);
                }
            }

            return item;
        }

        private static void ReadList(XElement element, IList list)
        {
            Type itemType = list.GetType().GetGenericArguments()[0];
            XElement[] items = element.Elements().ToArray();

            if (typeof(IConvertible).IsAssignableFrom(itemType))
            {
                list.Clear();

                foreach (XElement item in items)
                {
                    list.Add(ReadValue(item, itemType));
                }
            }
            else
            {
                for (int index = 0; index < items.Length; index++)
                {
                    ReadObject(items[index], list[index]);
                }
            }
        }

        private static object ReadValue(XElement element, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;

            if (!typeof(IConvertible).IsAssignableFrom(type))
            {
                return ReadObject(element.Elements().Single(), null);
            }

            return type.IsEnum ? Enum.Parse(type, element.Value) : Convert.ChangeType(element.Value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The two devices trade their addresses. A missing device leaves its address free.
        /// </summary>
        public void SwapAddress(byte address1, byte address2, bool isExtended)
        {
            IDictionary<short, IMacoDevice> devices = GetDictionary(isExtended);
            IMacoDevice device1 = GetDevice(address1, isExtended);
            IMacoDevice device2 = GetDevice(address2, isExtended);

            devices.Remove(address1);
            devices.Remove(address2);

            if (device1 != null)
            {
                device1.Address = address2;
                devices[address2] = device1;
            }

            if (device2 != null)
            {
                device2.Address = address1;
                devices[address1] = device2;
            }
        }

        /// <summary>
        /// Adds the device at its address, replacing any device held there.
        /// </summary>
        public void AddDevice(IMacoDevice newDevice)
        {
            GetDictionary(newDevice.IsExtended)[newDevice.Address] = newDevice;
        }

        /// <summary>
        /// Returns the device at the address, or null when there is none.
        /// </summary>
        public IMacoDevice GetDevice(byte address, bool isExtended)
        {
            IMacoDevice device;
            GetDictionary(isExtended).TryGetValue(address, out device);
            return device;
        }

        private IDictionary<short, IMacoDevice> GetDictionary(bool isExtended)
        {
            return isExtended ? ControlDevices : ControlGears;
        }
    }
}
