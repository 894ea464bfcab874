/*
 * Distinguishes user reports from application reports, numbered from one, not zero.
 */
namespace NorroRio.Constants
{
    public enum ReportTypes
    {
        UserReport = 1, ApplicationReport = 2
    }
}
