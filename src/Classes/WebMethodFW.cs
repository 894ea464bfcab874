namespace NorroRio.Classes
{
    /// <summary>
    /// The server's web methods; SendToServer posts to web-method/ followed by the member's name.
    /// </summary>
    internal enum WebMethodFW { DoSentence, GetDataByRecordCodeSentence }
}
