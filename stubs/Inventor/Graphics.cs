// Stand-in for the CAD host's API (namespace Inventor): a plain in-memory model, not the host.
// Client graphics: data sets (colours, coordinates) and the nodes and lines drawn from them.
// Nothing is drawn; the objects keep what is put in. Ids are unique per owner.
using System;
using System.Collections.Generic;

namespace Inventor
{
    /// <summary>Lookups that throw ArgumentException for a missing key, as the host does.</summary>
    internal static class Lookup
    {
        internal static TValue Find<TKey, TValue>(Dictionary<TKey, TValue> _items, TKey _key)
        {
            TValue item;
            if (!_items.TryGetValue(_key, out item))
            {
                throw new ArgumentException("No item with the id " + _key + ".");
            }
            return item;
        }
    }

    #region Data sets

    /// <summary>A document's graphics data sets, by string id.</summary>
    public class GraphicsDataSetsCollection
    {
        internal readonly Dictionary<string, GraphicsDataSets> m_items = new Dictionary<string, GraphicsDataSets>();

        public GraphicsDataSets this[string _id] => Lookup.Find(m_items, _id);

        public GraphicsDataSets Add(string _id)
        {
            GraphicsDataSets dataSets = new GraphicsDataSets(this, _id);
            m_items.Add(_id, dataSets);
            return dataSets;
        }
    }

    /// <summary>Colour and coordinate sets, by int id.</summary>
    public class GraphicsDataSets
    {
        private readonly GraphicsDataSetsCollection m_owner;
        private readonly string m_id;
        internal readonly Dictionary<int, object> m_sets = new Dictionary<int, object>();

        internal GraphicsDataSets(GraphicsDataSetsCollection _owner, string _id)
        {
            m_owner = _owner;
            m_id = _id;
        }

        public object ItemById(int _id) => Lookup.Find(m_sets, _id);
        public void Delete() => m_owner.m_items.Remove(m_id);

        public GraphicsColorSet CreateColorSet(int _id)
        {
            GraphicsColorSet colorSet = new GraphicsColorSet();
            m_sets.Add(_id, colorSet);
            return colorSet;
        }

        public GraphicsCoordinateSet CreateCoordinateSet(int _id)
        {
            GraphicsCoordinateSet coordinateSet = new GraphicsCoordinateSet(this, _id);
            m_sets.Add(_id, coordinateSet);
            return coordinateSet;
        }
    }

    /// <summary>Colours (red, green, blue) at 1-based indices.</summary>
    public class GraphicsColorSet
    {
        private readonly List<byte[]> m_colors = new List<byte[]>();

        internal GraphicsColorSet()
        {
        }

        public void Add(int _index, byte _red, byte _green, byte _blue) => m_colors.Insert(_index - 1, new byte[] { _red, _green, _blue });
    }

    /// <summary>Points at 1-based indices.</summary>
    public class GraphicsCoordinateSet
    {
        private readonly GraphicsDataSets m_owner;
        private readonly List<Point> m_points = new List<Point>();

        internal GraphicsCoordinateSet(GraphicsDataSets _owner, int _id)
        {
            m_owner = _owner;
            Id = _id;
        }

        public int Id { get; }
        public Point this[int _index] => m_points[_index - 1];
        public void Add(int _index, Point _point) => m_points.Insert(_index - 1, _point);
        public void Delete() => m_owner.m_sets.Remove(Id);
    }

    #endregion

    #region Client graphics

    /// <summary>A component definition's client graphics, by string id.</summary>
    public class ClientGraphicsCollection
    {
        internal readonly Dictionary<string, ClientGraphics> m_items = new Dictionary<string, ClientGraphics>();

        public ClientGraphics this[string _id] => Lookup.Find(m_items, _id);

        public ClientGraphics Add(string _id)
        {
            ClientGraphics clientGraphics = new ClientGraphics(this, _id);
            m_items.Add(_id, clientGraphics);
            return clientGraphics;
        }
    }

    /// <summary>Graphics nodes in the order they were added (1-based).</summary>
    public class ClientGraphics
    {
        private readonly ClientGraphicsCollection m_owner;
        private readonly string m_id;
        internal readonly List<GraphicsNode> m_nodes = new List<GraphicsNode>();

        internal ClientGraphics(ClientGraphicsCollection _owner, string _id)
        {
            m_owner = _owner;
            m_id = _id;
        }

        public int Count => m_nodes.Count;
        public GraphicsNode this[int _index] => m_nodes[_index - 1];
        public void Delete() => m_owner.m_items.Remove(m_id);

        public GraphicsNode AddNode(int _id)
        {
            if (m_nodes.Exists(_node => _node.Id == _id))
            {
                throw new ArgumentException("A node with the id " + _id + " exists already.");
            }
            GraphicsNode node = new GraphicsNode(this, _id);
            m_nodes.Add(node);
            return node;
        }
    }

    /// <summary>A node holding line graphics (1-based).</summary>
    public class GraphicsNode
    {
        private readonly ClientGraphics m_owner;
        private readonly List<LineGraphics> m_lines = new List<LineGraphics>();

        internal GraphicsNode(ClientGraphics _owner, int _id)
        {
            m_owner = _owner;
            Id = _id;
        }

        public int Id { get; }
        public int Count => m_lines.Count;
        public LineGraphics this[int _index] => m_lines[_index - 1];
        public void Delete() => m_owner.m_nodes.Remove(this);

        public LineGraphics AddLineGraphics()
        {
            LineGraphics lines = new LineGraphics();
            m_lines.Add(lines);
            return lines;
        }
    }

    /// <summary>Lines through a coordinate set, coloured by a colour set.</summary>
    public class LineGraphics
    {
        public GraphicsCoordinateSet CoordinateSet { get; set; }
        public GraphicsColorSet ColorSet { get; set; }
    }

    #endregion
}
