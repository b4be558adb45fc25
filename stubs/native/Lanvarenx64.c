/*
 * Stand-in for Lanvarenx64, the native Lanvaren interface library that 010_Ds50DspUpdate uses to
 * update the DSP firmware of a DS5000 front end. Only the functions on the update path exist.
 *
 * It simulates one interface with one DS5000 front end:
 *  - byte ports (offsets as in HardwareController.cs): what is written is read back; the DSP runs
 *    while the reset port is 1 and then takes a set command flag and clears it again;
 *  - releasing the reset with boot mode 1 starts the flash writer: everything sent afterwards is
 *    the new flash content, and the next InitializeFrontend boots it; the firmware then reports
 *    the version stamped in it as the text "Version=x.y.z" (unchanged when there is no stamp);
 *  - CreateLanvaren powers the device up from the settings (environment variables):
 *      LANVAREN_DEVICE_COUNT  number of interfaces found (default 1; 0 = none)
 *      LANVAREN_DSP_VERSION   firmware version the DSP reports at power-up (default 1.0.0)
 *      LANVAREN_SEND_LOG      if set, a text file that gets one line per port write and send.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define FIFO_PORT 0x00
#define COMMAND_FLAG_PORT 0x04
#define BOOT_MODE_PORT 0x08
#define DSP_RESET_PORT 0x0C
#define PORT_COUNT 0x20

enum { Success = 0, DeviceNotFound = -100, NotActive = -101, InvalidParameter = -106 };

typedef struct {            /* LanvarenApi.DeviceInformation up to Reserved02 */
    char DeviceName[264];
    int DeviceStatus;
    char DriverVersionString[16];
    int InterfaceModel;
    int InterfaceRevision;
    char InterfaceModelName[12];
    unsigned IoBaseAddress;
    int Index;
    unsigned SupportFunction;
    int Reserved02;
} DeviceInformation;

typedef struct {            /* LanvarenApi.BRAROLIX_FrontendInformation */
    int FrontendModel;
    char FrontendModelName[12];
    char FrontendManufacturerName[64];
    char HardwareVersionString[16];
    char FirmwareVersionString[16];
    char CarrierVersionString[16];
    int UnitCount, Reserved02[3];
    int InputChannelCount, ExternalInputChannelCount, SignalOutputChannelCount, Reserved03[1];
    int CBChannelCounts[4], Reserved04[4];
    double MaximumFrequencyRange, SignalOutputFrequencyRange, Reserved11[2];
} FrontendInformation;

typedef struct { int opened; } Handle;

static unsigned char ports[PORT_COUNT];
static char version[16];
static unsigned char *flash;
static size_t flash_len, flash_size;
static int flash_writer;

static const char *setting(const char *name, const char *fallback)
{
    const char *value = getenv(name);
    return (value != NULL && *value != '\0') ? value : fallback;
}

static void log_line(const char *kind, const unsigned char *data, int count, int size)
{
    const char *path = getenv("LANVAREN_SEND_LOG");
    FILE *f = (path != NULL && *path != '\0') ? fopen(path, "a") : NULL;
    if (f == NULL)
        return;
    fputs(kind, f);
    for (int i = 0; i < count; i++) {
        unsigned value = 0;
        memcpy(&value, data + (size_t)i * size, size);
        fprintf(f, " %0*X", size * 2, value);
    }
    fputc('\n', f);
    fclose(f);
}

static int store_sent(const void *data, int count, int size, const char *kind)
{
    size_t bytes = (size_t)count * size;
    log_line(kind, data, count, size);
    if (flash_writer) {
        if (flash_len + bytes > flash_size) {
            flash_size = (flash_len + bytes) * 2;
            flash = realloc(flash, flash_size);
        }
        memcpy(flash + flash_len, data, bytes);
        flash_len += bytes;
    }
    return Success;
}

int LanvarenGetDeviceCount(void)
{
    return atoi(setting("LANVAREN_DEVICE_COUNT", "1"));
}

int LanvarenGetDeviceInformation(int index, DeviceInformation *info)
{
    if (index < 0 || index >= LanvarenGetDeviceCount())
        return DeviceNotFound;
    memset(info, 0, sizeof(*info));
    snprintf(info->DeviceName, sizeof(info->DeviceName), "Lanvaren%d", index);
    info->DeviceStatus = 3;                 /* Connected */
    strcpy(info->DriverVersionString, "stand-in");
    info->InterfaceModel = 0x5000;          /* DS5000 */
    strcpy(info->InterfaceModelName, "DS5000");
    info->Index = index;
    info->SupportFunction = 0x01;           /* Link */
    return Success;
}

