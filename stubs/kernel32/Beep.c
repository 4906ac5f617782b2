/* Stand-in for the Beep call of Windows' kernel32.dll (the PC speaker), which Linux lacks.
   Mono loads it as libkernel32.so for DllImport("kernel32.dll"). It rings the terminal bell
   on standard error and counts the calls, so a run or a test can see that a beep was asked for. */
#include <stdio.h>

static unsigned beeps;

int Beep(unsigned frequency, unsigned milliseconds)
{
    beeps++;
    fprintf(stderr, "\aBeep %u Hz %u ms\n", frequency, milliseconds);
    return 1;
}

unsigned BeepCount(void)
{
    return beeps;
}
