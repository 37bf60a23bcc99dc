using System.Collections.Generic;
using Inventor;
using INMotion2011;

namespace INMotion2011Project
{
    /// <summary>
    /// The add-in's session for one assembly document: its browser pane, an OccurrenceClass per
    /// top-level occurrence, a ConstraintClass per assembly constraint that maps to a joint, the
    /// simulation settings, the engine, the recorded frames and the recorded input states.
    /// </summary>
    public class MotionSessionClass
    {
        #region "Class Level Fields"
        private AssemblyDocument m_assemblyDocument;
        private string m_documentName;
        private BrowserPane m_browserPane;
        private BrowserNode m_jointsNode;
        private int m_lastNodeDefinitionId;
        private List<OccurrenceClass> m_occurrenceClassList;
        private List<ConstraintClass> m_constraintClassList;
        private List<SimulationFrameClass> m_simulationFrameClassList;
        private List<InputAssemblyConfigurationClass> m_inputAssemblyConfigurationClassList;
        private int m_inputAssemblyConfigurationIndex;
        private SimulationSettingsClass m_simulationSettingsClass;
        private CSMApplication m_CADSMClass;
        private bool m_simulatorDeckIsShown;
        #endregion

        #region "Properties"
        public string DocumentName
        {
            get { return m_documentName; }
        }

        public List<OccurrenceClass> OccurrenceClassList
        {
            get { return m_occurrenceClassList; }
        }

        public List<ConstraintClass> ConstraintClassList
        {
            get { return m_constraintClassList; }
        }

        /// <summary>
        /// The frames of the last simulation, empty until one has run.
        /// </summary>
        public List<SimulationFrameClass> SimulationFrameClassList
        {
            get { return m_simulationFrameClassList; }
        }

        public SimulationSettingsClass SimulationSettingsClass
        {
            get { return m_simulationSettingsClass; }
        }

        public bool SimulatorDeckIsShown
        {
            get { return m_simulatorDeckIsShown; }
            set { m_simulatorDeckIsShown = value; }
        }

        /// <summary>
        /// The recorded input state that DisplayInputAssemblyConfiguration shows.
        /// </summary>
        public int InputAssemblyConfigurationIndex
        {
            get { return m_inputAssemblyConfigurationIndex; }
            set { m_inputAssemblyConfigurationIndex = value; }
        }

        /// <summary>
        /// The engine of the last simulation, null before one and after QuitCADSM.
        /// </summary>
        public CSMApplication CADSMClass
        {
            get { return m_CADSMClass; }
        }
        #endregion

        #region "Constructor"
        /// <summary>
        /// Builds the session's browser pane with a node per top-level occurrence (a Markers node
        /// under it, holding the origin marker) and, under a Joints node, a node per joint with
        /// the joint's markers.
        /// </summary>
        public MotionSessionClass(AssemblyDocument _assemblyDocument)
        {
            m_assemblyDocument = _assemblyDocument;
            m_documentName = _assemblyDocument.FullFileName;
            m_occurrenceClassList = new List<OccurrenceClass>();
            m_constraintClassList = new List<ConstraintClass>();
            m_simulationFrameClassList = new List<SimulationFrameClass>();
            m_inputAssemblyConfigurationClassList = new List<InputAssemblyConfigurationClass>();
            m_simulationSettingsClass = new SimulationSettingsClass();

            m_browserPane = m_assemblyDocument.BrowserPanes.AddTreeBrowserPane("IN-Motion", InventorButton.ClientId, CreateNodeDefinition("IN-Motion"));
            AddOccurrenceClasses();
            AddConstraintClasses();
        }
        #endregion

        #region "Building"
        private void AddOccurrenceClasses()
        {
            int index = 0;
            foreach (ComponentOccurrence occurrence in m_assemblyDocument.ComponentDefinition.Occurrences)
            {
                BrowserNode occurrenceNode = m_browserPane.TopNode.AddChild(CreateNodeDefinition(occurrence.Name));
                // A sub-assembly moves as one body.
                bool hasChildren = occurrence.Definition.Document is AssemblyDocument;
                OccurrenceClass occurrenceClass = new OccurrenceClass(index, occurrence, occurrenceNode, hasChildren, occurrence.Name, 0, new byte[0], new byte[0], null);
                occurrenceClass.MarkersBrowserNode = occurrenceNode.AddChild(CreateNodeDefinition("Markers"));
                occurrenceClass.AddOriginMarkerClass(occurrenceClass.MarkersBrowserNode.AddChild(CreateNodeDefinition("Origin Marker")));
                m_occurrenceClassList.Add(occurrenceClass);
                index++;
            }
        }

