/*
 * Declares an empty internal marker attribute that holds no data.
 */
using System;

namespace PropertyChanged;

internal sealed class DoNotNotifyAttribute : Attribute
{
    public DoNotNotifyAttribute()
    {
    }
}
