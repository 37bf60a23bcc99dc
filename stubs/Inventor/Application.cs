// Stand-in for the CAD host's API (namespace Inventor): a plain in-memory model, not the host.
// The application, its view and the add-in server interface.
namespace Inventor
{
    /// <summary>The running host application as an add-in sees it.</summary>
    public class Application
    {
        public object ActiveDocument { get; set; }
        public View ActiveView { get; } = new View();
        public TransientGeometry TransientGeometry { get; } = new TransientGeometry();
        public CommandManager CommandManager { get; } = new CommandManager();
        public UserInterfaceManager UserInterfaceManager { get; } = new UserInterfaceManager();
        public int MainFrameHWND { get; set; }
    }

    /// <summary>The graphics view; Update only counts its calls.</summary>
    public class View
    {
        public int UpdateCount { get; private set; }
        public void Update() => UpdateCount++;
    }

    #region Add-in

    /// <summary>What the host calls on an add-in.</summary>
    public interface ApplicationAddInServer
    {
        void Activate(ApplicationAddInSite AddInSiteObject, bool FirstTime);
        void Deactivate();
    }

    /// <summary>What the host hands an add-in when activating it.</summary>
    public class ApplicationAddInSite
    {
        public ApplicationAddInSite(Application _application)
        {
            Application = _application;
        }

        public Application Application { get; }
    }

    #endregion
}
