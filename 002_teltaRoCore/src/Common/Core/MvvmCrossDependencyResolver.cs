/*
 * Adapts the MvvmCross IoC container to IDependencyResolver. Only unnamed lookups work, and the
 * named overload always throws NotSupportedException.
 */
using System;
using MvvmCross;

namespace teltaRo.Core.Common.Core;

public class MvvmCrossDependencyResolver : IDependencyResolver
{
    public T Resolve<T>() where T : class
    {
        return Mvx.IoCProvider.Resolve<T>();
    }

    public T Resolve<T>(string name) where T : class
    {
        throw new NotSupportedException();
    }
}