void *CreateLanvaren(void)
{
    memset(ports, 0, sizeof(ports));
    ports[DSP_RESET_PORT] = 1;              /* powered up: the DSP runs its firmware */
    snprintf(version, sizeof(version), "%s", setting("LANVAREN_DSP_VERSION", "1.0.0"));
    flash_len = 0;
    flash_writer = 0;
    return calloc(1, sizeof(Handle));
}

void DeleteLanvaren(void *handle)
{
    free(handle);
}

int LanvarenOpen(Handle *handle, const char *deviceName)
{
    for (int i = 0; i < LanvarenGetDeviceCount(); i++) {
        char name[32];
        snprintf(name, sizeof(name), "Lanvaren%d", i);
        if (deviceName != NULL && strcmp(name, deviceName) == 0) {
            handle->opened = 1;
            return Success;
        }
    }
    return DeviceNotFound;
}

int LanvarenClose(Handle *handle)
{
    handle->opened = 0;
    return Success;
}

/* Boots what the flash writer received, then the front end answers again. */
int LanvarenInitializeFrontend(Handle *handle, int option)
{
    if (!handle->opened)
        return NotActive;
    if (flash_writer) {
        for (size_t i = 0; i + 8 < flash_len; i++) {
            if (memcmp(flash + i, "Version=", 8) == 0) {
                size_t n = 0;
                while (n < sizeof(version) - 1 && i + 8 + n < flash_len && flash[i + 8 + n] > ' ' && flash[i + 8 + n] < 0x7f)
                    n++;
                memcpy(version, flash + i + 8, n);
                version[n] = '\0';
                break;
            }
        }
        flash_writer = 0;
    }
    return Success;
}

int BrarolixGetFrontendInformation(Handle *handle, FrontendInformation *info)
{
    if (!handle->opened)
        return NotActive;
    memset(info, 0, sizeof(*info));
    info->FrontendModel = 0x4453 << 16 | 0x5000;  /* DS5000 */
    strcpy(info->FrontendModelName, "DS5000");
    strcpy(info->FrontendManufacturerName, "Lanvarenx64 stand-in");
    strcpy(info->FirmwareVersionString, version);
    return Success;
}

int SoltaToOutpByte(Handle *handle, unsigned port, const unsigned char *data, int count)
{
    if (!handle->opened)
        return NotActive;
    if (port >= PORT_COUNT)
        return InvalidParameter;
    unsigned char line[2];
    for (int i = 0; i < count; i++) {
        int was_running = ports[DSP_RESET_PORT] & 1;
        ports[port] = data[i];
        line[0] = (unsigned char)port;
        line[1] = data[i];
        log_line("out", line, 2, 1);
        if (ports[DSP_RESET_PORT] & 1) {
            if (!was_running && (ports[BOOT_MODE_PORT] & 1)) {
                flash_writer = 1;           /* the flash writer starts with empty flash */
                flash_len = 0;
            }
            ports[COMMAND_FLAG_PORT] = 0;   /* the running DSP takes the command */
        }
    }
    return Success;
}

int SoltaToInpByte(Handle *handle, unsigned port, unsigned char *data, int count)
{
    if (!handle->opened)
        return NotActive;
    if (port >= PORT_COUNT)
        return InvalidParameter;
    memset(data, ports[port], count);
    return Success;
}

/* The simulated DSP answers at once, so the value either matches now or the wait runs out. */
int SoltaToWaitByte(Handle *handle, unsigned port, unsigned char mask, unsigned char value, int timeOutCount, int timeOutResultCode)
{
    if (!handle->opened)
        return NotActive;
    if (port >= PORT_COUNT)
        return InvalidParameter;
    return ((ports[port] & mask) == value) ? Success : timeOutResultCode;
}

int SoltaToSendByte(Handle *handle, const unsigned char *data, int count, int timeOutCount)
{
    return handle->opened ? store_sent(data, count, 1, "byte") : NotActive;
}

int SoltaToSendShort(Handle *handle, const short *data, int count, int timeOutCount)
{
    return handle->opened ? store_sent(data, count, 2, "short") : NotActive;
}

int SoltaToSendLong(Handle *handle, const int *data, int count, int timeOutCount)
{
    return handle->opened ? store_sent(data, count, 4, "long") : NotActive;
}
