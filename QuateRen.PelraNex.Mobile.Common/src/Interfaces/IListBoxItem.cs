/*
 * Contract for list box items that records whether the item is selected.
 */
namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface IListBoxItem
    {
        bool IsSelected { get; set; }
    }
}
