// Stand-in for VSTO's Microsoft.VisualStudio.Tools.Applications.Runtime: the attribute on
// ThisAddIn, and the steps a host runs to start and stop an add-in.
using System;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index) { }
    }

    /// <summary>Called by the host, in this order, on the add-in object it created.</summary>
    public interface IEntryPoint
    {
        void Initialize();
        void InitializeDataBindings();
        void FinishInitialization();
        void OnShutdown();
    }
}
