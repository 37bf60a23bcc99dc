namespace INMotion2011Project
{
    /// <summary>
    /// Modeless dialog for the linear damper of a joint; the damping must not be negative.
    /// </summary>
    public class LinearDamperCmdDlg : DynamicPropertyCmdDlg
    {
        public LinearDamperCmdDlg(ConstraintClass _constraintClass)
            : base(_constraintClass, "Linear Damper")
        {
            Name = "LinearDamperCmdDlg";
        }

        protected override string[] GetUnits()
        {
            return new string[] { "N*s/m", "Imperial", "lbf*s/in" };
        }

        protected override bool ValidateValue(string _input)
        {
            return InventorButton.ValidateNonNegativeFloatInput(_input);
        }

        protected override DynamicPropertyClass GetProperty()
        {
            return m_constraintClass.LinearDamperPropertyClass;
        }

        protected override DynamicPropertyClass CreateProperty()
        {
            m_constraintClass.LinearDamperPropertyClass = new LinearDamperPropertyClass(m_constraintClass);
            return m_constraintClass.LinearDamperPropertyClass;
        }
    }
}
