/*
 * Two-way text direction: RTL is zero and LTR is one.
 */
namespace NorroRio.Constants
{
    enum TextDirection { RTL, LTR }
}
