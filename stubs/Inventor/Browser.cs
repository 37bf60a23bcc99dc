// Stand-in for the CAD host's API (namespace Inventor): a plain in-memory model, not the host.
// The selection and the model browser: panes, nodes and node definitions.
using System.Collections;
using System.Collections.Generic;

namespace Inventor
{
    /// <summary>
    /// A document's selected objects, 1-based.
    /// </summary>
    public class SelectSet
    {
        private readonly List<object> m_items = new List<object>();

        internal SelectSet()
        {
        }

        public int Count { get { return m_items.Count; } }
        public object this[int _index] { get { return m_items[_index - 1]; } }

        public void Select(object _entity)
        {
            m_items.Add(_entity);
        }

        public void Clear()
        {
            m_items.Clear();
        }
    }

    #region Browser

    /// <summary>
    /// What a browser node shows; it is also what a selection of that node holds.
    /// </summary>
    public class BrowserNodeDefinition
    {
        private readonly int m_id;
        private string m_label;
        private string m_toolTipText;

        internal BrowserNodeDefinition(string _label, int _id)
        {
            m_label = _label;
            m_id = _id;
        }

        public int Id { get { return m_id; } }
        public string Label { get { return m_label; } set { m_label = value; } }
        public string ToolTipText { get { return m_toolTipText; } set { m_toolTipText = value; } }
    }

    /// <summary>
    /// A document's browser panes, 1-based.
    /// </summary>
    public class BrowserPanes : IEnumerable<BrowserPane>
    {
        private readonly SelectSet m_selectSet;
        private readonly List<BrowserPane> m_items = new List<BrowserPane>();

        internal BrowserPanes(SelectSet _selectSet)
        {
            m_selectSet = _selectSet;
        }

        public int Count { get { return m_items.Count; } }
        public BrowserPane this[int _index] { get { return m_items[_index - 1]; } }

        public BrowserNodeDefinition CreateBrowserNodeDefinition(string _label, int _id)
        {
            return new BrowserNodeDefinition(_label, _id);
        }

        public BrowserPane AddTreeBrowserPane(string _name, string _clientId, BrowserNodeDefinition _topNodeDefinition)
        {
            BrowserPane pane = new BrowserPane(_name, new BrowserNode(_topNodeDefinition, null, m_selectSet));
            m_items.Add(pane);
            return pane;
        }

        public IEnumerator<BrowserPane> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }

    /// <summary>
    /// A tree pane of the browser.
    /// </summary>
    public class BrowserPane
    {
        private readonly string m_name;
        private readonly BrowserNode m_topNode;

        internal BrowserPane(string _name, BrowserNode _topNode)
        {
            m_name = _name;
            m_topNode = _topNode;
        }

        public string Name { get { return m_name; } }
        public BrowserNode TopNode { get { return m_topNode; } }
    }

    /// <summary>
    /// A node of a browser tree.
    /// </summary>
    public class BrowserNode
    {
        private readonly BrowserNodeDefinition m_definition;
        private readonly BrowserNode m_parent;
        private readonly SelectSet m_selectSet;
        private readonly List<BrowserNode> m_children = new List<BrowserNode>();

        internal BrowserNode(BrowserNodeDefinition _definition, BrowserNode _parent, SelectSet _selectSet)
        {
            m_definition = _definition;
            m_parent = _parent;
            m_selectSet = _selectSet;
        }

        public BrowserNodeDefinition BrowserNodeDefinition { get { return m_definition; } }
        public BrowserNode Parent { get { return m_parent; } }

        /// <summary>
        /// The children in order (a fresh list).
        /// </summary>
        public List<BrowserNode> BrowserNodes { get { return new List<BrowserNode>(m_children); } }

        public BrowserNode AddChild(BrowserNodeDefinition _definition)
        {
            BrowserNode child = new BrowserNode(_definition, this, m_selectSet);
            m_children.Add(child);
            return child;
        }

        public void Delete()
        {
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
        }

        /// <summary>
        /// Clears the document's selection, which then holds this node's definition.
        /// </summary>
        public void DoSelect()
        {
            m_selectSet.Clear();
            m_selectSet.Select(m_definition);
        }
    }

    #endregion
}
