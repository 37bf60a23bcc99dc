/*
 * Wraps one Inventor component occurrence so that it can be turned into a CSMPart with its
 * markers, mass and inertia, and so that its markers can be drawn as client graphics. The
 * constructor picks the part or assembly document from HasChildren, clears any graphics left under
 * this occurrence's identifier, and creates fresh graphics sets with red, green and blue colour
 * sets. ConvertOccurrenceToCADSMPart reads the pose, mass and inertia in Inventor's centimetre
 * units and scales them to metres. AddOriginMarkerClass must run before
 * ConvertOccurrenceToCADSMPart, because the latter writes into m_originMarkerClass. Marker indices
 * come from the last entry in MarkerClassList.
 */
using System;
using System.Collections.Generic;
using Inventor;
using INMotion2011;

namespace INMotion2011Project
{
    public class OccurrenceClass
    {
        #region "Class Level Fields"
        private int m_index;
        private ComponentOccurrence m_occurrence;
        /// <summary>
        /// Set only when HasChildren is true; m_partDocument is set only otherwise, so exactly one
        /// of the two is non-null and every later branch on m_hasChildren relies on this.
        /// </summary>
        private Inventor.AssemblyDocument m_assemblyDocument;
        private Inventor.PartDocument m_partDocument;
        /// <summary>
        /// The view captured at construction; ShowMarker and HideMarker refresh this view even if
        /// the user later switches views.
        /// </summary>
        private Inventor.View m_activeView;
        private INMotion2011.CSMPart aPart;
        private bool m_grounded;
        private bool m_hasChildren;
        private int m_level;
        private string m_occurrenceName;
        private BrowserNode m_browserNode;
        private BrowserNode m_markersNode;
        /// <summary>
        /// The empty arrays are only defaults; the constructor always replaces both with the
        /// caller's arrays.
        /// </summary>
        private Array m_refKey = new Byte[0];
        private Array m_contextData = new Byte[0];
        private Inventor.TransientGeometry m_OTG;
        private CSMMarker m_aPartOriginMarker;
        private CSMMassMarker m_aPartMassMarker;
        private MotionSessionClass m_motionSessionClass;
        private OccurrenceClass m_parentSubAssyOccurrenceClass;
        private List<TraceObjectClass> m_traceObjectClassList;
        private List<GraphPlotDetailsClass> m_graphPlotDetailsClassList;
        private List<MarkerClass> m_markerClassList;
        private GraphicsDataSets m_graphicsDataSets;
        private ClientGraphics m_clientGraphics;
        private GraphicsColorSet m_colorSetX;
        private GraphicsColorSet m_colorSetY;
        private GraphicsColorSet m_colorSetZ;
        /// <summary>
        /// Built from the occurrence name, so two wrappers for the same occurrence name share, and
        /// clear, the same graphics entries.
        /// </summary>
        private string m_graphicsIdentifier;
        /// <summary>
        /// Null until AddOriginMarkerClass runs; ConvertOccurrenceToCADSMPart dereferences it.
        /// </summary>
        private MarkerClass m_originMarkerClass;
        #endregion

        #region "Properties"
        public int Index
        {
            get { return m_index; }
        }

        public ComponentOccurrence Occurrence
        {
            get { return m_occurrence; }
        }

        public CSMPart CADSMPart
        {
            get { return aPart; }
        }

        public bool Grounded
        {
            get { return m_grounded; }
        }

        public bool HasChildren
        {
            get { return m_hasChildren; }
        }

        public string OccurrenceName
        {
            get { return m_occurrenceName; }
            set { m_occurrenceName = value; }
        }

        public int Level
        {
            get { return m_level; }
        }

        public BrowserNode BrowserNode
        {
            get { return m_browserNode; }
        }

        public BrowserNode MarkersBrowserNode
        {
            get { return m_markersNode; }
            set { m_markersNode = value; }
        }

        public Array RefKey
        {
            get { return m_refKey; }
        }

        public Array ContextData
        {
            get { return m_contextData; }
        }

        public OccurrenceClass ParentSubAssyOccurrenceClass
        {
            get { return m_parentSubAssyOccurrenceClass; }
        }

        public CSMMarker PartOriginMarker
        {
            get { return m_aPartOriginMarker; }
        }

