/*
 * Defines the command button that opens the about dialog. Its three constructors mirror the base's
 * icon, bitmap and no-icon forms. The base registers the definition with the command manager and
 * wires OnExecute to the override here, so InventorButton.InventorApplication must be set before
 * any constructor runs. Each execution builds a new AboutINMotionCmdDlg and shows it modally,
 * owned by the shared window wrapper.
 */
using System;
using System.Drawing;
using Inventor;
using INMotion2011;

namespace INMotion2011Project
{
    public class ShowAboutINMotionButton : InventorButton
    {
        AboutINMotionCmdDlg m_cmdDlg;

        public ShowAboutINMotionButton(String displayName, string internalName, CommandTypesEnum commandType,
            string clientId, string description, string tooltip, Icon standardIcon, Icon largeIcon, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        }

        public ShowAboutINMotionButton(String displayName, string internalName, CommandTypesEnum commandType,
            string clientId, string description, string tooltip, Bitmap standardIcon, Bitmap largeIcon, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        }

        public ShowAboutINMotionButton(String displayName, string internalName, CommandTypesEnum commandType,
            string clientId, string description, string tooltip, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        }

        #region ButtonDefinition_OnExecute event
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            // A fresh dialog is made each time and the field keeps only the latest one;
            // ShowCommandDialogModal blocks until it closes.
            m_cmdDlg = new AboutINMotionCmdDlg();
            ShowCommandDialogModal(m_cmdDlg);
        }
        #endregion
    }
}
