// Stand-in for the CAD host's API (namespace Inventor): a plain in-memory model, not the host.
// Part and assembly documents, their component definitions, occurrences and constraints.
// A host program builds an assembly through the constructors and setters below.
using System.Collections;
using System.Collections.Generic;

namespace Inventor
{
    #region Documents

    /// <summary>
    /// A part document; its mass properties are given in part space.
    /// </summary>
    public class PartDocument
    {
        private readonly string m_fullFileName;
        private readonly GraphicsDataSetsCollection m_graphicsDataSetsCollection = new GraphicsDataSetsCollection();
        private readonly PartComponentDefinition m_componentDefinition;

        public PartDocument(string _fullFileName, MassProperties _massProperties)
        {
            m_fullFileName = _fullFileName;
            m_componentDefinition = new PartComponentDefinition(this, _massProperties);
        }

        public string FullFileName { get { return m_fullFileName; } }
        public GraphicsDataSetsCollection GraphicsDataSetsCollection { get { return m_graphicsDataSetsCollection; } }
        public PartComponentDefinition ComponentDefinition { get { return m_componentDefinition; } }
    }

    /// <summary>
    /// An assembly document with its selection and browser panes.
    /// </summary>
    public class AssemblyDocument
    {
        private readonly string m_fullFileName;
        private readonly SelectSet m_selectSet = new SelectSet();
        private readonly GraphicsDataSetsCollection m_graphicsDataSetsCollection = new GraphicsDataSetsCollection();
        private readonly BrowserPanes m_browserPanes;
        private readonly AssemblyComponentDefinition m_componentDefinition;

        public AssemblyDocument(string _fullFileName)
        {
            m_fullFileName = _fullFileName;
            m_browserPanes = new BrowserPanes(m_selectSet);
            m_componentDefinition = new AssemblyComponentDefinition(this);
        }

        public string FullFileName { get { return m_fullFileName; } }
        public SelectSet SelectSet { get { return m_selectSet; } }
        public GraphicsDataSetsCollection GraphicsDataSetsCollection { get { return m_graphicsDataSetsCollection; } }
        public BrowserPanes BrowserPanes { get { return m_browserPanes; } }
        public AssemblyComponentDefinition ComponentDefinition { get { return m_componentDefinition; } }
    }

    #endregion

    #region Component definitions

    /// <summary>
    /// What a document defines: its client graphics and mass properties.
    /// </summary>
    public abstract class ComponentDefinition
    {
        private readonly object m_document;
        private readonly ClientGraphicsCollection m_clientGraphicsCollection = new ClientGraphicsCollection();
        protected MassProperties m_massProperties;

        internal ComponentDefinition(object _document, MassProperties _massProperties)
        {
            m_document = _document;
            m_massProperties = _massProperties;
        }

        public object Document { get { return m_document; } }
        public ClientGraphicsCollection ClientGraphicsCollection { get { return m_clientGraphicsCollection; } }
        public virtual MassProperties MassProperties { get { return m_massProperties; } set { m_massProperties = value; } }
    }

    /// <summary>
    /// A part's definition.
    /// </summary>
    public class PartComponentDefinition : ComponentDefinition
    {
        internal PartComponentDefinition(PartDocument _document, MassProperties _massProperties)
            : base(_document, _massProperties)
        {
        }
    }

    /// <summary>
    /// An assembly's definition: its occurrences and constraints. Unless set, its mass
    /// properties are the occurrences' total mass at their mass-weighted centre, moments 0.
    /// </summary>
    public class AssemblyComponentDefinition : ComponentDefinition
    {
        private readonly ComponentOccurrences m_occurrences = new ComponentOccurrences();
        private readonly AssemblyConstraints m_constraints = new AssemblyConstraints();

        internal AssemblyComponentDefinition(AssemblyDocument _document)
            : base(_document, null)
        {
        }

        public ComponentOccurrences Occurrences { get { return m_occurrences; } }
        public AssemblyConstraints Constraints { get { return m_constraints; } }

