namespace Seltevel.Windows
{
    /// <summary>
    /// A ribbon property named in a property-change event; no line names a member.
    /// </summary>
    public enum RibbonProperty
    {
    }
}
