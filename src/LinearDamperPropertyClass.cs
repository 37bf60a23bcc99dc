namespace INMotion2011Project
{
    /// <summary>
    /// Linear damper: its force equals the damping coefficient in SI units times the velocity term.
    /// </summary>
    public class LinearDamperPropertyClass : DynamicPropertyClass
    {
        public LinearDamperPropertyClass(ConstraintClass _constraintClass) : base(_constraintClass)
        {
            
        }

        new public GraphPlotDetailsClass GetGraphPlotDetailsClass()
        {
            return base.GetGraphPlotDetailsClass();
        }

        /// <summary>
        /// The coefficient is written as a string and joined to the velocity expression; for
        /// example 2 N*s/m gives "2*vIJKi(self, I, 3)".
        /// </summary>
        public override string GetForceTorqueGeneralEquation()
        {
            string equation = InventorButton.GetValidString(GetValueInSI()) +  "*vIJKi(self, I, 3)";

            return equation;
        } // public override string GetForceTorqueGeneralEquation()

        public override string GetNodeIdentifier()
        {
            return "Linear Damper";
        } // public override string GetNodeIdentifier()

        /// <summary>
        /// Converts Value to N*s/m according to its unit index. Index 0 is already in SI units, and
        /// any unknown index is returned unchanged.
        /// </summary>
        private double GetValueInSI()
        {
            double result = this.Value;

            switch (ValueUnitIndex)
            {
                case 1:
                    result = result * 175.1268; // multiply lbf*s/in by 175.1268 to get it in N*s/m
                    break;
                case 2:
                    result = result * 175.1268; // multiply lbf*s/in by 175.1268 to get it into N*s/m
                    break;
                case 0:
                    break;
            } // switch()

            return result;


        }
      

    } // public class LinearDamperPropertyClass
} // namespace INMotion2011Project
