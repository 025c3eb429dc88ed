/*
 * Checks that AuditOptions starts at Medium level with only sliver-face and dynamic-range
 * treatment on, and that each property reads back what was set.
 */
using Seltevel.DirectModeling;
using Xunit;

namespace Seltevel.Tests
{
  public class DirectModelingTests
  {
    [Fact]
    public void AuditOptionsStartFromTheDefaultsAndKeepEachSetting()
    {
      var options = new AuditOptions();
      Assert.Equal(AuditValidationLevel.Medium, options.Level);
      Assert.False(options.FixFlaws);
      Assert.False(options.TreatConcidentFaces);
      Assert.True(options.TreatSliverFaces);
      Assert.True(options.TreatDynamicRangeErrors);
      Assert.False(options.MultiThreadedMode);

      // Every setting is flipped from its default, so two properties sharing one value would show
      // as a mismatch.
      options.Level = AuditValidationLevel.Low;
      options.FixFlaws = true;
      options.TreatConcidentFaces = true;
      options.TreatSliverFaces = false;
      options.TreatDynamicRangeErrors = false;
      options.MultiThreadedMode = true;
      Assert.Equal(AuditValidationLevel.Low, options.Level);
      Assert.True(options.FixFlaws);
      Assert.True(options.TreatConcidentFaces);
      Assert.False(options.TreatSliverFaces);
      Assert.False(options.TreatDynamicRangeErrors);
      Assert.True(options.MultiThreadedMode);
    }
  }
}
