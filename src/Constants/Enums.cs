/*
 * Six integer-backed enums give fixed numeric identifiers, each starting at 0 and rising by one in
 * declaration order. Every member states its value explicitly, so reordering the lines keeps the
 * numbers, while editing a value changes what that member converts to as an int.
 */
namespace NorroRio.Constants
{
    internal enum VariableIdentifierIDs : int
    {
        _variable_id_Hardware = 0,
        _variable_id_Document = 1,
        _variable_id_Template = 2,
        _variable_id_University = 3,
        _variable_id_AcademicDegree = 4,
        _variable_id_GUID = 5,
    }

    internal enum VariableVersionIDs : int
    {
        _variable_version_AddIn = 0,
        _variable_version_Template = 1,
    }
    internal enum VariableTypeIDs : int
    {
        _variable_type_Document = 0,
        _variable_type_Template = 1,
    }

    internal enum VariableOptionIDs : int
    {
        _variable_option_BibliographyStyle = 0,
        _variable_option_FootnoteSeparatorType = 1,
        _variable_option_FootnoteStyle = 2,
        _variable_option_FootnoteNumberStyle = 3,
        _variable_option_TableOfContentsStyle = 4,
    }

    internal enum VariableServerIDs : int
    {
        _variable_server_VersionNumber = 0,
        _variable_server_UserToken = 1,
        _variable_server_DocumentID = 2,
        _variable_server_UpdatedAt = 3,
        _variable_server_UpdatedFile = 4,
        _variable_server_UpdatedConfig = 5,
    }

    /// <summary>
    /// Unlike the other enums here, these members have plain names without the underscore prefix;
    /// the values still run 0 through 7.
    /// </summary>
    internal enum VariableTypes : int
    {
        Server = 0,
        Page = 1,
        Field = 2,
        Type = 3,
        ID = 4,
        Version = 5,
        Option = 6,
        Document = 7,
    }
}
