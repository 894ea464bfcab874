/*
 * One integer-backed enum numbers 27 members explicitly from 0 to 26.
 */
namespace NorroRio.Constants
{
    /// <summary>
    /// From 2 through 25 the members come in pairs, with the _Fa name on the even value and the _En
    /// name on the next odd one; for example _variable_field_Title_Fa is 14 and
    /// _variable_field_Title_En is 15. The first two members have only an _Fa form.
    /// </summary>
    internal enum VariableFieldIDs : int
    {
        _variable_field_NameOfCourse_Fa = 0,
        _variable_field_Abstract_Fa = 1,
        _variable_field_University_Fa = 2,
        _variable_field_University_En = 3,
        _variable_field_Branch_Fa = 4,
        _variable_field_Branch_En = 5,
        _variable_field_Department_Fa = 6,
        _variable_field_Department_En = 7,
        _variable_field_Group_Fa = 8,
        _variable_field_Group_En = 9,
        _variable_field_FieldOfStudy_Fa = 10,
        _variable_field_FieldOfStudy_En = 11,
        _variable_field_AreaOfStudy_Fa = 12,
        _variable_field_AreaOfStudy_En = 13,
        _variable_field_Title_Fa = 14,
        _variable_field_Title_En = 15,
        _variable_field_Supervisor_Fa = 16,
        _variable_field_Supervisor_En = 17,
        _variable_field_Advisor_Fa = 18,
        _variable_field_Advisor_En = 19,
        _variable_field_Author_Fa = 20,
        _variable_field_Author_En = 21,
        _variable_field_DefenseDate_Fa = 22,
        _variable_field_DefenseDate_En = 23,
        _variable_field_AcademicDegree_Fa = 24,
        _variable_field_AcademicDegree_En = 25,
        /// <summary>
        /// computerName follows the last pair as 26 and breaks the prefix pattern.
        /// </summary>
        computerName = 26,
    }
}
