/*
 * Window procedure callback taking a handle, a message code and two message parameters.
 */
using System;

namespace Win32Native
{
    public delegate IntPtr WindowProc(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
}
