/*
 * Turns one Inventor assembly constraint into a joint in a CSM assembly. For revolute and
 * cylindrical joints it can also add driven motions, forces, torques, springs, dampers and a
 * Z-rotation allowance. Each side of the constraint becomes a coordinate frame, built by a method
 * chosen from its identifier string (plane, cylinder, cone, sphere, circular or linear edge, work
 * plane, work axis or work point); the constructor stores these frames mapped into each
 * occurrence's part space. ConvertConstraintToCADSMJoint must run with the target assembly before
 * any joint is built: it creates the two joint markers, hands them to the entity marker classes,
 * then dispatches on the joint type string. Markers go on the occurrence's part, or on the
 * assembly when the occurrence is missing or grounded, with translations scaled from centimetres
 * to metres, and the angle and distance helpers rebuild fresh frames on every call.
 */
using System;
using System.Windows.Forms;
using Inventor;

using INMotion2011;
using INMotion2011Project.Properties;

namespace INMotion2011Project
{
    /// <summary>
    /// Each instance stands for one assembly constraint. The data-property fields below stay null
    /// unless set from outside, and a null field means the matching element is not built.
    /// </summary>
    public class ConstraintClass
    {
        private int m_index;
        /// <summary>
        /// Source constraint. Its EntityOne and EntityTwo are cast to the type named by the
        /// matching identifier, and its Name prefixes the names of force, torque and allowance
        /// elements.
        /// </summary>
        private AssemblyConstraint m_constraint;
        /// <summary>
        /// Wrapper of the occurrence holding entity one. With null, entity one's markers go on the
        /// assembly instead of on a part.
        /// </summary>
        private OccurrenceClass m_occurrenceClass1;
        private OccurrenceClass m_occurrenceClass2;
        /// <summary>
        /// Joint created by the last successful AddCorrespondingCADSMJoint dispatch. It stays null
        /// for an unrecognised joint type or a failed tangent joint.
        /// </summary>
        private object m_CADSMJointObject;
        /// <summary>
        /// Its definition label names every joint and marker this class creates.
        /// </summary>
        private BrowserNode m_browserNode;
        private BrowserNode m_browserNode2;
        /// <summary>
        /// Kept only for the JointName property; joints are named from the browser label instead.
        /// </summary>
        private string m_jointName;
        /// <summary>
        /// Selects the joint builder in AddCorrespondingCADSMJoint, for example Revolute or Planar.
        /// </summary>
        private string m_jointType;
        /// <summary>
        /// Selects how entity one's frame is built, for example Plane or Cyl. It also decides
        /// marker order for point, line and plane joints.
        /// </summary>
        private string m_jointIdentifier1;
        private string m_jointIdentifier2;
        /// <summary>
        /// Built by ConvertConstraintToCADSMJoint and read by every joint builder, so they are null
        /// before that call.
        /// </summary>
        private CSMMarker aJointMarker1;
        private CSMMarker aJointMarker2;
        private string m_offset;
        /// <summary>
        /// Passed through unchanged as the Angle of an angle joint.
        /// </summary>
        private double m_offsetValue;
        private string m_constraintName;
        /// <summary>
        /// Entity frames mapped into each occurrence's part space by the constructor, still in
        /// centimetres. Nothing later refreshes them.
        /// </summary>
        private Matrix m_marker1Transformationf;
        private Matrix m_marker2Transformationf;
        /// <summary>
        /// Supplied from outside. ConvertConstraintToCADSMJoint writes the joint markers into them,
        /// so both must be set before that call.
        /// </summary>
        private MarkerClass m_entity1MarkerClass;
        private MarkerClass m_entity2MarkerClass;
        /// <summary>
        /// Target assembly, null until ConvertConstraintToCADSMJoint runs. Every Add method creates
        /// its elements here.
        /// </summary>
        private CSMAssembly aAssembly;

        /// <summary>
        /// Geometry factory from the running application, used for every matrix, vector and point
        /// this class creates.
        /// </summary>
        TransientGeometry m_OTG;

        #region DataProperties

        /// <summary>
        /// A non-null value adds a driven rotation to revolute and cylindrical joints.
        /// </summary>
        private RotationClass m_rotationClass;
        /// <summary>
        /// A non-null value adds a driven translation, and only cylindrical joints use it.
        /// </summary>
        private TranslationClass m_translationClass;
        /// <summary>
        /// Force, linear spring and linear damper are built only for cylindrical joints. Torque,
        /// rotary spring and rotary damper are built for revolute and cylindrical joints.
        /// </summary>
        private ForcePropertyClass m_forcePropertyClass;
        private TorquePropertyClass m_torquePropertyClass;
        private LinearSpringPropertyClass m_linearSpringPropertyClass;
        private LinearDamperPropertyClass m_linearDamperPropertyClass;
        private RotarySpringPropertyClass m_rotarySpringPropertyClass;
        private RotaryDamperPropertyClass m_rotaryDamperPropertyClass;

        /// <summary>
        /// Created on first use by GetGraphPlotDetailsClass.
        /// </summary>
        private GraphPlotDetailsClass m_graphPlotDetailsClass;
        /// <summary>
        /// Last motions added by AddRotationToJoint and AddTranslationToJoint, exposed through the
        /// properties below.
        /// </summary>
        private CSMRotationalMotion aRotationalMotion;
        private CSMTranslationalMotion aTranslationalMotion;
        /// <summary>
        /// When true, revolute and cylindrical joints also get an AllowZRotation element with its
        /// own marker pair.
        /// </summary>
        private bool m_allowZRotation;

        #endregion

        #region Properties

        public int Index
        {
            get
            {
                return m_index;
            }
        }
        public AssemblyConstraint Constraint
        {
            get
            {
                return m_constraint;
            }
        }
        public OccurrenceClass OccurrenceClass1
        {
            get 
            {
                return m_occurrenceClass1;
            }
            // Replacing the wrapper does not rebuild the stored frames from the constructor.
            // Marker creation during conversion does use the new wrapper.
            set
            {
                m_occurrenceClass1 = value;
            }
        }
        public OccurrenceClass OccurrenceClass2
        {
            get
            {
                return m_occurrenceClass2;
            }
            set 
            {
                m_occurrenceClass2 = value;
            }
        }
        /// <summary>
        /// Null until a joint has been built. Its runtime type follows the joint type, for example
        /// CSMRevoluteJoint for Revolute.
        /// </summary>
        public object CADSMJointObject
        {
            get
            {
                return m_CADSMJointObject;
            }
        }
        public BrowserNode BrowserNode
        {
            get
            {
                return m_browserNode;
            }
        }
        public BrowserNode BrowserNode2
        {
            get
            {
                return m_browserNode2;
            }
        }
        public string JointName
        {
            get
            {
                return m_jointName;
            }
        }
        public string JointIdentifier1
        {
            get
            {
                return m_jointIdentifier1;
            }
        }
        public string JointIdentifier2
        {
            get
            {
                return m_jointIdentifier2;
            }
        }
        public string JointType
        {
            get
            {
                return m_jointType;
            }
        }
        public string ConstraintName
        {
            get
            {
                return m_constraintName;
            }
            // Starts as the constraint's name but can be overwritten. Element names still read
            // m_constraint.Name directly, so they do not follow this value.
            set
            {
                m_constraintName = value;
            }
        }

        #region Set Get DataProperties

        public RotationClass RotationClass
        {
            get
            {
                return m_rotationClass;
            }
            set
            {
                m_rotationClass = value;
            }
        }

        public TranslationClass TranslationClass
        {
            get
            {
                return m_translationClass;
            }
            set
            {
                m_translationClass = value;
            }
        }

        public ForcePropertyClass ForcePropertyClass
        {
            get
            {
                return m_forcePropertyClass;
            }
            set
            {
                m_forcePropertyClass = value;
            }
        }

        public TorquePropertyClass TorquePropertyClass
        {
            get
            {
                return m_torquePropertyClass;
            }
            set
            {
                m_torquePropertyClass = value;
            }
        }

        public LinearSpringPropertyClass LinearSpringPropertyClass
        {
            get
            {
                return m_linearSpringPropertyClass;
            }
            set
            {
                m_linearSpringPropertyClass = value;
            }
        }

        public LinearDamperPropertyClass LinearDamperPropertyClass
        {
            get
            {
                return m_linearDamperPropertyClass;
            }
            set
            {
                m_linearDamperPropertyClass = value;
            }
        }

        public RotarySpringPropertyClass RotarySpringPropertyClass
        {
            get
            {
                return m_rotarySpringPropertyClass;
            }
            set
            {
                m_rotarySpringPropertyClass = value;
            }
        }

        public RotaryDamperPropertyClass RotaryDamperPropertyClass
        {
            get
            {
                return m_rotaryDamperPropertyClass;
            }
            set
            {
                m_rotaryDamperPropertyClass = value;
            }
        }

        #endregion

        /// <summary>
        /// Entity one's frame in its occurrence's part space, or in assembly space when there is no
        /// occurrence, with translation in centimetres.
        /// </summary>
        public Matrix Marker1Transformationf
        {
            get
            {
                return m_marker1Transformationf;
            }
        }

        public Matrix Marker2Transformationf
        {
            get
            {
                return m_marker2Transformationf;
            }
        }

        public MarkerClass Entity1MarkerClass
        {
            get
            {
                return m_entity1MarkerClass;
            }
            set
            {
                m_entity1MarkerClass = value;
            }
        }

        public MarkerClass Entity2MarkerClass
        {
            get
            {
                return m_entity2MarkerClass;
            }
            set
            {
                m_entity2MarkerClass = value;
            }
        }

        /// <summary>
        /// Stays null until GetGraphPlotDetailsClass is first called.
        /// </summary>
        public GraphPlotDetailsClass GraphPlotDetailsClass
        {
            get
            {
                return m_graphPlotDetailsClass;
            }
        }

