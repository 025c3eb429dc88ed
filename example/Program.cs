using System;
using Seltevel.Civil;
using Seltevel.DirectModeling;
using Seltevel.Ifc;
using Seltevel.Licensing;

namespace Seltevel.Example
{
  internal static class Program
  {
    private static void Main()
    {
      Console.WriteLine("Civil licensed: " + License.IsFeatureAvailable(LicensedFeature.Civil));

      var audit = new AuditOptions();
      audit.FixFlaws = true;
      Console.WriteLine("Audit: level " + audit.Level + ", fix flaws " + audit.FixFlaws + ", sliver faces " + audit.TreatSliverFaces);

      double angle = GradingRule.ConvertSlopeToRad(GradingFormat.Percent, 50);
      Console.WriteLine("Slope 50% = " + angle + " rad = " + GradingRule.ConvertRadToSlope(GradingFormat.Degrees, angle) + " degrees");

      using (var guid = IfcGuid.Create())
        Console.WriteLine("New IFC GUID: " + guid.GetBase64() + " (" + guid.GetText() + ")");
    }
  }
}
