namespace NorroRio.Classes
{
    /// <summary>
    /// Extra parameters of DoSentence, sent under the member's name.
    /// </summary>
    internal enum ExtraDoSentence { VBA_replaceContentControlsWithVariableFields }
}
