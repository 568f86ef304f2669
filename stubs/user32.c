/* Stand-in for the two user32.dll window-menu functions MainForm calls, which Mono lacks.
   Built with gcc into libuser32.so beside the program's exe; there is no window menu to change. */
void *GetSystemMenu(void *hWnd, int bRevert) { return hWnd; }
int EnableMenuItem(void *hMenu, int wIDEnableItem, int wEnable) { return 0; }
