/*
 * Gives static access to services held in one Autofac container. Every property except Container
 * resolves its service again on each read. Container must therefore be set before any of them is
 * used, or the read fails. Only Credentials turns a resolution failure into a null result.
 */
using System;
using Autofac;
using Autofac.Core;
using Awesome.Iiko.Pos.Interfaces;
using Awesome.Iiko.ViewSession;
using Resto.Front.Api;
using Resto.Front.Api.Data.Security;
using Plugin.Test.App.Models;

namespace Plugin.Test
{

    public static class PluginContext
    {
        /// <summary>
        /// Holds the container that every other property resolves from. It has no default value.
        /// </summary>
        public static IContainer Container { get; set; }

        public static ILog IikoLogger => PluginContext.Container.Resolve<ILog>();

        /// <summary>
        /// Null when signing in with the configured PIN fails; the registration has logged the error.
        /// </summary>
        public static ICredentials Credentials
        {
            get
            {
                try
                {
                    // Only DependencyResolutionException is caught, so any other exception still
                    // reaches the caller. A failed resolve is tried again on every read.
                    return PluginContext.Container.Resolve<ICredentials>();
                }
                catch (DependencyResolutionException)
                {
                    return null;
                }
            }
        }

        public static IServiceProvider Services => PluginContext.Container.Resolve<IServiceProvider>();

        public static ILicensingService Licensing => PluginContext.Container.Resolve<ILicensingService>();

        public static IOperationService Operations => PluginContext.Container.Resolve<IOperationService>();

        public static INotificationService Notifications => PluginContext.Container.Resolve<INotificationService>();

        public static IPluginIntegrationService Integration => PluginContext.Container.Resolve<IPluginIntegrationService>();

        /// <summary>
        /// Main registers ViewSession.Current as an instance, so each read returns that same
        /// object.
        /// </summary>
        public static IViewSession ViewSession => PluginContext.Container.Resolve<IViewSession>();

        public static IConfig Config => PluginContext.Container.Resolve<IConfig>();

        public static IExternalPosConfig PosConfig => PluginContext.Container.Resolve<IExternalPosConfig>();

        public static IPaymentClient PaymentPosClient => PluginContext.Container.Resolve<IPaymentClient>();
    }
}
