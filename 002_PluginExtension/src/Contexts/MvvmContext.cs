/*
 * Scans an assembly and registers, as itself in Autofac, every type deriving from BaseModel,
 * BaseViewModel or WPF Window. No lifetime is set, so each resolution creates a new instance.
 */
using System.Linq;
using System.Reflection;
using System.Windows;
using Autofac;
using Awesome.Iiko.ViewSession.Base;

namespace Plugin.Extension.Contexts
{
    public static class MvvmContext
    {
        public static void AddMvvmModels(this ContainerBuilder builder, Assembly assembly)
        {
            // IsAssignableFrom also matches the base type itself if this assembly defines it, and
            // abstract matches are registered as well.
            assembly.DefinedTypes.Where(t => typeof(BaseModel).IsAssignableFrom(t.AsType())).ToList().ForEach(type => builder.RegisterType(type.AsType()).AsSelf());
        }

        public static void AddMvvmViewModels(this ContainerBuilder builder, Assembly assembly)
        {
            assembly.DefinedTypes.Where(t => typeof(BaseViewModel).IsAssignableFrom(t.AsType())).ToList().ForEach(type => builder.RegisterType(type.AsType()).AsSelf());
        }

        public static void AddMvvmViews(this ContainerBuilder builder, Assembly assembly)
        {
            assembly.DefinedTypes.Where(t => typeof(Window).IsAssignableFrom(t.AsType())).ToList().ForEach(type => builder.RegisterType(type.AsType()).AsSelf());
        }
    }
}
