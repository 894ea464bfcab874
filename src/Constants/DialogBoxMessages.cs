/*
 * Keeps a Persian message as a compile-time string constant.
 */
namespace NorroRio.Constants
{
    struct DialogBoxMessages
    {
        internal const string RequiredDedicatedDocument = "در حال حاضر این سند به عنوان سند جاری انتخاب نشده است.";
    }
}