        private void AddConstraintClasses()
        {
            m_jointsNode = m_browserPane.TopNode.AddChild(CreateNodeDefinition("Joints"));
            foreach (AssemblyConstraint constraint in m_assemblyDocument.ComponentDefinition.Constraints)
            {
                string jointIdentifier1 = GetEntityIdentifier(constraint.EntityOne);
                string jointIdentifier2 = GetEntityIdentifier(constraint.EntityTwo);
                string jointType = GetJointType(constraint, jointIdentifier1, jointIdentifier2);
                if (jointType == "")
                {
                    continue;
                }

                Parameter offset = GetConstraintParameter(constraint);
                OccurrenceClass occurrenceClass1 = GetOccurrenceClass(constraint.OccurrenceOne);
                OccurrenceClass occurrenceClass2 = GetOccurrenceClass(constraint.OccurrenceTwo);
                BrowserNode jointNode = m_jointsNode.AddChild(CreateNodeDefinition(constraint.Name));
                ConstraintClass constraintClass = new ConstraintClass(m_constraintClassList.Count, constraint, occurrenceClass1, occurrenceClass2, jointNode, null, constraint.Name, jointType, jointIdentifier1, jointIdentifier2, offset.Expression, offset.Value);
                constraintClass.Entity1MarkerClass = AddEntityMarkerClass(occurrenceClass1, constraintClass.Marker1Transformationf, constraint.Name + ":MarkerI");
                constraintClass.Entity2MarkerClass = AddEntityMarkerClass(occurrenceClass2, constraintClass.Marker2Transformationf, constraint.Name + ":MarkerJ");
                m_constraintClassList.Add(constraintClass);
            }
        }

        /// <summary>
        /// A marker of an occurrence gets a node under its Markers node; one of the assembly's own
        /// entities has no occurrence and no node.
        /// </summary>
        private MarkerClass AddEntityMarkerClass(OccurrenceClass _occurrenceClass, Matrix _transformationf, string _label)
        {
            if (_occurrenceClass == null)
            {
                return new MarkerClass(0, null, null, false, false, InventorButton.InventorApplication, _transformationf);
            }
            BrowserNode markerNode = _occurrenceClass.MarkersBrowserNode.AddChild(CreateNodeDefinition(_label));
            return _occurrenceClass.AddMarkerClass(markerNode, _transformationf, false);
        }

        /// <summary>
        /// The OccurrenceClass of the top-level occurrence that holds the given one, or null for
        /// the assembly's own entities.
        /// </summary>
        private OccurrenceClass GetOccurrenceClass(ComponentOccurrence _occurrence)
        {
            while (_occurrence != null && _occurrence.ParentOccurrence != null)
            {
                _occurrence = _occurrence.ParentOccurrence;
            }
            OccurrenceClass topOccurrenceClass = null;
            foreach (OccurrenceClass occurrenceClass in m_occurrenceClassList)
            {
                if (occurrenceClass.Occurrence == _occurrence)
                {
                    topOccurrenceClass = occurrenceClass;
                }
            }
            return topOccurrenceClass;
        }

        /// <summary>
        /// The identifier that ConstraintClass switches on, or an empty string for any other
        /// entity.
        /// </summary>
        private static string GetEntityIdentifier(object _entity)
        {
            string identifier = "";
            if (_entity is Face)
            {
                object geometry = ((Face)_entity).Geometry;
                if (geometry is Plane)
                {
                    identifier = "Plane";
                }
                else if (geometry is Cylinder)
                {
                    identifier = "Cyl";
                }
                else if (geometry is Cone)
                {
                    identifier = "Cone";
                }
                else if (geometry is Sphere)
                {
                    identifier = "Sph";
                }
            }
            else if (_entity is Edge)
            {
                CurveTypeEnum curveType = ((Edge)_entity).GeometryType;
                if (curveType == CurveTypeEnum.kCircleCurve || curveType == CurveTypeEnum.kCircularArcCurve)
                {
                    identifier = "EdgeCircular";
                }
                else if (curveType == CurveTypeEnum.kLineSegmentCurve)
                {
                    identifier = "EdgeLinear";
                }
            }
            else if (_entity is WorkPlane)
            {
                identifier = "Workplane";
            }
            else if (_entity is WorkAxis)
            {
                identifier = "Workaxis";
            }
            else if (_entity is WorkPoint)
            {
                identifier = "Workpoint";
            }
            return identifier;
        }

