/* Stand-in for the Windows API calls the program makes through P/Invoke (kernel32, user32).
   Under Mono, src/app.config maps kernel32.dll and user32.dll to this library. Each call answers
   as Windows does when nothing is there to change: no power management, no window to flash or
   scroll, no device notifications. */
#define ES_CONTINUOUS 0x80000000u

static unsigned int ausfuehrungszustand = ES_CONTINUOUS;

/* Returns the previous state; a state with ES_CONTINUOUS stays until the next such call. */
unsigned int SetThreadExecutionState(unsigned int esFlags)
{
	unsigned int vorher = ausfuehrungszustand;
	if (esFlags & ES_CONTINUOUS)
		ausfuehrungszustand = esFlags;
	return vorher;
}

/* No window takes the message: 0, what a processed WM_VSCROLL returns. */
int SendMessage(void *hWnd, int wMsg, int wParam, int lParam)
{
	return 0;
}

/* The caption was not active before the call. */
long long FlashWindow(void *hwnd, int invert)
{
	return 0;
}

/* A handle that stands for the registration; UnregisterDeviceNotification accepts it. */
static int registrierung;

void *RegisterDeviceNotification(void *hRecipient, void *NotificationFilter, unsigned int Flags)
{
	return &registrierung;
}

unsigned int UnregisterDeviceNotification(void *hHandle)
{
	return hHandle == &registrierung;
}
