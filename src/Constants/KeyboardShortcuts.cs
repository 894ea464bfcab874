/*
 * Collects integer key codes for commands, each formed by adding a base of 0x0400, and for some an
 * extra 0x0100, to a System.Windows.Forms.Keys value. Because every member is const, each sum is
 * fixed at compile time and callers see only plain integers. Codes that share a key stay distinct
 * when only one of them carries the extra 0x0100.
 */
namespace NorroRio.Constants
{
    /// <summary>
    /// Serves only as a container; it declares no instance fields.
    /// </summary>
    struct KeyboardShortcuts
    {
        #region > دسترسی سریع به متدهای افزونه
        /// <summary>
        /// documentsManager is 1024 + Keys.F1 (112) = 1136; chatBoxNetworking is 1024 + 256 +
        /// Keys.OemPeriod (190) = 1470.
        /// </summary>
        internal const int documentsManager = 0x0400 + (int)System.Windows.Forms.Keys.F1, chatBoxNetworking = 0x0400 + 0x0100 + (int)System.Windows.Forms.Keys.OemPeriod;
        internal const int insertDedicate = 0x0400 + 0x0100 + (int)System.Windows.Forms.Keys.D;
        /// <summary>
        /// insertQuran is 1024 + 256 + Keys.Q (81) = 1361, while poemModeOneColumn below uses the
        /// same key without 0x0100 and is 1105.
        /// </summary>
        internal const int insertQuran = 0x0400 + 0x0100 + (int)System.Windows.Forms.Keys.Q;
        internal const int insertNahjBalaghe = 0x0400 + 0x0100 + (int)System.Windows.Forms.Keys.A;
        internal const int besmellahPageForm = 0x0400 + 0x0100 + (int)System.Windows.Forms.Keys.Z;
        internal const int createProposal = 0x0400 + 0x0100 + (int)System.Windows.Forms.Keys.L;
        internal const int changeContent = 0x0400 + (int)System.Windows.Forms.Keys.F2;
        internal const int addRemovePages = 0x0400 + (int)System.Windows.Forms.Keys.F3;
        internal const int setNormalStyle = 0x0400 + (int)System.Windows.Forms.Keys.N;
        /// <summary>
        /// Keys.D2 is the top-row digit 2 (value 50), not the numeric keypad key, so
        /// setHeading2Style is 1074.
        /// </summary>
        internal const int setHeading2Style = 0x0400 + (int)System.Windows.Forms.Keys.D2;
        internal const int setHeading3Style = 0x0400 + (int)System.Windows.Forms.Keys.D3;
        internal const int setHeading4Style = 0x0400 + (int)System.Windows.Forms.Keys.D4;
        internal const int setHeading5Style = 0x0400 + (int)System.Windows.Forms.Keys.D5;
        internal const int insertShapeCaption = 0x0400 + (int)System.Windows.Forms.Keys.P;
        internal const int insertTableCaption = 0x0400 + (int)System.Windows.Forms.Keys.T;
        internal const int insertFormulaCaption = 0x0400 + (int)System.Windows.Forms.Keys.F;
        internal const int crossReferenceMenu = 0x0400 + 0x0100 + (int)System.Windows.Forms.Keys.R;
        internal const int insertPersianFootnote = 0x0400 + (int)System.Windows.Forms.Keys.Oemplus;
        internal const int insertEnglishFootnote = 0x0400 + (int)System.Windows.Forms.Keys.OemMinus;
        /// <summary>
        /// updateDocument is 1024 + Keys.R (82) = 1106; crossReferenceMenu adds 0x0100 for 1362.
        /// </summary>
        internal const int updateDocument = 0x0400 + (int)System.Windows.Forms.Keys.R;
        internal const int uploadDocument = 0x0400 + (int)System.Windows.Forms.Keys.U;
        internal const int insertHalfSpace = 0x0400 + (int)System.Windows.Forms.Keys.H;
        internal const int halfSpaceCorrection = 0x0400 + (int)System.Windows.Forms.Keys.V;
        internal const int neshanehGozariCorrection = 0x0400 + (int)System.Windows.Forms.Keys.B;
        internal const int standardCorrection = 0x0400 + (int)System.Windows.Forms.Keys.OemSemicolon;
        internal const int spellingCorrection = 0x0400 + (int)System.Windows.Forms.Keys.E;
        internal const int convertNumberToPersian = 0x0400 + (int)System.Windows.Forms.Keys.OemQuestion;
        /// <summary>
        /// convertNumberToEnglish, 1214, differs from chatBoxNetworking only by the 0x0100 term.
        /// </summary>
        internal const int convertNumberToEnglish = 0x0400 + (int)System.Windows.Forms.Keys.OemPeriod;
        internal const int poemModeOneColumn = 0x0400 + (int)System.Windows.Forms.Keys.Q;
        internal const int poemModeTwoColumn = 0x0400 + (int)System.Windows.Forms.Keys.Z;
        /// <summary>
        /// changeBesmellahDialog evaluates to 1137, the same value as changeContent, since both add
        /// Keys.F2 (113) to 0x0400 alone.
        /// </summary>
        internal const int changeBesmellahDialog = 0x0400 + (int)System.Windows.Forms.Keys.F2;
        internal const int insertCitationMenu = 0x0400 + (int)System.Windows.Forms.Keys.I;
        internal const int sourceManagementDialog = 0x0400 + (int)System.Windows.Forms.Keys.S;
        internal const int insertSources = 0x0400 + (int)System.Windows.Forms.Keys.M;
        internal const int importSourcesDialog = 0x0400 + (int)System.Windows.Forms.Keys.L;
        internal const int goToBibliography = 0x0400 + (int)System.Windows.Forms.Keys.G;
        internal const int exportToWord = 0x0400 + 0x0100 + (int)System.Windows.Forms.Keys.W;
        internal const int exportAsGrayscale = 0x0400 + 0x0100 + (int)System.Windows.Forms.Keys.G;
        internal const int exportToIdentification = 0x0400 + 0x0100 + (int)System.Windows.Forms.Keys.I;
        internal const int exportToPDF = 0x0400 + 0x0100 + (int)System.Windows.Forms.Keys.P;
        internal const int exportCDMenu = 0x0400 + 0x0100 + (int)System.Windows.Forms.Keys.C;
        internal const int defenseAnnouncements = 0x0400 + 0x0100 + (int)System.Windows.Forms.Keys.B;
        #endregion > دسترسی سریع به متدهای افزونه
    }
}
