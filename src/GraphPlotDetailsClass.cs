/*
 * Holds the settings for one plotted series and turns its integer selector codes into ZedGraph
 * symbols, axis text and sampling values. The constructor used decides the mode: a marker series,
 * or a force/torque series built from a constraint. IsForceTorque then steers GetYAxisTitle to
 * either the force/torque lookups or the marker ones. m_measurement picks the unit table and
 * m_unit the entry inside it, so the two codes must be set consistently. Codes outside a table's
 * cases yield an empty string, SymbolType.None or a value of 1.
 */
using INMotion2011;
using ZedGraph;
using System.Drawing;

namespace INMotion2011Project
{
    public class GraphPlotDetailsClass
    {
        /// <summary>
        /// Code 0–4 for marker series (position through angular acceleration) or 0–1 for
        /// force/torque series; m_isForceTorque decides which reading applies.
        /// </summary>
        private int m_measurement;
        /// <summary>
        /// Code 0–3 for X, Y, Z or Magnitude; it starts at 1, so a new series titles its axis with
        /// Y.
        /// </summary>
        private int m_component = 1;
        private Color m_plotColor = Color.Blue;
        /// <summary>
        /// Code 0–7 read by GetPlotSymbolObject.
        /// </summary>
        private int m_plotSymbol;
        /// <summary>
        /// An index, not a literal rate: GetFrequencyValue turns 0–4 into 1, 2, 5, 10 or 50.
        /// </summary>
        private int m_frequency;
        /// <summary>
        /// Meaning depends on m_measurement: 1 is inch for position but rad/s for angular velocity.
        /// </summary>
        private int m_unit;
        /// <summary>
        /// Fixed by whichever constructor ran; there is no setter.
        /// </summary>
        private bool m_isForceTorque;

        /// <summary>
        /// Only one of m_markerClass and m_constraintClass is assigned, depending on the
        /// constructor; the other stays null, as does m_dynamicPropertyIdentifier for marker
        /// series.
        /// </summary>
        private MarkerClass m_markerClass;
        private ConstraintClass m_constraintClass;
        private string m_dynamicPropertyIdentifier;

        private bool m_xAxisTime = true;

        public int Measurement
        {
            get { return m_measurement; }
            set { m_measurement = value; }
        }

        public bool IsForceTorque
        {
            get { return m_isForceTorque; }
        }

        public int Component
        {
            get { return m_component; }
            set { m_component = value; }
        }

        public Color PlotColor
        {
            get { return m_plotColor; }
            set { m_plotColor = value; }
        }

        public int PlotSymbol
        {
            get { return m_plotSymbol; }
            set { m_plotSymbol = value; }
        }

        public int Frequency
        {
            get { return m_frequency; }
            set { m_frequency = value; }
        }

        public int Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }

        public MarkerClass MarkerClass
        {
            get { return m_markerClass; }
        }

        public ConstraintClass ConstraintClass
        {
            get { return m_constraintClass; }
        }

        public string DynamicPropertyIdentifier
        {
            get { return m_dynamicPropertyIdentifier; }
        }

        public bool XAxisTime
        {
            get { return m_xAxisTime; }
            set { m_xAxisTime = value; }
        }

        /// <summary>
        /// Marker series: m_measurement stays 0, which reads as Position.
        /// </summary>
        public GraphPlotDetailsClass(MarkerClass _markerClass)
        {
            m_markerClass = _markerClass;
            m_isForceTorque = false;
        }

        /// <summary>
        /// Force/torque series: m_measurement stays 0 (Force) unless the identifier is one of the
        /// four rotary names, which set it to 1 (Torque). Identifier matching is exact and
        /// case-sensitive.
        /// </summary>
        public GraphPlotDetailsClass(ConstraintClass _constraintClass, string _identifier)
        {
            m_constraintClass = _constraintClass;
            m_isForceTorque = true;
            m_dynamicPropertyIdentifier = _identifier;

            if (_identifier == "Torque" || _identifier == "Rotary Spring" || _identifier == "Rotary Damper" || _identifier == "Rotation")
            {
                m_measurement = 1;   //torque, spring, damper, and constant values
            }
        }

        /// <summary>
        /// Marker names for codes 0–4; a force/torque series should use
        /// GetForceTorqueMeasurementText instead, since code 1 means Torque there.
        /// </summary>
        public string GetMeasurementText()
        {
            string measurement = "";
            switch (m_measurement)
            { 
                case 0:
                    measurement = "Position";
                    break;
                case 1:
                    measurement = "Velocity";
                    break;
                case 2:
                    measurement = "Acceleration";
                    break;
                case 3:
                    measurement = "Angular Velocity";
                    break;
                case 4:
                    measurement = "Angular Acceleration";
                    break;
            }

            return measurement;
        }

        public string GetForceTorqueMeasurementText()
        {
            string forceTorque = "";
            switch (m_measurement)
            { 
                case 0:
                    forceTorque = "Force";
                    break;
                case 1:
                    forceTorque = "Torque";
                    break;
            }

            return forceTorque;
        }

        public string GetComponentText()
        {
            string component = "";
            switch (m_component)
            { 
                case 0:
                    component = "X";
                    break;
                case 1:
                    component = "Y";
                    break;
                case 2:
                    component = "Z";
                    break;
                case 3:
                    component = "Magnitude";
                    break;
            }

            return component;
        }

