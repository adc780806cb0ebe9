/*
 * Contract for reporting a caught exception to a tracking backend.
 */
using System;

namespace teltaRo.Core.Common.Core;

public interface IAlneliaEventHandler
{
    void Track(Exception ex);
}
