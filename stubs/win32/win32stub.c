/*
 * Win32 stand-in: the user32.dll and gdi32.dll calls that TrackerConnector makes,
 * for running it under Mono on X11, where Windows is not there. It is not Windows:
 * a small library over Xlib and libgdiplus, exporting only those calls.
 *
 * A window handle is an X window id (Mono's Control.Handle is one), the desktop is
 * the root window. A window DC is a libgdiplus graphics on that window, so that
 * Graphics.FromHdc draws on it; a bitmap is a libgdiplus bitmap, so that
 * Image.FromHbitmap takes it; a memory DC remembers the bitmap selected into it.
 *
 * Build: gcc -shared -fPIC -o stubs/win32/libwin32stub.so stubs/win32/win32stub.c -lX11 -lgdiplus
 */
#include <stdlib.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

typedef struct { int left, top, right, bottom; } RECT;
typedef struct { int x, y; } POINT;

/* libgdiplus, the library that Mono's System.Drawing uses */
extern int GdipCreateFromXDrawable_linux(Drawable drawable, Display *display, void **graphics);
extern int GdipDeleteGraphics(void *graphics);
extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0, void **bitmap);
extern int GdipBitmapSetPixel(void *bitmap, int x, int y, unsigned int argb);
extern int GdipDisposeImage(void *image);
#define PixelFormat32bppARGB 0x26200A

typedef struct Dc {
    struct Dc *next;
    void *graphics; /* a window DC: its handle is this graphics */
    Window window;
    void *bitmap;   /* a memory DC: its handle is the Dc itself */
} Dc;

static Display *display;
static Dc *dcs;
static XErrorHandler previous_handler;

/* An X error on this library's connection does not end the program. */
static int on_x_error(Display *d, XErrorEvent *e)
{
    if (d == display || previous_handler == NULL)
        return 0;
    return previous_handler(d, e);
}

static Display *get_display(void)
{
    if (display == NULL) {
        display = XOpenDisplay(NULL);
        previous_handler = XSetErrorHandler(on_x_error);
    }
    return display;
}

static Dc *new_dc(Window window)
{
    Dc *dc = calloc(1, sizeof(Dc));
    dc->window = window;
    dc->next = dcs;
    dcs = dc;
    return dc;
}

/* The link that points at the DC with this handle, or at the list's end. */
static Dc **find_link(void *handle)
{
    Dc **link;
    for (link = &dcs; *link != NULL; link = &(*link)->next)
        if (*link == handle || ((*link)->graphics != NULL && (*link)->graphics == handle))
            break;
    return link;
}

static Dc *find_dc(void *handle)
{
    return *find_link(handle);
}

/* One colour channel of an X pixel, scaled to 0..255. */
static unsigned int channel(unsigned long pixel, unsigned long mask)
{
    if (mask == 0)
        return 0;
    while (!(mask & 1)) {
        mask >>= 1;
        pixel >>= 1;
    }
    return (unsigned int)((pixel & mask) * 255 / mask);
}

/* ---- user32 ---- */

Window GetDesktopWindow(void)
{
    return DefaultRootWindow(get_display());
}

int IsWindow(Window window)
{
    XWindowAttributes attributes;
    return window != 0 && XGetWindowAttributes(get_display(), window, &attributes) != 0;
}

void *GetWindowDC(Window window)
{
    void *graphics = NULL;
    if (GdipCreateFromXDrawable_linux(window, get_display(), &graphics) != 0)
        return NULL;
    new_dc(window)->graphics = graphics;
    return graphics;
}

int ReleaseDC(Window window, void *hdc)
{
    Dc **link = find_link(hdc), *dc = *link;
    if (dc == NULL)
        return 0;
    *link = dc->next;
    if (dc->graphics != NULL)
        GdipDeleteGraphics(dc->graphics);
    free(dc);
    XFlush(get_display());
    return 1;
}

/* The window repaints: X sends it Expose events for the area. */
int RedrawWindow(Window window, RECT *update, void *region, int flags)
{
    if (update != NULL)
        XClearArea(get_display(), window, update->left, update->top,
                   update->right - update->left, update->bottom - update->top, True);
    else
        XClearArea(get_display(), window, 0, 0, 0, 0, True);
    XFlush(get_display());
    return 1;
}

