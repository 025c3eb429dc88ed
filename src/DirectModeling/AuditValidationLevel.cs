/*
 * Declares the audit validation levels: Low is 0 and Medium is 1.
 */
namespace Seltevel.DirectModeling
{
  public enum AuditValidationLevel
  {
    Low,
    Medium
  }
}
