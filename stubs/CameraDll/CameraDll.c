/*
 * CameraDll.c - a Linux/Mono stand-in for the Windows screen-capture library CameraDll.dll's
 * CameraSubArea.  Built as libCameraDll.so beside the exe; [DllImport("CameraDll.dll")] finds it.
 *
 * int CameraSubArea(void *handle): the user drags a rectangle with the left button (a plain click
 * takes the whole screen; Escape or the right button cancels).  The area is captured to a temporary
 * BMP and put on the program's OWN clipboard through Mono's embedding API, as
 *     Clipboard.SetDataObject(new DataObject(new Bitmap(new Bitmap(file))), true)
 * Returns 1 (TRUE) on success, 0 on cancel or failure.  The handle is unused.  The mono_* symbols
 * are left unresolved at link time: they bind to the running /usr/bin/mono, which exports them.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/cursorfont.h>
#include <X11/keysym.h>
#include <mono/jit/jit.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/debug-helpers.h>
#include <mono/metadata/threads.h>

/* Let the user pick an area. Returns 1 with the rectangle, 0 on cancel. */
static int pick_area(Display *dpy, Window root, int *rx, int *ry, int *rw, int *rh)
{
    int sw = DisplayWidth(dpy, DefaultScreen(dpy)), sh = DisplayHeight(dpy, DefaultScreen(dpy));
    Cursor cur = XCreateFontCursor(dpy, XC_crosshair);
    XGCValues gv;
    GC gc;
    int i, ok = -1, down = 0, drawn = 0, x0 = 0, y0 = 0, x1 = 0, y1 = 0, dx = 0, dy = 0;

    /* the pointer may still be held (e.g. a menu click): retry for ~2 s */
    for (i = 0; i < 200; i++) {
        if (XGrabPointer(dpy, root, False, ButtonPressMask | ButtonReleaseMask | PointerMotionMask,
                         GrabModeAsync, GrabModeAsync, None, cur, CurrentTime) == GrabSuccess)
            break;
        usleep(10000);
    }
    if (i == 200) { XFreeCursor(dpy, cur); return 0; }
    for (i = 0; i < 200; i++)
        if (XGrabKeyboard(dpy, root, False, GrabModeAsync, GrabModeAsync, CurrentTime) == GrabSuccess)
            break;
        else usleep(10000);

    gv.function = GXxor;
    gv.foreground = WhitePixel(dpy, DefaultScreen(dpy)) ^ BlackPixel(dpy, DefaultScreen(dpy));
    gv.subwindow_mode = IncludeInferiors;   /* draw over the windows, not under them */
    gc = XCreateGC(dpy, root, GCFunction | GCForeground | GCSubwindowMode, &gv);

    /* XOR band from (x0,y0) to the drawn corner (dx,dy); drawing it twice erases it */
#define RECT() XDrawRectangle(dpy, root, gc, x0 < dx ? x0 : dx, y0 < dy ? y0 : dy, \
                              abs(dx - x0), abs(dy - y0))
    while (ok < 0) {
        XEvent ev;
        XNextEvent(dpy, &ev);
        switch (ev.type) {
        case KeyPress:
            if (XLookupKeysym(&ev.xkey, 0) == XK_Escape) ok = 0;
            break;
        case ButtonPress:
            if (ev.xbutton.button == Button3) ok = 0;
            else if (ev.xbutton.button == Button1) {
                down = 1;
                x0 = x1 = dx = ev.xbutton.x_root, y0 = y1 = dy = ev.xbutton.y_root;
            }
            break;
        case MotionNotify:
            if (!down) break;
            while (XCheckTypedEvent(dpy, MotionNotify, &ev)) ;   /* only the latest */
            if (drawn) RECT();
            dx = x1 = ev.xmotion.x_root, dy = y1 = ev.xmotion.y_root;
            RECT();
            XFlush(dpy);
            drawn = 1;
            break;
        case ButtonRelease:
            if (down && ev.xbutton.button == Button1) {
                x1 = ev.xbutton.x_root, y1 = ev.xbutton.y_root, ok = 1;
            }
            break;
        }
    }
    if (drawn) RECT();   /* erase the band */
#undef RECT
    XUngrabKeyboard(dpy, CurrentTime), XUngrabPointer(dpy, CurrentTime);
    XFreeGC(dpy, gc), XFreeCursor(dpy, cur);
    XSync(dpy, False);
    if (!ok) return 0;

    *rx = x0 < x1 ? x0 : x1, *ry = y0 < y1 ? y0 : y1;
    *rw = abs(x1 - x0), *rh = abs(y1 - y0);
    if (*rw < 3 || *rh < 3) { *rx = 0; *ry = 0; *rw = sw; *rh = sh; }   /* plain click */
    return 1;
}

static void put16(unsigned char *p, unsigned v) { p[0] = v; p[1] = v >> 8; }
static void put32(unsigned char *p, unsigned v) { put16(p, v); put16(p + 2, v >> 16); }

/* 8-bit value of the colour component selected by mask */
static unsigned chan(unsigned long px, unsigned long mask)
{
    int shift = 0, bits = 0;
    unsigned long v;
    if (!mask) return 0;
    while (!((mask >> shift) & 1)) shift++;
    while ((mask >> (shift + bits)) & 1) bits++;
    v = (px & mask) >> shift;
    return bits >= 8 ? (unsigned)(v >> (bits - 8)) : (unsigned)(v * 255 / ((1UL << bits) - 1));
}

/* Capture the area and write it as a 24-bit bottom-up BMP. Returns 1 on success.
   Assumes a TrueColor/DirectColor visual (depth 15/16/24/32, as Xvfb's default). */
