// Stand-in for Ninject's kernel: Bind<T>().To<T>() / ToMethod, constructor injection, implicit self-binding.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Ninject
{
    public interface IKernel : IDisposable
    {
        BindingSyntax<T> Bind<T>();
        object TryGet(Type service);
        IEnumerable<object> GetAll(Type service);
    }

    public class BindingSyntax<T>
    {
        private readonly StandardKernel kernel;
        private readonly List<Func<object>> targets;

        internal BindingSyntax(StandardKernel kernel, List<Func<object>> targets)
        {
            this.kernel = kernel;
            this.targets = targets;
        }
        public void To<TImplementation>() where TImplementation : T
        {
            targets.Add(() => kernel.Create(typeof(TImplementation)));
        }
        public void ToMethod(Func<IKernel, T> method)
        {
            targets.Add(() => method(kernel));
        }
    }

    public class StandardKernel : IKernel
    {
        private readonly Dictionary<Type, List<Func<object>>> bindings = new Dictionary<Type, List<Func<object>>>();

        public BindingSyntax<T> Bind<T>()
        {
            List<Func<object>> targets;
            if (!bindings.TryGetValue(typeof(T), out targets))
                bindings[typeof(T)] = targets = new List<Func<object>>();
            return new BindingSyntax<T>(this, targets);
        }
        public object TryGet(Type service)
        {
            List<Func<object>> targets;
            if (bindings.TryGetValue(service, out targets))
                return Track(targets[0]());
            if (service.IsClass && !service.IsAbstract && !service.ContainsGenericParameters)
                return Track(Create(service));
            return null;
        }
        public IEnumerable<object> GetAll(Type service)
        {
            List<Func<object>> targets;
            if (!bindings.TryGetValue(service, out targets))
                return Enumerable.Empty<object>();
            return targets.Select(t => Track(t())).ToList();
        }
        internal object Create(Type type)
        {
            // Takes the constructor with the most parameters and passes null for any it can't
            // resolve, whereas Ninject prefers a constructor it can satisfy and throws rather than
            // inject null.
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (ctor == null)
                return null;
            return ctor.Invoke(ctor.GetParameters().Select(p => TryGet(p.ParameterType)).ToArray());
        }
        private object Track(object instance)
        {
            var request = HttpContext.Current == null ? null : HttpContext.Current.Items[this] as List<IDisposable>;
            if (request != null && instance is IDisposable)
                request.Add((IDisposable)instance);
            return instance;
        }
        public void Dispose()
        {
            bindings.Clear();
        }
    }
}
