/*
 * Declares three event-handler delegate types; each takes the raising object as sender plus its
 * own event-args type.
 */
namespace FileBoard
{
    public delegate void ListViewBackgroundImageEventHandler(object sender, ListViewBackgroundImageEventArgs e);
    public delegate void ListViewBackColorEventHandler(object sender, ListViewBackColorEventArgs e);
    public delegate void NumberOfItemsChangedEventHandler(object sender, NumberOfItemsChangedEventArgs e);
}
