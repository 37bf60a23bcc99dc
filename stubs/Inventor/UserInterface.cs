// Stand-in for the CAD host's API (namespace Inventor): a plain in-memory model, not the host.
// Commands (button definitions) and the ribbon that holds their controls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Inventor
{
    public enum CommandTypesEnum
    {
        kNonShapeEditCmdType,
        kQueryOnlyCmdType
    }

    public enum ButtonDisplayEnum
    {
        kAlwaysDisplayText,
        kDisplayTextInLearningMode
    }

    #region Commands

    public delegate void ButtonDefinitionSink_OnExecuteEventHandler(NameValueMap Context);

    /// <summary>
    /// The context of a command; always empty here.
    /// </summary>
    public class NameValueMap
    {
    }

    /// <summary>
    /// The application's commands.
    /// </summary>
    public class CommandManager
    {
        private readonly ControlDefinitions m_controlDefinitions = new ControlDefinitions();

        internal CommandManager()
        {
        }

        public ControlDefinitions ControlDefinitions { get { return m_controlDefinitions; } }
    }

    /// <summary>
    /// The button definitions, by internal name, in the order they were added.
    /// </summary>
    public class ControlDefinitions : IEnumerable<ButtonDefinition>
    {
        private readonly List<ButtonDefinition> m_items = new List<ButtonDefinition>();

        internal ControlDefinitions()
        {
        }

        public int Count { get { return m_items.Count; } }

        public ButtonDefinition this[string _internalName]
        {
            get
            {
                ButtonDefinition definition = m_items.Find(_item => _item.InternalName == _internalName);
                if (definition == null)
                {
                    throw new ArgumentException("No control definition " + _internalName + ".");
                }
                return definition;
            }
        }

        public ButtonDefinition AddButtonDefinition(string DisplayName, string InternalName, CommandTypesEnum Classification, object ClientId, string DescriptionText, string ToolTipText, object StandardIcon, object LargeIcon, ButtonDisplayEnum ButtonDisplay)
        {
            if (m_items.Exists(_item => _item.InternalName == InternalName))
            {
                throw new ArgumentException("A control definition " + InternalName + " exists already.");
            }
            ButtonDefinition definition = new ButtonDefinition(DisplayName, InternalName, ClientId, DescriptionText, ToolTipText, StandardIcon, LargeIcon, ButtonDisplay);
            m_items.Add(definition);
            return definition;
        }

        public IEnumerator<ButtonDefinition> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }

    /// <summary>
    /// A command button; Execute raises OnExecute as a click does.
    /// </summary>
    public class ButtonDefinition
    {
        private readonly string m_displayName;
        private readonly string m_internalName;
        private readonly object m_clientId;
        private readonly string m_descriptionText;
        private readonly string m_toolTipText;
        private readonly object m_standardIcon;
        private readonly object m_largeIcon;
        private readonly ButtonDisplayEnum m_buttonDisplay;

        internal ButtonDefinition(string _displayName, string _internalName, object _clientId, string _descriptionText, string _toolTipText, object _standardIcon, object _largeIcon, ButtonDisplayEnum _buttonDisplay)
        {
            m_displayName = _displayName;
            m_internalName = _internalName;
            m_clientId = _clientId;
            m_descriptionText = _descriptionText;
            m_toolTipText = _toolTipText;
            m_standardIcon = _standardIcon;
            m_largeIcon = _largeIcon;
            m_buttonDisplay = _buttonDisplay;
        }

        public event ButtonDefinitionSink_OnExecuteEventHandler OnExecute;

        public string DisplayName { get { return m_displayName; } }
        public string InternalName { get { return m_internalName; } }
        public object ClientId { get { return m_clientId; } }
        public string DescriptionText { get { return m_descriptionText; } }
        public string ToolTipText { get { return m_toolTipText; } }
        public object StandardIcon { get { return m_standardIcon; } }
        public object LargeIcon { get { return m_largeIcon; } }
        public ButtonDisplayEnum ButtonDisplay { get { return m_buttonDisplay; } }

        public void Execute()
        {
            OnExecute?.Invoke(new NameValueMap());
        }
    }

    #endregion

    #region Ribbon

    /// <summary>
    /// The user interface: the ribbons.
    /// </summary>
    public class UserInterfaceManager
    {
        private readonly Ribbons m_ribbons = new Ribbons();

        internal UserInterfaceManager()
        {
        }

        public Ribbons Ribbons { get { return m_ribbons; } }
    }

    /// <summary>
    /// The ribbons "Part" and "Assembly", by internal name.
    /// </summary>
    public class Ribbons
    {
        private readonly Dictionary<string, Ribbon> m_items = new Dictionary<string, Ribbon>();

        internal Ribbons()
        {
            m_items.Add("Part", new Ribbon("Part"));
            m_items.Add("Assembly", new Ribbon("Assembly"));
        }

        public Ribbon this[string _internalName] { get { return Lookup.Find(m_items, _internalName); } }
    }

    /// <summary>
    /// A ribbon and its tabs.
    /// </summary>
    public class Ribbon
    {
        private readonly string m_internalName;
        private readonly RibbonTabs m_ribbonTabs = new RibbonTabs();

        internal Ribbon(string _internalName)
        {
            m_internalName = _internalName;
        }

        public string InternalName { get { return m_internalName; } }
        public RibbonTabs RibbonTabs { get { return m_ribbonTabs; } }
    }

    /// <summary>
    /// A ribbon's tabs by internal name; "id_AddInsTab" exists.
    /// </summary>
    public class RibbonTabs
    {
        private readonly Dictionary<string, RibbonTab> m_items = new Dictionary<string, RibbonTab>();

        internal RibbonTabs()
        {
            m_items.Add("id_AddInsTab", new RibbonTab("id_AddInsTab"));
        }

        public RibbonTab this[string _internalName] { get { return Lookup.Find(m_items, _internalName); } }
    }

    /// <summary>
    /// A ribbon tab and its panels.
    /// </summary>
    public class RibbonTab
    {
        private readonly string m_internalName;
        private readonly RibbonPanels m_ribbonPanels = new RibbonPanels();

        internal RibbonTab(string _internalName)
        {
            m_internalName = _internalName;
        }

        public string InternalName { get { return m_internalName; } }
        public RibbonPanels RibbonPanels { get { return m_ribbonPanels; } }
    }

    /// <summary>
    /// A tab's panels by internal name.
    /// </summary>
    public class RibbonPanels
    {
        private readonly Dictionary<string, RibbonPanel> m_items = new Dictionary<string, RibbonPanel>();

        internal RibbonPanels()
        {
        }

        public int Count { get { return m_items.Count; } }
        public RibbonPanel this[string _internalName] { get { return Lookup.Find(m_items, _internalName); } }

        public RibbonPanel Add(string DisplayName, string InternalName, string ClientId)
        {
            RibbonPanel panel = new RibbonPanel(DisplayName, InternalName);
            m_items.Add(InternalName, panel);
            return panel;
        }
    }

    /// <summary>
    /// A ribbon panel and its controls.
    /// </summary>
    public class RibbonPanel
    {
        private readonly string m_displayName;
        private readonly string m_internalName;
        private readonly CommandControls m_commandControls = new CommandControls();

        internal RibbonPanel(string _displayName, string _internalName)
        {
            m_displayName = _displayName;
            m_internalName = _internalName;
        }

        public string DisplayName { get { return m_displayName; } }
        public string InternalName { get { return m_internalName; } }
        public CommandControls CommandControls { get { return m_commandControls; } }
    }

    /// <summary>
    /// A panel's controls, 1-based.
    /// </summary>
    public class CommandControls
    {
        private readonly List<CommandControl> m_items = new List<CommandControl>();

        internal CommandControls()
        {
        }

        public int Count { get { return m_items.Count; } }
        public CommandControl this[int _index] { get { return m_items[_index - 1]; } }

        public CommandControl AddButton(ButtonDefinition _buttonDefinition, bool UseLargeIcon)
        {
            CommandControl control = new CommandControl(_buttonDefinition);
            m_items.Add(control);
            return control;
        }
    }

    /// <summary>
    /// A control showing a button definition.
    /// </summary>
    public class CommandControl
    {
        private readonly ButtonDefinition m_controlDefinition;

        internal CommandControl(ButtonDefinition _controlDefinition)
        {
            m_controlDefinition = _controlDefinition;
        }

        public ButtonDefinition ControlDefinition { get { return m_controlDefinition; } }
    }

    #endregion
}
