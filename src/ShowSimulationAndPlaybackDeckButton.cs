/*
 * Adds an Inventor command button that opens the simulation and playback deck dialog only while
 * the session's SimulatorDeckIsShown flag is false. It sets the flag before creating the dialog.
 * Exceptions raised inside the try are reported with their full text in a message box.
 */
using System;
using Inventor;
using System.Drawing;
using System.Windows.Forms;
using INMotion2011;

namespace INMotion2011Project
{
	public class ShowSimulationAndPlaybackDeckButton : InventorButton
    {
        private ShowSimulationAndPlaybackDeckCmdDlg m_cmdDlg;

        //constructor to create the button with an icon
		public ShowSimulationAndPlaybackDeckButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId, string description, string tooltip, Icon standardIcon, Icon largeIcon, ButtonDisplayEnum buttonDisplayType)
			: base (displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType){}

        //constructor to create the button with a bitmap
		public ShowSimulationAndPlaybackDeckButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId, string description, string tooltip, Bitmap standardIcon, Bitmap largeIcon, ButtonDisplayEnum buttonDisplayType)
			:base (displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType){}

        //constructor to create the button without any icon
        public ShowSimulationAndPlaybackDeckButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId, string description, string tooltip, ButtonDisplayEnum buttonDisplayType)
			:base (displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType){}
      
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            // Fetched before the try, so a failure here bypasses the message box handler below.
            m_motionSessionClass = GetMotionSessionClass();
            try
            {
                // Clicks while the flag is true do nothing, so this button cannot open a second
                // deck dialog at the same time.
                if(!m_motionSessionClass.SimulatorDeckIsShown)
                { 
                    m_motionSessionClass.SimulatorDeckIsShown = true;
                    // Each opening creates a new dialog and replaces the reference held in
                    // m_cmdDlg.
                    m_cmdDlg = new ShowSimulationAndPlaybackDeckCmdDlg();
                    ShowCommandDialog(m_cmdDlg);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }
   }
}
