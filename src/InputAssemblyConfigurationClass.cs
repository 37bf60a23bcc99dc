/*
 * Groups the occurrence configurations recorded for one input assembly configuration index. The
 * constructor creates an empty list, and AddOccurrenceConfiguration appends to it.
 */
using System.Collections.Generic;

namespace INMotion2011Project
{
    /// <summary>
    /// Tracks an input assembly configuration within Inventor and the occurrence configurations that belong to it.
    /// </summary>
    public class InputAssemblyConfigurationClass
    {
        private int m_configIndex;
        
        public int ConfigIndex
        {
            get { return m_configIndex; }
            set { m_configIndex = value;}
        }

        private List<InputOccurrenceConfigurationClass> m_occurrenceConfigurationClassList;
        public List<InputOccurrenceConfigurationClass> OccurrenceConfigurationClassList
        {
            get { return m_occurrenceConfigurationClassList; }
            set { m_occurrenceConfigurationClassList = value;}
        }

        public InputAssemblyConfigurationClass(int _configIndex)
        {
            m_configIndex = _configIndex;

            m_occurrenceConfigurationClassList = new List<InputOccurrenceConfigurationClass>();
        }

        /// <summary>
        /// Appends with no duplicate or null check, so the list keeps insertion order.
        /// </summary>
        public void AddOccurrenceConfiguration(InputOccurrenceConfigurationClass _occurrenceConfigurationClass)
        {
            m_occurrenceConfigurationClassList.Add(_occurrenceConfigurationClass);
        }
    }
}
