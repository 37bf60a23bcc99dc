using System;
using System.Collections.Generic;
using System.Drawing;
using Inventor;
using System.Windows.Forms;
using System.Globalization;
using INMotion2011;

namespace INMotion2011Project
{
    /// <summary>
    /// Shared state such as the application, client id, parent window and session list is static,
    /// so every button sees the same values. These must be set before any command runs.
    /// </summary>
    public abstract class InventorButton
	{
        protected static Inventor.Application m_inventorApplication;
        protected ButtonDefinition m_buttonDefinition;
        protected static string m_clientId;
        protected static WindowsWrapperForForm m_windowsWrapperForForm;
        protected static List<MotionSessionClass> m_motionSessionClassList;
        protected MotionSessionClass m_motionSessionClass;
        private Inventor.ButtonDefinitionSink_OnExecuteEventHandler ButtonDefinition_OnExecuteEventDelegate;
        static private SplashScreenCmdDlg m_splashForm;
        static private System.Threading.Thread m_splashThread;

        protected abstract void ButtonDefinition_OnExecute(NameValueMap context);

        #region Constructors
        /// <summary>
        /// Creates the button's definition with icons and hooks its OnExecute event to
        /// ButtonDefinition_OnExecute.
        /// </summary>
        protected InventorButton(string _displayName, string _internalName, CommandTypesEnum _commandType, string _clientId, string _description, string _tooltip, Icon _standardIcon, Icon _largeIcon, ButtonDisplayEnum _buttonDisplayType)
        {
            CreateButtonDefinition(_displayName, _internalName, _commandType, _clientId, _description, _tooltip, _standardIcon, _largeIcon, _buttonDisplayType);
        }

        /// <summary>
        /// The same with bitmap icons.
        /// </summary>
        protected InventorButton(string _displayName, string _internalName, CommandTypesEnum _commandType, string _clientId, string _description, string _tooltip, Bitmap _standardIcon, Bitmap _largeIcon, ButtonDisplayEnum _buttonDisplayType)
        {
            CreateButtonDefinition(_displayName, _internalName, _commandType, _clientId, _description, _tooltip, _standardIcon, _largeIcon, _buttonDisplayType);
        }

        /// <summary>
        /// The same without icons.
        /// </summary>
        protected InventorButton(string _displayName, string _internalName, CommandTypesEnum _commandType, string _clientId, string _description, string _tooltip, ButtonDisplayEnum _buttonDisplayType)
        {
            CreateButtonDefinition(_displayName, _internalName, _commandType, _clientId, _description, _tooltip, null, null, _buttonDisplayType);
        }

        /// <summary>
        /// Adds the definition to the application's command manager, icons handed on as given.
        /// </summary>
        private void CreateButtonDefinition(string _displayName, string _internalName, CommandTypesEnum _commandType, string _clientId, string _description, string _tooltip, object _standardIcon, object _largeIcon, ButtonDisplayEnum _buttonDisplayType)
        {
            m_buttonDefinition = m_inventorApplication.CommandManager.ControlDefinitions.AddButtonDefinition(_displayName, _internalName, _commandType, _clientId, _description, _tooltip, _standardIcon, _largeIcon, _buttonDisplayType);
            ButtonDefinition_OnExecuteEventDelegate = new ButtonDefinitionSink_OnExecuteEventHandler(ButtonDefinition_OnExecute);
            m_buttonDefinition.OnExecute += ButtonDefinition_OnExecuteEventDelegate;
        }
        #endregion

