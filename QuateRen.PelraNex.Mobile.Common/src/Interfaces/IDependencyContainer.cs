/*
 * Registration side of a dependency container. Every Register overload returns the container, so
 * calls can be chained. Each implementation type must derive from its service type, and
 * GetResolver returns the IResolver used to resolve the registered services.
 */
using System;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface IDependencyContainer
    {
        IResolver GetResolver();

        IDependencyContainer Register<T>(T instance) where T : class;
        IDependencyContainer Register<T, TImpl>() where T : class where TImpl : class, T;

        IDependencyContainer RegisterSingle<T, TImpl>() where T : class where TImpl : class, T;
        IDependencyContainer RegisterSingle<T>(T instance) where T : class;

        IDependencyContainer Register<T>(Type type) where T : class;

        IDependencyContainer Register(Type type, Type impl);

        IDependencyContainer Register<T>(Func<IResolver, T> func) where T : class;
    }
}
