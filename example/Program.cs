using System;
using Seltevel.DirectModeling;
using Seltevel.Licensing;
using Seltevel.Windows;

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

      var source = new RibbonPanelSource();
      var button = new RibbonButton();
      button.Text = "Open";
      button.ButtonStyle = RibbonButtonStyle.LargeWithoutText;
      source.Items.Add(button);
      Console.WriteLine("Ribbon: " + source.Items.Count + " button '" + button.Text + "', style " + button.ButtonStyle + ", shows text " + button.ShowText);
    }
  }
}