        public static Inventor.Application InventorApplication
        {
            get { return m_inventorApplication; }
            set { m_inventorApplication = value; }
        }
        public ButtonDefinition ButtonDefinition
        {
            get { return m_buttonDefinition; }
        }
        public static string ClientId
        {
            get { return m_clientId; }
            set { m_clientId = value; }
        }
        public static WindowsWrapperForForm WindowsWrapperForForm
        {
            get { return m_windowsWrapperForForm; }
            set { m_windowsWrapperForForm = value; }
        }
        public static List<MotionSessionClass> MotionSessionClassList
        {
            get { return m_motionSessionClassList; }
            set { m_motionSessionClassList = value; }
        }
        public MotionSessionClass MotionSessionClass
        {
            get { return m_motionSessionClass; }
        }
        public static void InstantiateMotionSessionClassList()
        {
            m_motionSessionClassList = new List<MotionSessionClass>();
        }
        public void SetMotionSessionClass()
        {
            m_motionSessionClass = GetMotionSessionClass();
        }
        /// <summary>
        /// Matches sessions by the active assembly's full file name. If several sessions match, the
        /// last one wins, and null is returned when none match. The cast throws if the active
        /// document is not an assembly.
        /// </summary>
        public static MotionSessionClass GetMotionSessionClass()
        {
            AssemblyDocument asmDoc = (AssemblyDocument)m_inventorApplication.ActiveDocument;
            MotionSessionClass msc = null;
            foreach (MotionSessionClass tmpMSC in m_motionSessionClassList)
            {
                if (tmpMSC.DocumentName == asmDoc.FullFileName)
                {
                    msc = tmpMSC;
                }
            }
            return msc;
        }
        /// <summary>
        /// Quits the simulation engine before dropping the session, so it is not left running
        /// without an owner.
        /// </summary>
        public static void RemoveMotionSessionClass(MotionSessionClass _motionSessionClass)
        {
            if (_motionSessionClass.CADSMClass != null)
            {
                _motionSessionClass.QuitCADSM();
            }
            m_motionSessionClassList.Remove(_motionSessionClass);
        }
        protected void ShowCommandDialog(Form _cmdDlg)
        {
            if (_cmdDlg != null)
            {
                _cmdDlg.Activate();
                _cmdDlg.ShowInTaskbar = false;
                
                _cmdDlg.Show(m_windowsWrapperForForm);
            }
        }
        protected void ShowCommandDialogModal(Form _cmdDlg)
        {
            if (_cmdDlg != null)
            {
                _cmdDlg.Activate();
                _cmdDlg.ShowInTaskbar = false;

                _cmdDlg.ShowDialog(m_windowsWrapperForForm);
            }
        }
        /// <summary>
        /// Get the current ConstraintClass object of the selected node.
        /// </summary>
        /// <returns>Return the ConstraintClass object.</returns>
        public ConstraintClass GetCurrentConstraintClassOfSelectedNode()
        {
            AssemblyDocument asmDoc = (AssemblyDocument)m_inventorApplication.ActiveDocument;
            ConstraintClass cc = null;

            SelectSet selectSet = asmDoc.SelectSet;
            // Selection sets are 1-based. This throws if nothing is selected or the first item is
            // not a browser node definition.
            BrowserNodeDefinition bnd = (BrowserNodeDefinition)selectSet[1];

            //Get the selected node simulation CSM class
            m_motionSessionClass = GetMotionSessionClass();
            // Matches constraints by browser label, so two nodes with the same label resolve to
            // the last one. A missing session throws here.
            foreach (ConstraintClass tmpCC in m_motionSessionClass.ConstraintClassList)
            {
                if (tmpCC.BrowserNode.BrowserNodeDefinition.Label == bnd.Label)
                {
                    cc = tmpCC;
                }
            }

            return cc;
        }
        private static void SplashForm()
        {
            m_splashForm = new SplashScreenCmdDlg();
            m_splashForm.ShowInTaskbar = false;
            // Runs on its own thread. ShowDialog blocks that thread until the form closes or the
            // thread is aborted; either way the form is disposed.
            try
            {
                m_splashForm.ShowDialog(InventorButton.WindowsWrapperForForm);
            }
            finally
            {
                m_splashForm.Dispose();
            }
        }
        public static void SplashFormClose()
        {
            // Ends the splash by aborting its thread, then waits 2000 ms. This throws if
            // SplashFormStart was never called.
            m_splashThread.Abort();
            System.Threading.Thread.Sleep(2000);
        }
        public static void SplashFormStart()
        {
            m_splashThread = new System.Threading.Thread(new System.Threading.ThreadStart(SplashForm));
            m_splashThread.Start();
        } 
        /// <summary>
        /// Get the AVI file directory for storage. Check whether the directory exists. A new directory is created if it does not exist.
        /// </summary>
        /// <returns>Return the directory path as string variable.</returns>
        public static string GetAVIDir()
        {
            // Default folder, used when the registry key is absent or reading it fails.
            string directory = "C:\\INMotionAVI";
            try
            {
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine;
                regKey = regKey.OpenSubKey("SOFTWARE\\INMotion2011");
                if (regKey != null)
                {
                    directory = regKey.GetValue("InstallDir").ToString() + "\\INMotionAVI";
                    regKey.Close();
                    // If the registry path does not exist, the code falls back to the default
                    // folder rather than creating the registry path.
                    if (!System.IO.Directory.Exists(directory))
                    {
                        directory = "C:\\INMotionAVI";
                        System.IO.Directory.CreateDirectory(directory);
                    }
                }
                else
                {
                    System.IO.Directory.CreateDirectory(directory);
                }
            }
            catch
            {
                System.IO.Directory.CreateDirectory(directory);
            }
            return directory;
        }
        /// <summary>
        /// Get the file path of the INMotion2011 installation directory.
        /// </summary>
        /// <returns>Return the directory path as string variable.</returns>
        public static string GetInstallDir()
        {
            // Returns an empty string when the key is absent or cannot be read.
            string directory = "";
            try
            {
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine;
                regKey = regKey.OpenSubKey("SOFTWARE\\INMotion2011");
                if (regKey != null)
                {
                    directory = regKey.GetValue("InstallDir").ToString();
                    regKey.Close();
                }
            }
            catch
            {
            }
            return directory;
        }
        /// <summary>
        /// Delete the temporary AVI directories created by InMotion2011. 
        /// </summary>
        public static void DeleteAVIDirectories()
        {
            string directory = InventorButton.GetAVIDir();
            try
            {
                // Only subfolders are removed. Files directly in the AVI folder stay. Each delete
                // is attempted on its own, so one locked folder does not stop the rest.
                string[] directoriesToDelete = System.IO.Directory.GetDirectories(directory);
                for (int i = 0; i < directoriesToDelete.Length; i++)
                {
                    try
                    {
                        System.IO.Directory.Delete(directoriesToDelete[i], true);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Validate whether the input string is positive float number.
        /// </summary>
        /// <param name="input">String input from the textbox.</param>
        /// <returns>True if the input is a positive float number. False if not.</returns>
        public static bool ValidatePositiveFloatInput(string input)
        {
            try
            {
                // Parsing uses the current culture, so the decimal separator the user types must
                // match that culture. Null, empty text or out-of-range text returns false.
                float value = float.Parse(input);
                if (value <= 0)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Validate whether the input string is float number.
        /// </summary>
        /// <param name="input">String input from the textbox.</param>
        /// <returns>True if the input is a float number. False if not.</returns>
        public static bool ValidateFloatInput(string input)
        {
            try
            {
                float value = float.Parse(input);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Validate whether the input string is non-negative float number.
        /// </summary>
        /// <param name="input">String input from the textbox.</param>
        /// <returns>True if the input is a non-negative float number. False if not.</returns>
        public static bool ValidateNonNegativeFloatInput(string input)
        {
            try
            {
                float value = float.Parse(input);
                if (value < 0)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Convert a input value in degree to radians.
        /// </summary>
        /// <param name="_degree">Input in degree.</param>
        /// <returns>Return the value in radians.</returns>
        public static double ConvertDegreeToRadians(double _degree)
        {
            double rad = _degree * (Math.PI / 180);
            return rad;
        }
        public static string GetValidString(double _input)
        {

            // Invariant culture always produces a period as the decimal separator. Replace returns
            // a new string, so the discarded result leaves s unchanged.
            string s = _input.ToString(CultureInfo.InvariantCulture);
            if (s.Contains(","))
            {
                s.Replace(",", ".");
            }
            return s;
        }

        public static string GetINMotionVersion()
        {
            string inMotionVersion = "1.0";

            return inMotionVersion;

        }
	}
}
