namespace INMotion2011Project
{
    /// <summary>
    /// A constant torque about a joint's axis.
    /// </summary>
    public class TorquePropertyClass : DynamicPropertyClass
    {
        public TorquePropertyClass(ConstraintClass _constraintClass)
            : base(_constraintClass)
        {
        }

        new public GraphPlotDetailsClass GetGraphPlotDetailsClass()
        {
            return base.GetGraphPlotDetailsClass();
        }

        /// <summary>
        /// The torque in N*m, as a valid equation string.
        /// </summary>
        public override string GetForceTorqueGeneralEquation()
        {
            return InventorButton.GetValidString(GetValueInSI());
        }

        public override string GetNodeIdentifier()
        {
            return "Torque";
        }

        /// <summary>
        /// The torque in N*m by its unit index; any other index is taken as N*m.
        /// 0 - N*m
        /// 1 - lbf*in
        /// 2 - dyne*cm
        /// </summary>
        private double GetValueInSI()
        {
            double valueInSI = Value;
            switch (ValueUnitIndex)
            {
                // Is inch pound-force
                case 1:
                    valueInSI *= 0.112984829;
                    break;
                // Is dyne centimetre
                case 2:
                    valueInSI *= 1e-7;
                    break;
                // Is N*m, no conversion required
                case 0:
                    break;
            }
            return valueInSI;
        }
    }
}
