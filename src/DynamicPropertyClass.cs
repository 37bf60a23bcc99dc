using Inventor;
using INMotion2011;

namespace INMotion2011Project
{
    /// <summary>
    /// Base for a spring or damper attached to a constraint. Subclasses supply the solver equation
    /// and the identifier that names the graph set-up.
    /// </summary>
    public abstract class DynamicPropertyClass
    {
        /// <summary>
        /// The constant value of a cotinuous force. In metre, radian, newton or newton metre depending on the force type.
        /// </summary>
        double m_value;
        /// <summary>
        /// The value unit index of the continous force for input form. 0: value is in metre or radian. 1: value is in feet or degree. 2: others. 3: others.
        /// </summary>
        int m_valueUnitIndex;
        /// <summary>
        /// The CSMMarker object of the first marker where the force is applied. Other CSMMarker is used as reference.
        /// </summary>
        CSMMarker m_markerI;
        /// <summary>
        /// The CSMMarker object of the second marker where the force is applied. Other CSMMarker is used as reference.
        /// </summary>
        CSMMarker m_markerJ;
        /// <summary>
        /// The CSMForceTorqueGeneral object.
        /// </summary>
        CSMForceTorqueGeneral m_forceTorqueGeneral;
        /// <summary>
        /// The BrowserNode object of the node where the force is source from.
        /// </summary>
        BrowserNode m_browserNode;
        /// <summary>
        /// The GraphPlotDetailsClass object for predefined graph set-up.
        /// </summary>
        GraphPlotDetailsClass m_graphPlotDetailsClass;
        /// <summary>
        /// Set only through the constructor that takes it. Stays null when the parameterless
        /// constructor is used.
        /// </summary>
        ConstraintClass m_constraintClass;

        /// <summary>
        /// The defintion of the force torque general in string for the simulation functionality.
        /// </summary>
        /// <returns>Return the string value.</returns>
        public abstract string GetForceTorqueGeneralEquation();
        /// <summary>
        /// Get the property name identifier to differentiate among classes.
        /// </summary>
        /// <returns>Return the string identifier.</returns>
        public abstract string GetNodeIdentifier();


        /// <summary>
        /// Get or set the value. The value will be in metre, radian, newton or newton metre depending on the force type.
        /// </summary>
        /// <returns>Return the double value.</returns>
        public double Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
        /// <summary>
        /// Get or set the value unit index.
        /// </summary>
        /// <returns>Return the value unit index.</returns>
        public int ValueUnitIndex
        {
            get { return m_valueUnitIndex; }
            set { m_valueUnitIndex = value; }
        }
        /// <summary>
        /// Get or set the CSMMarker object of the first marker.
        /// </summary>
        /// <returns>Return the CSMMarker object.</returns>
        public CSMMarker MarkerI
        {
            get { return m_markerI; }
            set { m_markerI = value; }
        }
        /// <summary>
        /// Get or set the CSMMarker object of the second marker.
        /// </summary>
        /// <returns>Return the CSMMarker object.</returns>
        public CSMMarker MarkerJ
        {
            get { return m_markerJ; }
            set { m_markerJ = value; }
        }
        /// <summary>
        /// Get or set the CSMForceTorqueGeneral object.
        /// </summary>
        /// <returns>Return the CSMForceTorqueGeneral object.</returns>
        public CSMForceTorqueGeneral ForceTorqueGeneral
        {
            get { return m_forceTorqueGeneral; }
            set { m_forceTorqueGeneral = value; }
        }
        /// <summary>
        /// Get or set the BrowserNode object of the constraint where the force is source from.
        /// </summary>
        /// <returns>Return the BrowserNode object.</returns>
        public BrowserNode BrowserNode
        {
            get { return m_browserNode; }
            set { m_browserNode = value; }
        }
        /// <summary>
        /// Get the ConstraintClass object.
        /// </summary>
        /// <returns>Return the ConstraintClass object.</returns>
        public ConstraintClass ConstraintClass
        {
            get { return m_constraintClass; }
        }

        /// <summary>
        /// Leaves the constraint null, so a graph set-up built later receives a null constraint.
        /// </summary>
        public DynamicPropertyClass()
        {

        }
        public DynamicPropertyClass(ConstraintClass _constraintClass)
        {
            m_constraintClass = _constraintClass;
        }
        /// <summary>
        /// Builds the graph set-up on first call and caches it, so every later call returns the
        /// same object. The identifier is read from the subclass at that first call only.
        /// </summary>
        public GraphPlotDetailsClass GetGraphPlotDetailsClass()
        {
            if(m_graphPlotDetailsClass == null)
            {
                m_graphPlotDetailsClass = new GraphPlotDetailsClass(m_constraintClass, GetNodeIdentifier());
            }

            return m_graphPlotDetailsClass;
        }
    }
}
