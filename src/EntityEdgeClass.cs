using System.Linq;
using Inventor;

namespace INMotion2011Project
{
    /// <summary>
    /// Represent edge entity from Inventor client using for constructing Joints
    /// </summary>
    public class EntityEdgeClass : EntityBaseClass
    {
        /// <summary>
        /// All behaviour comes from EntityBaseClass; this type only marks the entity as an edge.
        /// </summary>
        public EntityEdgeClass(object _entity)
            : base(_entity)
        {
        }
    }
}
