/*
 * Lists academic degree levels, with Nothing as zero for no degree.
 */
namespace NorroRio.Constants
{
    enum AcademicDegrees { Nothing = 0, Doctoral = 1, MasterOfScience = 2, BachelorOfScience = 3, AssociateOfScience = 4 }
}