        public override MassProperties MassProperties
        {
            get
            {
                if (m_massProperties != null)
                {
                    return m_massProperties;
                }
                double mass = 0.0, x = 0.0, y = 0.0, z = 0.0;
                foreach (ComponentOccurrence occurrence in m_occurrences)
                {
                    MassProperties properties = occurrence.MassProperties;
                    mass += properties.Mass;
                    x += properties.Mass * properties.CenterOfMass.X;
                    y += properties.Mass * properties.CenterOfMass.Y;
                    z += properties.Mass * properties.CenterOfMass.Z;
                }
                Point center = mass > 0.0 ? new Point(x / mass, y / mass, z / mass) : new Point(0.0, 0.0, 0.0);
                return new MassProperties(mass, center, 0.0, 0.0, 0.0, 0.0, 0.0, 0.0);
            }
        }
    }

    #endregion

    #region Occurrences

    /// <summary>
    /// The occurrences of an assembly, 1-based.
    /// </summary>
    public class ComponentOccurrences : IEnumerable<ComponentOccurrence>
    {
        private readonly List<ComponentOccurrence> m_items = new List<ComponentOccurrence>();

        internal ComponentOccurrences()
        {
        }

        /// <summary>
        /// Places a PartDocument or AssemblyDocument at _position (a copy is kept).
        /// </summary>
        public ComponentOccurrence Add(string _name, object _definitionDocument, Matrix _position)
        {
            ComponentOccurrence occurrence = new ComponentOccurrence(_name, _definitionDocument, _position);
            m_items.Add(occurrence);
            return occurrence;
        }

        public int Count { get { return m_items.Count; } }
        public ComponentOccurrence this[int _index] { get { return m_items[_index - 1]; } }

        public IEnumerator<ComponentOccurrence> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }

    /// <summary>
    /// A placed part or sub-assembly.
    /// </summary>
    public class ComponentOccurrence
    {
        private readonly string m_name;
        private readonly ComponentDefinition m_definition;
        private Matrix m_transformation;
        private bool m_grounded;
        private ComponentOccurrence m_parentOccurrence;

        internal ComponentOccurrence(string _name, object _definitionDocument, Matrix _position)
        {
            m_name = _name;
            PartDocument part = _definitionDocument as PartDocument;
            m_definition = part != null ? (ComponentDefinition)part.ComponentDefinition : ((AssemblyDocument)_definitionDocument).ComponentDefinition;
            m_transformation = _position.Copy();
        }

        public string Name { get { return m_name; } }
        public bool Grounded { get { return m_grounded; } set { m_grounded = value; } }
        public ComponentOccurrence ParentOccurrence { get { return m_parentOccurrence; } set { m_parentOccurrence = value; } }
        public ComponentDefinition Definition { get { return m_definition; } }

        /// <summary>
        /// Get: a fresh copy. Set: a copy is stored.
        /// </summary>
        public Matrix Transformation { get { return m_transformation.Copy(); } set { m_transformation = value.Copy(); } }

        /// <summary>
        /// The definition's mass and moments, its centre of mass taken into assembly space.
        /// </summary>
        public MassProperties MassProperties
        {
            get
            {
                MassProperties own = m_definition.MassProperties;
                double ixx, iyy, izz, ixy, iyz, ixz;
                own.XYZMomentsOfInertia(out ixx, out iyy, out izz, out ixy, out iyz, out ixz);
                Matrix place = m_transformation.Copy();
                place.PostMultiplyBy(Shift(own.CenterOfMass));
                Vector center = place.Translation;
                return new MassProperties(own.Mass, new Point(center.X, center.Y, center.Z), ixx, iyy, izz, ixy, iyz, ixz);
            }
        }

        private static Matrix Shift(Point _point)
        {
            Matrix shift = new Matrix();
            shift.SetTranslation(new Vector(_point.X, _point.Y, _point.Z), false);
            return shift;
        }
    }

    #endregion

    #region Constraints

    /// <summary>
    /// A constraint's driving value.
    /// </summary>
    public class Parameter
    {
        private readonly string m_expression;
        private readonly double m_value;

        public Parameter(string _expression, double _value)
        {
            m_expression = _expression;
            m_value = _value;
        }

        public string Expression { get { return m_expression; } }
        public double Value { get { return m_value; } }
    }

    /// <summary>
    /// A constraint between two entities; an occurrence is null where its entity is the
    /// assembly's own.
    /// </summary>
    public abstract class AssemblyConstraint
    {
        private readonly string m_name;
        private readonly object m_entityOne;
        private readonly object m_entityTwo;
        private readonly ComponentOccurrence m_occurrenceOne;
        private readonly ComponentOccurrence m_occurrenceTwo;
        protected readonly Parameter m_parameter;

