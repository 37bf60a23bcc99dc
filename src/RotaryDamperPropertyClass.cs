/*
 * Builds the rotary damper's general-force equation for the simulation. The stored damping value
 * is converted to SI according to its unit index, formatted with the invariant culture and
 * multiplied by omeIJKi(self, I, 3). Graph set-up and storage come from the shared base class.
 */
using Inventor;
using System.Windows.Forms;
using INMotion2011;

namespace INMotion2011Project
{
    public class RotaryDamperPropertyClass : DynamicPropertyClass
    {
        public RotaryDamperPropertyClass(ConstraintClass _constraintClass)
            : base(_constraintClass)
        {
        }
        new public GraphPlotDetailsClass GetGraphPlotDetailsClass()
        {
            return base.GetGraphPlotDetailsClass();
        }
        public override string GetForceTorqueGeneralEquation()
		{
            string valueCoeff = InventorButton.GetValidString(GetValueInSI());

            // With Value 2 and unit index 0, this yields "2*omeIJKi(self, I, 3)".
            string forceTorqueGeneralEquation = valueCoeff + "*omeIJKi(self, I, 3)";

            return forceTorqueGeneralEquation;
        }
        /// <summary>
        /// The base class passes this label to GraphPlotDetailsClass when it first builds the graph
        /// set-up.
        /// </summary>
        public override string GetNodeIdentifier()
		{
         return "Rotary Damper";
        }
        /// <summary>
        /// Retreive the value in SI unit.
        /// </summary>
		/// <returns>The double value is in Newton Metre Second per Radian.</returns>
        private double GetValueInSI()
        {
            double valueInSI = this.Value;

            // Indexes 1 and 2 scale by the same factor and index 3 multiplies by 100; 0 or any
            // other index keeps the value as entered, so 2 at index 3 gives 200.
            switch (ValueUnitIndex)
            {
                case 1:
                    //Imperial
                    valueInSI *= 0.005710147;
                    break;
                case 2:
                    //Imperial
                    valueInSI *= 0.005710147;
                    break;
                case 3:
                    //Metric
                    valueInSI *= 100;
                    break;
                case 0:
                    //Metric
                    break;
            }

            return valueInSI;
        }

    }
}
