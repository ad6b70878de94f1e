/*
 * Stand-in for Windows' OLE library (ole32.dll), which this machine lacks: only OleGetClipboard,
 * the one call of it that the program makes (047 ClipBoardAccesser.GetClipboardStateCode).
 * There is no OLE clipboard here, so it answers as OleGetClipboard does when it cannot open the
 * clipboard: no data object and the HRESULT CLIPBRD_E_CANT_OPEN.
 */
#include <stddef.h>

#define CLIPBRD_E_CANT_OPEN ((int)0x800401D0)

int OleGetClipboard(void **ppDataObj)
{
    if (ppDataObj != NULL)
    {
        *ppDataObj = NULL;
    }
    return CLIPBRD_E_CANT_OPEN;
}