        public CSMMassMarker PartMassMarker
        {
            get { return m_aPartMassMarker; }
        }

        public List<TraceObjectClass> TraceObjectClassList
        {
            get { return m_traceObjectClassList; }
        }

        public List<GraphPlotDetailsClass> GraphPlotDetailsClassList
        {
            get { return m_graphPlotDetailsClassList; }
        }

        public List<MarkerClass> MarkerClassList
        {
            get { return m_markerClassList; }
        }

        public GraphicsDataSets GraphicsDataSetsMarker
        {
            get { return m_graphicsDataSets; }
        }
        #endregion

        #region "Constructor"
        public OccurrenceClass(int _index, ComponentOccurrence _occurrence, BrowserNode _browserNode, bool _hasChildren, string _occurrenceName, int _level, Array _refKey, Array _contextData, OccurrenceClass _parentSubAssy)
        {
            m_index = _index;
            m_occurrence = _occurrence;
            m_activeView = InventorButton.InventorApplication.ActiveView;
            m_OTG = InventorButton.InventorApplication.TransientGeometry;
            m_browserNode = _browserNode;
            m_hasChildren = _hasChildren;
            m_occurrenceName = _occurrenceName;
            m_level = _level;
            m_refKey = _refKey;
            m_contextData = _contextData;
            m_parentSubAssyOccurrenceClass = _parentSubAssy;
            // Grounded is read once here, so later grounding changes in Inventor are not seen by
            // ConvertOccurrenceToCADSMPart.
            m_grounded = m_occurrence.Grounded;
            m_motionSessionClass = InventorButton.GetMotionSessionClass();
            m_traceObjectClassList = new List<TraceObjectClass>();
            m_graphPlotDetailsClassList = new List<GraphPlotDetailsClass>();
            m_markerClassList = new List<MarkerClass>();
            m_graphicsIdentifier = "IN-Motion-Markers-" + _occurrence.Name;

            // The cast follows m_hasChildren, so a caller that passes a value that does not match
            // the definition's document type gets an InvalidCastException here.
            if (m_hasChildren)
            {
                m_assemblyDocument = (AssemblyDocument)m_occurrence.Definition.Document;
                // Removing any earlier entries first lets the Add calls below reuse the identifier
                // when the same occurrence is wrapped again.
                DeleteGraphicsDataAndClientGraphics(m_assemblyDocument);
                m_graphicsDataSets = m_assemblyDocument.GraphicsDataSetsCollection.Add(m_graphicsIdentifier);
                m_clientGraphics = m_assemblyDocument.ComponentDefinition.ClientGraphicsCollection.Add(m_graphicsIdentifier);
                // Each colour set holds one colour at index 1: set 1 red, set 2 green, set 3 blue.
                m_colorSetX = m_graphicsDataSets.CreateColorSet(1);
                m_colorSetY = m_graphicsDataSets.CreateColorSet(2);
                m_colorSetZ = m_graphicsDataSets.CreateColorSet(3);
                m_colorSetX.Add(1, 255, 0, 0);
                m_colorSetY.Add(1, 0, 255, 0);
                m_colorSetZ.Add(1, 0, 0, 255);
            }
            else
            {
                m_partDocument = (PartDocument)m_occurrence.Definition.Document;
                DeleteGraphicsDataAndClientGraphics(m_partDocument);
                m_graphicsDataSets = m_partDocument.GraphicsDataSetsCollection.Add(m_graphicsIdentifier);
                m_clientGraphics = m_partDocument.ComponentDefinition.ClientGraphicsCollection.Add(m_graphicsIdentifier);
                m_colorSetX = m_graphicsDataSets.CreateColorSet(1);
                m_colorSetY = m_graphicsDataSets.CreateColorSet(2);
                m_colorSetZ = m_graphicsDataSets.CreateColorSet(3);
                m_colorSetX.Add(1, 255, 0, 0);
                m_colorSetY.Add(1, 0, 255, 0);
                m_colorSetZ.Add(1, 0, 0, 255);
            }
        }

        #endregion