        /// <summary>
        /// Code 0 and any unlisted code both give SymbolType.None, the initial value.
        /// </summary>
        public SymbolType GetPlotSymbolObject()
        {
            SymbolType symbolType = SymbolType.None;
            switch (m_plotSymbol)
            { 
                case 0:
                    symbolType = SymbolType.None;
                    break;
                case 1:
                    symbolType = SymbolType.Circle;
                    break;
                case 2:
                    symbolType = SymbolType.XCross;
                    break;
                case 3:
                    symbolType = SymbolType.Diamond;
                    break;
                case 4:
                    symbolType = SymbolType.Plus;
                    break;
                case 5:
                    symbolType = SymbolType.Square;
                    break;
                case 6:
                    symbolType = SymbolType.Star;
                    break;
                case 7:
                    symbolType = SymbolType.Triangle;
                    break;
            }
           
            return symbolType;
        }

        /// <summary>
        /// Two-level lookup: m_measurement picks the unit family and m_unit the entry. For example,
        /// measurement 2 with unit 1 gives inch/s^2. The angular families have only two entries, so
        /// unit 2 yields an empty string for codes 3 and 4.
        /// </summary>
        public string GetUnitText()
        {
            string unit = "";
            switch (m_measurement)
            { 
                case 0:
                    unit = ProcessPositionUnit();
                    break;
                case 1:
                    unit = ProcessVelocityUnit();
                    break;
                case 2:
                    unit = ProcessAccelerationUnit();
                    break;
                case 3:
                    unit = ProcessOmegaUnit();
                    break;
                case 4:
                    unit = ProcessAlphaUnit();
                    break;
            }

            return unit;
        }

        /// <summary>
        /// Same two-level lookup for force/torque series: measurement 0 routes to force units, 1 to
        /// torque units, anything else to an empty string.
        /// </summary>
        public string GetForceTorqueUnitText()
        {
            string unit = "";
            switch (m_measurement)
            { 
                case 0:
                    unit = ProcessForceUnit();
                    break;
                case 1:
                    unit = ProcessTorqueUnit();
                    break;
            }

            return unit;
        }

        /// <summary>
        /// Joins measurement, component and unit. For example, a marker series with measurement 1,
        /// component 3 and unit 0 gives "Velocity (Magnitude) mm/s". Empty lookups still leave the
        /// brackets and spaces, such as " () ".
        /// </summary>
        public string GetYAxisTitle()
        {
            string measurement = "";
            
            string component = "";
            string unit = "";

            if (m_isForceTorque)    //if they are a force or torque
            { 
                measurement = GetForceTorqueMeasurementText();
                unit = GetForceTorqueUnitText();
            }
            else    //we are working with a marker
            {
                measurement = GetMeasurementText();
                unit = GetUnitText();
            }
            component = GetComponentText();

            string title = measurement + " (" + component + ") " + unit;

            return title;
        }

        private string ProcessPositionUnit()
        {
            string unit = "";
            switch (m_unit)
            { 
                case 0:
                    unit = "mm";
                    break;
                case 1:
                    unit = "inch";
                    break;
                case 2:
                    unit = "metre";
                    break;
            }

            return unit;
        }

        private string ProcessVelocityUnit()
        {
            string unit = "";
            switch (m_unit)
            {
                case 0:
                    unit = "mm/s";
                    break;
                case 1:
                    unit = "inch/s";
                    break;
                case 2:
                    unit = "metre/s";
                    break;
            }

            return unit;
        }

        private string ProcessAccelerationUnit()
        {
            string unit = "";
            switch (m_unit)
            { 
                case 0:
                    unit = "mm/s^2";
                    break;
                case 1:
                    unit = "inch/s^2";
                    break;
                case 2:
                    unit = "metre/s^2";
                    break;
            }

            return unit;
        }

        /// <summary>
        /// Only codes 0 and 1 exist here, unlike the three-entry linear tables.
        /// </summary>
        private string ProcessOmegaUnit()
        {
            string unit = "";
            switch (m_unit)
            { 
                case 0:
                    unit = "deg/s";
                    break;
                case 1:
                    unit = "rad/s";
                    break;
            }

            return unit;
        }

        private string ProcessAlphaUnit()
        {
            string unit = "";
            switch (m_unit)
            { 
                case 0:
                    unit = "deg/s^2";
                    break;
                case 1:
                    unit = "rad/s^2";
                    break;
            }

            return unit;
        }

        /// <summary>
        /// Each code lines up with the same code in ProcessTorqueUnit: 1 is pound-force against
        /// inch pound-force, and 2 is dyne against dyne-cm.
        /// </summary>
        private string ProcessForceUnit()
        {
            string unit = "";
            switch (m_unit)
            {
                case 0:
                    unit = "newton";
                    break;
                case 1:
                    unit = "pound-force";
                    break;
                case 2:
                    unit = "dyne";
                    break;
            }

            return unit;
        }

        private string ProcessTorqueUnit()
        {
            string unit = "";
            switch (m_unit)
            {
                case 0:
                    unit = "newton metre";
                    break;
                case 1:
                    unit = "inch pound-force";
                    break;
                case 2:
                    unit = "dyne-cm";
                    break;
            }

            return unit;
        }

        /// <summary>
        /// Starts at 1, so codes outside 0–4 return the same value as code 0; code 3 returns 10.
        /// </summary>
        public int GetFrequencyValue()
        {
            int frequency = 1;
            switch (m_frequency)
            { 
                case 0:
                    frequency = 1;
                    break;
                case 1:
                    frequency = 2;
                    break;
                case 2:
                    frequency = 5;
                    break;
                case 3:
                    frequency = 10;
                    break;
                case 4:
                    frequency = 50;
                    break;
            }

            return frequency;
        }
    }
}
