/*
 * Nancy bootstrapper whose application-startup and per-request container hooks are overridden with
 * empty bodies, adding no registrations or pipeline steps.
 */
using Nancy;
using Nancy.TinyIoc;
using Nancy.Conventions;

namespace Plugin.Test.TestCases.Examples
{
    public class CustomBootstrapper : DefaultNancyBootstrapper
    {
        protected override void ApplicationStartup(TinyIoCContainer container, Nancy.Bootstrapper.IPipelines pipelines)
        {

        }

        protected override void ConfigureRequestContainer(TinyIoCContainer container, NancyContext context)
        {

        }
    }
}
