/*
 * Identifies shapes by name; members get implicit values from zero in order.
 */
namespace NorroRio.Constants
{
    enum ShapeIDs
    {
        _Pilot_CreateCD_,
        _CD_UniversityIcon_, _CD_CirculeInline_, _CD_CirculeOutline_, _CD_Title_
    }
}
