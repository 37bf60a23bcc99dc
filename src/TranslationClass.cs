namespace INMotion2011Project
{
    /// <summary>
    /// A driven translation along a cylindrical joint's axis. Lengths are in the order of the plot
    /// units: 0 mm, 1 inch, 2 metre; the offset is a phase, in degrees (0) or radians (1).
    /// </summary>
    public class TranslationClass : MotionClass
    {
        public TranslationClass(ConstraintClass _constraintClass)
            : base(_constraintClass)
        {
        }

        public override string GetNodeIdentifier()
        {
            return "Translation";
        }

        /// <summary>
        /// The constant speed in metres per second.
        /// </summary>
        public double GetVelocityInSI()
        {
            return m_constantValue * GetMetresPerUnit(m_constantUnitIndex);
        }

        /// <summary>
        /// The oscillation's amplitude in metres.
        /// </summary>
        public double GetAmplitudeInSI()
        {
            return m_amplitudeValue * GetMetresPerUnit(m_amplitudeUnitIndex);
        }

        /// <summary>
        /// Metres in one length unit; any other index is taken as metres.
        /// </summary>
        private static double GetMetresPerUnit(int _unitIndex)
        {
            double metres = 1.0;
            switch (_unitIndex)
            {
                // Is mm
                case 0:
                    metres = 0.001;
                    break;
                // Is inch
                case 1:
                    metres = 0.0254;
                    break;
            }
            return metres;
        }
    }
}
