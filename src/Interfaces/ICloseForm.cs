/*
 * Exposes a single settable Action that stays null until some caller assigns it.
 */
using System;

namespace NorroRio.Interfaces
{
    internal interface ICloseForm
    {
        Action CloseForm { get; set; }
    }
}
