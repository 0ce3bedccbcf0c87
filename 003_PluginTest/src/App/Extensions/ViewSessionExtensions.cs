using System.Windows;
using Autofac;
using Awesome.Iiko.ViewSession;

namespace Plugin.Test.App.Extensions
{
    public static class ViewSessionExtensions
    {
        /// <summary>
        /// Resolves the view from PluginContext.Container and shows it, both on the view session's
        /// thread.
        /// </summary>
        public static void ShowView<TView>(this IViewSession viewSession)
            where TView : Window
        {
            viewSession.Show(() => PluginContext.Container.Resolve<TView>());
        }
    }
}
