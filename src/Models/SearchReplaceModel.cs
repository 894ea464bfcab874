namespace NorroRio.Models
{
    /// <summary>
    /// One search and replace of a text correction; the Match flags go to Word's Find as they are.
    /// </summary>
    public class SearchReplaceModel
    {
        public string Search { get; set; }
        public string Replace { get; set; }
        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }
        public bool MatchKashida { get; set; }
        public bool MatchDiacritics { get; set; }
        public bool MatchAlefHamza { get; set; }

        /// <summary>
        /// "1" searches with Word's wildcards, "0" searches the plain text.
        /// </summary>
        public string Wildcard { get; set; }

        /// <summary>
        /// "0" leaves this replacement out of the count of corrections; any other value counts it.
        /// </summary>
        public string CounterUp { get; set; }
    }
}