        #region "Methods Public"
        //---------------------------------------------------------------------
        // Convert current occurrence to CADSMPart
        //---------------------------------------------------------------------
        public void ConvertOccurrenceToCADSMPart(CSMAssembly aAssembly)
        {
            //Add additional properties and methods to CADSMPart
            aPart = (CSMPart)aAssembly.AddPart();
            // Every step below writes to aPart or its markers, so this must run after AddPart has
            // returned the new part.
            aPart.Name = m_occurrenceName;

            // The same 16-value pose serves as the part's placement and, for a grounded part, as
            // the fixed marker's placement, so the fixed joint holds the part where it sits in the
            // assembly.
            Array mffProperty = GetPartMFf();
            aPart.MFf = mffProperty;

            //Add a Marker Inventor.Object to the new CADSMPart
            m_aPartOriginMarker = (CSMMarker)aPart.AddMarker();
            m_aPartOriginMarker.Name = "OriginMarker";
            // Identity matrix in row order: the origin marker coincides with the part frame.
            double[] mffOriginMarker = new double[16] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
            m_aPartOriginMarker.MFf = mffOriginMarker;

            //Before checking if the occurrence is grounded a FixedMarker and FixedJoint must be added
            if (m_grounded && m_level == 0)
            {
                CSMMarker aFixedMarker = (CSMMarker)aAssembly.AddMarker();
                // The index suffix keeps names unique across occurrences, e.g. index 3 gives
                // "FixedMarker:3" and "FixedJoint:3".
                aFixedMarker.Name = "FixedMarker:" + m_index.ToString();
                aFixedMarker.MFf = mffProperty;
                //Add a Part Joint Obect to Assembly
                CSMFixedJoint aPartJoint = (CSMFixedJoint)aAssembly.AddFixedJoint();
                aPartJoint.Name = "FixedJoint:" + m_index.ToString();
                aPartJoint.MarkerI = aFixedMarker.FullName();
                aPartJoint.MarkerJ = m_aPartOriginMarker.FullName();
            }

            // The part starts with zero linear and angular velocity.
            double[] vOfOProperty = new double[]{0, 0, 0};
            aPart.vOfO = vOfOProperty;
            double[] omeOfOProperty = new double[]{0, 0, 0};
            aPart.OmeOfO = omeOfOProperty;

            //Add a MassMarker Inventor.Object to the new CADSMPart
            m_aPartMassMarker = (CSMMassMarker)aPart.AddMassMarker();
            m_aPartMassMarker.Name = "MassMarker";
            // This is set to zero first and then overwritten below with the real centre-of-mass
            // offset.
            m_aPartMassMarker.rFfF = new double[]{0, 0, 0};

            // Mass comes from the occurrence, but the inertia below comes from the definition's
            // component definition.
            m_aPartMassMarker.Mass = m_occurrence.MassProperties.Mass;
            m_aPartMassMarker.IxxIyyIzzIxyIxzIyz = GetPartXYZ_MI();
            m_aPartMassMarker.rFfF = GetPartMassMarker_rFff();

            // Links the origin MarkerClass to the CSM marker just created; AddOriginMarkerClass
            // must have run before, or m_originMarkerClass is null here.
            m_originMarkerClass.CADSMMarker = m_aPartOriginMarker;
        }

        //---------------------------------------------------------------------
        // Get Part MFf Property
        //---------------------------------------------------------------------
        private Array GetPartMFf()
        {
            // Inventor's internal length unit is centimetres, so only the translation column is
            // scaled to metres; the rotation part is dimensionless and is left alone.
            Matrix mffMatrix = m_occurrence.Transformation;
            // Example: a translation of 250 cm on X becomes 2.5 m in cell (1,4).
            double xComponent = mffMatrix.Translation.X * 0.01;
            double yComponent = mffMatrix.Translation.Y * 0.01;
            double zComponent = mffMatrix.Translation.Z * 0.01;
            mffMatrix.set_Cell(1, 4, xComponent);
            mffMatrix.set_Cell(2, 4, yComponent);
            mffMatrix.set_Cell(3, 4, zComponent);
            double[] mffPropertyData = new double[16];
            // Flattens the 4x4 matrix into 16 doubles for the MFf property.
            mffMatrix.GetMatrixData(ref mffPropertyData);
            return mffPropertyData;
        }

