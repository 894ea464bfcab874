/*
 * Declares document-variable identifiers in a nested Constants namespace, the same as
 * NorroRio.Constants, valued zero to three.
 */
namespace NorroRio
{
    namespace Constants
    {
        enum VariableDocumentIDs
        {
            _variable_document_PositionCurrentPage, _variable_document_DefaultPersianFont, _variable_document_DefaultEnglishFont, _variable_document_SharedDocument
        }
    }
}
