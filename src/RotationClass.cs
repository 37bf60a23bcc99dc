using System;

namespace INMotion2011Project
{
    public class RotationClass : MotionClass
    {
        //default constructor
        public RotationClass(ConstraintClass _constraintClass)
            : base(_constraintClass)
        { 
        }

        //gets the MOTION_TYPE
        public override string GetNodeIdentifier()
        {
            return "Rotation";
        }

        /// <summary>
        /// Index 0 means the stored value is in degrees and gets converted. Any other index is
        /// returned unchanged, for example 180 degrees gives pi.
        /// </summary>
        public double GetConstantRotationRadiansPerSec()
        {
            double omega = m_constantValue;
            if (m_constantUnitIndex == 0)   //the unit is degrees
            { 
                omega = omega * (Math.PI / 180);        //convert to radians
            }

            return omega;
        }

        public double GetAmplitudeRadians()
        {
            double amp = m_amplitudeValue;
            if (m_amplitudeUnitIndex == 0)   //the unit is degrees
            {
                amp = amp * (Math.PI / 180);        //convert to radians
            }

            return amp;
        }

    }
}
