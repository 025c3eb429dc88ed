/*
 * Exposes a native mechanical component instance behind a DisposableWrapper by reading the
 * wrapper's unmanaged pointer as that native type, with no other members.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using Teigha.DatabaseServices;
using Teigha.Runtime;
using Teigha.Colors;

namespace Seltevel.MechanicalComponents
{
  /// <summary>
  /// ComponentInstance
  /// </summary>
  public class ComponentInstance : DisposableWrapper
  {
    unsafe internal CyvivikComponentInstance* GetImpObj()
    {
      IntPtr ptr = UnmanagedObject;
      return (CyvivikComponentInstance*)ptr.ToPointer();
    }
  };
}
