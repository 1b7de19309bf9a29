// Stand-in for Ninject.Web.Common: the bootstrapper handing the kernel to MVC, and the per-request modules.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        private static IKernel kernel;

        public IKernel Kernel
        {
            get { return kernel; }
        }
        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernel = createKernelCallback();
            DependencyResolver.SetResolver(kernel.TryGet, kernel.GetAll);
        }
        public void ShutDown()
        {
            // Calling this before Initialize throws a NullReferenceException in this stub, while
            // Ninject's own bootstrapper skips a null kernel.
            kernel.Dispose();
            kernel = null;
        }
    }

    // Opens the request's list of the kernel's disposable objects.
    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        private readonly Func<IKernel> lazyKernel;

        public HttpApplicationInitializationHttpModule(Func<IKernel> lazyKernel)
        {
            this.lazyKernel = lazyKernel;
        }
        public void Init(HttpApplication context)
        {
            context.BeginRequest += (s, e) => context.Context.Items[lazyKernel()] = new List<IDisposable>();
        }
        public void Dispose()
        {
        }
    }

    // Disposes, at the end of a request, what the kernel made for it.
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            context.EndRequest += (s, e) =>
            {
                foreach (var made in context.Context.Items.Values.OfType<List<IDisposable>>().ToList())
                    made.ForEach(d => d.Dispose());
            };
        }
        public void Dispose()
        {
        }
    }

    // Runs the IHttpModule bindings of the kernel for each application instance.
    public class NinjectHttpModule : IHttpModule
    {
        private List<IHttpModule> modules = new List<IHttpModule>();

        public void Init(HttpApplication context)
        {
            modules = new Bootstrapper().Kernel.GetAll(typeof(IHttpModule)).Cast<IHttpModule>().ToList();
            modules.ForEach(m => m.Init(context));
        }
        public void Dispose()
        {
            modules.ForEach(m => m.Dispose());
        }
    }
}
