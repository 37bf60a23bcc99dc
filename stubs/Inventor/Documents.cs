// Stand-in for the CAD host's API (namespace Inventor): a plain in-memory model, not the host.
// Part and assembly documents, component definitions, occurrences and constraints. A host
// program builds an assembly through the constructors and setters below.
using System.Collections;
using System.Collections.Generic;

namespace Inventor
{
    #region Documents

    /// <summary>A part document; its mass properties are in part space.</summary>
    public class PartDocument
    {
        public PartDocument(string _fullFileName, MassProperties _massProperties)
        {
            ComponentDefinition = new PartComponentDefinition(this, _massProperties);
        }

        public GraphicsDataSetsCollection GraphicsDataSetsCollection { get; } = new GraphicsDataSetsCollection();
        public PartComponentDefinition ComponentDefinition { get; }
    }

    /// <summary>An assembly document with its selection and browser panes.</summary>
    public class AssemblyDocument
    {
        public AssemblyDocument(string _fullFileName)
        {
            FullFileName = _fullFileName;
            BrowserPanes = new BrowserPanes(SelectSet);
            ComponentDefinition = new AssemblyComponentDefinition(this);
        }

        public string FullFileName { get; }
        public SelectSet SelectSet { get; } = new SelectSet();
        public GraphicsDataSetsCollection GraphicsDataSetsCollection { get; } = new GraphicsDataSetsCollection();
        public BrowserPanes BrowserPanes { get; }
        public AssemblyComponentDefinition ComponentDefinition { get; }
    }

    #endregion

    #region Component definitions

    /// <summary>What a document defines: its client graphics and mass properties.</summary>
    public abstract class ComponentDefinition
    {
        protected MassProperties m_massProperties;

        internal ComponentDefinition(object _document, MassProperties _massProperties)
        {
            Document = _document;
            m_massProperties = _massProperties;
        }

        public object Document { get; }
        public ClientGraphicsCollection ClientGraphicsCollection { get; } = new ClientGraphicsCollection();

        public virtual MassProperties MassProperties
        {
            get { return m_massProperties; }
        }
    }

    /// <summary>A part's definition.</summary>
    public class PartComponentDefinition : ComponentDefinition
    {
        internal PartComponentDefinition(PartDocument _document, MassProperties _massProperties)
            : base(_document, _massProperties)
        {
        }
    }

    /// <summary>An assembly's definition. Its mass properties are its occurrences' total mass at
    /// their mass-weighted centre, with their moments, turned into the assembly's axes, about that
    /// centre.</summary>
    public class AssemblyComponentDefinition : ComponentDefinition
    {
        internal AssemblyComponentDefinition(AssemblyDocument _document)
            : base(_document, null)
        {
        }

        public ComponentOccurrences Occurrences { get; } = new ComponentOccurrences();
        public AssemblyConstraints Constraints { get; } = new AssemblyConstraints();

        /// <summary>The moments are about the centre of mass C; the products are the inertia
        /// tensor's off-diagonal cells (-m x y for a point mass). Each occurrence's tensor T is
        /// turned by the rotation R of its transformation (R T R^T) and moved from its centre c to
        /// C: cell (i, j) gains m (|d|^2 delta_ij - d_i d_j), d = c - C.</summary>
        public override MassProperties MassProperties
        {
            get
            {
                double mass = 0.0;
                double[] weighted = new double[3];
                double[,] tensor = new double[3, 3];
                foreach (ComponentOccurrence occurrence in Occurrences)
                {
                    MassProperties properties = occurrence.MassProperties;
                    double[] center = { properties.CenterOfMass.X, properties.CenterOfMass.Y, properties.CenterOfMass.Z };
                    double[,] own = Tensor(properties);
                    Matrix rotation = occurrence.Transformation;
                    mass += properties.Mass;
                    for (int i = 0; i < 3; i++)
                    {
                        weighted[i] += properties.Mass * center[i];
                        for (int j = 0; j < 3; j++)
                        {
                            for (int k = 0; k < 9; k++)
                            {
                                tensor[i, j] += rotation.get_Cell(i + 1, k / 3 + 1) * own[k / 3, k % 3] * rotation.get_Cell(j + 1, k % 3 + 1);
                            }
                            tensor[i, j] += Shift(properties.Mass, center, i, j);
                        }
                    }
                }
                double[] centerOfMass = new double[3];
                for (int i = 0; i < 3; i++)
                {
                    centerOfMass[i] = mass > 0.0 ? weighted[i] / mass : 0.0;
                }
                for (int i = 0; i < 9; i++)
                {
                    tensor[i / 3, i % 3] -= Shift(mass, centerOfMass, i / 3, i % 3);
                }
                return new MassProperties(mass, new Point(centerOfMass[0], centerOfMass[1], centerOfMass[2]), tensor[0, 0], tensor[1, 1], tensor[2, 2], tensor[0, 1], tensor[1, 2], tensor[0, 2]);
            }
        }

