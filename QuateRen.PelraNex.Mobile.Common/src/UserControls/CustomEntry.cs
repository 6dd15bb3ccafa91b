/*
 * Extends Entry with bindable properties. Two of them are commands, run from the control's own
 * Focused and TextChanged events. The rest are appearance values for corner radius, border
 * thickness, border colour, padding and height. The constructor attaches the handlers, which pass
 * null as the command parameter and run a command only when it is set and CanExecute returns true.
 * The appearance properties only store values; nothing in this class reads them.
 */
using Microsoft.Maui.Controls;

namespace QuateRen.PelraNex.Mobile.Common.UserControls
{
    public sealed class CustomEntry : Entry
    {
        public CustomEntry()
        {
            // Both handlers are attached once for each instance, so a bound command fires on every
            // focus gain and every change of Text.
            this.Focused += CustomEntry_Focused;
            this.TextChanged += CustomEntry_TextChanged;
        }

        /// <summary>
        /// The event args are ignored, so the command gets neither the old nor the new text and
        /// must read it from elsewhere if it needs it.
        /// </summary>
        private void CustomEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (TextChangedCommand?.CanExecute(null) == true)
            {
                TextChangedCommand.Execute(null);
            }
        }

        private void CustomEntry_Focused(object sender, FocusEventArgs e)
        {
            if (FocusedCommand?.CanExecute(null) == true)
            {
                FocusedCommand.Execute(null);
            }
        }

        /// <summary>
        /// Defaults to null, so focusing does nothing extra until a command is bound.
        /// </summary>
        public static BindableProperty FocusedCommandProperty = BindableProperty.Create(
        propertyName: "FocusedCommand",
        returnType: typeof(Command),
        declaringType: typeof(CustomEntry),
        defaultValue: default(Command),
        defaultBindingMode: BindingMode.OneWay);

        public Command FocusedCommand
        {
            get { return (Command)GetValue(FocusedCommandProperty); }
            set { SetValue(FocusedCommandProperty, value); }
        }

        public static BindableProperty TextChangedCommandProperty = BindableProperty.Create(
        propertyName: "TextChangedCommand",
        returnType: typeof(Command),
        declaringType: typeof(CustomEntry),
        defaultValue: default(Command),
        defaultBindingMode: BindingMode.OneWay);

        public Command TextChangedCommand
        {
            get { return (Command)GetValue(TextChangedCommandProperty); }
            set { SetValue(TextChangedCommandProperty, value); }
        }

        /// <summary>
        /// Integer radius and thickness both default to 0.
        /// </summary>
        public static BindableProperty CornerRadiusProperty = BindableProperty.Create(
        propertyName: "CornerRadius",
        returnType: typeof(int),
        declaringType: typeof(CustomEntry),
        defaultValue: default(int),
        defaultBindingMode: BindingMode.OneWay);

        public int CornerRadius
        {
            get { return (int)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public static BindableProperty BorderThicknessProperty = BindableProperty.Create(
        propertyName: "BorderThickness",
        returnType: typeof(int),
        declaringType: typeof(CustomEntry),
        defaultValue: default(int),
        defaultBindingMode: BindingMode.OneWay);

        public int BorderThickness
        {
            get { return (int)GetValue(BorderThicknessProperty); }
            set { SetValue(BorderThicknessProperty, value); }
        }

        /// <summary>
        /// Defaults to 5 on every side, unlike the other appearance properties, which start at 0 or
        /// transparent.
        /// </summary>
        public static BindableProperty PaddingProperty = BindableProperty.Create(
        propertyName: "Padding",
        returnType: typeof(Thickness),
        declaringType: typeof(CustomEntry),
        defaultValue: new Thickness(5),
        defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Defaults to Colors.Transparent rather than null, so the getter's cast always has a
        /// colour to return before anything is set.
        /// </summary>
        public static BindableProperty BorderColorProperty = BindableProperty.Create(
        propertyName: "BorderColor",
        returnType: typeof(Microsoft.Maui.Graphics.Color),
        declaringType: typeof(CustomEntry),
        defaultValue: Microsoft.Maui.Graphics.Colors.Transparent,
        defaultBindingMode: BindingMode.OneWay);

        public Microsoft.Maui.Graphics.Color BorderColor
        {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        /// <summary>
        /// Defaults to 0 and is a plain int, kept apart from the height properties of the base
        /// class.
        /// </summary>
        public static BindableProperty CustomHeightProperty = BindableProperty.Create(
        propertyName: "CustomHeight",
        returnType: typeof(int),
        declaringType: typeof(CustomEntry),
        defaultValue: default(int),
        defaultBindingMode: BindingMode.OneWay);

        public int CustomHeight
        {
            get { return (int)GetValue(CustomHeightProperty); }
            set { SetValue(CustomHeightProperty, value); }
        }
    }
}
