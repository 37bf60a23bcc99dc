/*
 * Adds an Inventor command button that moves the motion session back one input assembly
 * configuration. On execute it reads the session's current index. At 0 it only shows a notice;
 * otherwise it stores the decremented index on the session and then asks the session to redisplay.
 * Any exception is shown in a message box rather than passed to the host.
 */
using System;
using Inventor;
using System.Drawing;
using System.Windows.Forms;
using INMotion2011;

namespace INMotion2011Project
{
    public class PreviousConfigurationButton : InventorButton
    {
        //constructor to create the button with an icon
        public PreviousConfigurationButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId, string description, string tooltip, Icon standardIcon, Icon largeIcon, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType) { }

        //constructor to create the button with a bitmap
        public PreviousConfigurationButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId, string description, string tooltip, Bitmap standardIcon, Bitmap largeIcon, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType) { }

        //constructor to create the button without any icon
        public PreviousConfigurationButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId, string description, string tooltip, ButtonDisplayEnum buttonDisplayType)
            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType) { }

        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {
                MotionSessionClass motionSessionClass = GetMotionSessionClass();
                int inputConfigIndex = motionSessionClass.InputAssemblyConfigurationIndex;

                // Index 0 is the lower bound; stopping here keeps the index from reaching -1.
                if (inputConfigIndex == 0)
                {
                    MessageBox.Show("You are at the First Motion Input State  ", "IN-Motion", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // The display call takes no index argument, so the new index is stored on the
                    // session before it runs.
                    motionSessionClass.InputAssemblyConfigurationIndex = inputConfigIndex - 1;
                    motionSessionClass.DisplayInputAssemblyConfiguration();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
