/*
 * Declares the handler signature for events that pass an ItemEventArgs.
 */
namespace ValsaTia.Windows.Forms
{
    public delegate void ItemEventHandler(object sender, ItemEventArgs e);
}
