/*
 * Exposes the native offset grading rule behind a GradingRule wrapper by reading the wrapper's
 * unmanaged pointer as that native type.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using Teigha.DatabaseServices;
using Teigha.Runtime;

namespace Seltevel.Civil
{
  public class GradingOffsetRule : GradingRule
  {
    unsafe internal GradingOffsetRuleImp* GetImpObj()
    {
        IntPtr ptr = UnmanagedObject;
      return (GradingOffsetRuleImp*)ptr.ToPointer();
    }
  };
}
