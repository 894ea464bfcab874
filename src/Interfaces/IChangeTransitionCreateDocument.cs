/*
 * Pairs a token and a document name with a parameterless Action, so a handler must read those
 * values from the properties.
 */
using System;

namespace NorroRio.Interfaces
{
    internal interface IChangeTransitionCreateDocument
    {
        string Token {  get; set; }
        string DocumentName {  get; set; }
        Action TransitionCreateDocumentRequest { get; set; }
    }
}