        /// <summary>
        /// The joint type that AddCorrespondingCADSMJoint switches on, or an empty string for a
        /// constraint that is no joint.
        /// </summary>
        private static string GetJointType(AssemblyConstraint _constraint, string _jointIdentifier1, string _jointIdentifier2)
        {
            string jointType = "";
            if (_constraint is InsertConstraint)
            {
                jointType = "Revolute";
            }
            else if (_constraint is AngleConstraint)
            {
                jointType = "Angle";
            }
            else if (_constraint is TangentConstraint)
            {
                jointType = "Tangent";
            }
            else if (_constraint is MateConstraint || _constraint is FlushConstraint)
            {
                switch (GetEntityKind(_jointIdentifier1) + "+" + GetEntityKind(_jointIdentifier2))
                {
                    case "Planar+Planar":
                        jointType = "Planar";
                        break;
                    case "Axial+Axial":
                        jointType = "Cylindrical";
                        break;
                    case "Point+Point":
                        jointType = "Spherical";
                        break;
                    case "Axial+Point":
                    case "Point+Axial":
                        jointType = "PointInLine";
                        break;
                    case "Planar+Point":
                    case "Point+Planar":
                        jointType = "PointInPlane";
                        break;
                    case "Axial+Planar":
                    case "Planar+Axial":
                        jointType = "LineInPlane";
                        break;
                }
            }
            return jointType;
        }

        /// <summary>
        /// The kind of an entity identifier, for telling the joint of a mate or flush constraint,
        /// or an empty string for one that makes no such joint (a circular edge).
        /// </summary>
        private static string GetEntityKind(string _jointIdentifier)
        {
            string kind = "";
            switch (_jointIdentifier)
            {
                case "Plane":
                case "Workplane":
                    kind = "Planar";
                    break;
                case "Cyl":
                case "Cone":
                case "EdgeLinear":
                case "Workaxis":
                    kind = "Axial";
                    break;
                case "Workpoint":
                case "Sph":
                    kind = "Point";
                    break;
            }
            return kind;
        }

        /// <summary>
        /// The constraint's offset, distance or angle.
        /// </summary>
        private static Parameter GetConstraintParameter(AssemblyConstraint _constraint)
        {
            Parameter parameter;
            if (_constraint is MateConstraint)
            {
                parameter = ((MateConstraint)_constraint).Offset;
            }
            else if (_constraint is FlushConstraint)
            {
                parameter = ((FlushConstraint)_constraint).Offset;
            }
            else if (_constraint is InsertConstraint)
            {
                parameter = ((InsertConstraint)_constraint).Distance;
            }
            else if (_constraint is AngleConstraint)
            {
                parameter = ((AngleConstraint)_constraint).Angle;
            }
            else
            {
                parameter = ((TangentConstraint)_constraint).Offset;
            }
            return parameter;
        }

        private BrowserNodeDefinition CreateNodeDefinition(string _label)
        {
            m_lastNodeDefinitionId++;
            return m_assemblyDocument.BrowserPanes.CreateBrowserNodeDefinition(_label, m_lastNodeDefinitionId);
        }
        #endregion

        #region "Nodes"
        /// <summary>
        /// The node definition selected first in the document's select set.
        /// </summary>
        public BrowserNodeDefinition GetSelectedNodeDefinition()
        {
            return (BrowserNodeDefinition)m_assemblyDocument.SelectSet[1];
        }

        /// <summary>
        /// Puts a motion's or a data property's node under the joint's node, labelled with its
        /// identifier, which is its tooltip too.
        /// </summary>
        public BrowserNode AddConstraintPropertyNode(ConstraintClass _constraintClass, string _nodeIdentifier)
        {
            BrowserNodeDefinition nodeDefinition = CreateNodeDefinition(_nodeIdentifier);
            nodeDefinition.ToolTipText = _nodeIdentifier;
            return _constraintClass.BrowserNode.AddChild(nodeDefinition);
        }