/* 0 for a top-level window, whose parent is the root. */
Window GetParent(Window window)
{
    Window root, parent, *children = NULL;
    unsigned int count;
    if (!XQueryTree(get_display(), window, &root, &parent, &children, &count))
        return 0;
    if (children != NULL)
        XFree(children);
    return parent == root ? 0 : parent;
}

int GetWindowRect(Window window, RECT *rect)
{
    XWindowAttributes attributes;
    Window child;
    int x, y;
    Display *d = get_display();
    if (!XGetWindowAttributes(d, window, &attributes)
        || !XTranslateCoordinates(d, window, DefaultRootWindow(d), 0, 0, &x, &y, &child))
        return 0;
    rect->left = x;
    rect->top = y;
    rect->right = x + attributes.width;
    rect->bottom = y + attributes.height;
    return 1;
}

/* The deepest window under the point. */
Window WindowFromPoint(POINT point)
{
    Display *d = get_display();
    Window root = DefaultRootWindow(d), window = root, child;
    int x, y;
    while (XTranslateCoordinates(d, root, window, point.x, point.y, &x, &y, &child) && child != None)
        window = child;
    return window;
}

/* Nothing to flash here. */
int FlashWindow(Window window, int invert)
{
    return 0;
}

/* ---- gdi32 ---- */

void *CreateDC(const char *driver, const char *device, const char *output, void *init_data)
{
    return new_dc(DefaultRootWindow(get_display()));
}

void *CreateCompatibleDC(void *hdc)
{
    return new_dc(DefaultRootWindow(get_display()));
}

int DeleteDC(void *hdc)
{
    return ReleaseDC(0, hdc);
}

void *CreateCompatibleBitmap(void *hdc, int width, int height)
{
    void *bitmap = NULL;
    /* as on Windows, an empty size gives a 1x1 bitmap */
    if (width <= 0 || height <= 0)
        width = height = 1;
    if (GdipCreateBitmapFromScan0(width, height, 0, PixelFormat32bppARGB, NULL, &bitmap) != 0)
        return NULL;
    return bitmap;
}

void *SelectObject(void *hdc, void *object)
{
    Dc *dc = find_dc(hdc);
    void *previous;
    if (dc == NULL)
        return NULL;
    previous = dc->bitmap;
    dc->bitmap = object;
    return previous;
}

/* Copies the source window's pixels into the bitmap selected into the destination DC. */
int BitBlt(void *dest, int x_dest, int y_dest, int width, int height,
           void *src, int x_src, int y_src, int rop)
{
    Dc *to = find_dc(dest), *from = find_dc(src);
    XWindowAttributes attributes;
    XImage *image;
    int x0, y0, x1, y1, x, y;
    Display *d = get_display();

    if (to == NULL || from == NULL || to->bitmap == NULL
        || !XGetWindowAttributes(d, from->window, &attributes))
        return 0;

    /* only the part that lies inside the source window */
    x0 = x_src < 0 ? 0 : x_src;
    y0 = y_src < 0 ? 0 : y_src;
    x1 = x_src + width < attributes.width ? x_src + width : attributes.width;
    y1 = y_src + height < attributes.height ? y_src + height : attributes.height;
    if (x1 <= x0 || y1 <= y0)
        return 1;

    image = XGetImage(d, from->window, x0, y0, x1 - x0, y1 - y0, AllPlanes, ZPixmap);
    if (image == NULL)
        return 0;
    for (y = 0; y < y1 - y0; y++) {
        for (x = 0; x < x1 - x0; x++) {
            unsigned long pixel = XGetPixel(image, x, y);
            GdipBitmapSetPixel(to->bitmap, x_dest + x0 - x_src + x, y_dest + y0 - y_src + y,
                               0xFF000000u | channel(pixel, image->red_mask) << 16
                               | channel(pixel, image->green_mask) << 8 | channel(pixel, image->blue_mask));
        }
    }
    XDestroyImage(image);
    return 1;
}

int DeleteObject(void *object)
{
    return GdipDisposeImage(object) == 0;
}
