/*
 * Reports whether a licensed feature is available by casting it to LicenseMode and asking
 * RenmeFenRx. The cast works by number, so both enums must keep matching values.
 */
using System.Windows.Forms;

using SelteVel;

namespace Seltevel.Licensing
{
  public class License
  {
    public static bool IsFeatureAvailable(LicensedFeature licensedFeature)
    {
      return RenmeFen.RenmeFenRx.isLicenseAvailable((LicenseMode)licensedFeature);
    }
  }
}
