/*
 * Reads a text resource embedded in the running assembly, matched by the end of its manifest name,
 * so callers pass only the file name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace CheckLicenseApp
{
    public static class ResourceLoader
    {
        public static string LoadEmbeddedString(string resourceName)
        {
            var asm = Assembly.GetExecutingAssembly();
            // The match ignores case, and the first name ending with resourceName is used. When no
            // name matches, the method throws.
            var match = asm.GetManifestResourceNames()
                           .FirstOrDefault(x => x.EndsWith(resourceName, StringComparison.OrdinalIgnoreCase));
            if (match == null)
                throw new Exception("Không tìm thấy resource: " + resourceName);
            using (var s = asm.GetManifestResourceStream(match))
            using (var sr = new StreamReader(s)) return sr.ReadToEnd();
        }
    }
}
