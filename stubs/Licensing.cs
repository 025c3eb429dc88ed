// Stand-in for the CAD program's licence server: its native licence modes and its check, which
// always refuses.
namespace SelteVel
{
  internal enum LicenseMode
  {
    Civil = 0
  }
}

namespace RenmeFen
{
  internal static partial class RenmeFenRx
  {
    internal static bool isLicenseAvailable(SelteVel.LicenseMode mode)
    {
      return false;
    }
  }
}
