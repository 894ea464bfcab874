/*
 * Two settable Action slots, one for each direction of movement, previous and next.
 */
using System;

namespace NorroRio.Interfaces
{
    internal interface ITransitionCommand
    {
        Action TransitionMovePreviousCommand { get; set; }
        Action TransitionMoveNextCommand { get; set; }
    }
}
