/*
 * Pairs an occurrence index with a Matrix transformation, both set through the constructor and
 * readable or replaceable through plain properties.
 */
using Inventor;

namespace INMotion2011Project
{
    /// <summary>
    /// Collects the details required to configure an occurrence prior to a study
    /// </summary>
    public class InputOccurrenceConfigurationClass
    {
        /// <summary>
        /// Any int is accepted here and through the setter, negatives included, since no range
        /// check is made.
        /// </summary>
        private int m_occurrenceIndex;
        /// <summary>
        /// Stays null if null is passed in or assigned.
        /// </summary>
        private Matrix m_transformation;

        public int OccurrenceIndex
        {
            get { return m_occurrenceIndex; }
            set { m_occurrenceIndex = value; }
        }

        public Matrix Transformation
        {
            get { return m_transformation; }
            set { m_transformation = value; }
        }

        public InputOccurrenceConfigurationClass(int _occurrenceIndex, Matrix _transformation)
        {
            m_occurrenceIndex = _occurrenceIndex;
            m_transformation = _transformation;
        }
    }
}
