/*
 * Right-to-left, left-to-right, or BOTH; RTL zero, LTR one, BOTH two.
 */
namespace NorroRio.Constants
{
    enum TextTypes { RTL, LTR, BOTH }
}
