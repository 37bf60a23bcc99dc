using System;
using Inventor;

namespace INMotion2011Project
{
    /// <summary>
    /// A driven motion on a joint: a constant speed, or an oscillation of a frequency with an
    /// amplitude and a phase offset. Each value keeps the unit index chosen in the dialog; the
    /// subclasses convert them.
    /// </summary>
    public abstract class MotionClass
    {
        #region "Class Level Fields"
        protected ConstraintClass m_constraintClass;
        protected bool m_oscillationBool;
        protected double m_constantValue;
        protected int m_constantUnitIndex;
        /// <summary>
        /// The oscillation's frequency in Hz.
        /// </summary>
        protected double m_frequency = 1.0;
        protected double m_amplitudeValue;
        protected int m_amplitudeUnitIndex;
        protected double m_offsetValue;
        /// <summary>
        /// 0: the offset is in degrees. 1: in radians.
        /// </summary>
        protected int m_offsetUnitIndex;
        protected BrowserNode m_browserNode;
        #endregion

        #region "Properties"
        public ConstraintClass ConstraintClass
        {
            get { return m_constraintClass; }
        }

        /// <summary>
        /// True for an oscillation, false for a constant speed.
        /// </summary>
        public bool OscillationBool
        {
            get { return m_oscillationBool; }
            set { m_oscillationBool = value; }
        }

        public double ConstantValue
        {
            get { return m_constantValue; }
            set { m_constantValue = value; }
        }

        public int ConstantUnitIndex
        {
            get { return m_constantUnitIndex; }
            set { m_constantUnitIndex = value; }
        }

        public double Frequency
        {
            get { return m_frequency; }
            set { m_frequency = value; }
        }

        public double AmplitudeValue
        {
            get { return m_amplitudeValue; }
            set { m_amplitudeValue = value; }
        }

        public int AmplitudeUnitIndex
        {
            get { return m_amplitudeUnitIndex; }
            set { m_amplitudeUnitIndex = value; }
        }

        public double OffsetValue
        {
            get { return m_offsetValue; }
            set { m_offsetValue = value; }
        }

        public int OffsetUnitIndex
        {
            get { return m_offsetUnitIndex; }
            set { m_offsetUnitIndex = value; }
        }

        /// <summary>
        /// The motion's node under its joint's node.
        /// </summary>
        public BrowserNode BrowserNode
        {
            get { return m_browserNode; }
            set { m_browserNode = value; }
        }
        #endregion

        public MotionClass(ConstraintClass _constraintClass)
        {
            m_constraintClass = _constraintClass;
        }

        /// <summary>
        /// The motion's name, which is its node's label and tooltip.
        /// </summary>
        public abstract string GetNodeIdentifier();

        /// <summary>
        /// The oscillation's phase offset in radians, for example 90 degrees gives pi/2.
        /// </summary>
        public double GetOffsetRadians()
        {
            double offset = m_offsetValue;
            if (m_offsetUnitIndex == 0)   //the unit is degrees
            {
                offset = offset * (Math.PI / 180);        //convert to radians
            }

            return offset;
        }
    }
}
