namespace INMotion2011Project
{
    /// <summary>
    /// A rotary spring about a joint's axis: its torque is the stiffness times the rotation of
    /// marker I about axis 3.
    /// </summary>
    public class RotarySpringPropertyClass : DynamicPropertyClass
    {
        public RotarySpringPropertyClass(ConstraintClass _constraintClass)
            : base(_constraintClass)
        {
        }

        new public GraphPlotDetailsClass GetGraphPlotDetailsClass()
        {
            return base.GetGraphPlotDetailsClass();
        }

        /// <summary>
        /// For example 2 N*m/rad gives "2*thetaIJKi(self, I, 3)".
        /// </summary>
        public override string GetForceTorqueGeneralEquation()
        {
            return InventorButton.GetValidString(GetValueInSI()) + "*thetaIJKi(self, I, 3)";
        }

        public override string GetNodeIdentifier()
        {
            return "Rotary Spring";
        }

        /// <summary>
        /// The stiffness in N*m/rad by its unit index; any other index is taken as N*m/rad.
        /// </summary>
        private double GetValueInSI()
        {
            double valueInSI = Value;
            switch (ValueUnitIndex)
            {
                // Is N*m/deg
                case 1:
                    valueInSI *= 180 / System.Math.PI;
                    break;
                // Is lbf*in/rad
                case 2:
                    valueInSI *= 0.112984829;
                    break;
                // Is N*m/rad, no conversion required
                case 0:
                    break;
            }
            return valueInSI;
        }
    }
}
