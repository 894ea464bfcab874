/*
 * Implicit values give ParsaTemplate -2 and Nothing -1; no member equals zero.
 */
namespace NorroRio.Constants
{
    public enum TemplateTypes { ShivaNegarTemplate = -3, ParsaTemplate, Nothing, UniversityTemplate = 1 }
}
