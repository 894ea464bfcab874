/*
 * Names fields by role and language: most carry a _field_ prefix and an _Fa or _En suffix, and
 * chapter titles appear in a visible set of ten and a hidden set of ten.
 */
namespace NorroRio.Constants
{
    /// <summary>
    /// No member sets a value, so each is numbered by position from zero; inserting or reordering a
    /// member shifts every later number.
    /// </summary>
    enum ContentControlNames
    {
        _field_Type_Fa, _field_Type_En,

        _field_Icon_University,

        _field_University_Fa, _field_Branch_Fa, _field_Department_Fa, _field_Group_Fa, _field_FieldOfStudy_Fa, _field_AreaOfStudy_Fa,

        /// <summary>
        /// Each _Title_ entry sits beside a plain entry of the same role, e.g.
        /// _field_Advisor_Title_Fa with _field_Advisor_Fa.
        /// </summary>
        _field_Title_Fa, _field_Advisor_Title_Fa, _field_AreaOfStudy_Title_Fa, _field_Author_Title_Fa, _field_Supervisor_Title_Fa, _field_Title_Title_Fa,
        _field_Advisor_Title_En, _field_AreaOfStudy_Title_En, _field_Author_Title_En, _field_Supervisor_Title_En, _field_Title_Title_En,

        _field_Supervisor_Fa, _field_Advisor_Fa, _field_Author_Fa, _field_DefenseDate_Fa, _field_AcademicDegree_Fa, _field_NameOfCourse_Fa,

        _field_InTheNameOfAllah,

        _field_Abstract_Fa, _field_Keywords_Fa, _field_Abstract_En, _field_Keywords_En,_field_Dedication_Fa,

        _field_Acknowledgment_Fa,

        _field_University_En, _field_Branch_En, _field_Department_En, _field_Group_En, _field_FieldOfStudy_En, _field_AreaOfStudy_En,

        _field_Title_En, _field_Supervisor_En, _field_Advisor_En, _field_Author_En, _field_DefenseDate_En, _field_AcademicDegree_En,
        _field_DefenseLocation_Fa, _field_Examiner_Fa, _field_Examiner_Title_Fa,

        _field_Chapter1_Title, _field_Chapter2_Title, _field_Chapter3_Title, _field_Chapter4_Title, _field_Chapter5_Title, _field_Chapter6_Title, _field_Chapter7_Title, _field_Chapter8_Title, _field_Chapter9_Title, _field_Chapter10_Title,
        /// <summary>
        /// Mirrors the chapter set above one for one; an eleventh chapter would need a member in
        /// both sets.
        /// </summary>
        _field_Hidden_Chapter1_Title, _field_Hidden_Chapter2_Title, _field_Hidden_Chapter3_Title, _field_Hidden_Chapter4_Title, _field_Hidden_Chapter5_Title, _field_Hidden_Chapter6_Title, _field_Hidden_Chapter7_Title, _field_Hidden_Chapter8_Title, _field_Hidden_Chapter9_Title, _field_Hidden_Chapter10_Title,
        /// <summary>
        /// The only member without the _field_ prefix.
        /// </summary>
        documentAge,
    }
}
