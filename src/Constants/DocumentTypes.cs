/*
 * Document kinds, with Nothing = -1 so Project starts at zero.
 */
namespace NorroRio.Constants
{
    public enum DocumentTypes { Nothing = -1, Project, Thesis, Dissertation, SchoolResearch }
}
