/*
 * Checks that the licence check refuses every value declared in the licensed-feature enumeration,
 * one at a time.
 */
using System;
using Seltevel.Licensing;
using Xunit;

namespace Seltevel.Tests
{
  public class LicensingTests
  {
    [Fact]
    public void EveryFeatureIsRefusedByTheLicenceServer()
    {
      foreach (LicensedFeature feature in Enum.GetValues(typeof(LicensedFeature)))
        Assert.False(License.IsFeatureAvailable(feature));
    }
  }
}
