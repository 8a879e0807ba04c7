/*
 * Declares the handler signature for filter-change events, taking the sender and
 * FilterChangedEventArgs.
 */
namespace Bradanor.PrivaVio.Tools
{
    public delegate void FilterChangedEventHandler(object sender, FilterChangedEventArgs args);
}
