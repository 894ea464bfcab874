/*
 * Selects between building a poem with text columns or with a table.
 */
namespace NorroRio.Constants
{
    public enum PoemTypes
    {
        CreatePoemUsingTextColumns, CreatePoemUsingTable
    }
}
