/*
 * Resolves the selected browser node to its marker, then finds the occurrence that owns that
 * marker, then deletes that occurrence's plot details tied to the marker. The three session
 * lookups must run in this order, since each one takes the previous one's result.
 */
using System;
using Inventor;
using System.Drawing;
using System.Windows.Forms;

namespace INMotion2011Project
{
    /// <summary>
    /// Toolbar command that deletes the plot set-ups of the marker behind the selected browser
    /// node.
    /// </summary>
    public class DeletePlotButton : InventorButton
    {
        /// <summary>
        /// Icon overload; both constructors only forward their arguments to InventorButton.
        /// </summary>
        public DeletePlotButton(string displayName,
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
        } // public DeletePlotButton(...)


        public DeletePlotButton(string displayName,
                              string internalName,
                              CommandTypesEnum commandType,
                              string clientId,
                              string description,
                              string tooltip,
                              ButtonDisplayEnum buttonDisplayType)

            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
        {
        } // public DeletePlotButton(...)

        /// <summary>
        /// Removes each plot set-up of the selected marker from its occurrence's list. Errors show
        /// their message in a message box.
        /// </summary>
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
            try
            {
                // The session is fetched again on every execute rather than reused from an earlier
                // click.
                m_motionSessionClass = GetMotionSessionClass();

                BrowserNodeDefinition browserNodeDefinition = m_motionSessionClass.GetSelectedNodeDefinition();
                MarkerClass markerClass = m_motionSessionClass.GetMarkerClassFromBrowserNodeDefinition(browserNodeDefinition);
                OccurrenceClass occurrenceClass = m_motionSessionClass.GetOccurrenceClassOfMarkerClass(markerClass);

                // ToArray makes the loop walk a snapshot, so DeleteGraphPlotDetailsClass can
                // remove entries from the live list without disturbing the enumeration. With plots
                // for markers A, B and A, and A selected, the first and third are deleted and B's
                // remains.
                foreach (GraphPlotDetailsClass graphPlotDetailsClass in occurrenceClass.GraphPlotDetailsClassList.ToArray())
                {
                    if (graphPlotDetailsClass.MarkerClass == markerClass)
                    {
                        occurrenceClass.DeleteGraphPlotDetailsClass(graphPlotDetailsClass);
                    }
                }
            }
            catch (Exception ef)
            {
                // Only the message is shown; plots deleted before a failure stay deleted.
                System.Windows.Forms.MessageBox.Show(ef.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // protected override void ButtonDefinition_OnExecute(NameValueMap context)
    } // class DeletePlotButton
} // namespace INMotion2011Project
