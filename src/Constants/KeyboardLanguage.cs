/*
 * Persian and English get explicit numeric values, 1065 and 1033, not implicit ones.
 */
namespace NorroRio.Constants
{
    enum KeyboardLanguage { Persian = 1065, English = 1033 }
}
