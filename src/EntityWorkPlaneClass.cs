/*
 * Concrete subclass that adds nothing and hands its entity to the base unchanged.
 */
using Inventor;

namespace INMotion2011Project
{
	public class EntityWorkPlaneClass : EntityBaseClass
	{
		public EntityWorkPlaneClass(object _entity)
			: base(_entity)
		{
		}
	}
}
