/*
 * Stand-in for the Windows user32.dll window functions the program calls (Linux has no user32).
 * Mono loads this library in place of user32.dll when it is found as libuser32.so beside the
 * program. The program registers two handlers (User32StubSetHandlers); SendMessage and ShowWindow
 * pass their calls to them so they reach the program's own windows. There are no other windows
 * to find and no window caption to flash, so FindWindow finds none and FlashWindowEx does nothing.
 * Build: gcc -shared -fPIC -o libuser32.so user32.c
 */
#include <stdint.h>

typedef intptr_t (*send_message_handler)(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam);
typedef int (*show_window_handler)(intptr_t hwnd, int cmd);

static send_message_handler send_message;
static show_window_handler show_window;

void User32StubSetHandlers(send_message_handler send, show_window_handler show)
{
    send_message = send;
    show_window = show;
}

intptr_t SendMessageW(intptr_t hwnd, unsigned int msg, intptr_t wparam, intptr_t lparam)
{
    return send_message ? send_message(hwnd, (int)msg, wparam, lparam) : 0;
}

int ShowWindow(intptr_t hwnd, int cmd)
{
    return show_window ? show_window(hwnd, cmd) : 0;
}

intptr_t FindWindowW(const uint16_t *class_name, const uint16_t *window_name)
{
    (void)class_name;
    (void)window_name;
    return 0;
}

int FlashWindowEx(const void *info)
{
    (void)info;
    return 0;
}