        /// <summary>
        /// Null unless a rotation was added during conversion.
        /// </summary>
        public CSMRotationalMotion CSMRotationalMotion
        {
            get
            {
                return aRotationalMotion;
            }
        }

        public CSMTranslationalMotion CSMTranslationalMotion
        {
            get
            {
                return aTranslationalMotion;
            }
        }

        public bool AllowZRotation
        {
            get
            {
                return m_allowZRotation;
            }
            set
            {
                m_allowZRotation = value;
            }
        }

        #endregion End Properties

        /// <summary>
        /// Stores the inputs and builds both entity frames at once, so the constraint's entities
        /// must already match the identifier strings. _constraint must not be null because its Name
        /// is read. _offset is only stored.
        /// </summary>
        public ConstraintClass(int _index, AssemblyConstraint _constraint,OccurrenceClass _occurrenceClass1,OccurrenceClass _occurrenceClass2,BrowserNode _browserNode,BrowserNode _browserNode2,string _jointName,string _jointType,string _jointIdentifier1,string _jointIdentifier2,string _offset,double _offsetValue)
        {
            m_index = _index;
            m_constraint = _constraint;
            m_occurrenceClass1 = _occurrenceClass1;
            m_occurrenceClass2 = _occurrenceClass2;
            m_browserNode = _browserNode;
            m_browserNode2 = _browserNode2;
            m_jointName = _jointName;
            m_jointType = _jointType;
            m_jointIdentifier1 = _jointIdentifier1;
            m_jointIdentifier2 = _jointIdentifier2;
            m_offset = _offset;
            m_offsetValue = _offsetValue;
            // The name is copied once, so later renames of the constraint are not picked up.
            m_constraintName = m_constraint.Name;
            // The application must be available before any instance is made.
            m_OTG = InventorButton.InventorApplication.TransientGeometry;
            // Runs last because it needs the identifiers, occurrences and m_OTG set above.
            SetEntityTransformationFandf();
                  
        }
        /// <summary>
        /// Fills both stored frames. Each entity frame is built and, when its side has an
        /// occurrence, mapped into that occurrence's part space. Any failure shows the exception in
        /// a message box and leaves the frames as far as they got, so the constructor still
        /// returns.
        /// </summary>
        private void SetEntityTransformationFandf()
        {
            try
            {
                m_marker1Transformationf = m_OTG.CreateMatrix();
                m_marker2Transformationf = m_OTG.CreateMatrix();

                m_marker1Transformationf = GetEntityTransformationFFromIdentifier(m_jointIdentifier1, 1);
                m_marker2Transformationf = GetEntityTransformationFFromIdentifier(m_jointIdentifier2, 2);

                // Without an occurrence wrapper the frame stays in assembly space.
                if (m_occurrenceClass1 != null)
                {
                    GetCommonEntityTransformationf(ref m_marker1Transformationf, m_occurrenceClass1.Occurrence);
                }
                if (m_occurrenceClass2 != null)
                {
                    GetCommonEntityTransformationf(ref m_marker2Transformationf, m_occurrenceClass2.Occurrence);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        #region Convert to SimMechanics Joint
        /// <summary>
        /// Entry point for conversion, and the steps must run in this order. The assembly is stored
        /// first because marker creation adds to it, and the markers must exist before
        /// AddCorrespondingCADSMJoint names them in the joint.
        /// </summary>
        public void ConvertConstraintToCADSMJoint(CSMAssembly _aAssembly)
        {
            aAssembly = _aAssembly;
            
            // Labels give marker names such as J1:MarkerI for a browser label of J1.
            aJointMarker1 = GetJointMarkerCommon(m_jointIdentifier1, 1, m_occurrenceClass1,"MarkerI");
            aJointMarker2 = GetJointMarkerCommon(m_jointIdentifier2, 2, m_occurrenceClass2, "MarkerJ");

            // Throws NullReferenceException if the caller has not set Entity1MarkerClass and
            // Entity2MarkerClass beforehand.
            m_entity1MarkerClass.CADSMMarker = aJointMarker1;
            m_entity2MarkerClass.CADSMMarker = aJointMarker2;

            AddCorrespondingCADSMJoint();
        }
        #endregion Convert to SimMechanics Joint

        #region Region Find Transformation

        /// <summary>
        /// Maps an identifier string to its frame builder. Side 1 reads the constraint's EntityOne,
        /// and any other value reads EntityTwo. The frame is returned before any occurrence
        /// mapping. An unknown identifier returns the identity matrix from CreateMatrix, so a
        /// marker is still made at the origin with world axes.
        /// </summary>
        private Matrix GetEntityTransformationFFromIdentifier(string _jointIdentifier, int _entityIdentifier)
        {
            Matrix _markerTransformationf = m_OTG.CreateMatrix();

            // Matching is exact and case-sensitive, so Workplane and WorkPlane are different
            // identifiers.
            switch (_jointIdentifier)
            {
                case "Plane":
                    _markerTransformationf = ProcessPlaneEntity(_entityIdentifier);
                    break;
                case "Cyl":
                    _markerTransformationf = ProcessCylEntity(_entityIdentifier);
                    break;
                case "Sph":
                    _markerTransformationf = ProcessSphEntity(_entityIdentifier);
                    break;
                case "EdgeCircular":
                    _markerTransformationf = ProcessEdgeCircularEntity(_entityIdentifier);
                    break;
                case "EdgeLinear":
                    _markerTransformationf = ProcessEdgeLinearEntity(_entityIdentifier);
                    break;
                case "Workplane":
                    _markerTransformationf = ProcessWorkPlaneEntity(_entityIdentifier);
                    break;
                case "Workaxis":
                    _markerTransformationf = ProcessWorkAxisEntity(_entityIdentifier);
                    break;
                case "Workpoint":
                    _markerTransformationf = ProcessWorkPointEntity(_entityIdentifier);
                    break;
                case "Cone":
                    _markerTransformationf = ProcessConeEntity(_entityIdentifier);
                    break;
            }
            return _markerTransformationf;
        }

        private void SetTransformationFFromIdentifier(string _jointIdentifier, int _entityIdentifier)
        {
            switch (_jointIdentifier)
            {
                case "Plane":
                    ProcessPlaneEntity(_entityIdentifier);
                    break;
                case "Cyl":
                    ProcessCylEntity(_entityIdentifier);
                    break;
                case "Sph":
                    ProcessSphEntity(_entityIdentifier);
                    break;
                case "EdgeCircular":
                    ProcessEdgeCircularEntity(_entityIdentifier);
                    break;
                case "EdgeLinear":
                    ProcessEdgeLinearEntity(_entityIdentifier);
                    break;
                case "Workplane":
                    ProcessWorkPlaneEntity(_entityIdentifier);
                    break;
                case "Workaxis":
                    ProcessWorkAxisEntity(_entityIdentifier);
                    break;
                case "Workpoint":
                    ProcessWorkPointEntity(_entityIdentifier);
                    break;
                case "Cone":
                    ProcessConeEntity(_entityIdentifier);
                    break;
            }
        }

        /// <summary>
        /// The entity must be a face with planar geometry, or a cast throws InvalidCastException.
        /// The same side rule as GetEntityTransformationFFromIdentifier applies.
        /// </summary>
        private Matrix ProcessPlaneEntity(int _entityIdentifier)
        {
            Matrix _markerTransformationf;
            Face _entity = null;
            if (_entityIdentifier == 1)
            {
                _entity = (Face)m_constraint.EntityOne;

                // A reversed face parameterisation flips the frame's Z, so Z follows the face's
                // own normal rather than the underlying plane's.
                bool _isParamReversed = _entity.IsParamReversed;
                _markerTransformationf = GetPlaneSurfaceMarkerTransformationF((Plane)_entity.Geometry, _isParamReversed);
            }
            else
            {
                _entity = (Face)m_constraint.EntityTwo;
                bool _isParamReversed = _entity.IsParamReversed;
                _markerTransformationf = GetPlaneSurfaceMarkerTransformationF((Plane)_entity.Geometry, _isParamReversed);
            }
            return _markerTransformationf;
        }

        /// <summary>
        /// The face geometry must be a Cylinder. No reversal check is made, so Z follows the
        /// cylinder axis as stored.
        /// </summary>
        private Matrix ProcessCylEntity(int _entityIdentifier)
        {
            Matrix _markerTransformationf;
            Face _entity = null;
            if (_entityIdentifier == 1)
            {
                _entity = (Face)m_constraint.EntityOne;
                _markerTransformationf = GetCylindricalSurfaceMarkerTransformationF((Cylinder)_entity.Geometry);
            }
            else
            {
                _entity = (Face)m_constraint.EntityTwo;
                _markerTransformationf = GetCylindricalSurfaceMarkerTransformationF((Cylinder)_entity.Geometry);
            }
            return _markerTransformationf;
        }

        /// <summary>
        /// The face geometry must be a Cone. Z follows the cone axis as stored.
        /// </summary>
        private Matrix ProcessConeEntity(int _entityIdentifier)
        {
            Matrix _markerTransformationf;
            Face _entity = null;
            if (_entityIdentifier == 1)
            {
                _entity = (Face)m_constraint.EntityOne;
                _markerTransformationf = GetConicalSurfaceMarkerTransformationF((Cone)_entity.Geometry);
            }
            else
            {
                _entity = (Face)m_constraint.EntityTwo;
                _markerTransformationf = GetConicalSurfaceMarkerTransformationF((Cone)_entity.Geometry);
            }
            return _markerTransformationf;
        }

        /// <summary>
        /// The face geometry must be a Sphere.
        /// </summary>
        private Matrix ProcessSphEntity(int _entityIdentifier)
        {
            Matrix _markerTransformationf;
            Face _entity = null;
            if (_entityIdentifier == 1)
            {
                _entity = (Face)m_constraint.EntityOne;
                _markerTransformationf = GetSphericalSurfaceMarkerTransformationF((Sphere)_entity.Geometry);
            }
            else
            {
                _entity = (Face)m_constraint.EntityTwo;
                _markerTransformationf = GetSphericalSurfaceMarkerTransformationF((Sphere)_entity.Geometry);
            }
            return _markerTransformationf;
        }

        /// <summary>
        /// Handles full circles and arcs. An edge of any other curve type leaves the identity
        /// matrix, so the marker sits at the origin with world axes.
        /// </summary>
        private Matrix ProcessEdgeCircularEntity(int _entityIdentifier)
        {
            Matrix _markerTransformationf = m_OTG.CreateMatrix();
            Edge _entity = null;
            if (_entityIdentifier == 1)
            {
                _entity = (Edge)m_constraint.EntityOne;
                if (_entity.GeometryType == CurveTypeEnum.kCircleCurve)
                {
                    _markerTransformationf = GetEdgeCircularMarkerTransformationF((Circle)_entity.Geometry);
                }
                else if (_entity.GeometryType == CurveTypeEnum.kCircularArcCurve)
                {
                    _markerTransformationf = GetEdgeCircularArc3dMarkerTransformationF((Arc3d)_entity.Geometry);
                }
            }
            else
            {
                _entity = (Edge)m_constraint.EntityTwo;
                if (_entity.GeometryType == CurveTypeEnum.kCircleCurve)
                {
                    _markerTransformationf = GetEdgeCircularMarkerTransformationF((Circle)_entity.Geometry);
                }
                else if (_entity.GeometryType == CurveTypeEnum.kCircularArcCurve)
                {
                    _markerTransformationf = GetEdgeCircularArc3dMarkerTransformationF((Arc3d)_entity.Geometry);
                }
            }

            return _markerTransformationf;
        }

        /// <summary>
        /// The whole edge is passed because its own evaluator supplies the sample points.
        /// </summary>
        private Matrix ProcessEdgeLinearEntity(int _entityIdentifier)
        {
            Matrix _markerTransformationf;
            Edge _entity = null;
            if (_entityIdentifier == 1)
            {
                _entity = (Edge)m_constraint.EntityOne;
                _markerTransformationf = GetEdgeLinearMarkerTransformationF(_entity);
            }
            else
            {
                _entity = (Edge)m_constraint.EntityTwo;
                _markerTransformationf = GetEdgeLinearMarkerTransformationF(_entity);
            }
            return _markerTransformationf;
        }

        /// <summary>
        /// Uses the work plane's Plane geometry. No point is sampled, so the in-plane axes come
        /// from GetCommonNormalRootPointTransformationF.
        /// </summary>
        private Matrix ProcessWorkPlaneEntity(int _entityIdentifier)
        {
            Matrix _markerTransformationf;
            WorkPlane _entity = null;
            if (_entityIdentifier == 1)
            {
                _entity = (WorkPlane)m_constraint.EntityOne;
                _markerTransformationf = GetWorkPlaneMarkerTransformationF(_entity.Plane);
            }
            else
            {
                _entity = (WorkPlane)m_constraint.EntityTwo;
                _markerTransformationf = GetWorkPlaneMarkerTransformationF(_entity.Plane);
            }
            return _markerTransformationf;
        }

        /// <summary>
        /// Uses the work axis's Line. Rotation about the line is picked by
        /// GetCommonNormalRootPointTransformationF.
        /// </summary>
        private Matrix ProcessWorkAxisEntity(int _entityIdentifier)
        {
            Matrix _markerTransformationf;
            WorkAxis _entity = null;
            if (_entityIdentifier == 1)
            {
                _entity = (WorkAxis)m_constraint.EntityOne;
                _markerTransformationf = GetWorkAxisMarkerTransformationF(_entity.Line);
            }
            else
            {
                _entity = (WorkAxis)m_constraint.EntityTwo;
                _markerTransformationf = GetWorkAxisMarkerTransformationF(_entity.Line);
            }
            return _markerTransformationf;
        }

        /// <summary>
        /// Passes the side's occurrence, so the point frame keeps that occurrence's rotation. A
        /// side without an occurrence wrapper gets world axes.
        /// </summary>
        private Matrix ProcessWorkPointEntity(int _entityIdentifier)
        {
            Matrix _markerTransformationf;
            WorkPoint _entity = null;
            if (_entityIdentifier == 1)
            {
                _entity = (WorkPoint)m_constraint.EntityOne;
                _markerTransformationf = GetWorkPointMarkerTransformationF(_entity.Point, 
                    m_occurrenceClass1 == null ? null : m_occurrenceClass1.Occurrence);
            }
            else
            {
                _entity = (WorkPoint)m_constraint.EntityTwo;
                _markerTransformationf = GetWorkPointMarkerTransformationF(_entity.Point,
                    m_occurrenceClass2 == null ? null : m_occurrenceClass2.Occurrence);
            }
            return _markerTransformationf;
        }

        /// <summary>
        /// The origin is the plane's root point and Z is its normal, flipped when the face is
        /// reversed. X points from the root point toward the surface point at parameters (0, 1),
        /// and GetCommonEntityTransformationF completes Y.
        /// </summary>
        private Matrix GetPlaneSurfaceMarkerTransformationF(Plane entity,bool _isParamReversed)
        {
            Matrix _markerTransformationF;
            Point _entity_MainPoint = entity.RootPoint;
            Vector _entity_z = entity.Normal.AsVector();

            if (_isParamReversed)
            {
                _entity_z.ScaleBy(-1);
            }

            SurfaceEvaluator _entity_SurfaceEvaluator = entity.Evaluator;

            // Two surface parameters go in and three world coordinates in centimetres come out.
            double[] _entity_ParamPointsIAC = { 0.0, 1.0 };
            double[] _entity_ParamPointsInWCS = { 0.0, 0.0, 0.0 };//ParamPointInWCS

            _entity_SurfaceEvaluator.GetPointAtParam(ref _entity_ParamPointsIAC, ref _entity_ParamPointsInWCS);

            _markerTransformationF = GetCommonEntityTransformationF(_entity_MainPoint, _entity_ParamPointsInWCS, _entity_z);
            return _markerTransformationF;
        }

        /// <summary>
        /// The origin is the cylinder's base point and Z is its axis. X points from the base point
        /// toward the surface point at parameters (0, 0).
        /// </summary>
        private Matrix GetCylindricalSurfaceMarkerTransformationF(Cylinder entity)
        {
            Matrix _markerTransformationF;
            Point _entity_MainPoint = entity.BasePoint;
            Vector _entity_z = entity.AxisVector.AsVector();

            SurfaceEvaluator _entity_SurfaceEvaluator = entity.Evaluator;

            double[] _entity_ParamPointsIAC = { 0.0, 0.0 };
            double[] _entity_ParamPointsInWCS = { 0.0, 0.0, 0.0 };//ParamPointInWCS

            _entity_SurfaceEvaluator.GetPointAtParam(ref _entity_ParamPointsIAC, ref _entity_ParamPointsInWCS);

            _markerTransformationF = GetCommonEntityTransformationF(_entity_MainPoint, _entity_ParamPointsInWCS, _entity_z);

            return _markerTransformationF;
        }

        /// <summary>
        /// Same construction as the cylinder: the origin is the cone's base point, Z is its axis,
        /// and X points toward the surface point at parameters (0, 0).
        /// </summary>
        private Matrix GetConicalSurfaceMarkerTransformationF(Cone entity)
        {
            Matrix _markerTransformationF ;

            Point _entity_MainPoint = entity.BasePoint;
            Vector _entity_z = entity.AxisVector.AsVector();

            SurfaceEvaluator _entity_SurfaceEvaluator = entity.Evaluator;

            double[] _entity_ParamPointsIAC = { 0.0, 0.0 };
            double[] _entity_ParamPointsInWCS = { 0.0, 0.0, 0.0 };//ParamPointInWCS

            _entity_SurfaceEvaluator.GetPointAtParam(ref _entity_ParamPointsIAC, ref _entity_ParamPointsInWCS);

            _markerTransformationF = GetCommonEntityTransformationF(_entity_MainPoint, _entity_ParamPointsInWCS, _entity_z);

            return _markerTransformationF;
        }

        /// <summary>
        /// A sphere has no axis of its own, so both X and Z come from surface samples. X points
        /// from the center to the point at parameters (0, 0), and Z points to the point at the
        /// second parameter pair. Y is Z cross X, which gives a right-handed set when the two
        /// directions are at right angles.
        /// </summary>
        private Matrix GetSphericalSurfaceMarkerTransformationF(Sphere entity)
        {
            Matrix _markerTransformationf;

            Point _entity_MainPoint = entity.CenterPoint;

            SurfaceEvaluator _entity_SurfaceEvaluator = entity.Evaluator;

            double[] _entity_ParamPointsIAC = { 0.0, 0.0 };
            double[] _entity_ParamPointInWCS = { 0.0, 0.0, 0.0 };

            _entity_SurfaceEvaluator.GetPointAtParam(ref _entity_ParamPointsIAC, ref _entity_ParamPointInWCS);

            // Offsets from the center give only a direction, because Normalize drops the radius.
            double tempPointX = _entity_ParamPointInWCS[0] - _entity_MainPoint.X;
            double tempPointY = _entity_ParamPointInWCS[1] - _entity_MainPoint.Y;
            double tempPointZ = _entity_ParamPointInWCS[2] - _entity_MainPoint.Z;

            Vector tempVectorX = m_OTG.CreateVector(tempPointX, tempPointY, tempPointZ);
            tempVectorX.Normalize();

            double[] _entity_ParamPointsIAC2 = { 1.570796327, 0.0 };
            double[] _entity_ParamInWCS2 = { 0.0, 0.0, 0.0 };

            _entity_SurfaceEvaluator.GetPointAtParam(ref _entity_ParamPointsIAC2, ref _entity_ParamInWCS2);

            double tempPointX2 = _entity_ParamInWCS2[0] - _entity_MainPoint.X;
            double tempPointY2 = _entity_ParamInWCS2[1] - _entity_MainPoint.Y;
            double tempPointZ2 = _entity_ParamInWCS2[2] - _entity_MainPoint.Z;

            Vector tempVectorZ = m_OTG.CreateVector(tempPointX2, tempPointY2, tempPointZ2);
            tempVectorZ.Normalize();

            // Order matters: Z cross X gives a Y that makes X, Y, Z right-handed, while X cross Z
            // would point the opposite way.
            Vector tempVectorY = tempVectorZ.CrossProduct(tempVectorX);
            tempVectorY.Normalize();

            _markerTransformationf = m_OTG.CreateMatrix();

            _markerTransformationf.SetCoordinateSystem(_entity_MainPoint, tempVectorX, tempVectorY, tempVectorZ);
            return _markerTransformationf;
        }

        /// <summary>
        /// The origin is the circle's center and Z is its normal. X points toward the curve point
        /// at parameter 0, and Y is Z cross X. For a circle centred at the origin with normal +Z
        /// and that point at (2,0,0), X is (1,0,0) and Y is (0,1,0).
        /// </summary>
        private Matrix GetEdgeCircularMarkerTransformationF(Circle circle)
        {
            Point _entity_MainPoint = circle.Center;
            Vector _entity_z = circle.Normal.AsVector();

            CurveEvaluator _entity_CurveEvaluator = circle.Evaluator;

            double[] _entity_ParamPointsIAC = { 0.0 };
            double[] _entity_ParamPointInWCS = { 0.0, 0.0, 0.0 };

            _entity_CurveEvaluator.GetPointAtParam(ref _entity_ParamPointsIAC, ref _entity_ParamPointInWCS);

            double tempPointX = _entity_ParamPointInWCS[0] - _entity_MainPoint.X;
            double tempPointY = _entity_ParamPointInWCS[1] - _entity_MainPoint.Y;
            double tempPointZ = _entity_ParamPointInWCS[2] - _entity_MainPoint.Z;

            Vector tempVectorX = m_OTG.CreateVector(tempPointX, tempPointY, tempPointZ);
            tempVectorX.Normalize();

            // Y is not normalised; Z and X are unit vectors, so Y has unit length whenever the
            // sampled point lies in the circle's plane.
            Vector tempVectorY = _entity_z.CrossProduct(tempVectorX);
            Matrix _markerTransformationf = m_OTG.CreateMatrix();
            _markerTransformationf.SetCoordinateSystem(_entity_MainPoint, tempVectorX, tempVectorY, _entity_z);

            return _markerTransformationf;
        }

        /// <summary>
        /// Same construction as GetEdgeCircularMarkerTransformationF, applied to an arc, with X
        /// toward the arc's point at parameter 0.
        /// </summary>
        private Matrix GetEdgeCircularArc3dMarkerTransformationF(Arc3d _arc3d)
        {
            Point _entity_MainPoint = _arc3d.Center;
            Vector _entity_z = _arc3d.Normal.AsVector();

            CurveEvaluator _entity_CurveEvaluator = _arc3d.Evaluator;

            double[] _entity_ParamPointsIAC = { 0.0 };
            double[] _entity_ParamPointInWCS = { 0.0, 0.0, 0.0 };

            _entity_CurveEvaluator.GetPointAtParam(ref _entity_ParamPointsIAC, ref _entity_ParamPointInWCS);

            double tempPointX = _entity_ParamPointInWCS[0] - _entity_MainPoint.X;
            double tempPointY = _entity_ParamPointInWCS[1] - _entity_MainPoint.Y;
            double tempPointZ = _entity_ParamPointInWCS[2] - _entity_MainPoint.Z;

            Vector tempVectorX = m_OTG.CreateVector(tempPointX, tempPointY, tempPointZ);
            tempVectorX.Normalize();

            Vector tempVectorY = _entity_z.CrossProduct(tempVectorX);
            Matrix _markerTransformationf = m_OTG.CreateMatrix();
            _markerTransformationf.SetCoordinateSystem(_entity_MainPoint, tempVectorX, tempVectorY, _entity_z);

            return _markerTransformationf;
        }

        /// <summary>
        /// The origin is the edge point at parameter 0, and Z points from it toward the point at
        /// parameter 1. The in-plane axes come from GetCommonNormalRootPointTransformationF. For
        /// points (0,0,0) and (0,0,5), Z is (0,0,1) and the frame has world axes at the origin.
        /// </summary>
        private Matrix GetEdgeLinearMarkerTransformationF(Edge edgeLinear)
        {
            Matrix _markerTransformationF;

            CurveEvaluator EdgeEvaluator = edgeLinear.Evaluator;

            double[] paramPointsIAC = { 0.0 };
            double[] paramPointsInWCS = { 0.0, 0.0, 0.0 };
            EdgeEvaluator.GetPointAtParam(ref paramPointsIAC, ref paramPointsInWCS);
            Point _entity_MainPoint = m_OTG.CreatePoint(paramPointsInWCS[0],
                paramPointsInWCS[1],
                paramPointsInWCS[2]);

            double[] _entity_ParamPointsIAC = { 1.0 };
            double[] _entity_ParamPointInWCS = { 0.0, 0.0, 0.0 };
            EdgeEvaluator.GetPointAtParam(ref _entity_ParamPointsIAC, ref _entity_ParamPointInWCS);

            // The difference of the two samples gives the direction, and Normalize drops its
            // length.
            double tempPointX = _entity_ParamPointInWCS[0] - paramPointsInWCS[0];
            double tempPointY = _entity_ParamPointInWCS[1] - paramPointsInWCS[1];
            double tempPointZ = _entity_ParamPointInWCS[2] - paramPointsInWCS[2];

            Vector tempVectorZ = m_OTG.CreateVector(tempPointX, tempPointY, tempPointZ);
            tempVectorZ.Normalize();

            _markerTransformationF = GetCommonNormalRootPointTransformationF(tempVectorZ, _entity_MainPoint);

            return _markerTransformationF;
        }

        /// <summary>
        /// The origin is the root point and Z is the normal. No face reversal applies to a work
        /// plane.
        /// </summary>
        private Matrix GetWorkPlaneMarkerTransformationF(Plane entity)
        {
            Matrix _markerTransformationF;

            Point _entity_MainPoint = entity.RootPoint;
            Vector _entity_z = entity.Normal.AsVector();

            _markerTransformationF = GetCommonNormalRootPointTransformationF(_entity_z, _entity_MainPoint);

            return _markerTransformationF;
        }

        /// <summary>
        /// The origin is the axis line's root point and Z is its direction.
        /// </summary>
        private Matrix GetWorkAxisMarkerTransformationF(Line line)
        {
            Matrix _markerTransformationf;

            Point entity_MainPoint = line.RootPoint;
            Vector entity_z = line.Direction.AsVector();

            _markerTransformationf = GetCommonNormalRootPointTransformationF(entity_z, entity_MainPoint);

            return _markerTransformationf;
        }

        /// <summary>
        /// A work point has no orientation, so the occurrence rotation is kept and only the
        /// translation is replaced by the point. With no occurrence, the rotation is the identity.
        /// </summary>
        private Matrix GetWorkPointMarkerTransformationF(Point point,ComponentOccurrence occurrence)
        {
            
            // The point's coordinates are kept as they are, in centimetres.
            Vector translationVector = m_OTG.CreateVector(point.X,
               point.Y,
               point.Z);
            Matrix translationMatrix;
           
            if (occurrence == null)
            {
                translationMatrix = m_OTG.CreateMatrix();
            }
            else
            {
                translationMatrix = occurrence.Transformation;
            }
            translationMatrix.SetTranslation(translationVector,false);

            return translationMatrix;
        }
        #endregion End Region Find Transformation

        #region Convert to Different SimMechanics Joints

        /// <summary>
        /// Dispatches on the joint type. Each builder creates the joint in aAssembly, names it
        /// after the browser label, links MarkerI and MarkerJ, and records it in
        /// m_CADSMJointObject. An unrecognised type builds nothing and leaves that field unchanged.
        /// </summary>
        public void AddCorrespondingCADSMJoint()
        {
            switch (m_jointType)
            {
                case "Revolute":
                    AddRevoluteJoint();
                    break;
                case "Cylindrical":
                    AddCylindricalJoint();
                    break;
                case "Planar":
                    AddPlanarJoint();
                    break;
                case "Spherical":
                    AddSphericalJoint();
                    break;
                case "PointInLine":
                    AddPointInLineJoint();
                    break;
                case "PointInPlane":
                    AddPointInPlaneJoint();
                    break;
                case "LineInPlane":
                    AddLineInPlaneJoint();
                    break;
                case "Angle":
                    AddAngleJoint();
                    break;
                case "Tangent":
                    AddTangentJoint();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Creates a revolute joint between the two markers, then adds optional elements in a fixed
        /// order: rotation, torque, rotary spring, rotary damper and Z-rotation allowance. Each
        /// optional element except the rotation adds its own new marker pair.
        /// </summary>
        private void AddRevoluteJoint()
        {
            CSMRevoluteJoint aRevoluteJoint = (CSMRevoluteJoint)aAssembly.AddRevoluteJoint();
            aRevoluteJoint.Name = m_browserNode.BrowserNodeDefinition.Label;        

            aRevoluteJoint.MarkerI = aJointMarker1.FullName();
            aRevoluteJoint.MarkerJ = aJointMarker2.FullName();
            // The joint is recorded before the extras, so it is set even if one of them throws.
            m_CADSMJointObject = aRevoluteJoint;

            #region DataProperties
            if (m_rotationClass != null)
            {
                AddRotationToJoint(aRevoluteJoint);
            }
            if (m_torquePropertyClass != null)
            {
                AddTorque();
            }
            if (m_rotarySpringPropertyClass != null)
            {
                AddRotarySpring();
            }
            if (m_rotaryDamperPropertyClass != null)
            {
                AddRotaryDamper();
            }
            if (m_allowZRotation)
            {
                AddAllowZRotationJoint(aRevoluteJoint);
            }
            #endregion End DataProperties
        }

        /// <summary>
        /// Cylindrical joints accept every data property. They are added in this order: rotation,
        /// translation, force, linear spring, linear damper, torque, rotary spring, rotary damper
        /// and Z-rotation allowance.
        /// </summary>
        private void AddCylindricalJoint()
        {
            CSMCylindricalJoint aCylindricalJoint = (CSMCylindricalJoint)aAssembly.AddCylindricalJoint();
            aCylindricalJoint.Name = m_browserNode.BrowserNodeDefinition.Label;       

            aCylindricalJoint.MarkerI = aJointMarker1.FullName();
            aCylindricalJoint.MarkerJ = aJointMarker2.FullName();

            m_CADSMJointObject = aCylindricalJoint;
            #region DataProperties
            if (m_rotationClass != null)
            {
                AddRotationToJoint(aCylindricalJoint);
            }
            if (m_translationClass != null)
            {
                AddTranslationToJoint(aCylindricalJoint);
            }
            if (m_forcePropertyClass != null)
            {
                AddForce();
            }
            if (m_linearSpringPropertyClass != null)
            {
                AddLinearSpring();
            }
            if (m_linearDamperPropertyClass != null)
            {
                AddLinearDamper();
            }
            if (m_torquePropertyClass != null)
            {
                AddTorque();
            }
            if (m_rotarySpringPropertyClass != null)
            {
                AddRotarySpring();
            }
            if (m_rotaryDamperPropertyClass != null)
            {
                AddRotaryDamper();
            }
            if (m_allowZRotation)
            {
                AddAllowZRotationJoint(aCylindricalJoint);
            }
            #endregion End DataProperties
        }

        /// <summary>
        /// Planar joints take no data properties; only their offset is set.
        /// </summary>
        private void AddPlanarJoint()
        {
            CSMPlanarJoint aPlanarJoint = (CSMPlanarJoint)aAssembly.AddPlanarJoint();
            aPlanarJoint.Name = m_browserNode.BrowserNodeDefinition.Label;        

            // The offset, in metres, is how far marker 2's origin lies along marker 1's Z axis. A
            // zero offset leaves the joint's Offset unset.
            double zOffset = GetDistanceZForConstraintMarkers();
            if (zOffset != 0)
            {
                aPlanarJoint.Offset = zOffset;
            }
            
            aPlanarJoint.MarkerI = aJointMarker1.FullName();
            aPlanarJoint.MarkerJ = aJointMarker2.FullName();
            m_CADSMJointObject = aPlanarJoint;
        }

        /// <summary>
        /// Spherical joints only link the two markers.
        /// </summary>
        private void AddSphericalJoint()
        {
            CSMSphericalJoint aSphericalJoint = (CSMSphericalJoint)aAssembly.AddSphericalJoint();
            aSphericalJoint.Name = m_browserNode.BrowserNodeDefinition.Label;
            aSphericalJoint.MarkerI = aJointMarker1.FullName();
            aSphericalJoint.MarkerJ = aJointMarker2.FullName();
            m_CADSMJointObject = aSphericalJoint;
        }

        private void AddPointInLineJoint()
        {
            CSMPointInLineJoint aPointInLineJoint = (CSMPointInLineJoint)aAssembly.AddPointInLineJoint();
            aPointInLineJoint.Name = m_browserNode.BrowserNodeDefinition.Label;

            // Entity one's marker becomes MarkerJ when it is a work point or sphere. Otherwise the
            // markers keep their order, so a point-like entity two is already MarkerJ.
            if (m_jointIdentifier1 == "Workpoint" || m_jointIdentifier1 == "Sph")
            {
                aPointInLineJoint.MarkerI = aJointMarker2.FullName();
                aPointInLineJoint.MarkerJ = aJointMarker1.FullName();
            }
            else
            {
                aPointInLineJoint.MarkerI = aJointMarker1.FullName();
                aPointInLineJoint.MarkerJ = aJointMarker2.FullName();
            }

            m_CADSMJointObject = aPointInLineJoint;
        }

        private void AddPointInPlaneJoint()
        {
            CSMPointInPlaneJoint aPointInPlaneJoint = (CSMPointInPlaneJoint)aAssembly.AddPointInPlaneJoint();
            aPointInPlaneJoint.Name = m_browserNode.BrowserNodeDefinition.Label;

            // Same ordering rule as the point-in-line joint: a point-like entity one is swapped
            // into MarkerJ.
            if (m_jointIdentifier1 == "Workpoint" || m_jointIdentifier1 == "Sph")
            {
                aPointInPlaneJoint.MarkerI = aJointMarker2.FullName();
                aPointInPlaneJoint.MarkerJ = aJointMarker1.FullName();
            }
            else
            {
                aPointInPlaneJoint.MarkerI = aJointMarker1.FullName();
                aPointInPlaneJoint.MarkerJ = aJointMarker2.FullName();
            }

            m_CADSMJointObject = aPointInPlaneJoint;
        }

        private void AddLineInPlaneJoint()
        {
            CSMLineInPlaneJoint aLineInPlaneJoint = (CSMLineInPlaneJoint)aAssembly.AddLineInPlaneJoint();
            aLineInPlaneJoint.Name = m_browserNode.BrowserNodeDefinition.Label;

            // Entity one's marker becomes MarkerJ when it is line-like (work axis, linear edge,
            // cylinder or cone). In the usual pairing this puts the line side on MarkerJ and the
            // plane side on MarkerI.
            if (m_jointIdentifier1 == "Workaxis" || m_jointIdentifier1 == "EdgeLinear" || m_jointIdentifier1 == "Cyl" || m_jointIdentifier1 == "Cone")
            {
                aLineInPlaneJoint.MarkerI = aJointMarker2.FullName();
                aLineInPlaneJoint.MarkerJ = aJointMarker1.FullName();
            }
            else
            {
                aLineInPlaneJoint.MarkerI = aJointMarker1.FullName();
                aLineInPlaneJoint.MarkerJ = aJointMarker2.FullName();
            }

            m_CADSMJointObject = aLineInPlaneJoint;
        }

        private void AddAngleJoint()
        {
            CSMAngleJoint aAngleJoint = (CSMAngleJoint)aAssembly.AddAngleJoint();
            aAngleJoint.Name = m_browserNode.BrowserNodeDefinition.Label;

            aAngleJoint.MarkerI = aJointMarker1.FullName();
            aAngleJoint.MarkerJ = aJointMarker2.FullName();
            // The constraint's offset value goes straight into Angle without conversion.
            aAngleJoint.Angle = m_offsetValue;

            m_CADSMJointObject = aAngleJoint;
        }

        /// <summary>
        /// Tangent constraints become a curve-to-curve joint between two curve markers, one on each
        /// occurrence's part. Both entities must be cylindrical faces and both occurrence wrappers
        /// must be present. Any failure shows a generic message, leaves m_CADSMJointObject
        /// unchanged, and can leave elements created before the failure in the assembly.
        /// </summary>
        private void AddTangentJoint()
        {
            try
            {
                CSMCVCVJoint aCVCVJoint = (CSMCVCVJoint)aAssembly.AddCVCVJoint();
                aCVCVJoint.Name = m_browserNode.BrowserNodeDefinition.Label;

                CSMCurveMarker aCurveMarkerI = (CSMCurveMarker)m_occurrenceClass1.CADSMPart.AddCurveMarker();
                // The curve marker takes the joint marker's frame, so the joint markers from
                // ConvertConstraintToCADSMJoint must already exist.
                aCurveMarkerI.MFf = aJointMarker1.MFf;
                Face _entity1 = (Face)m_constraint.EntityOne;
                // Points are sampled on the cylinder and mapped into the occurrence's part space,
                // matching the part the curve marker is added to.
                double[] pointsI = GetCurveMarkerPointsArray((Cylinder)_entity1.Geometry, m_occurrenceClass1.Occurrence);
                aCurveMarkerI.rFpointsF = pointsI;

                CSMCurveMarker aCurveMarkerJ = (CSMCurveMarker)m_occurrenceClass2.CADSMPart.AddCurveMarker();
                aCurveMarkerJ.MFf = aJointMarker2.MFf;
                Face _entity2 = (Face)m_constraint.EntityTwo;
                double[] pointsJ = GetCurveMarkerPointsArray((Cylinder)_entity2.Geometry, m_occurrenceClass2.Occurrence);

                aCurveMarkerJ.rFpointsF = pointsJ;

                aCVCVJoint.MarkerI  = aCurveMarkerI.FullName();
                aCVCVJoint.MarkerJ = aCurveMarkerJ.FullName();
                m_CADSMJointObject = aCVCVJoint;
            }
            catch (Exception)
            {
                MessageBox.Show("IN-Motion Tangent Constraint Problem");
            }
        }

        /// <summary>
        /// Samples 16 points evenly around the cylinder at axial parameter 0, stepping pi/8 apart,
        /// packed as x,y,z triples into 48 values in metres of the occurrence's part space, where
        /// the curve markers are.
        /// </summary>
        private double[] GetCurveMarkerPointsArray(Cylinder entity, ComponentOccurrence occurrence)
        {
            double[] pointsFarray = new double[48];
            double[] _entity_ParamPointsIAC = new double[2];

            SurfaceEvaluator _entity_SurfaceEvaluator = entity.Evaluator;
 
            for (int i = 0; i < 16; i++)
            {
                // The angles run 0, pi/8 and on to 15pi/8, and i = 4 gives pi/2. The closing angle
                // 2pi is not repeated.
                double paramValue = i * 2 * Math.PI / 16;

                // The parameter array is reused, so both slots are rewritten on every pass.
                _entity_ParamPointsIAC.SetValue(paramValue, 0);
                _entity_ParamPointsIAC.SetValue(0.0, 1);

                double[] _entity_ParamPointInWCS = { 0.0, 0.0, 0.0 };
                _entity_SurfaceEvaluator.GetPointAtParam(ref _entity_ParamPointsIAC, ref _entity_ParamPointInWCS);

                // The point is wrapped in a translation-only frame with world axes. It is mapped
                // through the occurrence's inverse transformation like any other entity frame, and
                // its translation is read back.
                Matrix pointTransformationf = GetWorkPointMarkerTransformationF(m_OTG.CreatePoint(_entity_ParamPointInWCS[0], _entity_ParamPointInWCS[1], _entity_ParamPointInWCS[2]), null);
                GetCommonEntityTransformationf(ref pointTransformationf, occurrence);

                // Point i fills slots 3i to 3i+2, so i = 15 fills slots 45, 46 and 47. The factor
                // 0.01 turns centimetres into metres.
                pointsFarray[3 * i] = pointTransformationf.Translation.X * 0.01;
                pointsFarray[3 * i + 1] = pointTransformationf.Translation.Y * 0.01;
                pointsFarray[3 * i + 2] = pointTransformationf.Translation.Z * 0.01;
            }

            return pointsFarray;
        }

        #endregion Convert to Different  SimMechanics Joints

        #region AddingDataProperties        

        /// <summary>
        /// Adds a driven rotation whose expression starts at the current angle between the two
        /// markers. Constant mode uses the rate in radians per second. Oscillation mode adds a sine
        /// term around that start angle.
        /// </summary>
        private void AddRotationToJoint(CSMRevoluteJoint aJoint)
        {        
            double _rotateRadX = GetAngleXForConstraintMarkers();

            // This local shadows the field of the same name; the field is set at the end.
            CSMRotationalMotion aRotationalMotion = null;

            if (m_rotationClass.OscillationBool == false)
            {
                double _radiansPerSec = m_rotationClass.GetConstantRotationRadiansPerSec();

                aRotationalMotion = (CSMRotationalMotion)aJoint.AddRotation();
                // The expression is the rate times time plus the starting angle, e.g. "6.28*time
                // +0.5".
                aRotationalMotion.Rotation = InventorButton.GetValidString(_radiansPerSec) + "*time +" + InventorButton.GetValidString(_rotateRadX);
            }
            else
            {
                double _frequency = m_rotationClass.Frequency;
                double _amplitude = m_rotationClass.GetAmplitudeRadians();
                double _offset = m_rotationClass.GetOffsetRadians();

                aRotationalMotion = (CSMRotationalMotion)aJoint.AddRotation();
                // The oscillating expression is amplitude*sin(2*pi*frequency*time-offset) +start.
                // With amplitude 0.5, frequency 2, offset 0 and start 0.1 it reads
                // 0.5*sin(2*pi*2*time-0) +0.1, with each number written by GetValidString.
                aRotationalMotion.Rotation = InventorButton.GetValidString(_amplitude) + "*sin(2*pi*" + InventorButton.GetValidString(_frequency) + "*time-" + InventorButton.GetValidString(_offset) + ") +" + InventorButton.GetValidString(_rotateRadX);
            }
            // Stores the new motion so the CSMRotationalMotion property can expose it. A later
            // call replaces it.
            this.aRotationalMotion = aRotationalMotion;

        }

        /// <summary>
        /// Builds fresh, unconverted entity frames for both markers and returns the starting
        /// rotation angle about Z between them, in radians from -pi to pi. Driven rotations add this
        /// angle so that motion starts from the assembled pose.
        /// </summary>
        public double GetAngleXForConstraintMarkers()
        {
            // Frames are rebuilt from the constraint's entities instead of taken from the stored
            // frames, which sit in two different part spaces, so both are in the same space here.
            Matrix _jointFForMarker1 = GetEntityTransformationFFromIdentifier(m_jointIdentifier1, 1);
            Matrix _jointFForMarker2 = GetEntityTransformationFFromIdentifier(m_jointIdentifier2, 2);

            Vector vectorXOfMarker1f = GetVectorForTransformationF(_jointFForMarker1, 0);// vector X
            Vector vectorZOfMarker1f = GetVectorForTransformationF(_jointFForMarker1, 2);// vector Z

            Vector vectorXOfMarker2f = GetVectorForTransformationF(_jointFForMarker2, 0);// vector X
            Vector vectorYOfMarker2f = GetVectorForTransformationF(_jointFForMarker2, 1);// vector Y
            Vector vectorZOfMarker2f = GetVectorForTransformationF(_jointFForMarker2, 2);// vector Z

            // AngleTo gives an unsigned angle, so the sign has to be found from the X1-to-Y2 angle
            // below.
            double angleXXf = vectorXOfMarker1f.AngleTo(vectorXOfMarker2f);
            double angleXYf = vectorXOfMarker1f.AngleTo(vectorYOfMarker2f);
            double angleZZf = vectorZOfMarker1f.AngleTo(vectorZOfMarker2f);
            

            double angleX;
            // Z axes within 0.1 radian of each other count as aligned.
            if (angleZZf < 0.1)
            {
                // With aligned Z axes, an X1-to-Y2 angle of pi/2 or more keeps the X angle as it
                // is; otherwise the rotation is the other way and the angle is negated. For
                // example, XX = 0.3 and XY = 1.87 gives 0.3, while XY = 1.27 gives -0.3.
                if (angleXYf >= Math.PI / 2) { angleX = angleXXf; }
                else {angleX = -angleXXf;}
            }
            else
            {
                // With Z axes not aligned the test is reversed. XX = 0.3 with XY = 1.27 gives 0.3,
                // while XY = 1.87 gives -0.3.
                if (angleXYf >= 0 && angleXYf < Math.PI / 2) { angleX = angleXXf; }
                else { angleX = -angleXXf; }
            }
            return angleX;
        }

        /// <summary>
        /// Returns the unsigned angle between the two entity Z axes: 0 for parallel axes and pi for
        /// opposite ones. Both frames are rebuilt fresh.
        /// </summary>
        public double GetAngleZForConstraintMarkers()
        {
            Matrix _jointFForMarker1 = GetEntityTransformationFFromIdentifier(m_jointIdentifier1, 1);
            Matrix _jointFForMarker2 = GetEntityTransformationFFromIdentifier(m_jointIdentifier2, 2);

            Vector vectorZOfMarker1f = GetVectorForTransformationF(_jointFForMarker1, 2);// vector Z

            Vector vectorZOfMarker2f = GetVectorForTransformationF(_jointFForMarker2, 2);// vector Z

            double angleZ = vectorZOfMarker1f.AngleTo(vectorZOfMarker2f);
            return angleZ;
        }

        /// <summary>
        /// Builds the same expressions as the revolute overload, applied to a cylindrical joint.
        /// </summary>
        private void AddRotationToJoint(CSMCylindricalJoint aJoint)
        {
            double _rotateRadX = GetAngleXForConstraintMarkers();

            CSMRotationalMotion aRotationalMotion = null;

            if (m_rotationClass.OscillationBool == false)
            {                
                double _radiansPerSec = m_rotationClass.GetConstantRotationRadiansPerSec();

                aRotationalMotion = (CSMRotationalMotion)aJoint.AddRotation();
                aRotationalMotion.Rotation = InventorButton.GetValidString(_radiansPerSec) + "*time +" + InventorButton.GetValidString(_rotateRadX);

               
            }
            else
            {
                double _frequency = m_rotationClass.Frequency;
                double _amplitude = m_rotationClass.GetAmplitudeRadians();
                double _offset = m_rotationClass.GetOffsetRadians();

                aRotationalMotion = (CSMRotationalMotion)aJoint.AddRotation();
                aRotationalMotion.Rotation = InventorButton.GetValidString(_amplitude) + "*sin(2*pi*" + InventorButton.GetValidString(_frequency) + "*time-" + InventorButton.GetValidString(_offset) + ") +" + InventorButton.GetValidString(_rotateRadX);
            }

            this.aRotationalMotion = aRotationalMotion;

        }

        /// <summary>
        /// Adds a driven translation that starts from the current Z offset between the markers.
        /// Constant mode builds speed*time +start, so 0.1 and 0.02 give 0.1*time +0.02. Oscillation
        /// mode builds amplitude*sin(2*pi*frequency*time-offset) +start. Speed, amplitude and start
        /// are in SI units.
        /// </summary>
        private void AddTranslationToJoint(CSMCylindricalJoint aJoint)
        {
            double zDist = GetDistanceZForConstraintMarkers();

            CSMTranslationalMotion aTranslationalMotion = null;

            if (m_translationClass.OscillationBool == false)
            {
                double _speedInSI = m_translationClass.GetVelocityInSI();

                aTranslationalMotion = (CSMTranslationalMotion)aJoint.AddTranslation();
                string _translation = InventorButton.GetValidString(_speedInSI) + "*time +" + InventorButton.GetValidString(zDist);

                aTranslationalMotion.Translation = _translation;
            }
            else
            {
                double _frequency = m_translationClass.Frequency;
                double _amplitude = m_translationClass.GetAmplitudeInSI();
                double _offset = m_translationClass.GetOffsetRadians();

                aTranslationalMotion = (CSMTranslationalMotion)aJoint.AddTranslation();
                aTranslationalMotion.Translation = InventorButton.GetValidString(_amplitude) + "*sin(2*pi*" + 
                                                                InventorButton.GetValidString(_frequency) + 
                                                                "*time-" + InventorButton.GetValidString(_offset) +
                                                                ") +" + InventorButton.GetValidString(zDist);
            }
            this.aTranslationalMotion = aTranslationalMotion;
        }

        /// <summary>
        /// Force elements get their own marker pair, labelled ForceI and ForceJ and built the same
        /// way as the joint markers. The property class's expression is applied as a force along Z
        /// on marker I.
        /// </summary>
        private void AddForce()
        {
            CSMMarker aForceMarker1 = GetJointMarkerCommon(m_jointIdentifier1, 1, m_occurrenceClass1, "ForceI");
            CSMMarker aForceMarker2 = GetJointMarkerCommon(m_jointIdentifier2, 2, m_occurrenceClass2, "ForceJ");

            CSMForceTorqueGeneral aForce = (CSMForceTorqueGeneral)aAssembly.AddForceTorqueGeneral();
            aForce.MarkerI = aForceMarker1.FullName();
            aForce.MarkerJ = aForceMarker2.FullName();
            aForce.Name = m_constraint.Name + " (Force)";
            aForce.ForcezOnI = m_forcePropertyClass.GetForceTorqueGeneralEquation();
            // The created element is handed back to the property class, which keeps a reference to
            // it.
            m_forcePropertyClass.ForceTorqueGeneral = aForce;
        }

        /// <summary>
        /// Same pattern as AddForce, with the expression applied as a torque about Z on marker I.
        /// </summary>
        private void AddTorque()
        {
            CSMMarker aTorqueMarker1 = GetJointMarkerCommon(m_jointIdentifier1,1, m_occurrenceClass1, "TorqueI");
            CSMMarker aTorqueMarker2 = GetJointMarkerCommon(m_jointIdentifier2,2, m_occurrenceClass2, "TorqueJ");

            CSMForceTorqueGeneral aTorque = (CSMForceTorqueGeneral)aAssembly.AddForceTorqueGeneral();
            aTorque.MarkerI = aTorqueMarker1.FullName();
            aTorque.MarkerJ = aTorqueMarker2.FullName();
            aTorque.Name = m_constraint.Name + " (Torque)";
            aTorque.TorquezOnI = m_torquePropertyClass.GetForceTorqueGeneralEquation();
            m_torquePropertyClass.ForceTorqueGeneral = aTorque;
        }

        private void AddLinearSpring()
        {
            CSMMarker aLinearSpringMarker1 = GetJointMarkerCommon(m_jointIdentifier1,1, m_occurrenceClass1, "LinearSpringI");
            CSMMarker aLinearSpringMarker2 = GetJointMarkerCommon(m_jointIdentifier2, 2, m_occurrenceClass2, "LinearSpringJ");

            CSMForceTorqueGeneral aLinearSpring = (CSMForceTorqueGeneral)aAssembly.AddForceTorqueGeneral();
            aLinearSpring.MarkerI = aLinearSpringMarker1.FullName();
            aLinearSpring.MarkerJ = aLinearSpringMarker2.FullName();
            aLinearSpring.Name = m_constraint.Name + " (LinearSpring)";
            aLinearSpring.ForcezOnI = m_linearSpringPropertyClass.GetForceTorqueGeneralEquation();
            m_linearSpringPropertyClass.ForceTorqueGeneral = aLinearSpring;
        }

        /// <summary>
        /// Same pattern as AddTorque, with RotarySpring labels.
        /// </summary>
        private void AddRotarySpring()
        {
            CSMMarker aRotarySpringMarker1 = GetJointMarkerCommon(m_jointIdentifier1,1, m_occurrenceClass1, "RotarySpringI");
            CSMMarker aRotarySpringMarker2 = GetJointMarkerCommon(m_jointIdentifier2,2, m_occurrenceClass2, "RotarySpringJ");

            CSMForceTorqueGeneral aRotarySpring = (CSMForceTorqueGeneral)aAssembly.AddForceTorqueGeneral();
            aRotarySpring.MarkerI = aRotarySpringMarker1.FullName();
            aRotarySpring.MarkerJ = aRotarySpringMarker2.FullName();
            aRotarySpring.Name = m_constraint.Name + " (RotarySpring)";
            aRotarySpring.TorquezOnI = m_rotarySpringPropertyClass.GetForceTorqueGeneralEquation();
            m_rotarySpringPropertyClass.ForceTorqueGeneral = aRotarySpring;
        }

        /// <summary>
        /// Same pattern as AddForce, with LinearDamper labels.
        /// </summary>
        private void AddLinearDamper()
        {
            CSMMarker aLinearDamperMarker1 = GetJointMarkerCommon(m_jointIdentifier1,1, m_occurrenceClass1, "LinearDamperI");
            CSMMarker aLinearDamperMarker2 = GetJointMarkerCommon(m_jointIdentifier2, 2, m_occurrenceClass2, "LinearDamperJ");

            CSMForceTorqueGeneral aLinearDamper = (CSMForceTorqueGeneral)aAssembly.AddForceTorqueGeneral();
            aLinearDamper.MarkerI = aLinearDamperMarker1.FullName();
            aLinearDamper.MarkerJ = aLinearDamperMarker2.FullName();
            aLinearDamper.Name = m_constraint.Name + " (LinearDamper)";
            aLinearDamper.ForcezOnI = m_linearDamperPropertyClass.GetForceTorqueGeneralEquation();
            m_linearDamperPropertyClass.ForceTorqueGeneral = aLinearDamper;
        }

        /// <summary>
        /// Same pattern as AddTorque, with RotaryDamper labels.
        /// </summary>
        private void AddRotaryDamper()
        {
            CSMMarker aRotaryDamperMarker1 = GetJointMarkerCommon(m_jointIdentifier1,1, m_occurrenceClass1, "RotaryDamperI");
            CSMMarker aRotaryDamperMarker2 = GetJointMarkerCommon(m_jointIdentifier2, 2, m_occurrenceClass2, "RotaryDamperJ");

            CSMForceTorqueGeneral aRotaryDamper = (CSMForceTorqueGeneral)aAssembly.AddForceTorqueGeneral();
            aRotaryDamper.MarkerI = aRotaryDamperMarker1.FullName();
            aRotaryDamper.MarkerJ = aRotaryDamperMarker2.FullName();
            aRotaryDamper.Name = m_constraint.Name + " (RotaryDamper)";
            aRotaryDamper.TorquezOnI = m_rotaryDamperPropertyClass.GetForceTorqueGeneralEquation();
            m_rotaryDamperPropertyClass.ForceTorqueGeneral = aRotaryDamper;
        }

        /// <summary>
        /// Adds an AllowZRotation element with its own marker pair. Unlike the force elements, it
        /// is created through the joint rather than the assembly.
        /// </summary>
        private void AddAllowZRotationJoint(CSMRevoluteJoint aJoint)
        {
            CSMMarker aAllowZRotationMarker1 = GetJointMarkerCommon(m_jointIdentifier1, 1, m_occurrenceClass1, "AllowZRotationI");
            CSMMarker aAllowZRotationMarker2 = GetJointMarkerCommon(m_jointIdentifier2, 2, m_occurrenceClass2, "AllowZRotationJ");

            CSMAllowZRotation aAllowZRotation = (CSMAllowZRotation)aJoint.AllowZRotation();
            aAllowZRotation.MarkerI = aAllowZRotationMarker1.FullName();
            aAllowZRotation.MarkerJ = aAllowZRotationMarker2.FullName();
            aAllowZRotation.Name = m_constraint.Name + " (AllowZRotation)";
        }

        /// <summary>
        /// Cylindrical overload of the same step.
        /// </summary>
        private void AddAllowZRotationJoint(CSMCylindricalJoint aJoint)
        {
            CSMMarker aAllowZRotationMarker1 = GetJointMarkerCommon(m_jointIdentifier1, 1, m_occurrenceClass1, "AllowZRotationI");
            CSMMarker aAllowZRotationMarker2 = GetJointMarkerCommon(m_jointIdentifier2, 2, m_occurrenceClass2, "AllowZRotationJ");

            CSMAllowZRotation aAllowZRotation = (CSMAllowZRotation)aJoint.AllowZRotation();
            aAllowZRotation.MarkerI = aAllowZRotationMarker1.FullName();
            aAllowZRotation.MarkerJ = aAllowZRotationMarker2.FullName();
            aAllowZRotation.Name = m_constraint.Name + " (AllowZRotation)";
        }

        /// <summary>
        /// Returns the difference of the two entity frames' world Z origins, marker 1 minus marker
        /// 2, in metres, so origins at Z = 10 cm and Z = 4 cm give 0.06. Unlike
        /// GetDistanceZForConstraintMarkers, it ignores the frames' orientation.
        /// </summary>
        public double GetWorldDistanceZForConstraintMarkers()
        {
            Matrix _jointFForMarker1 = GetEntityTransformationFFromIdentifier(m_jointIdentifier1, 1);
            Matrix _jointFForMarker2 = GetEntityTransformationFFromIdentifier(m_jointIdentifier2, 2);

            double distZ = (_jointFForMarker1.Translation.Z - _jointFForMarker2.Translation.Z)*0.01;

            return distZ;
        }

        /// <summary>
        /// Expresses marker 2's frame in marker 1's frame (the inverse of frame 1 times frame 2)
        /// and returns that Z translation in metres. That is how far marker 2's origin lies along
        /// marker 1's Z axis. With marker 1 at the origin with world axes and marker 2's origin at
        /// (0, 0, 250) cm, it returns 2.5.
        /// </summary>
        public double GetDistanceZForConstraintMarkers()
        {
            Matrix _jointFForMarker1 = GetEntityTransformationFFromIdentifier(m_jointIdentifier1, 1);
            Matrix _jointFForMarker2 = GetEntityTransformationFFromIdentifier(m_jointIdentifier2, 2);

            // Invert and PostMultiplyBy change _jointFForMarker1 in place, which is acceptable
            // because the frame was built just for this call.
            _jointFForMarker1.Invert();
            _jointFForMarker1.PostMultiplyBy(_jointFForMarker2);

            double distZ = (_jointFForMarker1.Translation.Z) * 0.01;
            return distZ;
        }

        #endregion End Data Properties
        
        #region Common Part

        /// <summary>
        /// Maps a frame into the occurrence's part space by applying the inverse of the
        /// occurrence's transformation. The matrix passed by reference is changed in place, and the
        /// occurrence must not be null.
        /// </summary>
        private void GetCommonEntityTransformationf(ref Matrix _entityTransformationF, ComponentOccurrence _occurrence)
        { 
            Matrix _cumulativeTransformationF = _occurrence.Transformation;
            _cumulativeTransformationF.Invert();
            _entityTransformationF.TransformBy(_cumulativeTransformationF);
        }

        /// <summary>
        /// Creates a marker on the part. The translation cells (column 4, rows 1 to 3, 1-based) are
        /// scaled from centimetres to metres in the passed matrix itself, so the caller's matrix is
        /// left in metres. Callers therefore pass a freshly built matrix.
        /// </summary>
        private CSMMarker GetJointMarker(CSMPart part, Matrix constraintMarkerTransformationf,string _label)
        {
            double xTranslation = constraintMarkerTransformationf.Translation.X * 0.01;
            double yTranslation = constraintMarkerTransformationf.Translation.Y * 0.01;
            double zTranslation = constraintMarkerTransformationf.Translation.Z * 0.01;

            constraintMarkerTransformationf.set_Cell(1, 4, xTranslation);
            constraintMarkerTransformationf.set_Cell(2, 4, yTranslation);
            constraintMarkerTransformationf.set_Cell(3, 4, zTranslation);

            CSMMarker partMarker = (CSMMarker)part.AddMarker();
            // The name is the browser label, a colon, then the label, for example J1:MarkerI.
            partMarker.Name = string.Concat(m_browserNode.BrowserNodeDefinition.Label, ":", _label);

            double[] mMatrix = new double[16];
            // GetMatrixData fills all 16 cells, which become the marker's frame.
            constraintMarkerTransformationf.GetMatrixData(ref mMatrix);
            partMarker.MFf = mMatrix;

            return partMarker;
        }

        /// <summary>
        /// Same as GetJointMarker, but the marker is added to the assembly. Used for sides with no
        /// occurrence wrapper or a grounded occurrence, and the passed matrix is also rescaled in
        /// place.
        /// </summary>
        private CSMMarker GetJointMarkerForAssembly(Matrix _entityTransformationF, string _label)
        {
            double xTranslation = _entityTransformationF.Translation.X * 0.01;
            double yTranslation = _entityTransformationF.Translation.Y * 0.01;
            double zTranslation = _entityTransformationF.Translation.Z * 0.01;

            _entityTransformationF.set_Cell(1, 4, xTranslation);
            _entityTransformationF.set_Cell(2, 4, yTranslation);
            _entityTransformationF.set_Cell(3, 4, zTranslation);

            CSMMarker assemblyMarker = (CSMMarker)aAssembly.AddMarker();
            assemblyMarker.Name = string.Concat(m_browserNode.BrowserNodeDefinition.Label, ":", _label);
            double[] mMatrix = new double[16];
            _entityTransformationF.GetMatrixData(ref mMatrix);
            assemblyMarker.MFf = mMatrix;

            return assemblyMarker;
        }

        /// <summary>
        /// Builds a fresh frame and places the marker. It goes on the assembly when the side has no
        /// occurrence wrapper or its occurrence is grounded, and otherwise on the occurrence's part
        /// after mapping into part space. Every call creates a new marker, so each element gets its
        /// own pair.
        /// </summary>
        private CSMMarker GetJointMarkerCommon(string _jointIdentifier, int _entityIdentifier, OccurrenceClass _occurrenceClass, string _label)
        {
            CSMMarker csmJointMarker = null;
            Matrix _constraintMarkertransformationF = GetEntityTransformationFFromIdentifier(_jointIdentifier, _entityIdentifier);
            if (_occurrenceClass == null || (_occurrenceClass.Occurrence != null && _occurrenceClass.Occurrence.Grounded))
            {
                csmJointMarker = GetJointMarkerForAssembly(_constraintMarkertransformationF, _label);
            }
            else
            {
                GetCommonEntityTransformationf(ref _constraintMarkertransformationF, _occurrenceClass.Occurrence);
                csmJointMarker = GetJointMarker(_occurrenceClass.CADSMPart, _constraintMarkertransformationF, _label);
            }

            return csmJointMarker;
        }

        /// <summary>
        /// Builds a frame from an origin, a Z axis and a sample point. X points from the origin
        /// toward the sample, and Y is Z cross X, normalised. For origin (0,0,0), Z (0,0,1) and
        /// sample (3,0,0), X is (1,0,0) and Y is (0,1,0).
        /// </summary>
        private Matrix GetCommonEntityTransformationF(Point entity_MainPoint, Array entity_ParamPoint, Vector entity_z)
        {
            double tempPointX = (double)entity_ParamPoint.GetValue(0) - entity_MainPoint.X;
            double tempPointY = (double)entity_ParamPoint.GetValue(1) - entity_MainPoint.Y;
            double tempPointZ = (double)entity_ParamPoint.GetValue(2) - entity_MainPoint.Z;

            Vector tempVectorX = m_OTG.CreateVector(tempPointX, tempPointY, tempPointZ);
            tempVectorX.Normalize();
            Vector entity_y = entity_z.CrossProduct(tempVectorX);
            entity_y.Normalize();
            Matrix _entityTransformationF = m_OTG.CreateMatrix();
            _entityTransformationF.SetCoordinateSystem(entity_MainPoint, tempVectorX, entity_y, entity_z);

            return _entityTransformationF;
        }

        /// <summary>
        /// Builds a frame around a given Z with arbitrary in-plane axes. A helper axis far from
        /// parallel to Z is crossed with Z to get Y, then X = Y cross Z completes a right-handed
        /// set.
        /// </summary>
        private Matrix GetCommonNormalRootPointTransformationF(Vector vectorZ, Point entity_MainPoint)
        {
            double vectorZx = vectorZ.X;
            double vectorZy = vectorZ.Y;
            double vectorZz = vectorZ.Z;

            // Choosing the world axis for the smallest component keeps the helper away from Z, so
            // the cross product does not shrink toward zero length.
            Vector vectorTemp = GetOrthogonalVector(vectorZx, vectorZy, vectorZz);
            Vector vectorY = vectorZ.CrossProduct(vectorTemp);
            vectorY.Normalize();
            // X is not normalised; Y is unit and at right angles to Z, so X is unit whenever Z is.
            Vector vectorX = vectorY.CrossProduct(vectorZ);

            Matrix _entityTransformationF = m_OTG.CreateMatrix();
            _entityTransformationF.SetCoordinateSystem(entity_MainPoint, vectorX, vectorY, vectorZ);

            return _entityTransformationF;
        }

        private Vector GetVectorXForTransformationF(Matrix _entityTransformationF)
        {
            Point _entity_MainPoint;
            Vector _vectorX, _vectorY, _vectorZ;
            _entityTransformationF.GetCoordinateSystem(out _entity_MainPoint, out _vectorX, out _vectorY, out _vectorZ);
            return _vectorX;
        }

        /// <summary>
        /// The values 0, 1 and 2 pick the X, Y and Z axis; any other value returns null.
        /// </summary>
        private Vector GetVectorForTransformationF(Matrix _entityTransformationF, int _identifier)
        {
            Vector _requiredVector = null;
            Point _entity_MainPoint;
            Vector _vectorX, _vectorY, _vectorZ;
            _entityTransformationF.GetCoordinateSystem(out _entity_MainPoint, out _vectorX, out _vectorY, out _vectorZ);
            if (_identifier == 0)
            { _requiredVector = _vectorX; }
            else if (_identifier == 1)
            { _requiredVector = _vectorY; }
            else if (_identifier == 2)
            { _requiredVector = _vectorZ; }
            return _requiredVector;
        }

        /// <summary>
        /// Returns the world axis for the smallest absolute component of Z, with ties going to X,
        /// then Y. For Z = (0, 0, 1) the absolute values are 0, 0 and 1, so (1, 0, 0) is chosen.
        /// For Z = (0.2, -0.1, 0.97) it is (0, 1, 0).
        /// </summary>
        private Vector GetOrthogonalVector(double vectorZx, double vectorZy, double vectorZz)
        {
            //Trying to find the smallest one
            if (vectorZx < 0)
            {
                vectorZx *= -1;
            }
            if (vectorZy < 0)
            {
                vectorZy *= -1;
            }
            if (vectorZz < 0)
            {
                vectorZz *= -1;
            }
            Vector vectorTemp = null;
            if (vectorZx <= vectorZy && vectorZx <= vectorZz)
            {
                vectorTemp = m_OTG.CreateVector(1, 0, 0);
            }
            else
            {
                if (vectorZy <= vectorZx && vectorZy <= vectorZz)
                {
                    vectorTemp = m_OTG.CreateVector(0, 1, 0);
                }
                else
                {
                    vectorTemp = m_OTG.CreateVector(0, 0, 1);
                }
            }

            return vectorTemp;
        }

        private double ConvertDegreeToRadians(string _degree)
        {
            double convertRadians = Convert.ToDouble(_degree) * ( 2 * Math.PI / 360);
            return convertRadians;
        }

        private double ConvertRadiansToDegrees(double _radians)
        {
            // Pi radians gives 180.
            double convertDegrees = _radians * (180 / Math.PI);
            return convertDegrees;
        }

        /// <summary>
        /// Copies all 16 cells into a new matrix, so changes to the copy leave the input alone.
        /// Cells are 1-based, which is why both loops run from 1 to 4.
        /// </summary>
        private Matrix CopyTransformation(Matrix _input)
        {
            Matrix _output = m_OTG.CreateMatrix();
            
            for (int i = 1; i < 5; i++)
            {
                for (int j = 1; j < 5; j++)
                {
                    double value = _input.get_Cell(i, j);
                    _output.set_Cell(i, j, value);
                }
            }
            return _output;
        }

        /// <summary>
        /// Creates the plot details on the first call, with this constraint and the tag Constraint,
        /// and returns the same instance afterwards.
        /// </summary>
        public GraphPlotDetailsClass GetGraphPlotDetailsClass()
        {
            if(m_graphPlotDetailsClass == null)
            {
                m_graphPlotDetailsClass = new GraphPlotDetailsClass(this, "Constraint");
            }
            return m_graphPlotDetailsClass;
        }

        #endregion End Common Part

    }
}
