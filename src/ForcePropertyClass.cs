using Inventor;

namespace INMotion2011Project
{
    public class ForcePropertyClass : DynamicPropertyClass
    {

        public ForcePropertyClass(ConstraintClass _constraintClass)
            : base(_constraintClass)
        {

        }

        new public GraphPlotDetailsClass GetGraphPlotDetailsClass()
        {
            return base.GetGraphPlotDetailsClass(); 
        }

        /// <summary>
        /// Gets the force value, scaled by its unit index, as a valid equation string.
        /// 0 - N
        /// 1 - lb
        /// 2 - kN
        /// </summary>
        /// <returns></returns>
        public override string GetForceTorqueGeneralEquation()
        {
            // The equation text is built from the unit-adjusted number, so graphs show the scaled
            // value rather than Value as entered.
            return InventorButton.GetValidString(GetValueInSI());
        }
        public override string GetNodeIdentifier()
        {
            return "Force";
        }

        private double GetValueInSI()
        {

            double SIValue = Value;
            // There is no default case, so any index other than 1 or 2 returns Value unchanged,
            // the same as index 0.
            switch(ValueUnitIndex)
            {

                    // Is Pounds Force, 1 lbf = 4.448222 N
                case 1:
                    SIValue *= 4.448222;
                    break;

                // Is kN
                case 2:
                    SIValue *= 1e3;
                    break;

                // Is N, no conversion required
                case 0:
                    break;

            }

            return SIValue;
        }
    }
}
