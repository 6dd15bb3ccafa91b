/*
 * A XAML markup extension that turns the Source string into an ImageSource loaded from an embedded
 * resource. Source can be given as the element's content. A null Source yields null.
 */
using System;
using System.Reflection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;



namespace QuateRen.PelraNex.Mobile.Common.Extensions.MarkupExtensions
{
    [ContentProperty("Source")]
    public class ImageSourceMarkupExtension : IMarkupExtension
    {
        public string Source
        {
            get;
            set;
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Source == null)
                return null;

            // The resource is looked up in the assembly that contains this class, not in the
            // assembly of the XAML that uses it.
            return ImageSource.FromResource(Source, IntrospectionExtensions.GetTypeInfo(typeof(ImageSourceMarkupExtension)).Assembly);
        }
    }
}
