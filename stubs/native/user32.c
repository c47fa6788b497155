/*
 * Stand-in for the user32 calls that the page makes (SendMessage, SetWindowPos, InvalidateRgn,
 * UpdateWindow). Built as libuser32.so, which Mono loads for "user32" and "user32.dll". Each
 * function only passes its arguments to the managed handler that registered itself
 * (NativeStandIns.User32Handlers, registered by the stand-in Framework).
 */
#include <stdint.h>

typedef intptr_t (*SendMessageHandler)(intptr_t hWnd, int32_t nMsg, intptr_t wParam, intptr_t lParam);
typedef int32_t (*SetWindowPosHandler)(intptr_t hWnd, intptr_t hWndInsertAfter, int32_t x, int32_t y, int32_t cx, int32_t cy, uint32_t uFlags);
typedef int32_t (*WindowHandler)(intptr_t hWnd);

static SendMessageHandler s_pfnSendMessage;
static SetWindowPosHandler s_pfnSetWindowPos;
static WindowHandler s_pfnInvalidate;
static WindowHandler s_pfnUpdate;

void RegisterUser32Handlers(SendMessageHandler pfnSendMessage, SetWindowPosHandler pfnSetWindowPos,
    WindowHandler pfnInvalidate, WindowHandler pfnUpdate)
{
    s_pfnSendMessage = pfnSendMessage;
    s_pfnSetWindowPos = pfnSetWindowPos;
    s_pfnInvalidate = pfnInvalidate;
    s_pfnUpdate = pfnUpdate;
}

intptr_t SendMessage(intptr_t hWnd, int32_t nMsg, intptr_t wParam, intptr_t lParam)
{
    return s_pfnSendMessage ? s_pfnSendMessage(hWnd, nMsg, wParam, lParam) : 0;
}

int32_t SetWindowPos(intptr_t hWnd, intptr_t hWndInsertAfter, int32_t x, int32_t y, int32_t cx, int32_t cy, uint32_t uFlags)
{
    return s_pfnSetWindowPos ? s_pfnSetWindowPos(hWnd, hWndInsertAfter, x, y, cx, cy, uFlags) : 0;
}

/* The region and the erase flag are not used: the whole window is invalidated. */
int32_t InvalidateRgn(intptr_t hWnd, intptr_t hRgn, int32_t bErase)
{
    return s_pfnInvalidate ? s_pfnInvalidate(hWnd) : 0;
}

int32_t UpdateWindow(intptr_t hWnd)
{
    return s_pfnUpdate ? s_pfnUpdate(hWnd) : 0;
}
