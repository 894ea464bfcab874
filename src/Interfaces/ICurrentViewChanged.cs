/*
 * A single settable parameterless Action, which a caller must check for null before invoking.
 */
using System;

namespace NorroRio.Interfaces
{
    internal interface ICurrentViewChanged
    {
        Action CurrentViewChanged { get; set; }
    }
}
