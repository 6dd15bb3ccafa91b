/*
 * Extends Picker with bindable appearance values: corner radius, border thickness, border colour,
 * padding and a custom height. Each property is a plain store with OneWay binding. The class adds
 * no behaviour, and nothing in it reads the values. The names, types and defaults match those
 * declared on CustomEntry.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace QuateRen.PelraNex.Mobile.Common.UserControls
{
    public class CustomPicker : Picker
    {
        /// <summary>
        /// Zero by default, as are BorderThickness and CustomHeight.
        /// </summary>
        public static BindableProperty CornerRadiusProperty = BindableProperty.Create(
        propertyName: "CornerRadius",
        returnType: typeof(int),
        declaringType: typeof(CustomPicker),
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
        declaringType: typeof(CustomPicker),
        defaultValue: default(int),
        defaultBindingMode: BindingMode.OneWay);

        public int BorderThickness
        {
            get { return (int)GetValue(BorderThicknessProperty); }
            set { SetValue(BorderThicknessProperty, value); }
        }

        /// <summary>
        /// Padding starts at 5 on each side, the only default here that is neither zero nor
        /// transparent.
        /// </summary>
        public static BindableProperty PaddingProperty = BindableProperty.Create(
        propertyName: "Padding",
        returnType: typeof(Thickness),
        declaringType: typeof(CustomPicker),
        defaultValue: new Thickness(5),
        defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Color and Colors come from the imported Microsoft.Maui.Graphics namespace; the default
        /// is Colors.Transparent rather than null.
        /// </summary>
        public static BindableProperty BorderColorProperty = BindableProperty.Create(
        propertyName: "BorderColor",
        returnType: typeof(Color),
        declaringType: typeof(CustomPicker),
        defaultValue: Colors.Transparent,
        defaultBindingMode: BindingMode.OneWay);

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        public static BindableProperty CustomHeightProperty = BindableProperty.Create(
        propertyName: "CustomHeight",
        returnType: typeof(int),
        declaringType: typeof(CustomPicker),
        defaultValue: default(int),
        defaultBindingMode: BindingMode.OneWay);

        public int CustomHeight
        {
            get { return (int)GetValue(CustomHeightProperty); }
            set { SetValue(CustomHeightProperty, value); }
        }
    }
}
