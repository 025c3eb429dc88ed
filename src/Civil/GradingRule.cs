/*
 * Base wrapper for native grading rules, with static helpers that use CivApi to convert between a
 * slope in a given GradingFormat and an angle in radians.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using Teigha.DatabaseServices;
using Teigha.Runtime;

namespace Seltevel.Civil
{
  public class GradingRule : DisposableWrapper
  {
    unsafe internal GradingRuleImp* GetImpObj()
    {
      IntPtr ptr = UnmanagedObject;
      return (GradingRuleImp*)ptr.ToPointer();
    }

    public static double ConvertSlopeToRad(GradingFormat format, double slope)
    {
      // NoFormat returns the value unchanged without a native call. Other formats are cast to the
      // native enum by number, so the two enums must keep matching values.
      if (format == GradingFormat.NoFormat)
        return slope;
      unsafe
      {
        return CivApi.ConvertSlopeToRad((ETinSlopeFormat)format, slope);
      }
    }

    public static double ConvertRadToSlope(GradingFormat format, double angle)
    {
      if (format == GradingFormat.NoFormat)
        return angle;
      unsafe
      {
        return CivApi.ConvertRadToSlope((ETinSlopeFormat)format, angle);
      }
    }

  };
}
