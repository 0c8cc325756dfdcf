/* Stand-in for four entries of Windows' user32.dll (GetForegroundWindow, GetWindowThreadProcessId,
 * GetWindowTextLength, GetWindowText), answered from the X display ($DISPLAY): the foreground window
 * is the window with the input focus, walked up to its top-level window; its process is that window's
 * _NET_WM_PID and its text its WM_NAME. BrimeRex.exe.config maps only these four entries here
 * (Mono's dllmap/dllentry); built by ForegroundWindow.targets. */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

static Display *dpy;
static int failed;

static int on_error(Display *d, XErrorEvent *e) { (void)d; (void)e; failed = 1; return 0; }

/* Each call runs with its own error handler, so a window closed meanwhile gives "none" instead of
 * ending the program through Xlib's default handler; the previous handler (the toolkit's) is put back. */
static int (*previous)(Display *, XErrorEvent *);

static int begin(void)
{
    if (!dpy)
        dpy = XOpenDisplay(NULL);
    failed = 0;
    if (dpy)
        previous = XSetErrorHandler(on_error);
    return dpy != NULL;
}

static void end(void)
{
    XSync(dpy, False);
    XSetErrorHandler(previous);
}

static long pid_of(Window w)
{
    Atom type;
    int format;
    unsigned long count, after;
    unsigned char *data = NULL;
    long pid = 0;
    if (XGetWindowProperty(dpy, w, XInternAtom(dpy, "_NET_WM_PID", False), 0, 1, False, XA_CARDINAL,
                           &type, &format, &count, &after, &data) == Success && data && count == 1 && format == 32)
        pid = *(long *)data;
    if (data)
        XFree(data);
    return pid;
}

intptr_t GetForegroundWindow(void)
{
    if (!begin())
        return 0;
    Window w, root, parent, *children;
    unsigned int n;
    int revert;
    XGetInputFocus(dpy, &w, &revert);
    /* Up to the first window that names its process, at the latest the child of the root. */
    while (w != None && w != PointerRoot && !failed && !pid_of(w)) {
        if (!XQueryTree(dpy, w, &root, &parent, &children, &n))
            w = None;
        else {
            if (children)
                XFree(children);
            if (parent == root || parent == None)
                break;
            w = parent;
        }
    }
    end();
    return failed || w == PointerRoot ? 0 : (intptr_t)w;
}

/* The window's process id; on Linux the id of a process's main thread is its process id. */
uint32_t GetWindowThreadProcessId(intptr_t hWnd, uint32_t *processId)
{
    long pid = 0;
    if (hWnd && begin()) {
        pid = pid_of((Window)hWnd);
        end();
        if (failed)
            pid = 0;
    }
    if (processId)
        *processId = (uint32_t)pid;
    return (uint32_t)pid;
}

/* WM_NAME as UTF-8 (Mono hands StringBuilder buffers over as UTF-8); the caller frees it. */
static char *name_of(intptr_t hWnd)
{
    char *name = NULL;
    XTextProperty text;
    char **list;
    int count;
    if (!hWnd || !begin())
        return NULL;
    if (XGetWMName(dpy, (Window)hWnd, &text) && text.value) {
        if (Xutf8TextPropertyToTextList(dpy, &text, &list, &count) >= Success && count > 0 && list) {
            name = strdup(list[0]);
            XFreeStringList(list);
        }
        XFree(text.value);
    }
    end();
    return name;
}

int GetWindowTextLength(intptr_t hWnd)
{
    char *name = name_of(hWnd);
    int length = name ? (int)strlen(name) : 0;
    free(name);
    return length;
}

int GetWindowText(intptr_t hWnd, char *buffer, int count)
{
    if (!buffer || count <= 0)
        return 0;
    char *name = name_of(hWnd);
    int length = 0;
    if (name) {
        length = (int)strlen(name);
        if (length > count - 1)
            length = count - 1;
        memcpy(buffer, name, length);
        free(name);
    }
    buffer[length] = 0;
    return length;
}
