// Stand-in for the Nancy web framework: only the types that CustomBootstrapper uses. It serves
// nothing.
namespace Nancy
{
    using Nancy.Bootstrapper;
    using Nancy.TinyIoc;

    public class DefaultNancyBootstrapper
    {
        protected virtual void ApplicationStartup(TinyIoCContainer container, IPipelines pipelines)
        {
        }

        protected virtual void ConfigureRequestContainer(TinyIoCContainer container, NancyContext context)
        {
        }
    }

    public class NancyContext
    {
    }
}

namespace Nancy.TinyIoc
{
    public class TinyIoCContainer
    {
    }
}

namespace Nancy.Bootstrapper
{
    public interface IPipelines
    {
    }
}

namespace Nancy.Conventions
{
    public class NancyConventions
    {
    }
}
