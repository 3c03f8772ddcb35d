// Stand-in for the Ninject and Ninject.Web.Common(.WebHost) packages, which no registry serves here:
// a kernel that records bindings and creates what is bound, the bootstrapper that holds the one kernel,
// and the HTTP modules that the site registers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Ninject
{
    public interface IKernel : IDisposable
    {
        BindingTo<T> Bind<T>();

        IEnumerable<T> GetAll<T>();
    }

    public class BindingTo<T>
    {
        private readonly List<Func<IKernel, object>> factories;

        internal BindingTo(List<Func<IKernel, object>> factories)
        {
            this.factories = factories;
        }

        public void To<TImplementation>() where TImplementation : T, new()
        {
            // This stub only calls the parameterless constructor, whereas Ninject picks a
            // constructor and injects its parameters from the kernel.
            factories.Add(kernel => new TImplementation());
        }

        public void ToMethod(Func<IKernel, T> method)
        {
            factories.Add(kernel => method(kernel));
        }
    }

    public class StandardKernel : IKernel
    {
        private readonly Dictionary<Type, List<Func<IKernel, object>>> bindings = new Dictionary<Type, List<Func<IKernel, object>>>();

        public BindingTo<T> Bind<T>()
        {
            if (!bindings.ContainsKey(typeof(T)))
            {
                bindings[typeof(T)] = new List<Func<IKernel, object>>();
            }
            return new BindingTo<T>(bindings[typeof(T)]);
        }

        public IEnumerable<T> GetAll<T>()
        {
            List<Func<IKernel, object>> factories;
            if (!bindings.TryGetValue(typeof(T), out factories))
            {
                return Enumerable.Empty<T>();
            }
            return factories.Select(f => (T)f(this)).ToList();
        }

        public void Dispose()
        {
            bindings.Clear();
        }
    }
}

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        private static IKernel kernelInstance;

        public IKernel Kernel
        {
            get { return kernelInstance; }
        }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernelInstance = createKernelCallback();
        }

        public void ShutDown()
        {
            if (kernelInstance != null)
            {
                kernelInstance.Dispose();
                kernelInstance = null;
            }
        }
    }

    public class OnePerRequestHttpModule : IHttpModule
    {
        /// <summary>
        /// Init does nothing in this stub, whereas Ninject's module hooks the end of each request
        /// to release request-scoped objects.
        /// </summary>
        public void Init(HttpApplication context)
        {
        }

        public void Dispose()
        {
        }
    }

    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
        }

        public void Dispose()
        {
        }
    }

    public class NinjectHttpModule : IHttpModule
    {
        private List<IHttpModule> modules = new List<IHttpModule>();

        public void Init(HttpApplication context)
        {
            modules = new Bootstrapper().Kernel.GetAll<IHttpModule>().ToList();
            foreach (var module in modules)
            {
                module.Init(context);
            }
        }

        public void Dispose()
        {
            modules.ForEach(m => m.Dispose());
        }
    }
}
