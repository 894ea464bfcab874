/*
 * Stores a two-line Persian error message, joined by a newline at compile time.
 */
namespace NorroRio.Constants
{
    struct ErrorMessages
    {
        internal const string ErrorServiceUnavailable = "در برقراری ارتباط با سرور مشکلی وجود دارد\n" +
                                                        "لطفا اتصال اینترنت خود را بررسی کنید.";
    }
}
