// Stand-in for the CAD program's native heap: real unmanaged blocks for the native objects that the
// library allocates, the state that the host keeps in each of them (a managed object found by the
// block's address), and the strings that the host hands out from them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static unsafe class NativeHeap
{
  /// <summary>
  /// A new zeroed block; a size of 0 still gets a block of its own.
  /// </summary>
  internal static void* Alloc(ulong size)
  {
    byte* block = (byte*)Marshal.AllocHGlobal(new IntPtr((long)Math.Max(size, 1ul))).ToPointer();
    for (ulong i = 0; i < size; i++)
      block[i] = 0;
    return block;
  }

  /// <summary>
  /// Destroys the object held in the block and frees the block.
  /// </summary>
  internal static void Free(void* block)
  {
    if (block == null)
      return;
    Destroy(block);
    Marshal.FreeHGlobal(new IntPtr(block));
  }

  /// <summary>
  /// The state of the object at this address, made on first use.
  /// </summary>
  internal static T State<T>(void* obj) where T : class, new()
  {
    lock (s_states)
    {
      object state;
      if (!s_states.TryGetValue(new IntPtr(obj), out state) || !(state is T))
      {
        state = new T();
        s_states[new IntPtr(obj)] = state;
      }
      return (T)state;
    }
  }

  /// <summary>
  /// The state of the object at this address, or null when it holds none of that type.
  /// </summary>
  internal static T Find<T>(void* obj) where T : class
  {
    lock (s_states)
    {
      object state;
      s_states.TryGetValue(new IntPtr(obj), out state);
      return state as T;
    }
  }

  internal static void SetState(void* obj, object state)
  {
    lock (s_states)
      s_states[new IntPtr(obj)] = state;
  }

  /// <summary>
  /// Ends the object at this address: its state and the strings it handed out go; the block stays.
  /// </summary>
  internal static void Destroy(void* obj)
  {
    lock (s_states)
    {
      s_states.Remove(new IntPtr(obj));
      List<IntPtr> strings;
      if (s_strings.TryGetValue(new IntPtr(obj), out strings))
      {
        foreach (IntPtr s in strings)
          Marshal.FreeHGlobal(s);
        s_strings.Remove(new IntPtr(obj));
      }
    }
  }

  /// <summary>
  /// A native copy of the text, zero-terminated, that the object owns until it is destroyed; null
  /// text gives an empty string.
  /// </summary>
  internal static char* Chars(void* owner, string text)
  {
    IntPtr s = Marshal.StringToHGlobalUni(text ?? "");
    lock (s_states)
    {
      List<IntPtr> strings;
      if (!s_strings.TryGetValue(new IntPtr(owner), out strings))
        s_strings[new IntPtr(owner)] = strings = new List<IntPtr>();
      strings.Add(s);
    }
    return (char*)s.ToPointer();
  }

  private static readonly Dictionary<IntPtr, object> s_states = new Dictionary<IntPtr, object>();
  private static readonly Dictionary<IntPtr, List<IntPtr>> s_strings = new Dictionary<IntPtr, List<IntPtr>>();
}

/// <summary>
/// The host's allocation entry points that the library's native halves call.
/// </summary>
internal static unsafe partial class Module1
{
  internal static void* @new(ulong size)
  {
    return NativeHeap.Alloc(size);
  }
  internal static void delete(void* block, ulong size)
  {
    NativeHeap.Free(block);
  }
}

namespace RenmeFen
{
  internal static unsafe partial class RenmeFenRx
  {
    internal static void* New(ulong size)
    {
      return NativeHeap.Alloc(size);
    }
    internal static void Delete(void* block, ulong size)
    {
      NativeHeap.Free(block);
    }
  }
}
