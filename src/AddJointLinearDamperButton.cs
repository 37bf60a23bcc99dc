/*
 * Opens the linear damper property dialog for the joint the user selected in the browser. When the
 * button fires, the selected browser node is looked up to find its constraint, and a new dialog is
 * built on that constraint and shown through the base class. The node's tooltip text chooses the
 * lookup: a node labelled "Linear Damper" goes through the damper-specific lookup, and any other
 * node goes through the general one. Any exception along the way is shown in a message box rather
 * than passed up to the host.
 */
using System;
using Inventor;
using System.Windows.Forms;
using System.Drawing;
using stdole;

namespace INMotion2011Project
{
    public class AddJointLinearDamperButton : InventorButton         
    {
        /// <summary>
        /// Holds the dialog opened last; each execute replaces it with a new instance.
        /// </summary>
        private LinearDamperCmdDlg m_cmdDlg = null;

        public AddJointLinearDamperButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId, string description, string tooltip, System.Drawing.Icon standardIcon, System.Drawing.Icon largeIcon, ButtonDisplayEnum buttonDisplayType) : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        }

        public AddJointLinearDamperButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId, string description, string tooltip, ButtonDisplayEnum buttonDisplayType) : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        }

        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {
                //Get the motion session class.
                m_motionSessionClass = GetMotionSessionClass();

                ////Get the user's selection as a node definition.
                Inventor.BrowserNodeDefinition selBrowserNodeDef = m_motionSessionClass.GetSelectedNodeDefinition();
                
                ConstraintClass constraintClass = null;
                // This is an exact, case-sensitive comparison, so a null or differently spelled
                // tooltip falls through to the general lookup.
                if (selBrowserNodeDef.ToolTipText == "Linear Damper")
                {
                    constraintClass = m_motionSessionClass.GetConstraintClassFromLinearDamperNodeDefinition(selBrowserNodeDef);
                }
                else
                {
                    constraintClass = m_motionSessionClass.GetConstraintClassFromNodeDefinition(selBrowserNodeDef);
                }

                m_cmdDlg = new LinearDamperCmdDlg(constraintClass);

                ShowCommandDialog(m_cmdDlg);
            }
            catch (Exception e)
            {
                // The full exception text, stack included, is shown so the command fails visibly
                // without ending the add-in.
                MessageBox.Show(e.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
