// Stand-in for VSTO's Microsoft.Office.Tools: the add-in base class that ThisAddIn's generated
// code calls, and the two collections it creates. The host (ExcelHost, or a test) constructs the
// add-in with a factory and a service provider that hands out the Excel Application, then runs the
// steps of IEntryPoint in order: Initialize, InitializeDataBindings, FinishInitialization
// (Startup), and OnShutdown at the end.
using System;
using System.ComponentModel;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.Office.Tools
{
    /// <summary>What the add-in asks of its host's factory.</summary>
    public interface Factory
    {
        RibbonFactory GetRibbonFactory();
    }

    /// <summary>Cached data of a document; an application add-in has none, so DataHost is null here.</summary>
    public interface IDataHost
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostItem);
        void StartCaching(object hostItem, string memberName);
        void StopCaching(object hostItem, string memberName);
        bool IsCached(object hostItem, string memberName);
        bool NeedsFill(object hostItem, string memberName);
    }

    public class AddInBase : Component, IEntryPoint
    {
        private readonly IServiceProvider serviceProvider;

        protected AddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected IDataHost DataHost => null;

        protected virtual void Initialize() { }
        protected virtual void InitializeDataBindings() { }
        protected virtual void FinishInitialization() { }
        protected virtual void OnStartup() => Startup?.Invoke(this, EventArgs.Empty);
        protected virtual void OnShutdown() => Shutdown?.Invoke(this, EventArgs.Empty);

        /// <summary>The host's object of the given type, from the service provider given to the constructor.</summary>
        protected T GetHostItem<T>(Type primaryType, string primaryCookie) => (T)serviceProvider.GetService(primaryType);

        public void BeginInit() { }
        public void EndInit() { }

        void IEntryPoint.Initialize() => Initialize();
        void IEntryPoint.InitializeDataBindings() => InitializeDataBindings();
        void IEntryPoint.FinishInitialization() => FinishInitialization();
        void IEntryPoint.OnShutdown() => OnShutdown();
    }

    /// <summary>Task panes of the add-in; the add-in adds none.</summary>
    public class CustomTaskPaneCollection : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Smart tags of the add-in; the add-in adds none.</summary>
    public class SmartTagCollection : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
