namespace INMotion2011Project
{
    /// <summary>
    /// Wraps a face entity; all behavior comes from EntityBaseClass.
    /// </summary>
    public class EntityFaceClass : EntityBaseClass
    {
        public EntityFaceClass(object _entity) : base(_entity) { }
    } // public class EntityFaceClass : EntityBaseClass
} // namespace INMotion2011Project
