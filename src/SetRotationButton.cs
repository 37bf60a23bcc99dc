using System;
using Inventor;
using System.Drawing;
using System.Windows.Forms;
using INMotion2011;

namespace INMotion2011Project
{
	public class SetRotationButton : InventorButton
	{
		private SetRotationCmdDlg    m_setRotationCmdDlg;

		//constructor to create the button with an icon
		public SetRotationButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId, string description, string tooltip, Icon standardIcon, Icon largeIcon, ButtonDisplayEnum buttonDisplayType)
			: base (displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType){}

		//constructor to create the button without any icon
		public SetRotationButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId, string description, string tooltip, ButtonDisplayEnum buttonDisplayType)
			:base (displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType){}

        protected override void ButtonDefinition_OnExecute(NameValueMap context)
		{
			try
            {
		        m_motionSessionClass = GetMotionSessionClass();
				ConstraintClass constraintClass = null;

				//we need to figure out what they have selected.  The TreeNodeDefinition holds this information.
				BrowserNodeDefinition browserNodeDef = m_motionSessionClass.GetSelectedNodeDefinition();

				// Nodes with the tooltip "Rotation" belong to free floating bodies and are looked
				// up in a different way. All other nodes are treated as constraints.
				if (browserNodeDef.ToolTipText == "Rotation")
				{
					//we are working with a free floating body
					constraintClass = m_motionSessionClass.GetConstraintClassFromRotationNodeDefinition(browserNodeDef);
				}
				else
				{
					//we are working with a constraint
					constraintClass = m_motionSessionClass.GetConstraintClassFromNodeDefinition(browserNodeDef);
				}

				m_setRotationCmdDlg = new SetRotationCmdDlg(constraintClass);

				// Modal, so this method waits here until the dialog closes.
				ShowCommandDialogModal(m_setRotationCmdDlg);
			}
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}
	}
}
