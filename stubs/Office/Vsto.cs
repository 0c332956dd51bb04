// Stand-in for the VSTO runtime's types that an add-in is built on, which can't run here. The
// host in stubs/OutlookHost does the runtime's part.
namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    using System;

    public interface IRuntimeServiceProvider
    {
        object GetService(Type serviceType);
    }

    public interface IHostItemProvider
    {
        void GetHostObject(string primaryType, string primaryCookie, out object hostObject);
    }

    public interface ICachedDataProvider
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostItem);
        void StartCaching(object hostItem, string memberName);
        void StopCaching(object hostItem, string memberName);
        bool IsCached(object hostItem, string memberName);
        bool NeedsFill(object hostItem, string memberName);
    }

    public interface IStartup
    {
        void Initialize();
        void FinishInitialization();
        void InitializeDataBindings();
        void OnShutdown();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index)
        {
        }
    }
}

namespace Microsoft.Office.Tools
{
    using System;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;

    /// <summary>The host reaches RequestService by asking the add-in for a service as an IServiceProvider.</summary>
    public class AddIn : IServiceProvider
    {
        /// <summary>
        /// The constructor keeps none of its arguments, and BeginInit and EndInit do nothing,
        /// unlike the runtime's AddIn, which uses them to reach the host and its services.
        /// </summary>
        public AddIn(IHostItemProvider hostItemProvider, IRuntimeServiceProvider runtimeServiceProvider,
            string primaryCookie, object container, string identifier)
        {
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected virtual object RequestService(Guid serviceGuid)
        {
            return null;
        }

        object IServiceProvider.GetService(Type serviceType)
        {
            return RequestService(serviceType.GUID);
        }

        protected void OnStartup()
        {
            if (Startup != null)
                Startup(this, EventArgs.Empty);
        }

        public virtual void OnShutdown()
        {
            if (Shutdown != null)
                Shutdown(this, EventArgs.Empty);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>The add-in shows no task panes.</summary>
    public class CustomTaskPaneCollection : IDisposable
    {
        public CustomTaskPaneCollection(IHostItemProvider hostItemProvider, IRuntimeServiceProvider runtimeServiceProvider,
            string primaryCookie, object container, string identifier)
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void Dispose()
        {
        }
    }
}
