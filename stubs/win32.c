/* Stand-in for the Windows DLLs that launcher_form calls through DllImport, built as
   libshell32.so and libuser32.so. SHGetKnownFolderPath answers the Downloads folder under
   $HOME; ReleaseCapture and SendMessage only return, as no window manager moves the window here. */
#include <stdlib.h>
#include <string.h>

int SHGetKnownFolderPath(const void *folder_id, unsigned flags, void *token, unsigned short **path)
{
    const char *home = getenv("HOME");
    size_t length = strlen(home) + strlen("/Downloads");
    unsigned short *result = malloc((length + 1) * sizeof(unsigned short));
    char *text = malloc(length + 1);
    strcpy(text, home);
    strcat(text, "/Downloads");
    for (size_t i = 0; i <= length; i++)
    {
        result[i] = (unsigned char) text[i];
    }
    free(text);
    *path = result;
    return 0;
}

int ReleaseCapture(void *hwnd)
{
    return 1;
}

int SendMessage(void *hwnd, int message, int wparam, int lparam)
{
    return 0;
}
