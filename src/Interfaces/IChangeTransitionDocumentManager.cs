/*
 * Holds one settable Action; assigning it replaces any earlier delegate, while += combines them.
 */
using System;

namespace NorroRio.Interfaces
{
    internal interface IChangeTransitionDocumentManager
    {
        Action TransitionDocumentManagerRequest { get; set; }
    }
}
