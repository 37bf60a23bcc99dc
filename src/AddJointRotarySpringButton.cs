/*
 * Opens the rotary spring dialog for the constraint behind the browser node selected in the motion
 * session. On execute it fetches the session and reads the selected node definition. It then picks
 * one of two session lookups by the node's tooltip text and passes the resulting ConstraintClass
 * to a new RotarySpringCmdDlg, which is shown through the base class.
 */
using System;
using System.Windows.Forms;
using Inventor;
using System.Drawing;

namespace INMotion2011Project
{
    public class AddJointRotarySpringButton : InventorButton
    {
        /// <summary>
        /// Holds the most recently opened dialog; each execute replaces it with a new instance.
        /// </summary>
        private RotarySpringCmdDlg m_cmdDlg;

        /// <summary>
        /// Both constructors only pass their arguments to InventorButton; this one adds the
        /// standard and large icons.
        /// </summary>
        public AddJointRotarySpringButton(string displayName,
                                          string internalName,
                                          CommandTypesEnum commandType,
                                          string clientId,
                                          string description,
                                          string tooltip,
                                          Icon standardIcon,
                                          Icon largeIcon,
                                          ButtonDisplayEnum buttonDisplayType)

            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        }

        public AddJointRotarySpringButton(string displayName,
                                          string internalName,
                                          CommandTypesEnum commandType,
                                          string clientId,
                                          string description,
                                          string tooltip,
                                          ButtonDisplayEnum buttonDisplayType)

            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        }

        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {
                            
                m_motionSessionClass = GetMotionSessionClass();

                // A node whose tooltip text is exactly "Rotary Spring" (case-sensitive string
                // equality) is resolved through the rotary spring lookup; every other node goes
                // through the general constraint lookup.
                BrowserNodeDefinition browserNodeDefinition = m_motionSessionClass.GetSelectedNodeDefinition();
                ConstraintClass constraintClass = null;
                if(browserNodeDefinition.ToolTipText == "Rotary Spring")
                {
                    constraintClass = m_motionSessionClass.GetConstraintClassFromRotarySpringNodeDefinition(browserNodeDefinition);
                }
                else
                {
                    constraintClass = m_motionSessionClass.GetConstraintClassFromNodeDefinition(browserNodeDefinition);
                }
                
                m_cmdDlg = new RotarySpringCmdDlg(constraintClass);
                ShowCommandDialog(m_cmdDlg);
            }
            catch (Exception ef)
            {
                // ToString() puts the exception type and stack trace in the box as well as the
                // message; any failure in the lookups or in building the dialog ends here and no
                // dialog opens.
                System.Windows.Forms.MessageBox.Show(ef.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } // try / catch
     
        } // protected override void ButtonDefinition_OnExecute(NameValueMap context)
    } // class AddJointRotarySpringButton
} // namespace INMotion2011Project
