using Inventor;
using System.Drawing;

namespace INMotion2011Project
{
    /// <summary>
    /// Toolbar command for deleting a plot. Its execute handler is empty, so clicking it currently
    /// changes nothing.
    /// </summary>
    public class DeletePlotButton : InventorButton
    {
        /// <summary>
        /// The icon overload passes both icons to the base button; the other overload passes none.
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
        /// Left empty, so the command runs but has no effect.
        /// </summary>
        protected override void ButtonDefinition_OnExecute(NameValueMap context)
        {
        } // protected override void ButtonDefinition_OnExecute(NameValueMap context)
    } // class DeletePlotButton
} // namespace INMotion2011Project
