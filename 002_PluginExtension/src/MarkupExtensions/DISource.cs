/*
 * XAML markup extension that returns Resolver(Type). Resolver is static and shared by every use;
 * while it is unset, the value provided is null.
 */
using System;
using System.Windows.Markup;

namespace Plugin.Extension.MarkupExtensions
{
    public class DISource : MarkupExtension
    {
        public static Func<Type, object> Resolver { get; set; }

        public Type Type { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Resolver?.Invoke(Type);
        }
    }
}
