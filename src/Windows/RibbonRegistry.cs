namespace Seltevel.Windows
{
    using System;
    using System.Collections.Generic;
    using Teigha.Runtime;

    /// <summary>
    /// Maps each native ribbon object to its one managed wrapper, one registry per wrapper class.
    /// A wrapper is added when it is made and removed when it is disposed.
    /// </summary>
    internal sealed class RibbonRegistry<T> where T : DisposableWrapper
    {
        internal static readonly RibbonRegistry<T> Instance = new RibbonRegistry<T>();
        private readonly Dictionary<IntPtr, T> m_wrappers = new Dictionary<IntPtr, T>();

        internal void Add(T wrapper)
        {
            this.m_wrappers[wrapper.UnmanagedObject] = wrapper;
        }

        internal void Remove(T wrapper)
        {
            this.m_wrappers.Remove(wrapper.UnmanagedObject);
        }

        internal unsafe T Find(void* pObj)
        {
            T wrapper;
            this.m_wrappers.TryGetValue(new IntPtr(pObj), out wrapper);
            return wrapper;
        }
    }
}
