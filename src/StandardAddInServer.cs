using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Inventor;
using INMotion2011Project.Properties;

namespace INMotion2011Project
{
    /// <summary>
    /// The add-in server that the host creates and calls. Activate keeps the host's application,
    /// the add-in's client id and the main window, then runs the licence gate; only when the gate
    /// allows does it set up the commands and the session of the active assembly.
    /// </summary>
    [GuidAttribute("5C8B7E1A-3D42-4F6B-9A0E-2B7D61C4F3A9")]
    public class StandardAddInServer : ApplicationAddInServer
    {
        #region "Class Level Fields"
        /// <summary>
        /// The add-in's commands, kept alive as long as the add-in is active.
        /// </summary>
        private List<InventorButton> m_buttonList;
        #endregion

        #region "Properties"
        public List<InventorButton> ButtonList
        {
            get { return m_buttonList; }
        }
        #endregion

        #region ApplicationAddInServer Members
        public void Activate(ApplicationAddInSite _addInSiteObject, bool _firstTime)
        {
            InventorButton.InventorApplication = _addInSiteObject.Application;
            InventorButton.ClientId = "{" + typeof(StandardAddInServer).GUID.ToString().ToUpperInvariant() + "}";
            InventorButton.WindowsWrapperForForm = new WindowsWrapperForForm((IntPtr)_addInSiteObject.Application.MainFrameHWND);

            if (dreamKey.runDreamKey())
            {
                InitializeINMotion();
            }
        }

        /// <summary>
        /// Removes every session, which quits its engine.
        /// </summary>
        public void Deactivate()
        {
            if (InventorButton.MotionSessionClassList != null)
            {
                foreach (MotionSessionClass motionSessionClass in InventorButton.MotionSessionClassList.ToArray())
                {
                    InventorButton.RemoveMotionSessionClass(motionSessionClass);
                }
            }
            m_buttonList = null;
        }
        #endregion

        /// <summary>
        /// The set-up behind the licence gate: the splash screen while it runs, the session list,
        /// a button per command on an "IN-Motion" panel of the assembly ribbon, and a session for
        /// the active document when it is an assembly.
        /// </summary>
        internal void InitializeINMotion()
        {
            InventorButton.SplashFormStart();
            try
            {
                InventorButton.InstantiateMotionSessionClassList();

                string clientId = InventorButton.ClientId;
                Icon standardIcon = Resources.StandardIcon;
                Icon largeIcon = Resources.LargeIcon;
                CommandTypesEnum editCommand = CommandTypesEnum.kNonShapeEditCmdType;
                CommandTypesEnum queryCommand = CommandTypesEnum.kQueryOnlyCmdType;
                ButtonDisplayEnum display = ButtonDisplayEnum.kAlwaysDisplayText;
                m_buttonList = new List<InventorButton>
                {
                    new SetRotationButton("Set Rotation", "INMotion:SetRotationButton", editCommand, clientId, "Drives the selected joint's rotation", "Set Rotation", standardIcon, largeIcon, display),
                    new DeleteMotionButton("Delete Motion", "INMotion:DeleteMotionButton", editCommand, clientId, "Deletes the selected motion", "Delete Motion", standardIcon, largeIcon, display),
                    new AddJointTorqueButton("Add Torque", "INMotion:AddJointTorqueButton", editCommand, clientId, "Adds a torque to the selected joint", "Add Torque", standardIcon, largeIcon, display),
                    new AddJointRotarySpringButton("Add Rotary Spring", "INMotion:AddJointRotarySpringButton", editCommand, clientId, "Adds a rotary spring to the selected joint", "Add Rotary Spring", standardIcon, largeIcon, display),
                    new AddJointLinearDamperButton("Add Linear Damper", "INMotion:AddJointLinearDamperButton", editCommand, clientId, "Adds a linear damper to the selected joint", "Add Linear Damper", standardIcon, largeIcon, display),
                    new ShowSimulationDeckButton("Simulation Deck", "INMotion:ShowSimulationDeckButton", editCommand, clientId, "Sets up and runs the simulation", "Simulation Deck", standardIcon, largeIcon, display),
                    new ShowSimulationAndPlaybackDeckButton("Simulation and Playback Deck", "INMotion:ShowSimulationAndPlaybackDeckButton", editCommand, clientId, "Sets up and runs the simulation, one deck at a time", "Simulation and Playback Deck", standardIcon, largeIcon, display),
                    new ShowPlaybackDeckButton("Playback Deck", "INMotion:ShowPlaybackDeckButton", queryCommand, clientId, "Plays the simulation's frames back", "Playback Deck", standardIcon, largeIcon, display),
                    new PreviousConfigurationButton("Previous Input State", "INMotion:PreviousConfigurationButton", editCommand, clientId, "Goes back to the previous input state", "Previous Input State", standardIcon, largeIcon, display),
                    new TraceSettingsButton("Trace Settings", "INMotion:TraceSettingsButton", editCommand, clientId, "Sets the selected marker's trace", "Trace Settings", standardIcon, largeIcon, display),
                    new ShowAboutINMotionButton("About IN-Motion", "INMotion:ShowAboutINMotionButton", queryCommand, clientId, "About IN-Motion", "About IN-Motion", standardIcon, largeIcon, display),
                    new DeletePlotButton("Delete Plot", "INMotion:DeletePlotButton", editCommand, clientId, "Deletes the selected marker's plots", "Delete Plot", standardIcon, largeIcon, display)
                };

                Inventor.Application inventorApplication = InventorButton.InventorApplication;
                RibbonPanel ribbonPanel = inventorApplication.UserInterfaceManager.Ribbons["Assembly"].RibbonTabs["id_AddInsTab"].RibbonPanels.Add("IN-Motion", "INMotion:RibbonPanel", clientId);
                foreach (InventorButton button in m_buttonList)
                {
                    ribbonPanel.CommandControls.AddButton(button.ButtonDefinition, true);
                }

                AssemblyDocument assemblyDocument = inventorApplication.ActiveDocument as AssemblyDocument;
                if (assemblyDocument != null)
                {
                    InventorButton.MotionSessionClassList.Add(new MotionSessionClass(assemblyDocument));
                }
            }
            finally
            {
                InventorButton.SplashFormClose();
            }
        }
    }
}
