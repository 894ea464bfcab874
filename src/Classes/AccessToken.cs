namespace NorroRio.Classes
{
    internal static class AccessToken
    {
        /// <summary>
        /// The signed-in user's token; empty when nobody is signed in.
        /// </summary>
        internal static string TokenValue => NorroRio.Properties.Settings.Default.UserToken;
    }
}
