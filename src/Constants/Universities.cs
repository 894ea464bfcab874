/*
 * Lists universities from Nothing = -1, making YazdUniversity zero, the enum default; also names
 * two university identifiers.
 */
namespace NorroRio.Constants
{
    public enum Universities
    {
        Nothing = -1, YazdUniversity, AzadUniversityYazd, AzadUniversityCentral
    }
}namespace NorroRio.Constants
{
    enum UniversityContentControlNames
    {
        _university_DocumentID, _university_DocumentEditing
    }
}
