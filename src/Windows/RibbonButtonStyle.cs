namespace Seltevel.Windows
{
    /// <summary>
    /// How a button shows its image and text.
    /// </summary>
    public enum RibbonButtonStyle
    {
        LargeWithText,
        LargeWithHorizontalText,
        SmallWithText,
        SmallWithoutText,
        LargeWithoutText,
        ImageOnly,
        TextOnly
    }
}