        //---------------------------------------------------------------------
        // Get Part MassMarker rFff Property
        //---------------------------------------------------------------------
        private Array GetPartMassMarker_rFff()
        {
            MassProperties massProperties = m_occurrence.MassProperties;
            double[] rFff = new double[3];
            // The centre of mass is put into a translation-only matrix and carried through the
            // inverse occurrence transform, so it ends up expressed in the part's own frame.
            Vector vectorCenterOfMass = m_OTG.CreateVector(massProperties.CenterOfMass.X, massProperties.CenterOfMass.Y, massProperties.CenterOfMass.Z);
            Matrix invTransformationMatrix = m_occurrence.Transformation;
            // Invert works in place on the matrix returned by Transformation.
            invTransformationMatrix.Invert();
            Matrix partMarkerFcofGmat = m_OTG.CreateMatrix();
            partMarkerFcofGmat.SetTranslation(vectorCenterOfMass, false);
            partMarkerFcofGmat.TransformBy(invTransformationMatrix);

            //Capture the values in cm and convert to meters
            rFff[0] = partMarkerFcofGmat.Translation.X * 0.01;
            // Example: occurrence moved 100 cm on X with no rotation, centre of mass at X = 110
            // cm; the inverse moves it to 10 cm, stored as 0.1 m.
            rFff[1] = partMarkerFcofGmat.Translation.Y * 0.01;
            rFff[2] = partMarkerFcofGmat.Translation.Z * 0.01;
            return rFff;
        }

        //---------------------------------------------------------------------
        // Get Part MassMarker IxxIyyIzzIxyIxzIyz Property
        //---------------------------------------------------------------------
        private Array GetPartXYZ_MI()
        {
            // Order in the array is Ixx, Iyy, Izz, Ixy, then slots 4 and 5.
            double[] Ixx_Iyy_Izz_Ixy_Ixz_Iyz = new double[]{0,0,0,0,0,0};

            if (m_hasChildren)
            {
                // The fifth out argument fills slot 5 and the sixth fills slot 4, so these two
                // values are stored in reverse call order.
                m_assemblyDocument.ComponentDefinition.MassProperties.XYZMomentsOfInertia(out Ixx_Iyy_Izz_Ixy_Ixz_Iyz[0], out Ixx_Iyy_Izz_Ixy_Ixz_Iyz[1], out Ixx_Iyy_Izz_Ixy_Ixz_Iyz[2], out Ixx_Iyy_Izz_Ixy_Ixz_Iyz[3], out Ixx_Iyy_Izz_Ixy_Ixz_Iyz[5], out Ixx_Iyy_Izz_Ixy_Ixz_Iyz[4]);
            }
            else
            {
                m_partDocument.ComponentDefinition.MassProperties.XYZMomentsOfInertia(out Ixx_Iyy_Izz_Ixy_Ixz_Iyz[0], out Ixx_Iyy_Izz_Ixy_Ixz_Iyz[1], out Ixx_Iyy_Izz_Ixy_Ixz_Iyz[2], out Ixx_Iyy_Izz_Ixy_Ixz_Iyz[3], out Ixx_Iyy_Izz_Ixy_Ixz_Iyz[5], out Ixx_Iyy_Izz_Ixy_Ixz_Iyz[4]);
            }

            // Inertia comes in kg·cm² and one cm² is 0.0001 m², so each value is scaled to kg·m²;
            // e.g. 5000 becomes 0.5.
            for (int i = 0; i < Ixx_Iyy_Izz_Ixy_Ixz_Iyz.Length; i++)
            {
                Ixx_Iyy_Izz_Ixy_Ixz_Iyz[i] = Ixx_Iyy_Izz_Ixy_Ixz_Iyz[i] * 0.0001;
            }
            return Ixx_Iyy_Izz_Ixy_Ixz_Iyz;
        }

        //---------------------------------------------------------------------
        // Add Graph Plot Details Class to List
        //---------------------------------------------------------------------
        public void AddGraphPlotDetailsClass(GraphPlotDetailsClass _graphPlotDetailsClass)
        {
            m_graphPlotDetailsClassList.Add(_graphPlotDetailsClass);
        }

        //---------------------------------------------------------------------
        // Delete Graph Plot Details Class to List
        //---------------------------------------------------------------------
        public void DeleteGraphPlotDetailsClass(GraphPlotDetailsClass _graphPlotDetailsClass)
        {
            // List.Remove drops only the first matching entry and does nothing if the item is
            // absent.
            m_graphPlotDetailsClassList.Remove(_graphPlotDetailsClass);
        }

