using IfcApi = Ice.IfcApi;

namespace Seltevel.Ifc
{
    /// <summary>
    /// Describes an entity type of the schema, as IfcEntity.IsA gives it. Like IfcVectorDesc, it
    /// does not own its native descriptor.
    /// </summary>
    public sealed class IfcEntityDesc : Teigha.Runtime.DisposableWrapper
    {
        internal unsafe IfcEntityDesc(IfcApi.EntityDesc* desc)
            : base(new System.IntPtr(desc), false)
        {
        }

        internal unsafe IfcApi.EntityDesc* GetImpObj()
        {
            var ptr = UnmanagedObject;
            return (IfcApi.EntityDesc*)ptr.ToPointer();
        }
    }
}
