/*
 * Stand-in for the Windows User32.dll (the input device's part of the host), so that Mono can
 * run Form1.GetIdleTime. Built as a shared object named User32.dll beside ZenvaLia.exe, where
 * Mono looks first. Only GetLastInputInfo is exported, with the LASTINPUTINFO layout that Form1
 * declares. There is no input device to ask, so the last input is reported as now, on the clock
 * of Mono's Environment.TickCount (CLOCK_MONOTONIC in milliseconds): the idle time is zero.
 */
#include <stdint.h>
#include <time.h>

typedef struct {
    uint32_t cbSize;
    uint32_t dwTime;
} LASTINPUTINFO;

int GetLastInputInfo(LASTINPUTINFO *plii)
{
    struct timespec now;

    if (plii == 0 || clock_gettime(CLOCK_MONOTONIC, &now) != 0)
        return 0;
    plii->dwTime = (uint32_t)((uint64_t)now.tv_sec * 1000u + (uint64_t)now.tv_nsec / 1000000u);
    return 1;
}
