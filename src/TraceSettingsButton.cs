/*
 * Opens the trace settings dialog for the marker behind the selected browser node. Execute fetches
 * the session, maps the selected node definition to its MarkerClass and hands that to a new
 * TraceSettingsCmdDlg. A private helper separately finds the session occurrence whose browser
 * label matches the first selected item.
 */
using System;
using Inventor;
using System.Drawing;
using System.Windows.Forms;

namespace INMotion2011Project
{
    public class TraceSettingsButton : InventorButton
    {
        /// <summary>
        /// Most recent dialog; replaced on every execute.
        /// </summary>
        TraceSettingsCmdDlg m_cmdDlg;

        #region Constructors
        
        /// <summary>
        /// Both constructors only forward their arguments to InventorButton.
        /// </summary>
        public TraceSettingsButton(string displayName,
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

        public TraceSettingsButton(string displayName,
                                  string internalName,
                                  CommandTypesEnum commandType,
                                  string clientId,
                                  string description,
                                  string tooltip,
                                  ButtonDisplayEnum buttonDisplayType)

            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        }

        #endregion

        /// <summary>
        /// The dialog is shown modally. Errors show only their message, not the stack trace.
        /// </summary>
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {
                m_motionSessionClass = GetMotionSessionClass();

                BrowserNodeDefinition browserNodeDefinition = m_motionSessionClass.GetSelectedNodeDefinition();

                // The marker lookup takes its node definition from the session's own selection
                // query, not from the document's SelectSet that the helper below uses.
                MarkerClass markerClass = m_motionSessionClass.GetMarkerClassFromBrowserNodeDefinition(browserNodeDefinition);

                m_cmdDlg = new TraceSettingsCmdDlg(markerClass);
                ShowCommandDialogModal(m_cmdDlg);
            }
            catch(Exception ef)
            {
                System.Windows.Forms.MessageBox.Show(ef.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } 
        } // protected override void ButtonDefinition_OnExecute(NameValueMap context)

        private OccurrenceClass GetCurrentOccurrenceClassOfSelectedNode()
        {
            OccurrenceClass currentOccurrenceClass = null;
            // Casting ActiveDocument throws InvalidCastException when the active document is not
            // an assembly. SelectSet indexing is 1-based, so [1] is the first selected item, and
            // the cast fails if that item is not a BrowserNodeDefinition.
            AssemblyDocument assemblyDocument = (AssemblyDocument)m_inventorApplication.ActiveDocument;
            SelectSet selectSet = assemblyDocument.SelectSet;
            BrowserNodeDefinition selectedBrowserNodeDefinition = (BrowserNodeDefinition)selectSet[1];

            // The loop does not break, so when several occurrences share the selected label the
            // last one in the list is returned; labels A, B, A with A selected give the third.
            // With no match the result stays null.
            foreach (OccurrenceClass occurClass in m_motionSessionClass.OccurrenceClassList)
            {
                if (occurClass.BrowserNode.BrowserNodeDefinition.Label == selectedBrowserNodeDefinition.Label)
                {
                    currentOccurrenceClass = occurClass;
                } // if (occurClass.BrowserNode.BrowserNodeDefinition.Label == selectedBrowserNodeDefinition.Label)
            } // foreach (OccurrenceClass occurClass in m_motionSessionClass.OccurrenceClassList)
            return currentOccurrenceClass;
        } // private OccurrenceClass GetCurrentOccurrenceClassOfSelectedNode()
    } // class TraceSettingsButton
} // namespace INMotion2011Project
