// Stand-in for the CAD host's API (namespace Inventor): a plain in-memory model, not the host.
// The application, its view and the add-in server interface.
namespace Inventor
{
    /// <summary>
    /// The running host application as an add-in sees it.
    /// </summary>
    public class Application
    {
        private readonly View m_activeView = new View();
        private readonly TransientGeometry m_transientGeometry = new TransientGeometry();
        private readonly CommandManager m_commandManager = new CommandManager();
        private readonly UserInterfaceManager m_userInterfaceManager = new UserInterfaceManager();
        private object m_activeDocument;
        private int m_mainFrameHWND;

        public object ActiveDocument { get { return m_activeDocument; } set { m_activeDocument = value; } }
        public View ActiveView { get { return m_activeView; } }
        public TransientGeometry TransientGeometry { get { return m_transientGeometry; } }
        public CommandManager CommandManager { get { return m_commandManager; } }
        public UserInterfaceManager UserInterfaceManager { get { return m_userInterfaceManager; } }
        public int MainFrameHWND { get { return m_mainFrameHWND; } set { m_mainFrameHWND = value; } }
    }

    /// <summary>
    /// The graphics view; Update only counts its calls.
    /// </summary>
    public class View
    {
        private int m_updateCount;

        internal View()
        {
        }

        public int UpdateCount { get { return m_updateCount; } }

        public void Update()
        {
            m_updateCount++;
        }
    }

    #region Add-in

    /// <summary>
    /// What the host calls on an add-in.
    /// </summary>
    public interface ApplicationAddInServer
    {
        void Activate(ApplicationAddInSite AddInSiteObject, bool FirstTime);
        void Deactivate();
    }

    /// <summary>
    /// What the host hands an add-in on activation.
    /// </summary>
    public class ApplicationAddInSite
    {
        private readonly Application m_application;

        public ApplicationAddInSite(Application _application)
        {
            m_application = _application;
        }

        public Application Application { get { return m_application; } }
    }

    #endregion
}
