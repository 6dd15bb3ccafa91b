/*
 * Chooses how each pending-payment item is displayed by testing its runtime type against six ride
 * and fare-modification classes and returning the matching template, which is assigned from
 * outside through settable properties.
 */
using QuateRen.PelraNex.ServiceData.DTOs.CustomerRide.PendingRide;
namespace QuateRen.PelraNex.Mobile.PassengerApp.ViewModels;
public class PendingPaymentDataTemplateSelector : DataTemplateSelector
{
    /// <summary>
    /// Each template property pairs with one type check below, so a new pending item type needs
    /// both.
    /// </summary>
    public DataTemplate? UnpaidRideTemplate { get; set; }
    public DataTemplate? RideShareInvitationTemplate { get; set; }
    public DataTemplate? DriverFareModificationTemplate { get; set; }
    public DataTemplate? DeletedRideFareModificationTemplate { get; set; }
    public DataTemplate? AwaitedRideShareTemplate { get; set; }
    public DataTemplate? AwaitedFareModificationTemplate { get; set; }

    /// <summary>
    /// Checks run top to bottom and the first match wins; a null item fails every is-test and
    /// reaches the exception.
    /// </summary>
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        // Return different templates based on the type of the item
        if (item is UnpaidRide)
        {
            return UnpaidRideTemplate;
        }
        if (item is RideShareInvitation)
        {
            return RideShareInvitationTemplate;
        }
        if (item is DriverFareModification)
        {
            return DriverFareModificationTemplate;
        }
        if (item is DeletedRideFareModification)
        {
            return DeletedRideFareModificationTemplate;
        }
        if (item is AwaitedRideShare)
        {
            return AwaitedRideShareTemplate;
        }
        if (item is AwaitedFareModification)
        {
            return AwaitedFareModificationTemplate;
        }
        // An unlisted item type raises an exception instead of falling back to a default template.
        throw new Exception("Unknown pending ride type");
    }
}
