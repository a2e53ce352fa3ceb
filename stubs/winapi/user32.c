/*
 * Stand-in for user32.dll PostMessage as MLWChildControl01Class calls it (WM_CLOSE to its
 * own window after it opens the update page). Part of libwinapi.so, mapped by <dllmap>. The
 * windows are Mono's WinForms windows, whose message queues live in the managed runtime, so the
 * message is posted there: through Mono's embedding API (the running mono exports it) to
 * System.Windows.Forms.XplatUI.PostMessage, which queues it for the window's thread as
 * Windows does. Returns nonzero when the message was queued.
 */
#include <stdint.h>
#include <dlfcn.h>

int PostMessage(intptr_t hwnd, unsigned msg, intptr_t wparam, intptr_t lparam)
{
    void *(*image_loaded)(const char *) = dlsym(RTLD_DEFAULT, "mono_image_loaded");
    void *(*class_from_name)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
    void *(*method_from_name)(void *, const char *, int) = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    void *(*invoke)(void *, void *, void **, void **) = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    void *(*unbox)(void *) = dlsym(RTLD_DEFAULT, "mono_object_unbox");
    int32_t message = (int32_t)msg;
    void *args[4] = { &hwnd, &message, &wparam, &lparam };
    void *image, *klass, *method, *result, *exc = 0;

    if (!image_loaded || !class_from_name || !method_from_name || !invoke || !unbox)
        return 0;
    if (!(image = image_loaded("System.Windows.Forms"))
        || !(klass = class_from_name(image, "System.Windows.Forms", "XplatUI"))
        || !(method = method_from_name(klass, "PostMessage", 4)))
        return 0;
    result = invoke(method, 0, args, &exc);
    return !exc && result && *(uint8_t *)unbox(result);
}