        protected AssemblyConstraint(string _name, object _entityOne, ComponentOccurrence _occurrenceOne, object _entityTwo, ComponentOccurrence _occurrenceTwo, Parameter _parameter)
        {
            m_name = _name;
            m_entityOne = _entityOne;
            m_occurrenceOne = _occurrenceOne;
            m_entityTwo = _entityTwo;
            m_occurrenceTwo = _occurrenceTwo;
            m_parameter = _parameter;
        }

        public string Name { get { return m_name; } }
        public object EntityOne { get { return m_entityOne; } }
        public object EntityTwo { get { return m_entityTwo; } }
        public ComponentOccurrence OccurrenceOne { get { return m_occurrenceOne; } }
        public ComponentOccurrence OccurrenceTwo { get { return m_occurrenceTwo; } }
    }

    /// <summary>
    /// A mate constraint.
    /// </summary>
    public class MateConstraint : AssemblyConstraint
    {
        public MateConstraint(string _name, object _entityOne, ComponentOccurrence _occurrenceOne, object _entityTwo, ComponentOccurrence _occurrenceTwo, Parameter _parameter)
            : base(_name, _entityOne, _occurrenceOne, _entityTwo, _occurrenceTwo, _parameter)
        {
        }

        public Parameter Offset { get { return m_parameter; } }
    }

    /// <summary>
    /// A flush constraint.
    /// </summary>
    public class FlushConstraint : AssemblyConstraint
    {
        public FlushConstraint(string _name, object _entityOne, ComponentOccurrence _occurrenceOne, object _entityTwo, ComponentOccurrence _occurrenceTwo, Parameter _parameter)
            : base(_name, _entityOne, _occurrenceOne, _entityTwo, _occurrenceTwo, _parameter)
        {
        }

        public Parameter Offset { get { return m_parameter; } }
    }

    /// <summary>
    /// An insert constraint.
    /// </summary>
    public class InsertConstraint : AssemblyConstraint
    {
        public InsertConstraint(string _name, object _entityOne, ComponentOccurrence _occurrenceOne, object _entityTwo, ComponentOccurrence _occurrenceTwo, Parameter _parameter)
            : base(_name, _entityOne, _occurrenceOne, _entityTwo, _occurrenceTwo, _parameter)
        {
        }

        public Parameter Distance { get { return m_parameter; } }
    }

    /// <summary>
    /// An angle constraint; the value is in radians.
    /// </summary>
    public class AngleConstraint : AssemblyConstraint
    {
        public AngleConstraint(string _name, object _entityOne, ComponentOccurrence _occurrenceOne, object _entityTwo, ComponentOccurrence _occurrenceTwo, Parameter _parameter)
            : base(_name, _entityOne, _occurrenceOne, _entityTwo, _occurrenceTwo, _parameter)
        {
        }

        public Parameter Angle { get { return m_parameter; } }
    }

    /// <summary>
    /// A tangent constraint.
    /// </summary>
    public class TangentConstraint : AssemblyConstraint
    {
        public TangentConstraint(string _name, object _entityOne, ComponentOccurrence _occurrenceOne, object _entityTwo, ComponentOccurrence _occurrenceTwo, Parameter _parameter)
            : base(_name, _entityOne, _occurrenceOne, _entityTwo, _occurrenceTwo, _parameter)
        {
        }

        public Parameter Offset { get { return m_parameter; } }
    }

    /// <summary>
    /// The constraints of an assembly, 1-based.
    /// </summary>
    public class AssemblyConstraints : IEnumerable<AssemblyConstraint>
    {
        private readonly List<AssemblyConstraint> m_items = new List<AssemblyConstraint>();

        internal AssemblyConstraints()
        {
        }

        public AssemblyConstraint Add(AssemblyConstraint _constraint)
        {
            m_items.Add(_constraint);
            return _constraint;
        }

        public int Count { get { return m_items.Count; } }
        public AssemblyConstraint this[int _index] { get { return m_items[_index - 1]; } }

        public IEnumerator<AssemblyConstraint> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }

    #endregion
}
