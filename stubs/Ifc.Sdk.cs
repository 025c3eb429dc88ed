// Stand-in for the CAD program's managed SDK, as the IFC part uses it: the drawing entity that the
// export hands to the reactors (over the host's native entity), and the Teigha.Geometry namespace.
using System;

internal struct DbEntity
{
}

namespace Teigha.Geometry
{
}

namespace Teigha.DatabaseServices
{
  public class Entity : Teigha.Runtime.DisposableWrapper
  {
    protected Entity(IntPtr unmanagedPointer, bool autoDelete)
      : base(unmanagedPointer, autoDelete)
    {
    }
  }
}