        //---------------------------------------------------------------------
        // Add Origin Marker Class to List
        //---------------------------------------------------------------------
        public void AddOriginMarkerClass(BrowserNode _browserNode)
        {
            // A new matrix from TransientGeometry is the identity, so the origin marker sits at
            // the occurrence's own origin.
            Matrix matrix = m_OTG.CreateMatrix();
            int index = GetNextIndexOfMarkerClassList();

            // Passes true as the default-marker flag, where AddMarkerClass takes it from the
            // caller.
            m_originMarkerClass = new MarkerClass(index, m_occurrence, _browserNode, true, false, InventorButton.InventorApplication, matrix);
            m_markerClassList.Add(m_originMarkerClass);
        }

        //---------------------------------------------------------------------
        // Add Marker Class to List
        //---------------------------------------------------------------------
        public MarkerClass AddMarkerClass(BrowserNode _browserNode, Matrix _transformationf, bool _isDefaultMarker)
        {
            int index = GetNextIndexOfMarkerClassList();
            MarkerClass aMarkerClass = new MarkerClass(index, m_occurrence, _browserNode, _isDefaultMarker, false, InventorButton.InventorApplication, _transformationf);
            m_markerClassList.Add(aMarkerClass);
            return aMarkerClass;
        }

        //---------------------------------------------------------------------
        // Show Marker Class in Inventor application
        //---------------------------------------------------------------------
        public void ShowMarker(MarkerClass _markerClass)
        {
            // Draws into the graphics sets and client graphics made in the constructor, then
            // redraws the view so the marker appears at once.
            _markerClass.ShowMarker(m_graphicsDataSets, m_clientGraphics);
            m_activeView.Update();
        }

        //---------------------------------------------------------------------
        // Hide Marker Class in Inventor application
        //---------------------------------------------------------------------
        public void HideMarker(MarkerClass _markerClass)
        {
            // Clears the marker's coordinate sets and redraws; the client graphics object itself
            // stays.
            _markerClass.ClearCoordinateSets();
            m_activeView.Update();
        }

        //---------------------------------------------------------------------
        // Get Next Index Marker Class in MarkerClassList
        //---------------------------------------------------------------------
        public int GetNextIndexOfMarkerClassList()
        {
            int index;
            // Uses the last entry's Index, not the largest: indices 0, 1, 4 give 5, and an empty
            // list gives 0. Indices stay unique only while entries are appended in increasing
            // order.
            int count = m_markerClassList.Count;
            if (count > 0)
            {
                index = m_markerClassList[count - 1].Index + 1;
            }
            else
            {
                index = 0;
            }
            return index;
        }
        #endregion

        #region "Methods Private"
        //---------------------------------------------------------------------
        // Delete Graphics Data and Client Graphics 
        //---------------------------------------------------------------------
        private void DeleteGraphicsDataAndClientGraphics(AssemblyDocument _assemblyDocument)
        {
            // Both lookups happen before either delete, so if either entry is missing the indexer
            // throws and nothing is deleted.
            try
            {
                GraphicsDataSets aGraphicsDataSets = _assemblyDocument.GraphicsDataSetsCollection[m_graphicsIdentifier];
                ClientGraphics aClientGraphics = _assemblyDocument.ComponentDefinition.ClientGraphicsCollection[m_graphicsIdentifier];
                aGraphicsDataSets.Delete();
                aClientGraphics.Delete();
            }
            catch
            {
            }
        }

        //---------------------------------------------------------------------
        // Delete Graphics Data and Client Graphics 
        //---------------------------------------------------------------------
        private void DeleteGraphicsDataAndClientGraphics(PartDocument _partDocument)
        {
            // Same as the assembly overload but for a part document; both lookups precede the
            // deletes, so a missing entry leaves both in place.
            try
            {
                GraphicsDataSets aGraphicsDataSets = _partDocument.GraphicsDataSetsCollection[m_graphicsIdentifier];
                ClientGraphics aClientGraphics = _partDocument.ComponentDefinition.ClientGraphicsCollection[m_graphicsIdentifier];
                aGraphicsDataSets.Delete();
                aClientGraphics.Delete();
            }
            catch
            {
            }
        }
        #endregion
    }
}
