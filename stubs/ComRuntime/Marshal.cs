// Stand-in for the COM runtime's System.Runtime.InteropServices.Marshal.ReleaseComObject, compiled
// into CALVEVIK. The Excel objects here are stand-ins, not COM objects, so releasing one has
// nothing to free; the framework's Marshal would throw for them. Only the member the add-in calls.
namespace System.Runtime.InteropServices
{
    internal static class Marshal
    {
        internal static int ReleaseComObject(object o)
        {
            return 0;
        }
    }
}
