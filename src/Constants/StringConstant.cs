namespace NorroRio.Constants
{
    internal struct StringConstant
    {
        /// <summary>
        /// The mobile numbers that have administrator access to every document; empty, so no
        /// account has it.
        /// </summary>
        internal static readonly string[] AdministratorAccounts = new string[0];
    }
}
