/*
 * Contract for getting an instance of a reference type by that type.
 */
namespace teltaRo.Core.Common.Core;

public interface IDependencyResolver
{
    T Resolve<T>() where T : class;
}
