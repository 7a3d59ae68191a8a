/*
 * Stand-in for the two functions of Windows' user32.dll that Components imports, for Mono on Linux
 * (Components.dll.config maps user32.dll here). Mono's controls are drawn by managed code and have
 * no native child windows or native ListView behind them, so:
 * - FindWindowEx (CExtensionTextBox, CEventBox) finds no EDIT child in a combo box and returns 0;
 * - SendMessage (CCustomListView's LVM_SETITEM / LVM_SETITEMSTATE) has no native ListView to reach
 *   and returns 0.
 */
#include <stdint.h>

#define EXPORT __attribute__((visibility("default")))

EXPORT intptr_t FindWindowEx(intptr_t hwndParent, intptr_t hwndChildAfter, const char *lpszClass, const char *lpszWindow)
{
    (void)hwndParent; (void)hwndChildAfter; (void)lpszClass; (void)lpszWindow;
    return 0;
}

EXPORT intptr_t SendMessage(intptr_t hWnd, int msg, int wParam, void *lParam)
{
    (void)hWnd; (void)msg; (void)wParam; (void)lParam;
    return 0;
}
