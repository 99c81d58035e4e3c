/*
 * Stand-in for the sensor library (msvcr120d.dll by ordinal, disk.dll and the volume call), for
 * machines without it. Mono maps the program's DllImports here through UsbMonitor.exe.config.
 *
 * Readings come from a text file, SENSORS_FILE (default: sensors.txt in the current folder),
 * re-read at every HWi32_Init and HWi32_ReadDataFromSensor and at each memory, disk and volume
 * call, so a run's input can be changed while it runs. One reading a line:
 *     device | kind | description | value
 * kind is temp, volt, fan, current, power, clock, usage or other for a device's readings (the
 * index the program asks for counts the readings of that kind on that device, from 0); devices
 * are numbered in the order they first appear. The device "-" holds the machine-wide values:
 * memory (total MB), vram (KB, one line per GPU in order), volume (0..100) and disk (drive
 * temperatures, in order). Lines starting with # are ignored. An index with no reading returns 0
 * and leaves the description buffer as it was.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_LINES 2048
#define FIELD 128

typedef struct { char dev[FIELD], kind[16], desc[FIELD]; double value; } reading;

static reading readings[MAX_LINES];
static int count;
static char devices[64][FIELD];
static int ndev;

static void trim(char *s)
{
    char *p = s;
    while (*p == ' ' || *p == '\t') p++;
    memmove(s, p, strlen(p) + 1);
    for (int n = strlen(s); n > 0 && strchr(" \t\r\n", s[n - 1]); n--) s[n - 1] = 0;
}

static void load(void)
{
    const char *path = getenv("SENSORS_FILE");
    FILE *f = fopen(path && *path ? path : "sensors.txt", "r");
    char line[512];
    count = 0;
    ndev = 0;
    if (!f) return;
    while (count < MAX_LINES && fgets(line, sizeof line, f)) {
        char *fields[4];
        int n = 0;
        char *save = NULL;
        if (line[0] == '#') continue;
        for (char *t = strtok_r(line, "|", &save); t && n < 4; t = strtok_r(NULL, "|", &save)) fields[n++] = t;
        if (n < 4) continue;
        reading *r = &readings[count++];
        for (int i = 0; i < 3; i++) trim(fields[i]);
        snprintf(r->dev, FIELD, "%s", fields[0]);
        snprintf(r->kind, sizeof r->kind, "%s", fields[1]);
        snprintf(r->desc, FIELD, "%s", fields[2]);
        r->value = atof(fields[3]);
        int known = strcmp(r->dev, "-") == 0;
        for (int d = 0; d < ndev && !known; d++) known = strcmp(devices[d], r->dev) == 0;
        if (!known && ndev < 64) snprintf(devices[ndev++], FIELD, "%s", r->dev);
    }
    fclose(f);
}

/* The index-th reading of this kind on device dev ("-" for the machine-wide ones), or NULL. */
static reading *find(const char *dev, const char *kind, int index)
{
    for (int i = 0; i < count; i++)
        if (strcmp(readings[i].dev, dev) == 0 && strcmp(readings[i].kind, kind) == 0 && index-- == 0)
            return &readings[i];
    return NULL;
}

static double get(int sensor, int index, const char *kind, char *desc, int size)
{
    reading *r = sensor >= 0 && sensor < ndev ? find(devices[sensor], kind, index) : NULL;
    if (r && desc && size > 0) snprintf(desc, size, "%s", r->desc);
    return r ? r->value : 0;
}

static double system_value(const char *kind, int index)
{
    load();
    reading *r = find("-", kind, index);
    return r ? r->value : -1;
}

int HWi32_Init(int code) { load(); return 1; }
int HWi32_DeInit(void) { return 0; }
int HWi32_GetMemoryTotalSize(void) { return (int)system_value("memory", 0); }
int HWi32_GetVideoMemorySize(int gpu) { return (int)system_value("vram", gpu); }
int HWi32_GetNumberOfDetectedSensors(void) { return ndev; }
void HWi32_ReadDataFromSensor(int sensor) { load(); }

void HWi32_GetSensorName(int sensor, char *desc, int size)
{
    if (size > 0) snprintf(desc, size, "%s", sensor >= 0 && sensor < ndev ? devices[sensor] : "");
}

double HWi32_GetTemperature(int s, int i, char *d, int n) { return get(s, i, "temp", d, n); }
double HWi32_GetVoltage(int s, int i, char *d, int n) { return get(s, i, "volt", d, n); }
int HWi32_GetFan(int s, int i, char *d, int n) { return (int)get(s, i, "fan", d, n); }
double HWi32_GetCurrent(int s, int i, char *d, int n) { return get(s, i, "current", d, n); }
double HWi32_GetPower(int s, int i, char *d, int n) { return get(s, i, "power", d, n); }
double HWi32_GetClock(int s, int i, char *d, int n) { return get(s, i, "clock", d, n); }
double HWi32_GetUsage(int s, int i, char *d, int n) { return get(s, i, "usage", d, n); }

double HWi32_GetOther(int s, int i, char *d, int n, char *unit, int unitSize)
{
    if (unit && unitSize > 0) unit[0] = 0;
    return get(s, i, "other", d, n);
}

/* disk.dll: the number of drive temperatures, and one of them by index. */
int InitDiskTemp(void) { int n = 0; load(); while (find("-", "disk", n)) n++; return n; }
int GetDiskTemp(int index) { return (int)system_value("disk", index); }

/* The master volume, returned as the two 16-bit channel levels of the wave-out volume call; the
 * level is rounded up, so that the caller's whole percentage is the file's. */
int waveOutGetVolume(void *device, unsigned int *volume)
{
    double v = system_value("volume", 0);
    if (v < 0) return 1;
    double exact = v * 0xFFFF / 100;
    unsigned int level = (unsigned int)exact;
    if (level < exact) level++;
    *volume = level | (level << 16);
    return 0;
}
