/*
 * Exposes three settable Action slots that callers assign and later invoke; each stays null until
 * it is assigned.
 */
using System;

namespace NorroRio.Forms.NorroRioManager.DocumentManager
{
    internal interface IGoToDocumentManager
    {
        Action GoToMain { get; set; }
        Action GoToDocuments { get;  set; }
        Action GoToLogin { get; set; }
    }
}
