/*
 * Holds the settings for a direct-modeling audit, plus thin wrappers over native audit flaw,
 * report and operation objects. AuditOptions is a plain bag of settings whose properties just
 * store their values. A new instance starts at Medium validation, with fixing flaws and
 * coincident-face treatment off, sliver-face and dynamic-range treatment on, and multithreaded
 * mode off. The three wrappers only expose their unmanaged pointer as the matching native type.
 */
using System;

namespace Seltevel.DirectModeling
{
  public class AuditOptions
  {
    public AuditOptions()
    {
      Level = AuditValidationLevel.Medium;
      FixFlaws = false;
      TreatConcidentFaces = false;
      TreatSliverFaces = true;
      TreatDynamicRangeErrors = true;
      MultiThreadedMode = false;
    }
    public AuditValidationLevel Level
    {
      get { return m_level; }
      set { m_level = value; }
    }
    public bool FixFlaws
    {
      get { return m_fixFlaws; }
      set { m_fixFlaws = value; }
    }
    public bool TreatConcidentFaces
    {
      get { return m_treatConcidentFaces; }
      set { m_treatConcidentFaces = value; }
    }
    public bool TreatSliverFaces
    {
      get { return m_treatSliverFaces; }
      set { m_treatSliverFaces = value; }
    }
    public bool TreatDynamicRangeErrors
    {
      get { return m_treatDynamicRangeErrors; }
      set { m_treatDynamicRangeErrors = value; }
    }
    public bool MultiThreadedMode
    {
      get { return m_multiThreadedMode; }
      set { m_multiThreadedMode = value; }
    }
    /// <summary>
    /// These fields are internal, so code elsewhere in this assembly can read them directly without
    /// going through the properties.
    /// </summary>
    internal AuditValidationLevel m_level;
    internal bool m_fixFlaws;
    internal bool m_treatConcidentFaces;
    internal bool m_treatSliverFaces;
    internal bool m_treatDynamicRangeErrors;
    /// <summary>
    /// Unlike the fields above, this one is private, so only the MultiThreadedMode property can
    /// reach it.
    /// </summary>
    bool m_multiThreadedMode;
  }

  public class AuditFlaw : Teigha.Runtime.DisposableWrapper
  {
    internal unsafe AuditFlawImpl* GetImpObj()
    {
    // Reads the wrapper's unmanaged pointer as a native audit flaw.
    var ptr = UnmanagedObject;
      return (AuditFlawImpl*)ptr.ToPointer();
    }
  }

  public class AuditReport : Teigha.Runtime.DisposableWrapper
  {
    internal unsafe AuditReportImpl* GetImpObj()
    {
      IntPtr ptr = UnmanagedObject;
      return (AuditReportImpl*)ptr.ToPointer();
    }
  }

  public class AuditOperation : Teigha.Runtime.DisposableWrapper
  {
    internal unsafe AuditOperationImpl* GetImpObj()
    {
      IntPtr ptr = UnmanagedObject;
      return (AuditOperationImpl*)ptr.ToPointer();
    }
  }

}