        /// <summary>The moments as a symmetric 3x3 tensor, the products off the diagonal.</summary>
        private static double[,] Tensor(MassProperties _properties)
        {
            double ixx, iyy, izz, ixy, iyz, ixz;
            _properties.XYZMomentsOfInertia(out ixx, out iyy, out izz, out ixy, out iyz, out ixz);
            return new double[,] { { ixx, ixy, ixz }, { ixy, iyy, iyz }, { ixz, iyz, izz } };
        }

        /// <summary>Cell (_i, _j) of the tensor of _mass at _offset from the origin.</summary>
        private static double Shift(double _mass, double[] _offset, int _i, int _j)
        {
            double squared = _i == _j ? _offset[0] * _offset[0] + _offset[1] * _offset[1] + _offset[2] * _offset[2] : 0.0;
            return _mass * (squared - _offset[_i] * _offset[_j]);
        }
    }

    #endregion

    #region Occurrences

    /// <summary>The occurrences of an assembly, in the order added.</summary>
    public class ComponentOccurrences : IEnumerable<ComponentOccurrence>
    {
        private readonly List<ComponentOccurrence> m_items = new List<ComponentOccurrence>();

        public IEnumerator<ComponentOccurrence> GetEnumerator() => m_items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_items.GetEnumerator();

        /// <summary>Places a PartDocument or AssemblyDocument at a copy of _position.</summary>
        public ComponentOccurrence Add(string _name, object _definitionDocument, Matrix _position)
        {
            ComponentOccurrence occurrence = new ComponentOccurrence(_name, _definitionDocument, _position);
            m_items.Add(occurrence);
            return occurrence;
        }
    }

    /// <summary>A placed part or sub-assembly.</summary>
    public class ComponentOccurrence
    {
        private Matrix m_transformation;

        internal ComponentOccurrence(string _name, object _definitionDocument, Matrix _position)
        {
            Name = _name;
            PartDocument part = _definitionDocument as PartDocument;
            Definition = part != null ? (ComponentDefinition)part.ComponentDefinition : ((AssemblyDocument)_definitionDocument).ComponentDefinition;
            m_transformation = _position.Copy();
        }

        public string Name { get; }
        public bool Grounded { get; set; }
        public ComponentOccurrence ParentOccurrence { get; set; }
        public ComponentDefinition Definition { get; }

        /// <summary>Get: a fresh copy. Set: a copy is stored.</summary>
        public Matrix Transformation
        {
            get { return m_transformation.Copy(); }
            set { m_transformation = value.Copy(); }
        }

        /// <summary>The definition's mass and moments, the centre of mass taken into assembly space.</summary>
        public MassProperties MassProperties
        {
            get
            {
                MassProperties own = Definition.MassProperties;
                double ixx, iyy, izz, ixy, iyz, ixz;
                own.XYZMomentsOfInertia(out ixx, out iyy, out izz, out ixy, out iyz, out ixz);
                Matrix center = new Matrix();
                center.SetTranslation(new Vector(own.CenterOfMass.X, own.CenterOfMass.Y, own.CenterOfMass.Z), false);
                center.TransformBy(m_transformation);
                Vector moved = center.Translation;
                return new MassProperties(own.Mass, new Point(moved.X, moved.Y, moved.Z), ixx, iyy, izz, ixy, iyz, ixz);
            }
        }
    }

