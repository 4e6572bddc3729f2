/*
 * Declares the handler signature for events that pass a TextChangedEventArgs.
 */
namespace ValsaTia.Windows.Forms
{
    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);
}
