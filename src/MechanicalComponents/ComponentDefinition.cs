/*
 * Exposes a native mechanical component definition behind a DisposableWrapper by reading the
 * wrapper's unmanaged pointer as that native type.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using Teigha.DatabaseServices;
using Teigha.Runtime;
using Teigha.Colors;

namespace Seltevel.MechanicalComponents
{
  public class ComponentDefinition : DisposableWrapper
  {
    unsafe internal CyvivikComponentDefinition* GetImpObj()
    {
      IntPtr ptr = UnmanagedObject;
      return (CyvivikComponentDefinition*)ptr.ToPointer();
    }
  };
}
