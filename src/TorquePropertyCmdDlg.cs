namespace INMotion2011Project
{
    /// <summary>
    /// Modeless dialog for the torque of a joint; any number is accepted.
    /// </summary>
    public class TorquePropertyCmdDlg : DynamicPropertyCmdDlg
    {
        public TorquePropertyCmdDlg(ConstraintClass _constraintClass)
            : base(_constraintClass, "Torque")
        {
            Name = "TorquePropertyCmdDlg";
        }

        /// <summary>
        /// The order is the stored unit index: 1 lbf*in becomes 0.112984829 N*m, and 1e7 dyne*cm
        /// becomes 1 N*m.
        /// </summary>
        protected override string[] GetUnits()
        {
            return new string[] { "N*m", "lbf*in", "dyne*cm" };
        }

        protected override bool ValidateValue(string _input)
        {
            return InventorButton.ValidateFloatInput(_input);
        }

        protected override DynamicPropertyClass GetProperty()
        {
            return m_constraintClass.TorquePropertyClass;
        }

        /// <summary>
        /// Stores the new property on the joint, so later GetProperty calls return this same one.
        /// </summary>
        protected override DynamicPropertyClass CreateProperty()
        {
            m_constraintClass.TorquePropertyClass = new TorquePropertyClass(m_constraintClass);
            return m_constraintClass.TorquePropertyClass;
        }
    }
}
