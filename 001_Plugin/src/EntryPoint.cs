/*
 * Starts and stops the plugin: the constructor builds an Autofac container, publishes it to
 * DISource and Test.PluginContext and runs Test.Main; Dispose stops Test.Main, disposes the
 * container, then flushes Serilog.
 */
using System;
using System.Runtime.InteropServices;
using Autofac;
using Plugin.Extension;
using Plugin.Extension.Contexts;
using Plugin.Extension.MarkupExtensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;

namespace Plugin
{
    [PluginLicenseModuleId(21016318)]
    public sealed class EntryPoint : IFrontPlugin
    {
        private readonly IContainer _container;

        public EntryPoint()
        {
            try
            {
                Awesome.Iiko.ViewSession.ViewSession.Initialize();

                var builder = new ContainerBuilder();

                builder.AddLogger();
                builder.AddIiko();
                Test.Main.Configuration(builder);

                _container = builder.Build();

                DISource.Resolver = type => _container.Resolve(type);
                Test.PluginContext.Container = _container;
                // Runs only after both hand-offs above so anything it starts can resolve services
                // from the container.
                Test.Main.Run(_container);

                Serilog.Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}",
                    Consts.ProjectName, Consts.ReleaseVersion, Consts.ReleaseType);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
        }

        public void Dispose()
        {
            try
            {
                Test.Main.Stop(_container);
            }
            catch (InvalidComObjectException e)
            {
                PluginContext.Log.Warn(e.Message);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }


            // A separate try block, so the container is still disposed when Stop throws.
            try
            {
                _container.Dispose();
            }
            catch (InvalidComObjectException e)
            {
                PluginContext.Log.Warn(e.Message);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }



            // Flushed after both steps so entries logged during shutdown are kept; the final
            // message goes through the front API log instead.
            Serilog.Log.CloseAndFlush();
            PluginContext.Log.Info("Plugin stopped.");
        }
    }


}
