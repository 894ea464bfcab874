/*
 * Lists three custom property identifiers with implicit values zero to two.
 */
namespace NorroRio.Constants
{
    enum CustomProperties
    {
        Custom_PageSetup, Section_Break_OddPage, Section_Break_EvenPage
    }
}
