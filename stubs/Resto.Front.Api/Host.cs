// Stand-in for the POS host behind the plugin API, not the real host: it sets PluginContext up
// with a console log, an operation service and a delivery-order change stream. Its Main, given
// the path of a plugin DLL, creates each IFrontPlugin in it, presses each plugins-menu button that
// the plugin added, then disposes the plugin.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Reflection;
using System.Security.Authentication;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Exceptions;

namespace Resto.Front.Api.Host
{
    public sealed class HostProgram : IServiceProvider, ILicensingService, IPluginIntegrationService
    {
        public HostProgram(string staffPin)
        {
            PluginContext.Log = Log;
            PluginContext.Services = this;
            PluginContext.Licensing = this;
            PluginContext.Operations = Operations = new OperationService(staffPin);
            PluginContext.Integration = this;
            PluginContext.Notifications = Notifications;
        }

        public ConsoleLog Log { get; } = new ConsoleLog();

        public OperationService Operations { get; }

        public NotificationService Notifications { get; } = new NotificationService();

        public object GetService(Type serviceType)
        {
            return new object[] { Log, Operations, Notifications, this }.FirstOrDefault(serviceType.IsInstanceOfType);
        }

        public static void Main(string[] args)
        {
            var host = new HostProgram("1111");
            var pluginTypes = Assembly.LoadFrom(args[0]).GetTypes()
                .Where(type => typeof(IFrontPlugin).IsAssignableFrom(type) && !type.IsAbstract);

            foreach (var type in pluginTypes)
            {
                using (var plugin = (IFrontPlugin)Activator.CreateInstance(type))
                {
                    host.Log.Info($"Plugin {type.FullName} created.");
                    foreach (var button in host.Operations.PluginsMenuButtons)
                    {
                        try
                        {
                            host.Log.Info($"Pressing the plugins-menu button \"{button.Caption}\".");
                            button.Callback(button.Caption);
                        }
                        catch (Exception exception)
                        {
                            host.Log.Error(exception.Message, exception);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes to the console and keeps every entry.
    /// </summary>
    public sealed class ConsoleLog : ILog
    {
        public List<(string Level, string Message, Exception Exception)> Entries { get; } = new List<(string, string, Exception)>();

        public void Info(string message) => Write("INFO", message, null);

        public void Warn(string message) => Write("WARN", message, null);

        public void Error(string message) => Write("ERROR", message, null);

        public void Error(string message, Exception exception) => Write("ERROR", message, exception);

        private void Write(string level, string message, Exception exception)
        {
            Entries.Add((level, message, exception));
            Console.WriteLine($"[{level}] {message}{(exception == null ? "" : Environment.NewLine + exception)}");
        }
    }

    /// <summary>
    /// Keeps the plugins-menu buttons and the messages it is given; signs in only the staff member
    /// whose PIN it holds; refuses every payment system, as the licence server does.
    /// </summary>
    public sealed class OperationService : IOperationService
    {
        private readonly string _staffPin;

        public OperationService(string staffPin)
        {
            _staffPin = staffPin;
        }

        public ICredentials Staff { get; } = new StaffCredentials();

        public Terminal Terminal { get; } = new Terminal { Id = Guid.NewGuid(), Name = "Terminal 1" };

        public Restaurant Restaurant { get; } = new Restaurant { Name = "Restaurant 1", DepartmentCode = "1" };

        public List<(string Caption, Action<string> Callback)> PluginsMenuButtons { get; } = new List<(string, Action<string>)>();

        public List<(string Kind, string Message, string Source, TimeSpan Timeout)> Messages { get; } = new List<(string, string, string, TimeSpan)>();

        public ICredentials AuthenticateByPin(string pin)
        {
            if (pin != _staffPin)
            {
                throw new AuthenticationException("No staff member has this PIN.");
            }

            return Staff;
        }

        public Terminal GetHostTerminal() => Terminal;

        public Restaurant GetHostRestaurant() => Restaurant;

        public void RegisterPaymentSystem(IPaymentProcessor paymentProcessor, bool isSingleton)
        {
            throw new LicenseRestrictionException($"The licence does not allow the payment system {paymentProcessor.PaymentSystemName}.");
        }

        public void AddButtonToPluginsMenu(string caption, Action<string> callback) => PluginsMenuButtons.Add((caption, callback));

        public void AddNotificationMessage(string message, string source, TimeSpan timeout) => AddMessage("Notification", message, source, timeout);

        public void AddErrorMessage(string message, string source, TimeSpan timeout) => AddMessage("Error", message, source, timeout);

        public void AddWarningMessage(string message, string source, TimeSpan timeout) => AddMessage("Warning", message, source, timeout);

        private void AddMessage(string kind, string message, string source, TimeSpan timeout)
        {
            Messages.Add((kind, message, source, timeout));
            Console.WriteLine($"[{kind} message from {source} for {timeout}] {message}");
        }

        private sealed class StaffCredentials : ICredentials
        {
        }
    }

    /// <summary>
    /// The delivery-order change stream that the host pushes to.
    /// </summary>
    public sealed class NotificationService : INotificationService
    {
        private readonly Subject<EntityChangedEventArgs<IDeliveryOrder>> _deliveryOrderChanged = new Subject<EntityChangedEventArgs<IDeliveryOrder>>();

        public IObservable<EntityChangedEventArgs<IDeliveryOrder>> DeliveryOrderChanged => _deliveryOrderChanged;

        public bool IsDeliveryOrderChangedObserved => _deliveryOrderChanged.HasObservers;

        public void ChangeDeliveryOrder(IDeliveryOrder order) => _deliveryOrderChanged.OnNext(new EntityChangedEventArgs<IDeliveryOrder>(order));
    }
}