        public void DeleteBrowserNode(BrowserNode _browserNode)
        {
            _browserNode.Delete();
        }

        /// <summary>
        /// The joint whose node has this label; with several, the last one.
        /// </summary>
        public ConstraintClass GetConstraintClassFromNodeDefinition(BrowserNodeDefinition _browserNodeDefinition)
        {
            ConstraintClass labelConstraintClass = null;
            foreach (ConstraintClass constraintClass in m_constraintClassList)
            {
                if (constraintClass.BrowserNode.BrowserNodeDefinition.Label == _browserNodeDefinition.Label)
                {
                    labelConstraintClass = constraintClass;
                }
            }
            return labelConstraintClass;
        }

        public ConstraintClass GetConstraintClassFromRotationNodeDefinition(BrowserNodeDefinition _browserNodeDefinition)
        {
            return GetConstraintClassFromPropertyNode("Rotation", _browserNodeDefinition);
        }

        public ConstraintClass GetConstraintClassFromTranslationNodeDefinition(BrowserNodeDefinition _browserNodeDefinition)
        {
            return GetConstraintClassFromPropertyNode("Translation", _browserNodeDefinition);
        }

        public ConstraintClass GetConstraintClassFromTorqueNodeDefinition(BrowserNodeDefinition _browserNodeDefinition)
        {
            return GetConstraintClassFromPropertyNode("Torque", _browserNodeDefinition);
        }

        public ConstraintClass GetConstraintClassFromRotarySpringNodeDefinition(BrowserNodeDefinition _browserNodeDefinition)
        {
            return GetConstraintClassFromPropertyNode("RotarySpring", _browserNodeDefinition);
        }

        public ConstraintClass GetConstraintClassFromLinearDamperNodeDefinition(BrowserNodeDefinition _browserNodeDefinition)
        {
            return GetConstraintClassFromPropertyNode("LinearDamper", _browserNodeDefinition);
        }

        /// <summary>
        /// The joint whose motion or data property has the node of this definition, or null.
        /// </summary>
        private ConstraintClass GetConstraintClassFromPropertyNode(string _property, BrowserNodeDefinition _browserNodeDefinition)
        {
            ConstraintClass propertyConstraintClass = null;
            foreach (ConstraintClass constraintClass in m_constraintClassList)
            {
                BrowserNode propertyNode = GetPropertyNode(constraintClass, _property);
                if (propertyNode != null && propertyNode.BrowserNodeDefinition == _browserNodeDefinition)
                {
                    propertyConstraintClass = constraintClass;
                }
            }
            return propertyConstraintClass;
        }

        /// <summary>
        /// The node of the joint's motion or data property of this kind, or null when it has none.
        /// </summary>
        private static BrowserNode GetPropertyNode(ConstraintClass _constraintClass, string _property)
        {
            MotionClass motionClass = null;
            DynamicPropertyClass dynamicPropertyClass = null;
            switch (_property)
            {
                case "Rotation":
                    motionClass = _constraintClass.RotationClass;
                    break;
                case "Translation":
                    motionClass = _constraintClass.TranslationClass;
                    break;
                case "Torque":
                    dynamicPropertyClass = _constraintClass.TorquePropertyClass;
                    break;
                case "RotarySpring":
                    dynamicPropertyClass = _constraintClass.RotarySpringPropertyClass;
                    break;
                case "LinearDamper":
                    dynamicPropertyClass = _constraintClass.LinearDamperPropertyClass;
                    break;
            }
            BrowserNode propertyNode = null;
            if (motionClass != null)
            {
                propertyNode = motionClass.BrowserNode;
            }
            else if (dynamicPropertyClass != null)
            {
                propertyNode = dynamicPropertyClass.BrowserNode;
            }
            return propertyNode;
        }

        /// <summary>
        /// The marker with the node of this definition, in any occurrence, or null.
        /// </summary>
        public MarkerClass GetMarkerClassFromBrowserNodeDefinition(BrowserNodeDefinition _browserNodeDefinition)
        {
            MarkerClass nodeMarkerClass = null;
            foreach (OccurrenceClass occurrenceClass in m_occurrenceClassList)
            {
                foreach (MarkerClass markerClass in occurrenceClass.MarkerClassList)
                {
                    if (markerClass.BrowserNode != null && markerClass.BrowserNode.BrowserNodeDefinition == _browserNodeDefinition)
                    {
                        nodeMarkerClass = markerClass;
                    }
                }
            }
            return nodeMarkerClass;
        }

