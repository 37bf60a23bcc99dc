/*
 * Opens the combined simulation and playback dialog. Unlike the playback deck command, execute
 * does not look up the motion session or check for frames; it only creates a new dialog and shows
 * it through the base class.
 */
using System;
using System.Windows.Forms;
using Inventor;
using System.Drawing;
using System.Timers;

namespace INMotion2011Project
{
    public class ShowSimulationDeckButton: InventorButton
    {
        /// <summary>
        /// Replaced by a new dialog instance on every execute.
        /// </summary>
        private ShowSimulationAndPlaybackDeckCmdDlg m_cmdDlg;

        #region Constructors

        /// <summary>
        /// The constructors take Icon objects, Bitmap objects or no images; each one only forwards
        /// its arguments to InventorButton.
        /// </summary>
        public ShowSimulationDeckButton(string displayName,
                                string internalName,
                                CommandTypesEnum commandType,
                                string clientId,
                                string description,
                                string tooltip,
                                Icon standardIcon,
                                Icon largeIcon,
                                ButtonDisplayEnum buttonDisplayType)

            : base(  displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType) 

        {
        } // public ShowSimulationDeckButton(...)



        public ShowSimulationDeckButton(string displayName,                
                              string internalName,
                              CommandTypesEnum commandType,
                              string clientId,
                              string description,
                              string tooltip,
                              Bitmap standardIcon,
                              Bitmap largeIcon,
                              ButtonDisplayEnum buttonDisplayType)

            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        } // public ShowSimulationDeckButton(...)




        public ShowSimulationDeckButton(string displayName,
                                      string internalName,
                                      CommandTypesEnum commandType,
                                      string clientId,
                                      string description,
                                      string tooltip,
                                      ButtonDisplayEnum buttonDisplayType)

            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
                
        {
        } // public ShowSimulationDeckButton(...)

      #endregion


        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {
                // A new dialog is built each time, so this field carries no state over from an
                // earlier execute.
                m_cmdDlg = new ShowSimulationAndPlaybackDeckCmdDlg();
                ShowCommandDialog(m_cmdDlg);
            }
            catch (Exception ef)
            {
                // Failures in creating or showing the dialog are reported with the full ToString
                // text, including the stack trace, with no title or icon.
                System.Windows.Forms.MessageBox.Show(ef.ToString());
            }

        }

    } // class ShowSimulationDeckButton
} // namespace INMotion2011Project
