/*
 * Exposes one settable Action; any handler assigned to it is replaced by the next assignment.
 */
using System;

namespace NorroRio.TaskPanes.DesigningCD
{
    internal interface ITaskPaneRequests
    {
        Action CloseTaskPaneRequest { get; set; }
    }
}
