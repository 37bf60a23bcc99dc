namespace INMotion2011Project
{
    /// <summary>
    /// Modeless dialog for the rotary spring of a joint; the stiffness must not be negative.
    /// </summary>
    public class RotarySpringCmdDlg : DynamicPropertyCmdDlg
    {
        public RotarySpringCmdDlg(ConstraintClass _constraintClass)
            : base(_constraintClass, "Rotary Spring")
        {
            Name = "RotarySpringCmdDlg";
        }

        protected override string[] GetUnits()
        {
            return new string[] { "N*m/rad", "N*m/deg", "lbf*in/rad" };
        }

        protected override bool ValidateValue(string _input)
        {
            return InventorButton.ValidateNonNegativeFloatInput(_input);
        }

        protected override DynamicPropertyClass GetProperty()
        {
            return m_constraintClass.RotarySpringPropertyClass;
        }

        protected override DynamicPropertyClass CreateProperty()
        {
            m_constraintClass.RotarySpringPropertyClass = new RotarySpringPropertyClass(m_constraintClass);
            return m_constraintClass.RotarySpringPropertyClass;
        }
    }
}
