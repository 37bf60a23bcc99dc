// Stand-in for the CAD host's API (namespace Inventor): a plain in-memory model, not the host.
// Commands (button definitions) and the ribbon that holds their controls.
using System;
using System.Collections.Generic;

namespace Inventor
{
    /// <summary>How a command treats the model.</summary>
    public enum CommandTypesEnum
    {
        kNonShapeEditCmdType,
        kQueryOnlyCmdType
    }

    /// <summary>When a button shows its text.</summary>
    public enum ButtonDisplayEnum
    {
        kAlwaysDisplayText
    }

    #region Commands

    /// <summary>The handler of a button's OnExecute event.</summary>
    public delegate void ButtonDefinitionSink_OnExecuteEventHandler(NameValueMap Context);

    /// <summary>The context of a command; always empty here.</summary>
    public class NameValueMap
    {
    }

    /// <summary>The application's commands.</summary>
    public class CommandManager
    {
        public ControlDefinitions ControlDefinitions { get; } = new ControlDefinitions();
    }

    /// <summary>The button definitions by internal name, in the order they were added.</summary>
    public class ControlDefinitions
    {
        private readonly List<ButtonDefinition> m_items = new List<ButtonDefinition>();

        public int Count => m_items.Count;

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
            ButtonDefinition definition = new ButtonDefinition(InternalName);
            m_items.Add(definition);
            return definition;
        }
    }

    /// <summary>A command button; Execute raises OnExecute as a click does.</summary>
    public class ButtonDefinition
    {
        internal ButtonDefinition(string _internalName)
        {
            InternalName = _internalName;
        }

        public event ButtonDefinitionSink_OnExecuteEventHandler OnExecute;

        public string InternalName { get; }
        public void Execute() => OnExecute?.Invoke(new NameValueMap());
    }

    #endregion

    #region Ribbon

    /// <summary>The user interface: the ribbons.</summary>
    public class UserInterfaceManager
    {
        public Ribbons Ribbons { get; } = new Ribbons();
    }

    /// <summary>The ribbons by internal name; "Assembly" exists.</summary>
    public class Ribbons
    {
        private readonly Dictionary<string, Ribbon> m_items = new Dictionary<string, Ribbon>
        {
            { "Assembly", new Ribbon() }
        };

        public Ribbon this[string _internalName] => Lookup.Find(m_items, _internalName);
    }

    /// <summary>A ribbon and its tabs.</summary>
    public class Ribbon
    {
        internal Ribbon()
        {
        }

        public RibbonTabs RibbonTabs { get; } = new RibbonTabs();
    }

    /// <summary>A ribbon's tabs by internal name; "id_AddInsTab" exists.</summary>
    public class RibbonTabs
    {
        private readonly Dictionary<string, RibbonTab> m_items = new Dictionary<string, RibbonTab>
        {
            { "id_AddInsTab", new RibbonTab() }
        };

        public RibbonTab this[string _internalName] => Lookup.Find(m_items, _internalName);
    }

    /// <summary>A ribbon tab and its panels.</summary>
    public class RibbonTab
    {
        internal RibbonTab()
        {
        }

        public RibbonPanels RibbonPanels { get; } = new RibbonPanels();
    }

    /// <summary>A tab's panels by internal name.</summary>
    public class RibbonPanels
    {
        private readonly Dictionary<string, RibbonPanel> m_items = new Dictionary<string, RibbonPanel>();

        public RibbonPanel this[string _internalName] => Lookup.Find(m_items, _internalName);

        public RibbonPanel Add(string DisplayName, string InternalName, string ClientId)
        {
            RibbonPanel panel = new RibbonPanel(DisplayName);
            m_items.Add(InternalName, panel);
            return panel;
        }
    }

    /// <summary>A ribbon panel and its controls.</summary>
    public class RibbonPanel
    {
        internal RibbonPanel(string _displayName)
        {
            DisplayName = _displayName;
        }

        public string DisplayName { get; }
        public CommandControls CommandControls { get; } = new CommandControls();
    }

    /// <summary>A panel's controls; only their number is kept.</summary>
    public class CommandControls
    {
        public int Count { get; private set; }

        public void AddButton(ButtonDefinition _buttonDefinition, bool UseLargeIcon)
        {
            Count++;
        }
    }

    #endregion
}
