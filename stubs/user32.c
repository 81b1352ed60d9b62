/*
 * Stand-in for Windows' user32.dll, which Mono on Linux lacks: only SetForegroundWindow, which
 * the installer's main window calls when it loads. No other window is in front of it here, so it
 * does nothing and reports success. stubs/start builds it into libuser32.so.
 */
int SetForegroundWindow(void *hWnd)
{
    (void)hWnd;
    return 1;
}
