namespace Seltevel.Windows
{
    /// <summary>
    /// How a button shows its image and text; ImageOnly is kept natively as the text-only style.
    /// </summary>
    public enum RibbonButtonStyle
    {
        LargeWithText,
        LargeWithHorizontalText,
        SmallWithText,
        SmallWithoutText,
        LargeWithoutText,
        ImageOnly
    }
}
