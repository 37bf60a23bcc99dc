/*
 * Abstract base that holds one untyped entity object, set on construction and replaceable later.
 */
using Inventor;

namespace INMotion2011Project
{
	public abstract class EntityBaseClass
	{
		object m_entity;

		public EntityBaseClass(object _entity)
		{
			m_entity = _entity;
		}

		public object Entity
		{
			get { return m_entity; }
			set { m_entity = value; }
		}
	}
}
