/*
 * Resolves registered services by generic or Type argument, one at a time or as a sequence, and
 * checks registration in both forms.
 */
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface IResolver
    {
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        IEnumerable<T> ResolveAll<T>() where T : class;

        IEnumerable<object> ResolveAll(Type type);

        bool IsRegistered(Type type);

        bool IsRegistered<T>() where T : class;
    }
}