static int capture_bmp(Display *dpy, Window root, int x, int y, int w, int h, const char *path)
{
    int scr = DefaultScreen(dpy), stride = (w * 3 + 3) & ~3, r, c, ok;
    Visual *vis = DefaultVisual(dpy, scr);
    unsigned char *buf;
    XImage *im = XGetImage(dpy, root, x, y, w, h, AllPlanes, ZPixmap);
    FILE *f;
    if (!im) return 0;
    buf = calloc(1, 54 + (size_t)stride * h);
    memcpy(buf, "BM", 2);
    put32(buf + 2, 54 + stride * h);
    put32(buf + 10, 54);
    put32(buf + 14, 40);
    put32(buf + 18, w);
    put32(buf + 22, h);                /* positive height: bottom-up rows */
    put16(buf + 26, 1);
    put16(buf + 28, 24);
    put32(buf + 34, stride * h);       /* resolution fields stay 0 */
    for (r = 0; r < h; r++) {
        unsigned char *row = buf + 54 + (size_t)stride * (h - 1 - r);
        for (c = 0; c < w; c++) {
            unsigned long px = XGetPixel(im, c, r);
            row[3 * c] = chan(px, vis->blue_mask);
            row[3 * c + 1] = chan(px, vis->green_mask);
            row[3 * c + 2] = chan(px, vis->red_mask);
        }
    }
    XDestroyImage(im);
    f = fopen(path, "wb");
    ok = f && fwrite(buf, 1, 54 + (size_t)stride * h, f) == 54 + (size_t)stride * h;
    if (f && fclose(f) != 0) ok = 0;
    free(buf);
    return ok;
}

struct find { const char *name; MonoImage *image; };

static void find_cb(void *assembly, void *user)
{
    struct find *fd = user;
    MonoImage *im = mono_assembly_get_image(assembly);
    if (!fd->image && im && !strcmp(mono_image_get_name(im), fd->name)) fd->image = im;
}

/* An already loaded assembly's image, by simple name ("System.Drawing"). */
static MonoImage *find_image(const char *name)
{
    struct find fd = { name, mono_image_loaded(name) };
    if (!fd.image) mono_assembly_foreach(find_cb, &fd);
    return fd.image;
}

/* Invoke a method found by description ("Class:Name(args)"); *ok = 0 on any failure. */
static void call(MonoClass *k, const char *desc, void *obj, void **args, int *ok)
{
    MonoMethodDesc *d = mono_method_desc_new(desc, 1);
    MonoMethod *m = d ? mono_method_desc_search_in_class(d, k) : NULL;
    MonoObject *exc = NULL;
    if (d) mono_method_desc_free(d);
    if (!*ok || !m) { *ok = 0; return; }
    mono_runtime_invoke(m, obj, args, &exc);   /* managed exceptions land in exc */
    if (exc) *ok = 0;
}

/* Clipboard.SetDataObject(new DataObject(new Bitmap(new Bitmap(path))), true) */
static int to_clipboard(const char *path)
{
    MonoDomain *dom = mono_domain_get();
    MonoImage *draw, *forms;
    MonoClass *kbmp, *kimg, *kdata, *kclip;
    MonoObject *file, *copy, *data;
    MonoBoolean keep = 1;
    void *args[2];
    int ok = 1;

    if (!dom) mono_thread_attach(dom = mono_get_root_domain());
    draw = find_image("System.Drawing");
    forms = find_image("System.Windows.Forms");
    if (!dom || !draw || !forms) return 0;
    kbmp = mono_class_from_name(draw, "System.Drawing", "Bitmap");
    kimg = mono_class_from_name(draw, "System.Drawing", "Image");
    kdata = mono_class_from_name(forms, "System.Windows.Forms", "DataObject");
    kclip = mono_class_from_name(forms, "System.Windows.Forms", "Clipboard");
    if (!kbmp || !kimg || !kdata || !kclip) return 0;

    file = mono_object_new(dom, kbmp);
    args[0] = mono_string_new(dom, path);
    call(kbmp, "System.Drawing.Bitmap:.ctor(string)", file, args, &ok);
    copy = mono_object_new(dom, kbmp);   /* a copy that does not depend on the file */
    args[0] = file;
    call(kbmp, "System.Drawing.Bitmap:.ctor(System.Drawing.Image)", copy, args, &ok);
    call(kimg, "System.Drawing.Image:Dispose()", file, NULL, &ok);
    data = mono_object_new(dom, kdata);
    args[0] = copy;
    call(kdata, "System.Windows.Forms.DataObject:.ctor(object)", data, args, &ok);
    args[0] = data;
    args[1] = &keep;
    call(kclip, "System.Windows.Forms.Clipboard:SetDataObject(object,bool)", NULL, args, &ok);
    return ok;
}

int CameraSubArea(void *handle)
{
    char path[] = "/tmp/CameraDll-XXXXXX";
    Display *dpy = XOpenDisplay(NULL);   /* our own connection, not Mono's */
    Window root;
    int x, y, w, h, fd, ok;
    (void)handle;

    if (!dpy) return 0;
    root = DefaultRootWindow(dpy);
    if (!pick_area(dpy, root, &x, &y, &w, &h)) { XCloseDisplay(dpy); return 0; }
    if ((fd = mkstemp(path)) < 0) { XCloseDisplay(dpy); return 0; }
    close(fd);
    ok = capture_bmp(dpy, root, x, y, w, h, path);
    XCloseDisplay(dpy);
    if (ok) ok = to_clipboard(path);
    unlink(path);
    return ok ? 1 : 0;
}
