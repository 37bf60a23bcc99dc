// Stand-in for the CAD host's API (namespace Inventor): a plain in-memory model, not the host.
// The selection and the model browser: panes, nodes and node definitions.
using System.Collections.Generic;

namespace Inventor
{
    /// <summary>A document's selected objects, 1-based.</summary>
    public class SelectSet
    {
        private readonly List<object> m_items = new List<object>();

        public object this[int _index] => m_items[_index - 1];
        public void Select(object _entity) => m_items.Add(_entity);
        public void Clear() => m_items.Clear();
    }

    #region Browser

    /// <summary>What a browser node shows; also what a selection of that node holds.</summary>
    public class BrowserNodeDefinition
    {
        internal BrowserNodeDefinition(string _label)
        {
            Label = _label;
        }

        public string Label { get; }
        public string ToolTipText { get; set; }
    }

    /// <summary>A document's browser panes, 1-based.</summary>
    public class BrowserPanes
    {
        private readonly SelectSet m_selectSet;
        private readonly List<BrowserPane> m_items = new List<BrowserPane>();

        internal BrowserPanes(SelectSet _selectSet)
        {
            m_selectSet = _selectSet;
        }

        public BrowserPane this[int _index] => m_items[_index - 1];
        public BrowserNodeDefinition CreateBrowserNodeDefinition(string _label, int _id) => new BrowserNodeDefinition(_label);

        public BrowserPane AddTreeBrowserPane(string _name, string _clientId, BrowserNodeDefinition _topNodeDefinition)
        {
            BrowserPane pane = new BrowserPane(new BrowserNode(_topNodeDefinition, null, m_selectSet));
            m_items.Add(pane);
            return pane;
        }
    }

    /// <summary>A tree pane of the browser.</summary>
    public class BrowserPane
    {
        internal BrowserPane(BrowserNode _topNode)
        {
            TopNode = _topNode;
        }

        public BrowserNode TopNode { get; }
    }

    /// <summary>A node of a browser tree.</summary>
    public class BrowserNode
    {
        private readonly SelectSet m_selectSet;
        private readonly List<BrowserNode> m_children = new List<BrowserNode>();

        internal BrowserNode(BrowserNodeDefinition _definition, BrowserNode _parent, SelectSet _selectSet)
        {
            BrowserNodeDefinition = _definition;
            Parent = _parent;
            m_selectSet = _selectSet;
        }

        public BrowserNodeDefinition BrowserNodeDefinition { get; }
        public BrowserNode Parent { get; }

        /// <summary>The children in order (a fresh list).</summary>
        public List<BrowserNode> BrowserNodes => new List<BrowserNode>(m_children);

        public BrowserNode AddChild(BrowserNodeDefinition _definition)
        {
            BrowserNode child = new BrowserNode(_definition, this, m_selectSet);
            m_children.Add(child);
            return child;
        }

        public void Delete()
        {
            if (Parent != null)
            {
                Parent.m_children.Remove(this);
            }
        }

        /// <summary>Clears the document's selection, which then holds this node's definition.</summary>
        public void DoSelect()
        {
            m_selectSet.Clear();
            m_selectSet.Select(BrowserNodeDefinition);
        }
    }

    #endregion
}
