/*
 * Lists three background-image scaling choices, implicitly numbered 0, 1 and 2.
 */
namespace ValsaTia.Windows.Forms
{
    public enum BackgroundImageScaling
    {
        FitScaling,
        StretchToFillScaling,
        SetMagnificationScaling
    }
}
