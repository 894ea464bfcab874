namespace NorroRio.Forms
{
    /// <summary>
    /// WM_NCHITTEST results: where on a window the mouse is, so a borderless form can be moved and
    /// resized.
    /// </summary>
    internal enum HitTest
    {
        HTCLIENT = 1,
        HTCAPTION = 2,
        HTLEFT = 10,
        HTRIGHT = 11,
        HTTOP = 12,
        HTTOPLEFT = 13,
        HTTOPRIGHT = 14,
        HTBOTTOM = 15,
        HTBOTTOMLEFT = 16,
        HTBOTTOMRIGHT = 17
    }
}
