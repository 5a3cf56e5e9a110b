// Stand-in for System.Management's ManagementObjectSearcher and ManagementObject. WMI is a Windows
// service, so the two queries the project makes are answered from this machine's own identifiers:
// Win32_Processor.ProcessorId is the CPUID signature built from /proc/cpuinfo (family, model,
// stepping), Win32_BaseBoard.SerialNumber is /sys/class/dmi/id/board_serial, else /etc/machine-id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        /// <summary>Answers "select Property from Class"; any other class gives no object.</summary>
        public ManagementObjectCollection Get()
        {
            Match m = Regex.Match(queryString, @"^\s*select\s+(\w+)\s+from\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (!m.Success) throw new ArgumentException("Invalid query: " + queryString);
            string value;
            switch (m.Groups[2].Value.ToLowerInvariant())
            {
                case "win32_processor": value = ProcessorId(); break;
                case "win32_baseboard": value = BoardSerial(); break;
                default: return new ManagementObjectCollection();
            }
            return new ManagementObjectCollection { new ManagementObject(m.Groups[1].Value, value) };
        }

        private static string ProcessorId()
        {
            // The first processor's block of /proc/cpuinfo, as "key : value" pairs.
            Dictionary<string, string> cpu = File.ReadLines("/proc/cpuinfo")
                .TakeWhile(l => l.Trim().Length > 0)
                .Where(l => l.Contains(':'))
                .Select(l => l.Split(new[] { ':' }, 2))
                .GroupBy(p => p[0].Trim()).ToDictionary(g => g.Key, g => g.First()[1].Trim());
            if (!cpu.ContainsKey("cpu family")) return null;
            int family = int.Parse(cpu["cpu family"]), model = int.Parse(cpu["model"]), stepping = int.Parse(cpu["stepping"]);
            // CPUID leaf 1 EAX: stepping, model, family, extended model, extended family.
            int eax = stepping | (model & 0xF) << 4 | Math.Min(family, 15) << 8 | (model >> 4) << 16 | Math.Max(family - 15, 0) << 20;
            return eax.ToString("X8");
        }

        private static string BoardSerial()
        {
            foreach (string path in new[] { "/sys/class/dmi/id/board_serial", "/etc/machine-id" })
            {
                try
                {
                    string s = File.ReadAllText(path).Trim();
                    if (s.Length > 0) return s;
                }
                catch (Exception) { }
            }
            return null;
        }

        public void Dispose() { }
    }

    public class ManagementObjectCollection : List<ManagementObject> { }

    public class ManagementObject
    {
        private readonly string name;
        private readonly object value;

        internal ManagementObject(string name, object value)
        {
            this.name = name;
            this.value = value;
        }

        public object this[string propertyName]
        {
            get
            {
                if (!string.Equals(propertyName, name, StringComparison.OrdinalIgnoreCase))
                    throw new ArgumentException("Not found: " + propertyName);
                return value;
            }
        }
    }
}