        /// <summary>
        /// The occurrence whose marker list holds this marker, or null.
        /// </summary>
        public OccurrenceClass GetOccurrenceClassOfMarkerClass(MarkerClass _markerClass)
        {
            OccurrenceClass markerOccurrenceClass = null;
            foreach (OccurrenceClass occurrenceClass in m_occurrenceClassList)
            {
                if (occurrenceClass.MarkerClassList.Contains(_markerClass))
                {
                    markerOccurrenceClass = occurrenceClass;
                }
            }
            return markerOccurrenceClass;
        }
        #endregion

        #region "Simulation"
        /// <summary>
        /// Records the input state, builds the engine model from every occurrence and then every
        /// joint, runs it with the session's settings and refills SimulationFrameClassList: a frame
        /// per engine frame, with an entry per occurrence in OccurrenceClassList order.
        /// </summary>
        public void Simulate()
        {
            RecordInputAssemblyConfiguration();
            if (m_CADSMClass != null)
            {
                QuitCADSM();
            }
            m_CADSMClass = new CSMApplication();
            CSMAssembly aAssembly = (CSMAssembly)m_CADSMClass.NewAssembly();
            foreach (OccurrenceClass occurrenceClass in m_occurrenceClassList)
            {
                occurrenceClass.ConvertOccurrenceToCADSMPart(aAssembly);
            }
            foreach (ConstraintClass constraintClass in m_constraintClassList)
            {
                constraintClass.ConvertConstraintToCADSMJoint(aAssembly);
            }

            List<CSMFrame> frames = aAssembly.Simulate(m_simulationSettingsClass.TimeStart, m_simulationSettingsClass.TimeEnd, m_simulationSettingsClass.FrameInterval, m_simulationSettingsClass.ErrorTolerance);
            m_simulationFrameClassList.Clear();
            for (int i = 0; i < frames.Count; i++)
            {
                SimulationFrameClass simulationFrameClass = new SimulationFrameClass(i, frames[i].Time);
                foreach (OccurrenceClass occurrenceClass in m_occurrenceClassList)
                {
                    simulationFrameClass.AddOccurrenceToFrame(new SimulationOccurrenceClass(occurrenceClass.Index, (double[])frames[i].PartMFf(occurrenceClass.CADSMPart)));
                }
                m_simulationFrameClassList.Add(simulationFrameClass);
            }
        }

        /// <summary>
        /// Quits the engine and drops it.
        /// </summary>
        public void QuitCADSM()
        {
            m_CADSMClass.Quit();
            m_CADSMClass = null;
        }

        /// <summary>
        /// Adds the occurrences' present transformations as a new input state and makes it the
        /// current one.
        /// </summary>
        private void RecordInputAssemblyConfiguration()
        {
            InputAssemblyConfigurationClass inputAssemblyConfigurationClass = new InputAssemblyConfigurationClass(m_inputAssemblyConfigurationClassList.Count);
            foreach (OccurrenceClass occurrenceClass in m_occurrenceClassList)
            {
                inputAssemblyConfigurationClass.AddOccurrenceConfiguration(new InputOccurrenceConfigurationClass(occurrenceClass.Index, occurrenceClass.Occurrence.Transformation));
            }
            m_inputAssemblyConfigurationClassList.Add(inputAssemblyConfigurationClass);
            m_inputAssemblyConfigurationIndex = inputAssemblyConfigurationClass.ConfigIndex;
        }

        /// <summary>
        /// Puts the occurrences at the input state of InputAssemblyConfigurationIndex and updates
        /// the view.
        /// </summary>
        public void DisplayInputAssemblyConfiguration()
        {
            InputAssemblyConfigurationClass inputAssemblyConfigurationClass = m_inputAssemblyConfigurationClassList[m_inputAssemblyConfigurationIndex];
            foreach (InputOccurrenceConfigurationClass inputOccurrenceConfigurationClass in inputAssemblyConfigurationClass.OccurrenceConfigurationClassList)
            {
                m_occurrenceClassList[inputOccurrenceConfigurationClass.OccurrenceIndex].Occurrence.Transformation = inputOccurrenceConfigurationClass.Transformation;
            }
            InventorButton.InventorApplication.ActiveView.Update();
        }
        #endregion
    }
}
