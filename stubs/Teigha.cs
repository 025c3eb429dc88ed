// Stand-in for the CAD program's managed SDK (the Teigha.* namespaces): the wrapper base class that
// every managed object of the library derives from, and the namespaces that the library's files name.
using System;
using System.Reflection;

namespace Teigha
{
}

namespace Teigha.Core
{
}

namespace Teigha.Colors
{
}

namespace Teigha.DatabaseServices
{
}

namespace Teigha.Runtime
{
  /// <summary>
  /// Managed wrapper of one native object. When the wrapper owns its object (autoDelete), the first
  /// Dispose calls DeleteUnmanagedObject; later calls do nothing.
  /// </summary>
  public abstract class DisposableWrapper : IDisposable
  {
    protected DisposableWrapper()
    {
    }
    protected DisposableWrapper(IntPtr unmanagedPointer, bool autoDelete)
    {
      m_unmanagedObject = unmanagedPointer;
      m_autoDelete = autoDelete;
    }

    public IntPtr UnmanagedObject
    {
      get { return m_unmanagedObject; }
    }

    public bool IsDisposed
    {
      get { return m_isDisposed; }
    }

    /// <summary>
    /// Makes a wrapper of the given type over a native object through the type's
    /// (IntPtr, bool) constructor; a null pointer gives null.
    /// </summary>
    public static DisposableWrapper Create(Type type, IntPtr unmanagedPointer, bool autoDelete)
    {
      if (unmanagedPointer == IntPtr.Zero)
        return null;
      return (DisposableWrapper)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
        null, new object[] { unmanagedPointer, autoDelete }, null);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (m_isDisposed)
        return;
      m_isDisposed = true;
      if (m_autoDelete && m_unmanagedObject != IntPtr.Zero)
        DeleteUnmanagedObject();
      m_unmanagedObject = IntPtr.Zero;
    }

    protected virtual void DeleteUnmanagedObject()
    {
    }

    private IntPtr m_unmanagedObject;
    private bool m_autoDelete;
    private bool m_isDisposed;
  }
}
