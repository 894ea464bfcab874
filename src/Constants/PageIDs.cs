/*
 * Page identifiers numbered implicitly from zero in declaration order, so _page_PersianIdentity is
 * 0 and _page_InTheNameOfAllah is 1; adding a member at the end keeps existing values, while
 * inserting one shifts all later ones.
 */
namespace NorroRio.Constants
{
    public enum PageIDs
    {
        _page_PersianIdentity,
        _page_InTheNameOfAllah, _page_DefenseMeeting, _page_LegalRights, _page_ResearchEthics, _page_Dedication, _page_Acknowledgment, _page_PersianAbstract, _page_TableOfContents, _page_TableOfFigures, _page_TableOfTables, _page_Abbreviations, _page_Preface, _page_Appendices, _page_Endnotes, _page_Glossary, _page_Sources,
        _page_EnglishAbstract, _page_EnglishIdentity,
        _page_Chapter1, _page_Chapter2, _page_Chapter3, _page_Chapter4, _page_Chapter5, _page_Chapter6, _page_Chapter7, _page_Chapter8, _page_Chapter9, _page_Chapter10,
        _page_TableOfMaps, _page_EvaluationForm, _page_OriginalityCommitment, _page_FormB,
    }
}
