/*
 * Holds the shared dependency resolver; it is null until something assigns it.
 */
namespace teltaRo.Core.Common.Core;

public static class Resolver
{
    public static IDependencyResolver CurrentResolver { get; set; }
}
