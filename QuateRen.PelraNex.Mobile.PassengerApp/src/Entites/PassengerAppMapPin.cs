/*
 * Defines a map pin that picks its icon from its pin type, carries a cache id, a driver id, a
 * rotation and a click command, and turns marker taps into command calls. The constructor fixes
 * CacheId and PinType and sets the icon once. ImageSource, Rotation and ClickCommand are bindable
 * properties, so views can bind to them.
 */
using QuateRen.PelraNex.Mobile.Common.Entities;
using Microsoft.Maui.Controls.Maps;
using static QuateRen.PelraNex.Mobile.PassengerApp.Entites.PassengerAppEnumValues;

namespace QuateRen.PelraNex.Mobile.PassengerApp.Entites
{
    public class PassengerAppMapPin : Pin
    {
        public PassengerAppMapPin(CommonMobileEnumValues.MapPinType pinType)
        {
            // Each Driver pin gets a new GUID, so every driver pin has its own id; any other type
            // uses its type name, so two pins of the same type share an id.
            CacheId = pinType == CommonMobileEnumValues.MapPinType.Driver ? $"{Guid.NewGuid()}" : $"{pinType}";
            PinType = pinType;
            SetImageSourceByMapPinType(pinType);
            // The handler hides the default info window on every tap, and runs ClickCommand only
            // when it is set and CanExecute(null) allows it.
            this.MarkerClicked += (s, args) =>
            {
                args.HideInfoWindow = true;
                if (ClickCommand is not null && ClickCommand.CanExecute(null))
                {
                    ClickCommand.Execute(null);
                }
            };
        }

        public PassengerAppMapPinAnchor Anchor { get; set; } = PassengerAppMapPinAnchor.Center;

        private void SetImageSourceByMapPinType(CommonMobileEnumValues.MapPinType type)
        {
            switch (type)
            {
                case CommonMobileEnumValues.MapPinType.Driver:
                    ImageSource = null;
                    break;
                case CommonMobileEnumValues.MapPinType.FromAddress:
                    ImageSource = ImageSource.FromFile("fromaddress_dot.png");
                    break;
                case CommonMobileEnumValues.MapPinType.ToAddress:
                    ImageSource = ImageSource.FromFile("toaddress_dot.png");
                    break;
                case CommonMobileEnumValues.MapPinType.User:
                    ImageSource = ImageSource.FromFile("userlocation.png");
                    break;
                case CommonMobileEnumValues.MapPinType.FreeDriver:
                case CommonMobileEnumValues.MapPinType.RideTracking_Vehicle:
                    // This runs from the constructor before an object initializer can set
                    // DriverId, so DriverId is null here, null % 2 == 0 is false, and the blue
                    // icon is chosen. Were an id present, even ids would give red and odd ids
                    // blue.
                    if (DriverId % 2 == 0)
                    {
                        ImageSource = ImageSource.FromFile("redtaxi.png");
                    }
                    else
                    {
                        ImageSource = ImageSource.FromFile("bluetaxi.png");
                    }
                    break;
            }
        }

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
        public long? DriverId { get; set; }
        public string CacheId { get; }
        public CommonMobileEnumValues.MapPinType PinType { get; }
        public double Rotation
        {
            get { return (double)GetValue(RotationProperty); }
            set { SetValue(RotationProperty, value); }
        }
        public Command ClickCommand
        {
            get { return (Command)GetValue(ClickCommandProperty); }
            set { SetValue(ClickCommandProperty, value); }
        }

        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(PassengerAppMapPin), propertyChanged: null);
        /// <summary>
        /// Rotation and ClickCommand bind two-way by default; ImageSource uses the default binding
        /// mode.
        /// </summary>
        public static readonly BindableProperty RotationProperty = BindableProperty.Create(nameof(Rotation), typeof(double), typeof(PassengerAppMapPin), defaultBindingMode: BindingMode.TwoWay, propertyChanged: null);
        public static readonly BindableProperty ClickCommandProperty = BindableProperty.Create(nameof(ClickCommand), typeof(Command), typeof(PassengerAppMapPin), defaultBindingMode: BindingMode.TwoWay, propertyChanged: null);
    }
}
