/*
 * Stand-in for the Mode-3 DALI power supply's serial driver (Mode3serial.PSmodethree): the members
 * the library calls, acting on two DALI lines (A = 0, B = 1) held in memory. The supply's port, its
 * mode and the devices on each line come from the text file named by the appSettings key
 * Mode3BusFile or else the environment variable MODE3_BUS_FILE (bus.sample.txt shows the format).
 * Line calls need the port open in Mode 3 and fail (false, nothing, 0xFF) otherwise; a shorted
 * line carries no traffic. Addresses are short addresses 0-63.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;

namespace Mode3serial
{
    public class PSmodethree
    {
        private const byte NoAnswer = 0xFF;
        private const byte Idle = 0, Addressing = 1, Done = 2, Halted = 3;

        private sealed class Gear
        {
            public byte Level = 254;
            public ushort Groups;
        }

        private sealed class Device
        {
            public byte Type;
            public byte Section;
            public float Lux;
            public readonly Dictionary<string, byte> Values = new Dictionary<string, byte>();
            public byte Value(string key) => Values.TryGetValue(key, out var v) ? v : (byte)0;
        }

        private sealed class Line
        {
            public readonly Dictionary<byte, Gear> Gear = new Dictionary<byte, Gear>();
            public readonly Dictionary<byte, Device> Devices = new Dictionary<byte, Device>();
            public bool Shorted, Traffic;
            public byte Dtr, Dtr1, Dtr2, Status, Count;
            public byte? Selected;
        }

        private Line[] lines = { new Line(), new Line() };
        private bool loaded, shortCircuitOnly;
        private string port = string.Empty;
        private int mode = 3, openMode;

        // Port and mode
        public string GetFred()
        {
            Load();
            return port;
        }

        public bool IsMode3PS(string description) => IsPort(description) && mode == 3;
        public bool IsMode1PS(string description) => IsPort(description) && mode == 1;
        public bool OpenMode3(string description) => Open(description, 3);
        public bool OpenMode1(string description) => Open(description, 1);

        public bool SwitchMode1to3(string description)
        {
            if (!IsPort(description)) return false;
            mode = 3;
            if (openMode == 1) openMode = 3;
            return true;
        }

        public void Close()
        {
            openMode = 0;
        }

        // Frames
        public bool DaliSendM3(byte PC, byte CMD, byte INFO, byte LN, byte APP, bool forceRepeat, bool dataRead, ref byte[] frame)
        {
            if (openMode != 3) return false;
            Live(LN);
            frame = Frame(PC, CMD, INFO, LN, APP, Flags(forceRepeat, dataRead));
            return true;
        }

        public bool DaliSendM1(byte header, byte dataHigh, byte dataLow, bool forceRepeat, bool dataRead, ref byte[] result)
        {
            if (openMode != 1) return false;
            result = Frame(header, dataHigh, dataLow, Flags(forceRepeat, dataRead));
            return true;
        }

        public bool DaliSendM1Raw(byte header, byte addressHigh, byte addressMid, byte addressLow, byte dataHigh, byte dataLow, ref byte[] result)
        {
            if (openMode != 1) return false;
            result = Frame(header, addressHigh, addressMid, addressLow, dataHigh, dataLow);
            return true;
        }

        public void GetCrc(byte[] data, ref byte crc, int count)
        {
            crc = Crc8(data, count);
        }

        public string PrintDebug(byte[] PktM3)
        {
            return PktM3 == null ? string.Empty : string.Join(" ", PktM3.Select(b => b.ToString("X2")));
        }

        // Line state and addressing
        public bool IsLineShorted(int line) => line >= 0 && line <= 1 && Bus((byte)line)?.Shorted == true;

        public bool IsLineEmpty(byte LN)
        {
            var l = Bus(LN);
            return l != null && l.Gear.Count == 0 && l.Devices.Count == 0;
        }

        public void SelectMonitorFunction(bool shortCircuitOnly)
        {
            if (openMode == 3) this.shortCircuitOnly = shortCircuitOnly;
        }

        public int MonitorLine(byte LN)
        {
            var l = Bus(LN);
            if (l == null) return -1;
            int flags = l.Shorted ? 1 : 0;
            if (!shortCircuitOnly)
            {
                flags |= (l.Traffic ? 2 : 0) | (l.Gear.Count + l.Devices.Count == 0 ? 4 : 0);
            }
            l.Traffic = false;
            return flags;
        }

        public void StartAddressing(byte LN)
        {
            var l = Live(LN);
            if (l == null) return;
            l.Count = 0;
            l.Status = l.Gear.Count == 0 ? Done : Addressing;
        }

        public void BroadCastCycle(byte LN)
        {
            var l = Live(LN);
            if (l == null || l.Status != Addressing) return;
            l.Count++;
            if (l.Count >= l.Gear.Count) l.Status = Done;
        }

        public void Halt(byte LN)
        {
            var l = Bus(LN);
            if (l != null && l.Status == Addressing) l.Status = Halted;
        }

        public void ClearAddressingCounts(byte LN)
        {
            var l = Bus(LN);
            if (l == null) return;
            l.Count = 0;
            l.Status = Idle;
        }

        public byte GetAddressingStatus(int index) => index >= 0 && index <= 1 ? Bus((byte)index)?.Status ?? NoAnswer : NoAnswer;
        public byte GetAddressingCount(int index) => index >= 0 && index <= 1 ? Bus((byte)index)?.Count ?? NoAnswer : NoAnswer;

        // Control gear
        public void ClearECG(byte LN) => Live(LN)?.Gear.Clear();
        public bool QueryECGAddress(byte LN, byte Address) => GearAt(LN, Address) != null;
        public ushort QueryECGGroups(byte LN, byte Address) => GearAt(LN, Address)?.Groups ?? 0;
        public bool ECGIdentify(byte LN, byte Address, byte flickers) => GearAt(LN, Address) != null;

        public void ECGAddToGroup(byte LN, byte address, byte group)
        {
            var g = GearAt(LN, address);
            if (g != null && group < 16) g.Groups |= (ushort)(1 << group);
        }

        public void ECGRemoveFromGroup(byte LN, byte address, byte group)
        {
            var g = GearAt(LN, address);
            if (g != null && group < 16) g.Groups &= (ushort)~(1 << group);
        }

        public bool ECGMoveAddress(byte LN, byte oldAddress, byte newAddress)
        {
            var l = Live(LN);
            if (l == null || newAddress > 63 || !l.Gear.TryGetValue(oldAddress, out var g)) return false;
            if (oldAddress == newAddress) return true;
            if (l.Gear.ContainsKey(newAddress)) return false;
            l.Gear.Remove(oldAddress);
            l.Gear[newAddress] = g;
            return true;
        }

        public byte ECGGetFreeAddressUp(byte LN) => FreeAddress(LN, Enumerable.Range(0, 64));
        public byte ECGGetFreeAddressDown(byte LN) => FreeAddress(LN, Enumerable.Range(0, 64).Reverse());

        public void ECGSwitchBallast(byte LN, byte address, byte LEVEL)
        {
            var g = GearAt(LN, address);
            if (g != null && LEVEL != 0xFF) g.Level = LEVEL;
        }

        public void ECGSwitchGroup(byte LN, byte group, byte LEVEL)
        {
            var l = Live(LN);
            if (l == null || group > 15 || LEVEL == 0xFF) return;
            foreach (var g in l.Gear.Values.Where(g => (g.Groups & (1 << group)) != 0)) g.Level = LEVEL;
        }

        public void ECGSwitchBroadcast(byte LN, byte LEVEL)
        {
            var l = Live(LN);
            if (l == null || LEVEL == 0xFF) return;
            foreach (var g in l.Gear.Values) g.Level = LEVEL;
        }

        public byte MakeDALIShortAddress(byte LN, byte shortAddress) => shortAddress < 64 ? (byte)((shortAddress << 1) | 1) : NoAnswer;
        public byte MakeDALIGroupAddress(byte LN, byte groupAddress) => groupAddress < 16 ? (byte)(0x80 | (groupAddress << 1) | 1) : NoAnswer;

        // DTR
        public void WriteDTR(byte LN, byte dTR) => WriteDtrAll(LN, dTR, -1, -1);
        public void WriteDTR1(byte LN, byte dTR1) => WriteDtrAll(LN, -1, dTR1, -1);
        public void WriteDTR2(byte LN, byte dTR2) => WriteDtrAll(LN, -1, -1, dTR2);

        public void WriteDtrAll(byte LN, int dTR, int dTR1, int dTR2)
        {
            var l = Live(LN);
            if (l == null) return;
            if (dTR >= 0 && dTR <= 255) l.Dtr = (byte)dTR;
            if (dTR1 >= 0 && dTR1 <= 255) l.Dtr1 = (byte)dTR1;
            if (dTR2 >= 0 && dTR2 <= 255) l.Dtr2 = (byte)dTR2;
        }

        public byte ReadDTR(byte LN, byte targetAddress) => ReadDtr(LN, targetAddress, l => l.Dtr);
        public byte ReadDTR1(byte LN, byte targetAddress) => ReadDtr(LN, targetAddress, l => l.Dtr1);
        public byte ReadDTR2(byte LN, byte targetAddress) => ReadDtr(LN, targetAddress, l => l.Dtr2);

        // Control devices
        public void ClearECD(byte LN)
        {
            var l = Live(LN);
            if (l == null) return;
            l.Devices.Clear();
            l.Selected = null;
        }

        public bool QueryECDAddress(byte LN, byte Address) => DeviceAt(LN, Address) != null;
        public byte QueryEnhancedDeviceType(byte LN, byte Address) => DeviceAt(LN, Address)?.Type ?? NoAnswer;

        public void FactoryReset(byte LN, byte targetAddress)
        {
            var d = DeviceAt(LN, targetAddress);
            if (d == null) return;
            d.Values.Clear();
            d.Section = 0;
            d.Lux = 0;
        }

        public void enhancedSet(byte LN, int command, int address, int family, int value, bool repeat)
        {
            var d = Enhanced(LN, command, address, value);
            if (d != null) d.Values[$"enhanced/{family}/{command}"] = (byte)value;
        }

        public bool enhancedQuery(byte LN, int command, int address, int family, int value, ref byte[] resultSet)
        {
            var d = Enhanced(LN, command, address, value);
            resultSet = d == null ? new byte[0] : new[] { d.Value($"enhanced/{family}/{command}") };
            return d != null;
        }

        // Switches
        public void SwitchSelectSet(byte LN, byte address, byte section)
        {
            var d = DeviceAt(LN, address);
            if (d == null) return;
            d.Section = section;
            lines[LN].Selected = address;
        }

        public byte SwitchFunctionRead(byte LN, byte targetAddress) => Read(LN, targetAddress, d => "function/" + d.Section);
        public void SwitchFunctionWrite(byte LN, byte targetAddress, byte function) => Write(LN, targetAddress, d => "function/" + d.Section, function);
        public byte SwitchActionRead(byte LN, byte targetAddress, byte action) => Read(LN, targetAddress, d => $"action/{d.Section}/{action}");
        public void SwitchActionWrite(byte LN, byte targetAddress, byte action, byte type) => Write(LN, targetAddress, d => $"action/{d.Section}/{action}", type);
        public byte SwitchOverrideSequenceRead(byte LN, byte targetAddress) => Read(LN, targetAddress, d => "override");
        public void SwitchOverrideSequenceWrite(byte LN, byte targetAddress, byte sequenceIndex) => Write(LN, targetAddress, d => "override", sequenceIndex);

        public void UserSequenceWrite(byte LN, byte index, byte firstLevel, byte firstTime, byte secondLevel, byte secondTime, byte mode)
        {
            var d = SelectedDevice(LN);
            if (d == null) return;
            byte[] steps = { firstLevel, firstTime, secondLevel, secondTime, mode };
            for (int i = 0; i < steps.Length; i++) d.Values[$"sequence/{index}/{i}"] = steps[i];
        }

        public void UserSequenceRead(byte LN, byte index, ref byte firstLevel, ref byte firstTime, ref byte secondLevel, ref byte secondTime, ref byte mode)
        {
            var d = SelectedDevice(LN);
            byte Step(int i) => d == null ? NoAnswer : d.Value($"sequence/{index}/{i}");
            firstLevel = Step(0);
            firstTime = Step(1);
            secondLevel = Step(2);
            secondTime = Step(3);
            mode = Step(4);
        }

        // Sensors
        public void SensorTargetsWrite(byte LN, byte address, byte profile, bool extended, byte target1, byte target2, byte target3, byte target4)
        {
            var d = DeviceAt(LN, address);
            if (d == null) return;
            byte[] targets = { target1, target2, target3, target4 };
            for (int i = 0; i < targets.Length; i++) d.Values[$"target/{profile}/{i + 1}"] = targets[i];
            d.Values[$"target/{profile}/extended"] = (byte)(extended ? 1 : 0);
        }

        public void SensorTargetsWrite(byte LN, byte address, byte target) => Write(LN, address, d => "target/0/1", target);
        public byte SensorTargetsRead(byte LN, byte targetAddress) => Read(LN, targetAddress, d => "target/0/1");

        public void SensorTargetsClear(byte LN)
        {
            var l = Live(LN);
            if (l == null) return;
            foreach (var d in l.Devices.Values)
            {
                foreach (var key in d.Values.Keys.Where(k => k.StartsWith("target/", StringComparison.Ordinal)).ToList()) d.Values.Remove(key);
            }
        }

        public byte SensorModeRead(byte LN, byte targetAddress) => Read(LN, targetAddress, d => "mode");
        public void SensorModeWrite(byte LN, byte targetAddress, byte mode) => Write(LN, targetAddress, d => "mode", mode);
        public byte SensorMotionTurnOnRead(byte LN, byte targetAddress) => Read(LN, targetAddress, d => "motionOn");
        public void SensorMotionTurnOnWrite(byte LN, byte targetAddress, byte enable) => Write(LN, targetAddress, d => "motionOn", enable);
        public byte SensorIdleOffRead(byte LN, byte targetAddress) => Read(LN, targetAddress, d => "idleOff");
        public void SensorIdleOffWrite(byte LN, byte targetAddress, byte minutes) => Write(LN, targetAddress, d => "idleOff", minutes);
        public byte SensorReceivedOffRead(byte LN, byte targetAddress) => Read(LN, targetAddress, d => "receivedOff");
        public void SensorReceivedOffWrite(byte LN, byte targetAddress, byte minutes) => Write(LN, targetAddress, d => "receivedOff", minutes);
        public byte SensorReceivedOnRead(byte LN, byte targetAddress) => Read(LN, targetAddress, d => "receivedOn");
        public void SensorReceivedOnWrite(byte LN, byte targetAddress, byte percent) => Write(LN, targetAddress, d => "receivedOn", percent);
        public byte SensorPIRSensitivityRead(byte LN, byte targetAddress) => Read(LN, targetAddress, d => "pirSensitivity");
        public void SensorPIRSensitivityWrite(byte LN, byte targetAddress, byte sensitivity) => Write(LN, targetAddress, d => "pirSensitivity", sensitivity);

        public void SensorPELuxTargetWrite(byte LN, byte targetAddress, float lux)
        {
            var d = DeviceAt(LN, targetAddress);
            if (d != null) d.Lux = lux;
        }

        public float SensorPELuxTargeRead(byte LN, byte targetAddress) => DeviceAt(LN, targetAddress)?.Lux ?? float.NaN;

        // Helpers
        private bool Open(string description, int wanted)
        {
            if (!IsPort(description) || mode != wanted) return false;
            openMode = wanted;
            return true;
        }

        private bool IsPort(string description)
        {
            Load();
            return port.Length > 0 && string.Equals(description?.Trim(), port, StringComparison.OrdinalIgnoreCase);
        }

        // The line while the port is open in Mode 3.
        private Line Bus(byte LN) => openMode == 3 && LN < lines.Length ? lines[LN] : null;

        // The line a command reaches: open, not shorted; the command counts as traffic.
        private Line Live(byte LN)
        {
            var l = Bus(LN);
            if (l == null || l.Shorted) return null;
            l.Traffic = true;
            return l;
        }

        private Gear GearAt(byte LN, byte address)
        {
            Gear g = null;
            Live(LN)?.Gear.TryGetValue(address, out g);
            return g;
        }

        private Device DeviceAt(byte LN, byte address)
        {
            Device d = null;
            Live(LN)?.Devices.TryGetValue(address, out d);
            return d;
        }

        private Device SelectedDevice(byte LN)
        {
            var selected = Bus(LN)?.Selected;
            return selected == null ? null : DeviceAt(LN, selected.Value);
        }

        private byte Read(byte LN, byte address, Func<Device, string> key)
        {
            var d = DeviceAt(LN, address);
            return d == null ? NoAnswer : d.Value(key(d));
        }

        private void Write(byte LN, byte address, Func<Device, string> key, byte value)
        {
            var d = DeviceAt(LN, address);
            if (d != null) d.Values[key(d)] = value;
        }

        private byte ReadDtr(byte LN, byte address, Func<Line, byte> dtr)
        {
            var l = Live(LN);
            return l != null && (l.Gear.ContainsKey(address) || l.Devices.ContainsKey(address)) ? dtr(l) : NoAnswer;
        }

        // An enhanced command loads DTR2 (command), DTR1 (device address) and DTR (value) first.
        private Device Enhanced(byte LN, int command, int address, int value)
        {
            WriteDtrAll(LN, value, address, command);
            return address >= 0 && address <= 63 ? DeviceAt(LN, (byte)address) : null;
        }

        private byte FreeAddress(byte LN, IEnumerable<int> order)
        {
            var l = Live(LN);
            if (l == null) return NoAnswer;
            foreach (var a in order)
            {
                if (!l.Gear.ContainsKey((byte)a)) return (byte)a;
            }
            return NoAnswer;
        }

        private static byte Flags(bool bit0, bool bit1) => (byte)((bit0 ? 1 : 0) | (bit1 ? 2 : 0));

        // The given bytes followed by their CRC-8.
        private static byte[] Frame(params byte[] body)
        {
            var frame = new byte[body.Length + 1];
            body.CopyTo(frame, 0);
            frame[body.Length] = Crc8(body, body.Length);
            return frame;
        }

        // CRC-8, polynomial 0x07, initial value 0, over the first count bytes.
        private static byte Crc8(byte[] data, int count)
        {
            int crc = 0;
            int n = data == null ? 0 : Math.Min(Math.Max(count, 0), data.Length);
            for (int i = 0; i < n; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++) crc = (crc & 0x80) != 0 ? ((crc << 1) ^ 0x07) & 0xFF : (crc << 1) & 0xFF;
            }
            return (byte)crc;
        }

        // Bus file
        // Reads the bus file once; without a setting there is no supply and no port opens.
        private void Load()
        {
            if (loaded) return;
            var file = ConfigurationManager.AppSettings["Mode3BusFile"];
            if (string.IsNullOrWhiteSpace(file)) file = Environment.GetEnvironmentVariable("MODE3_BUS_FILE");
            if (!string.IsNullOrWhiteSpace(file))
            {
                file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file.Trim());
                var parsed = new[] { new Line(), new Line() };
                var text = File.ReadAllLines(file);
                for (int i = 0; i < text.Length; i++)
                {
                    var words = text[i].Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length == 0) continue;
                    try
                    {
                        ParseLine(words, parsed);
                    }
                    catch (Exception e) when (e is FormatException || e is OverflowException)
                    {
                        throw new FormatException($"{file}({i + 1}): {e.Message}", e);
                    }
                }
                lines = parsed;
            }
            loaded = true;
        }

        private void ParseLine(string[] words, Line[] parsed)
        {
            var head = words[0].ToLowerInvariant();
            if (words.Length == 1 && head.StartsWith("port=")) { port = words[0].Substring(5); return; }
            if (head == "mode=1" || head == "mode=3") { mode = head[5] - '0'; return; }
            if (words.Length < 2) throw new FormatException($"cannot read '{words[0]}'");
            var l = parsed[LineIndex(words[1])];
            if (head == "shorted" && words.Length == 2) { l.Shorted = true; return; }
            if (words.Length < 3 || (head != "gear" && head != "device")) throw new FormatException($"cannot read '{string.Join(" ", words)}'");
            var address = byte.Parse(words[2]);
            if (address > 63) throw new FormatException($"short address {address} is not 0-63");
            if (head == "gear" ? l.Gear.ContainsKey(address) : l.Devices.ContainsKey(address)) throw new FormatException($"{head} {words[1]} {address} given twice");
            var gear = new Gear();
            var device = new Device();
            foreach (var option in words.Skip(3))
            {
                var kv = option.Split('=');
                var key = head + " " + kv[0].ToLowerInvariant();
                if (kv.Length != 2) throw new FormatException($"cannot read '{option}'");
                else if (key == "gear level") gear.Level = byte.Parse(kv[1]);
                else if (key == "gear groups") gear.Groups = (ushort)kv[1].Split(',').Select(Group).Aggregate(0, (m, g) => m | (1 << g));
                else if (key == "device type") device.Type = DeviceType(kv[1]);
                else throw new FormatException($"unknown option '{option}'");
            }
            if (head == "gear") l.Gear[address] = gear;
            else if (device.Type == 0) throw new FormatException("a device needs type=");
            else l.Devices[address] = device;
        }

        private static int LineIndex(string word)
        {
            switch (word.ToUpperInvariant())
            {
                case "A": return 0;
                case "B": return 1;
                default: throw new FormatException($"line '{word}' is not A or B");
            }
        }

        private static int Group(string word)
        {
            var group = byte.Parse(word);
            if (group > 15) throw new FormatException($"group {group} is not 0-15");
            return group;
        }

        private static byte DeviceType(string word)
        {
            switch (word.ToLowerInvariant())
            {
                case "switch": return 181;
                case "sensor-mod": return 182;
                case "sensor": return 183;
                case "sensor-pe": return 253;
                default: return byte.Parse(word);
            }
        }
    }
}
