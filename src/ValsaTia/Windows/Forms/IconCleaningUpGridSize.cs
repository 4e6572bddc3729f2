/*
 * Enumerates four grid sizes, implicitly numbered 0 through 3 in order.
 */
namespace ValsaTia.Windows.Forms
{
    public enum IconCleaningUpGridSize
    {
        IconGridSize,
        SmallGridSize,
        MediumGridSize,
        LargeGridSize
    }
}
