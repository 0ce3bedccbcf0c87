// Stand-in for the POS host's plugin API (Resto.Front.Api): only the types and members that this
// project's files use. The host behind it is in Host.cs.
using System;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Security;

namespace Resto.Front.Api
{
    /// <summary>
    /// A plugin the host creates on start and disposes on stop.
    /// </summary>
    public interface IFrontPlugin : IDisposable
    {
    }

    /// <summary>
    /// The host services, set by the host before it creates a plugin.
    /// </summary>
    public static class PluginContext
    {
        public static ILog Log { get; internal set; }

        public static IServiceProvider Services { get; internal set; }

        public static ILicensingService Licensing { get; internal set; }

        public static IOperationService Operations { get; internal set; }

        public static IPluginIntegrationService Integration { get; internal set; }

        public static INotificationService Notifications { get; internal set; }
    }

    public interface ILog
    {
        void Info(string message);

        void Warn(string message);

        void Error(string message);

        void Error(string message, Exception exception);
    }

    public interface ILicensingService
    {
    }

    public interface IPluginIntegrationService
    {
    }

    public interface IOperationService
    {
        ICredentials AuthenticateByPin(string pin);

        Terminal GetHostTerminal();

        Restaurant GetHostRestaurant();

        void RegisterPaymentSystem(IPaymentProcessor paymentProcessor, bool isSingleton);

        /// <summary>
        /// The callback is given the button's caption when the button is pressed.
        /// </summary>
        void AddButtonToPluginsMenu(string caption, Action<string> callback);

        void AddNotificationMessage(string message, string source, TimeSpan timeout);

        void AddErrorMessage(string message, string source, TimeSpan timeout);

        void AddWarningMessage(string message, string source, TimeSpan timeout);
    }

    public interface INotificationService
    {
        IObservable<EntityChangedEventArgs<IDeliveryOrder>> DeliveryOrderChanged { get; }
    }

    public sealed class EntityChangedEventArgs<T>
    {
        public EntityChangedEventArgs(T entity)
        {
            Entity = entity;
        }

        public T Entity { get; }
    }

    public interface IPaymentProcessor
    {
        string PaymentSystemKey { get; }

        string PaymentSystemName { get; }
    }
}

namespace Resto.Front.Api.Attributes
{
    /// <summary>
    /// The licence module that the plugin needs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
            ModuleId = moduleId;
        }

        public int ModuleId { get; }
    }
}

namespace Resto.Front.Api.Exceptions
{
    public class LicenseRestrictionException : Exception
    {
        public LicenseRestrictionException(string message)
            : base(message)
        {
        }
    }
}

namespace Resto.Front.Api.Data.Orders
{
    public interface IDeliveryOrder
    {
    }
}

namespace Resto.Front.Api.Data.Security
{
    public interface ICredentials
    {
    }
}

namespace Resto.Front.Api.Data.Organization
{
    public sealed class Terminal
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }

    public sealed class Restaurant
    {
        public string Name { get; set; }

        public string DepartmentCode { get; set; }
    }
}
