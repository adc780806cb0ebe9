/*
 * Holds one shared event handler that any code can read or replace; it stays null until something
 * assigns it.
 */
namespace teltaRo.Core.Common.Core;

public static class AlneliaEventHandler
{
    public static IAlneliaEventHandler CurrentHandler { get; set; } 
}
