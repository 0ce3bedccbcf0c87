/*
 * Registers each payment processor found in a built container with the host. It selects
 * registrations whose concrete type implements IPaymentProcessor, resolves each one and passes it
 * to RegisterPaymentSystem. A failure for one type is logged, and the loop moves on.
 */
using System.Linq;
using Autofac;
using Resto.Front.Api;
using Resto.Front.Api.Exceptions;
using Serilog;

namespace Plugin.Extension.Registrations
{
    public static class IikoRegistrations
    {
        public static void RegisterPaymentSystems(this IContainer container)
        {
            container.ComponentRegistry.Registrations
                .Where(r => typeof(IPaymentProcessor).IsAssignableFrom(r.Activator.LimitType))
                .Select(r => r.Activator.LimitType)
                .ToList()
                .ForEach(type =>
                {
                    // This needs the Serilog logger to be registered. The resolve is outside the
                    // try, so if it throws, the exception leaves this method.
                    var logger = container.Resolve<ILogger>();
                    IPaymentProcessor processor = null;

                    try
                    {
                        processor = container.Resolve(type) as IPaymentProcessor;
                        PluginContext.Operations.RegisterPaymentSystem(processor, false);
                        logger.Information("{PaymentProcessor} was registered.", processor);
                    }
                    catch (LicenseRestrictionException exception)
                    {
                        logger.Information(exception, "{PaymentProcessor} wasn't registered.", processor);
                    }
                    catch (System.Exception exception)
                    {
                        logger.Error(exception, exception.Message);
                    }
                });
        }
    }
}
