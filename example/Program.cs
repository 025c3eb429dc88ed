/*
 * Runs a console walkthrough of the library, one printed line per step: whether the Civil feature
 * is licensed, then audit options, a slope conversion, a new IFC GUID, a media-bounds comparison
 * and a ribbon button. The steps share no state.
 */
using System;
using Seltevel.Civil;
using Seltevel.DirectModeling;
using Seltevel.Ifc;
using Seltevel.Licensing;
using Seltevel.PlottingServices;
using Seltevel.Windows;
using Teigha.Geometry;

namespace Seltevel.Example
{
  internal static class Program
  {
    private static void Main()
    {
      Console.WriteLine("Civil licensed: " + License.IsFeatureAvailable(LicensedFeature.Civil));

      var audit = new AuditOptions();
      // Only FixFlaws is set, so Level and TreatSliverFaces print whatever defaults the options
      // carry.
      audit.FixFlaws = true;
      Console.WriteLine("Audit: level " + audit.Level + ", fix flaws " + audit.FixFlaws + ", sliver faces " + audit.TreatSliverFaces);

      double angle = GradingRule.ConvertSlopeToRad(GradingFormat.Percent, 50);
      // The angle from the percent conversion is fed back in with the Degrees format, so one slope
      // is shown in three forms.
      Console.WriteLine("Slope 50% = " + angle + " rad = " + GradingRule.ConvertRadToSlope(GradingFormat.Degrees, angle) + " degrees");

      // The using block disposes the GUID wrapper once the line has been written.
      using (var guid = IfcGuid.Create())
        Console.WriteLine("New IFC GUID: " + guid.GetBase64() + " (" + guid.GetText() + ")");

      var media = new MediaBounds(new Point2d(210, 297), new Point2d(5, 5), new Point2d(205, 292));
      // This differs from media only by 1e-12 in the paper height, so the printed result shows how
      // == treats a near match.
      var nearly = new MediaBounds(new Point2d(210, 297 + 1e-12), new Point2d(5, 5), new Point2d(205, 292));
      Console.WriteLine("Media bounds " + media + " equal within tolerance: " + (media == nearly));

      var source = new RibbonPanelSource();
      var button = new RibbonButton();
      button.Text = "Open";
      button.ButtonStyle = RibbonButtonStyle.LargeWithoutText;
      source.Items.Add(button);
      Console.WriteLine("Ribbon: " + source.Items.Count + " button '" + button.Text + "', style " + button.ButtonStyle + ", shows text " + button.ShowText);
    }
  }
}
