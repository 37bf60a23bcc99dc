using Inventor;
using INMotion2011;

namespace INMotion2011Project
{
    public class LinearSpringPropertyClass : DynamicPropertyClass
    {
        double m_freeLength;

        public LinearSpringPropertyClass(ConstraintClass _constraintClass)
            : base(_constraintClass)
        {
        }
        /// <summary>
        /// Get or set the added free length of the linear spring.
        /// </summary>
        /// <returns>Return the double value.</returns>
        public double FreeLength
        {
            get { return m_freeLength; }
            set { m_freeLength = value; }
        }

		/// <summary>
		/// The definition of the force torque general in string for the simulation functionality. 
		/// </summary>
		/// <returns>Return the string value.</returns>
		public override string GetForceTorqueGeneralEquation()
		{
            // FreeLength is taken as millimetres here, so 25 becomes 0.025.
            double freeLengthInM = FreeLength * 0.001;
			string valueCoeff = InventorButton.GetValidString(GetValueInSI());

			// The force is the stiffness times the separation along axis 3 minus the free length.
			string forceTorqueGeneralEquation = valueCoeff + "*(rIJKi(self, I, 3) - " + InventorButton.GetValidString(freeLengthInM) + ")";

			return forceTorqueGeneralEquation;
		}
		public override string GetNodeIdentifier()
		{
			return "Linear Spring";
		}
        /// <summary>
        /// Retreive the value in SI unit.
        /// </summary>
        /// <returns>The double value in SI unit.</returns>
        private double GetValueInSI()
        {
            double valueInSI = Value;

            // Index 2 here scales by 100, which differs from the rotary damper, where 2 uses the
            // imperial factor. Index 3 and any other index pass the value through unchanged.
            switch (ValueUnitIndex)
            {
                case 1:
                    //Imperial, lbf/in to N/m
                    valueInSI *= 175.1268;
                    break;
                case 2:
                    //Metric
                    valueInSI *= 100;
                    break;
                case 0:
                    //Metric
                    break;
            }

            return valueInSI;
        }
        new public GraphPlotDetailsClass GetGraphPlotDetailsClass()
        {
            return base.GetGraphPlotDetailsClass();
        }
    }
}
