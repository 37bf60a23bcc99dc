using Inventor;

namespace INMotion2011Project
{
    /// <summary>
    /// Represent the work axis used in assembly file, for constructing the joints.
    /// </summary>
    public class EntityWorkAxisClass:EntityBaseClass
    {
        /// <summary>
        /// All behaviour comes from EntityBaseClass; this type only marks the entity as a work
        /// axis.
        /// </summary>
        public EntityWorkAxisClass(object _entity)
            : base(_entity)
        {
        }
    }
}
