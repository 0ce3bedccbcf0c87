/*
 * xUnit tests that build Autofac containers from the plugin's registration extensions and check
 * what the plugin does against the stub host. All but the MVVM test create a HostProgram, whose
 * constructor replaces every service in the host's static PluginContext, so the host made last is
 * the one the plugin code sees. The tests then compare that host's log entries, messages, menu
 * buttons and delivery-order stream with what they expect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using Autofac;
using Awesome.Iiko.ViewSession.Base;
using Plugin.Extension;
using Plugin.Extension.Contexts;
using Plugin.Extension.MarkupExtensions;
using Plugin.Extension.Registrations;
using Plugin.Test;
using Plugin.Test.TestCases.Examples;
using Resto.Front.Api;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Host;
using Serilog;
using Xunit;
using HostContext = Resto.Front.Api.PluginContext;

// The host's PluginContext, the module's container, DISource.Resolver and Serilog's Log are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
    /// <summary>
    /// An empty subclass for the MVVM test to find when it scans this assembly.
    /// </summary>
    public class SampleModel : BaseModel
    {
    }

    public class SampleViewModel : BaseViewModel
    {
    }

    public class SampleProcessor : IPaymentProcessor
    {
        public string PaymentSystemKey => "Sample";

        public string PaymentSystemName => "Sample";
    }

    public class PluginTests
    {
        /// <summary>
        /// Applies the registration actions to one builder in the order given, then builds; each
        /// test disposes the container with using.
        /// </summary>
        private static IContainer Build(params Action<ContainerBuilder>[] registrations)
        {
            var builder = new ContainerBuilder();
            foreach (var register in registrations)
            {
                register(builder);
            }

            return builder.Build();
        }

        [Fact]
        public void Logger_SendsEachLevelToTheHostLog_AndServesSerilogsStaticLog()
        {
            var host = new HostProgram(Consts.IikoUserPin);
            // Resetting Serilog's static Log makes it silent, so "before" is dropped, and the
            // expected list lacks it. Its last entry, "static", shows that AddLogger points the
            // static Log at the host log.
            Log.CloseAndFlush();
            Log.Information("before");
            using (var container = Build(b => b.AddLogger()))
            {
                var logger = container.Resolve<ILogger>();
                var exception = new InvalidOperationException("failed");
                logger.Information("information {Number}", 1);
                logger.Error(exception, "error");
                logger.Error("plain error");
                logger.Warning("warning");
                Log.Information("static");

                // Entries hold the rendered message, so "information {Number}" with 1 becomes
                // "information 1". Only the error logged with an exception keeps one.
                var expected = new (string, string, Exception)[]
                {
                    ("INFO", "information 1", null), ("ERROR", "error", exception), ("ERROR", "plain error", null),
                    ("WARN", "warning", null), ("INFO", "static", null),
                };
                Assert.Equal(expected, host.Log.Entries);
            }
        }

        [Fact]
        public void HostServices_ResolveWhatThePluginContextHoldsAtResolution()
        {
            // One host is made before the build and another after it, and the container must give
            // the later host's services. This shows the registrations read PluginContext when
            // resolving, not when building.
            new HostProgram("other");
            using (var container = Build(b => b.AddLogger(), b => b.AddIiko()))
            {
                var host = new HostProgram(Consts.IikoUserPin);
                Assert.Same(host.Log, container.Resolve<ILog>());
                Assert.Same(host, container.Resolve<IServiceProvider>());
                Assert.Same(host, container.Resolve<ILicensingService>());
                Assert.Same(host.Operations, container.Resolve<IOperationService>());
                Assert.Same(host, container.Resolve<IPluginIntegrationService>());
                Assert.Same(host.Notifications, container.Resolve<INotificationService>());
                // This resolves to Staff only because this host holds Consts.IikoUserPin; for any
                // other PIN the stub's AuthenticateByPin throws.
                Assert.Same(host.Operations.Staff, container.Resolve<ICredentials>());
            }
        }

        [Fact]
        public void Credentials_ForAnUnknownPin_AreLoggedAndNull()
        {
            var host = new HostProgram("other");
            using (var container = Build(b => b.AddLogger(), b => b.AddIiko()))
            {
                // Test.PluginContext is static, so it is pointed at this test's container before
                // Credentials is read.
                Test.PluginContext.Container = container;
                // The PIN "other" makes authentication throw. The module is expected to log one
                // ERROR carrying the AuthenticationException and return null rather than throw.
                Assert.Null(Test.PluginContext.Credentials);
                var entry = Assert.Single(host.Log.Entries);
                Assert.Equal(("ERROR", "Не найден пользователь с указанным пином."), (entry.Level, entry.Message));
                Assert.IsType<AuthenticationException>(entry.Exception);
            }
        }

        [Fact]
        public void PaymentSystems_AProcessorIsOneInstance_AndItsRefusalIsInformation()
        {
            // Mono cannot scan 003's assembly (its window type is WPF), so this one is scanned.
            var host = new HostProgram(Consts.IikoUserPin);
            using (var container = Build(b => b.AddLogger(), b => b.AddPaymentProcessors(typeof(SampleProcessor).Assembly)))
            {
                // Both resolutions give the same object, so a scanned processor is a single
                // instance.
                Assert.Same(container.Resolve<SampleProcessor>(), container.Resolve<SampleProcessor>());

                // The stub host refuses every payment system by throwing. The one expected entry
                // shows the refusal logged at INFO with the processor's full type name and no
                // exception.
                container.RegisterPaymentSystems();

                Assert.Equal(new (string, string, Exception)[] { ("INFO", $"\"{typeof(SampleProcessor)}\" wasn't registered.", null) }, host.Log.Entries);
            }
        }

        [Fact]
        public void Run_AddsThePluginsMenuButton()
        {
            var host = new HostProgram(Consts.IikoUserPin);
            using (var container = Build(b => b.AddLogger(), b => b.AddIiko()))
            {
                // Run is expected to add exactly one plugins-menu button. The stub only records
                // buttons, so its callback is never run here.
                Main.Run(container);

                Assert.Equal(new[] { "Кнопка которая вызывает DI окно" }, host.Operations.PluginsMenuButtons.Select(button => button.Caption));
            }
        }

        [Fact]
        public void StaffMessages_ComeFromProjectName_ForFiveSecondsUnlessGiven()
        {
            var host = new HostProgram(Consts.IikoUserPin);

            // These shorter calls are extension overloads of IOperationService. By default they
            // use "ProjectName" as the source and five seconds as the timeout, and a timeout that
            // is given passes through.
            HostContext.Operations.AddNotificationMessage("notification");
            HostContext.Operations.AddErrorMessage("error");
            HostContext.Operations.AddWarningMessage("warning", TimeSpan.FromSeconds(1));

            var fiveSeconds = TimeSpan.FromSeconds(5);
            var expected = new[]
            {
                ("Notification", "notification", "ProjectName", fiveSeconds), ("Error", "error", "ProjectName", fiveSeconds),
                ("Warning", "warning", "ProjectName", TimeSpan.FromSeconds(1)),
            };
            Assert.Equal(expected, host.Operations.Messages);
        }

        [Fact]
        public void DeliveryExample_ObservesTheHostsChangesUntilDisposed()
        {
            var host = new HostProgram(Consts.IikoUserPin);
            using (var container = Build(b => b.AddIiko()))
            {
                Test.PluginContext.Container = container;
                var subscriptions = new Stack<IDisposable>();

                // The example pushes its subscription to the host's delivery-order stream onto the
                // given stack.
                DeliveryExamples.CatchingTransferDeliveryOrderToTimeToCookStatus(subscriptions);
                Assert.True(host.Notifications.IsDeliveryOrderChangedObserved);
                // A null order reaches the example's handler; anything it throws would come back
                // through OnNext and fail the test.
                host.Notifications.ChangeDeliveryOrder(null);
                Assert.Single(subscriptions).Dispose();

                Assert.False(host.Notifications.IsDeliveryOrderChangedObserved);
            }
        }

        [Fact]
        public void DISource_ProvidesWhatTheResolverGives_AndNullWithoutOne()
        {
            var source = new DISource { Type = typeof(IOperationService) };
            var host = new HostProgram(Consts.IikoUserPin);

            // Resolver is static, so it is cleared first; with no resolver, ProvideValue returns
            // null.
            DISource.Resolver = null;
            Assert.Null(source.ProvideValue(null));

            using (var container = Build(b => b.AddIiko()))
            {
                DISource.Resolver = type => container.Resolve(type);
                Assert.Same(host.Operations, source.ProvideValue(null));
            }
        }

        [Fact]
        public void Mvvm_RegistersModelsAndViewModelsAsThemselves_NewPerResolution()
        {
            // Both scans cover this assembly. NotSame shows a new instance per resolution, and the
            // IsRegistered checks show that only concrete subclasses are taken.
            using (var container = Build(b => b.AddMvvmModels(typeof(SampleModel).Assembly), b => b.AddMvvmViewModels(typeof(SampleModel).Assembly)))
            {
                Assert.NotSame(container.Resolve<SampleModel>(), container.Resolve<SampleModel>());
                Assert.NotSame(container.Resolve<SampleViewModel>(), container.Resolve<SampleViewModel>());
                Assert.False(container.IsRegistered<BaseModel>() || container.IsRegistered<BaseViewModel>());
                Assert.False(container.IsRegistered<PluginTests>());
            }
        }
    }
}
