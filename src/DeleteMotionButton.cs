/*
 * Removes a rotation or translation entry from the constraint behind the selected browser node.
 * The tooltip text of the selection decides which one: "Rotation" and "Translation" each find
 * their constraint through a matching lookup. For any other selection the method does nothing.
 * There is no try/catch here, so an exception from a lookup or a missing sub-node propagates to
 * the caller.
 */
using Inventor;
using System.Windows.Forms;
using System.Drawing;
using stdole;

namespace INMotion2011Project
{
    public class DeleteMotionButton : InventorButton         
    {
        public DeleteMotionButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId, string description, string tooltip, System.Drawing.Icon standardIcon, System.Drawing.Icon largeIcon, ButtonDisplayEnum buttonDisplayType) : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
        {
        }

        public DeleteMotionButton(string displayName, string internalName, CommandTypesEnum commandType, string clientId, string description, string tooltip, ButtonDisplayEnum buttonDisplayType) : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        }

        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            //Get the motion session class.
            m_motionSessionClass = GetMotionSessionClass();

            ////Get the user's selection as a node definition.
            BrowserNodeDefinition selBrowserNodeDef = m_motionSessionClass.GetSelectedNodeDefinition();

            ConstraintClass constraintClass = null;
            // The browser node must be deleted before the reference is cleared, because the node
            // is reached through that reference; afterwards the constraint holds null for its
            // rotation.
            if (selBrowserNodeDef.ToolTipText == "Rotation")
            {
                constraintClass = m_motionSessionClass.GetConstraintClassFromRotationNodeDefinition(selBrowserNodeDef);

                m_motionSessionClass.DeleteBrowserNode(constraintClass.RotationClass.BrowserNode);
                constraintClass.RotationClass = null;
            }
            else if (selBrowserNodeDef.ToolTipText == "Translation")
            {
                constraintClass = m_motionSessionClass.GetConstraintClassFromTranslationNodeDefinition(selBrowserNodeDef);

                // This is the same order as for rotation: delete the browser node, then clear the
                // reference that led to it.
                m_motionSessionClass.DeleteBrowserNode(constraintClass.TranslationClass.BrowserNode);
                constraintClass.TranslationClass = null;
            }
        }
    }
}
