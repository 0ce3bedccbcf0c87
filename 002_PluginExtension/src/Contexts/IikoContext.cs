/*
 * Autofac registration helpers for the plugin container. One scans an assembly for payment
 * processor types. The other exposes the host's PluginContext services and a PIN-authenticated
 * credentials object so they can be injected. The credentials registration resolves the Serilog
 * logger, so AddLogger must also be applied to the same builder.
 */
using System;
using System.Reflection;
using Autofac;
using Resto.Front.Api;
using Resto.Front.Api.Data.Security;
using Serilog;

namespace Plugin.Extension.Contexts
{
    public static class IikoContext
    {
        public static void AddPaymentProcessors(this ContainerBuilder builder, Assembly assembly)
        {
            // Each matching type is registered as itself with SingleInstance, so
            // IikoRegistrations.RegisterPaymentSystems later finds it by LimitType and resolves
            // one shared instance per type.
            builder.RegisterAssemblyTypes(assembly).Where(type => typeof(IPaymentProcessor).IsAssignableFrom(type)).SingleInstance();
        }

        public static void AddIiko(this ContainerBuilder builder)
        {
            // These registrations have no SingleInstance, so they use Autofac's default lifetime
            // and each resolution reads the current PluginContext property again.
            builder.Register(context => PluginContext.Log)
                   .As<ILog>();

            builder.Register(context => PluginContext.Services)
                   .As<IServiceProvider>();

            builder.Register(context => PluginContext.Licensing)
                   .As<ILicensingService>();

            builder.Register(context => PluginContext.Operations)
                   .As<IOperationService>();

            builder.Register(context => PluginContext.Integration)
                   .As<IPluginIntegrationService>();

            builder.Register(context => PluginContext.Notifications)
                   .As<INotificationService>();

            // Signs in with the configured PIN on each resolution; on failure the error is logged
            // and null is returned, which Autofac rejects with a DependencyResolutionException.
            builder.Register(context =>
            {
                try
                {
                    return PluginContext.Operations.AuthenticateByPin(Consts.IikoUserPin);
                }
                catch (Exception exception)
                {
                    context.Resolve<ILogger>().Error(exception, "Не найден пользователь с указанным пином.");
                    return null;
                }
            })
                   .As<ICredentials>();
        }
    }
}
