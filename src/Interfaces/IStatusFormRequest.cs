/*
 * Six parameterless Action slots, one per window request: closing, enabling or disabling
 * always-on-top, and the minimized, normal and maximized states.
 */
using System;

namespace NorroRio.Interfaces
{
    internal interface IStatusFormRequest
    {
        Action CloseFormRequest { get; set; }
        Action AlwaysOnTopEnableRequest { get; set; }
        Action AlwaysOnTopDisableRequest { get; set; }
        Action MinimizeStateFormRequest { get; set; }
        Action NormalStateFormRequest { get; set; }
        Action MaximizeStateFormRequest { get; set; }
    }
}