    #endregion

    #region Constraints

    /// <summary>A constraint's driving value.</summary>
    public class Parameter
    {
        public Parameter(string _expression, double _value)
        {
            Expression = _expression;
            Value = _value;
        }

        public string Expression { get; }
        public double Value { get; }
    }

    /// <summary>A constraint between two entities; an occurrence is null where its entity is
    /// the assembly's own.</summary>
    public abstract class AssemblyConstraint
    {
        protected readonly Parameter m_parameter;

        protected AssemblyConstraint(string _name, object _entityOne, ComponentOccurrence _occurrenceOne, object _entityTwo, ComponentOccurrence _occurrenceTwo, Parameter _parameter)
        {
            Name = _name;
            EntityOne = _entityOne;
            OccurrenceOne = _occurrenceOne;
            EntityTwo = _entityTwo;
            OccurrenceTwo = _occurrenceTwo;
            m_parameter = _parameter;
        }

        public string Name { get; }
        public object EntityOne { get; }
        public object EntityTwo { get; }
        public ComponentOccurrence OccurrenceOne { get; }
        public ComponentOccurrence OccurrenceTwo { get; }
    }

    /// <summary>A mate constraint.</summary>
    public class MateConstraint : AssemblyConstraint
    {
        public MateConstraint(string _name, object _entityOne, ComponentOccurrence _occurrenceOne, object _entityTwo, ComponentOccurrence _occurrenceTwo, Parameter _parameter)
            : base(_name, _entityOne, _occurrenceOne, _entityTwo, _occurrenceTwo, _parameter)
        {
        }

        public Parameter Offset => m_parameter;
    }

    /// <summary>A flush constraint.</summary>
    public class FlushConstraint : AssemblyConstraint
    {
        public FlushConstraint(string _name, object _entityOne, ComponentOccurrence _occurrenceOne, object _entityTwo, ComponentOccurrence _occurrenceTwo, Parameter _parameter)
            : base(_name, _entityOne, _occurrenceOne, _entityTwo, _occurrenceTwo, _parameter)
        {
        }

        public Parameter Offset => m_parameter;
    }

    /// <summary>An insert constraint.</summary>
    public class InsertConstraint : AssemblyConstraint
    {
        public InsertConstraint(string _name, object _entityOne, ComponentOccurrence _occurrenceOne, object _entityTwo, ComponentOccurrence _occurrenceTwo, Parameter _parameter)
            : base(_name, _entityOne, _occurrenceOne, _entityTwo, _occurrenceTwo, _parameter)
        {
        }

        public Parameter Distance => m_parameter;
    }

    /// <summary>An angle constraint; its value is in radians.</summary>
    public class AngleConstraint : AssemblyConstraint
    {
        public AngleConstraint(string _name, object _entityOne, ComponentOccurrence _occurrenceOne, object _entityTwo, ComponentOccurrence _occurrenceTwo, Parameter _parameter)
            : base(_name, _entityOne, _occurrenceOne, _entityTwo, _occurrenceTwo, _parameter)
        {
        }

        public Parameter Angle => m_parameter;
    }

    /// <summary>A tangent constraint.</summary>
    public class TangentConstraint : AssemblyConstraint
    {
        public TangentConstraint(string _name, object _entityOne, ComponentOccurrence _occurrenceOne, object _entityTwo, ComponentOccurrence _occurrenceTwo, Parameter _parameter)
            : base(_name, _entityOne, _occurrenceOne, _entityTwo, _occurrenceTwo, _parameter)
        {
        }

        public Parameter Offset => m_parameter;
    }

    /// <summary>The constraints of an assembly, in the order added.</summary>
    public class AssemblyConstraints : IEnumerable<AssemblyConstraint>
    {
        private readonly List<AssemblyConstraint> m_items = new List<AssemblyConstraint>();

        public IEnumerator<AssemblyConstraint> GetEnumerator() => m_items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_items.GetEnumerator();

        public AssemblyConstraint Add(AssemblyConstraint _constraint)
        {
            m_items.Add(_constraint);
            return _constraint;
        }
    }

    #endregion
}
