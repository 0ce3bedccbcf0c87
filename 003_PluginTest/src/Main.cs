/*
 * Sets up the plugin in two steps. Configuration fills an Autofac ContainerBuilder with the
 * payment processors, MVVM models, view models and views found in this assembly, plus the current
 * view session. Run works on the built container: it registers payment systems and adds a
 * plugins-menu button that opens TestView. Stop has an empty body.
 */
using System;
using Autofac;
using Awesome.Iiko.ViewSession;
using Resto.Front.Api;
using Plugin.Extension.Contexts;
using Plugin.Extension.Registrations;
using Plugin.Test.App.Extensions;
using Plugin.Test.App.Wpf.Views;


namespace Plugin.Test
{

    public static class Main
    {

        [STAThread]
        public static void Configuration(ContainerBuilder builder)
        {
            var currentAssembly = System.Reflection.Assembly.GetExecutingAssembly();

            builder.AddPaymentProcessors(currentAssembly);

            builder.AddMvvmModels(currentAssembly);
            builder.AddMvvmViewModels(currentAssembly);
            builder.AddMvvmViews(currentAssembly);

            // The session that EntryPoint started with ViewSession.Initialize.
            builder.RegisterInstance(Awesome.Iiko.ViewSession.ViewSession.Current).As<IViewSession>();
        }

        [STAThread]
        public static void Run(IContainer container)
        {
            container.RegisterPaymentSystems();

            container.Resolve<IOperationService>().AddButtonToPluginsMenu("Кнопка которая вызывает DI окно", _ =>
            {
                // This resolves the view session through PluginContext.Container, not the
                // container passed to Run. That property must therefore hold a container with
                // IViewSession registered by the time the button is pressed.
                PluginContext.ViewSession.ShowView<TestView>();
            });
        }

        [STAThread]
        public static void Stop(IContainer container)
        {

        }
    }
}
