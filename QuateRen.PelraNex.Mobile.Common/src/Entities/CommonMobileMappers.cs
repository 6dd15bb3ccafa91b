/*
 * Converts between the mobile B2BPaymentOptionType and the service-side CustomerAssetType and
 * PaymentAssetType enums, and parses push notification type names. Each switch maps Card and
 * CustomerCode by name and throws on any other value.
 */
namespace QuateRen.PelraNex.Mobile.Common.Entities
{
  using QuateRen.PelraNex.ServiceData.DTOs.B2BPayment;
  using QuateRen.PelraNex.ServiceData.DTOs.Common;
  using static QuateRen.PelraNex.Mobile.Common.Entities.CommonMobileEnumValues;

  public static class CommonMobileMappers
  {
    public static PushNotificationType MapPushNotificationTypeStringToPushNotificationType(this string typeString)
    {
      // Enum.Parse matches member names case-sensitively; a numeric string like "2" yields
      // NewRide, an undefined number like "99" is returned unchecked, and an unknown name or null
      // throws.
      return (PushNotificationType)Enum.Parse(typeof(PushNotificationType), typeString);
    }

    public static CustomerAssetType MapB2BPaymentOptionTypeToCustomerAssetType(B2BPaymentOptionType paymentOptionType)
    {
      switch (paymentOptionType)
      {
        case B2BPaymentOptionType.Card:
          return CustomerAssetType.Card;
        case B2BPaymentOptionType.CustomerCode:
          return CustomerAssetType.CustomerCode;
        default:
          // Reached only by undefined numeric values cast to the enum, since both defined members
          // are handled above.
          throw new Exception($"Unknown {nameof(B2BPaymentOptionType)}: {paymentOptionType}");
      }
    }

    public static PaymentAssetType MapToPaymentAssetType(this B2BPaymentOptionType assetType)
    {
      switch (assetType)
      {
        case B2BPaymentOptionType.Card:
          return PaymentAssetType.Card;
        case B2BPaymentOptionType.CustomerCode:
          return PaymentAssetType.CustomerCode;
        default: throw new InvalidCastException($"Unable to case type {typeof(B2BPaymentOptionType)} to type {typeof(PaymentAssetType)}");
      }
    }

    public static B2BPaymentOptionType MapB2BPaymentAssetTypeToB2BPaymentOptionType(PaymentAssetType input)
    {
      switch (input)
      {
        case PaymentAssetType.Card:
          return B2BPaymentOptionType.Card;
        case PaymentAssetType.CustomerCode:
          return B2BPaymentOptionType.CustomerCode;

        // Any PaymentAssetType value other than Card and CustomerCode ends here.
        default: throw new InvalidCastException($"Unable to case type {typeof(PaymentAssetType)} to type {typeof(B2BPaymentOptionType)}");
      }
    }
  }
}
