/*
 * Stand-in for DS5000Access.dll, the unit's hardware access library that 006_DS5000Main calls
 * through DS5000AccessApi (Create/Close, SoltaTo*, BraroLix*, the three throughput calls).
 *
 * It simulates one DS5000 unit:
 *  - SoltaToSet stores the command's values under its leading words (group, channel, item; or
 *    group, item for a 3-word command); SoltaToRead* and SoltaToWrite* use the same keys, so what
 *    is set or written is read back (zeros before). The numbers are not interpreted: they mean
 *    what the senders (006, 002's DS50* enums) give them.
 *  - byte ports (SoltaToOutpByte/SoltaToInpShort, 16-bit little endian reads): what is written is
 *    read back; at Create they hold the power source (96: AC and battery), the unit temperatures
 *    (52: 25 degC), no power interlock (0x6c) and the frame link (0xc4: connected).
 *  - BraroLix commands (RenveLin.CommonDefine50.BrarolixCommand numbers): values set under
 *    (command, first argument) are read back under the same key (DS name 300 -> 301, fan 312 ->
 *    311); the identity reads (unit count, channel counts, battery unit) come from the settings
 *    below, versions, unit names and the maximum frequency range are fixed; monitor (10000), record
 *    (401) and stop (10001) drive the recording state (500), elapsed time (503), file path (504) and
 *    levels (505/506); a recording never stops by itself (501: Normal); markers (612) are counted (508).
 *  - throughput: while throughput is started (102) or the unit monitors/records, each call returns
 *    up to THROUGHPUT_BLOCK samples per channel, but no more than the requested count, from the
 *    requested address, a sine per channel (channel c makes c + 1 cycles per 256 samples), and
 *    advances the address (9904). The request (the first number the PC sends, datLen; 006 sizes the
 *    other outputs by it) also bounds the channels: the mounted ones, at most that many. The
 *    caller's data buffer must hold those channels x the requested count; the other outputs are
 *    per channel.
 *
 * Settings (environment variables, read at Create):
 *    DS5000ACCESS_UNIT_COUNT        units in the frame (default 2)
 *    DS5000ACCESS_INPUT_CHANNELS    mounted input channels (default 8, at most 48)
 *    DS5000ACCESS_EXTERNAL_CHANNELS mounted external (revolution) channels (default 2, at most 4)
 *    DS5000ACCESS_BATTERY_UNIT      1 when the battery unit is fitted (default 1)
 */
#include <math.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define MAX_ENTRIES 512
#define MAX_VALUES 64
#define STRING_LENGTH 256
#define PORT_BYTES 0x10000
#define MAX_CHANNELS 48
#define THROUGHPUT_BLOCK 256
#define SAMPLE_AMPLITUDE (1 << 22)              /* half of the 24-bit full scale */
#define VOLT_PER_COUNT (10.0f / (1 << 23))
#define RECORDABLE_SECONDS 36000

enum { Success = 0, InvalidPointer = -500003 };
enum { Stop = 0, Monitor = 1, Record = 2 };   /* RecordingState */

/* BrarolixCommand numbers that the unit itself answers or acts on */
enum {
    ConnectHardware = 100, DisconnectHardware = 101, StartThroughput = 102, StopThroughput = 103,
    Reboot = 110, GetMountedInputChannelCount = 202, GetMountedExternalChannelCount = 203,
    GetMountedSignalOutputChannelCount = 204, GetMaxFrequencyRange = 205, GetUnitCount = 206,
    GetFpgaVersion = 208, GetDspVersion = 209, GetUnitModelName = 213, GetUnitVersion = 214,
    GetBatteryUnitStatus = 215, SetDSName = 300, GetDSName = 301, GetFanOperationState = 311,
    SetFanOperationState = 312, StartRecording = 401, GetRecordingState = 500,
    GetRecordingStopState = 501, GetRecordableTime = 502, GetRecordingElapsedTime = 503,
    GetRecordingFilePath = 504, GetInstInputValue = 505, GetHoldInputValue = 506,
    GetRecordingMarkerCount = 508, SetSaveDriveName = 611, AddRecordingMarker = 612,
    GetThroughputRemainingDataCount = 9904, StartMonitor = 10000, StopMonitor = 10001
};

typedef struct {            /* a SoltaTo key and its values */
    int used, key_length, count, is_float;
    uint16_t key[3];
    int32_t values[MAX_VALUES];
} Entry;

typedef struct {            /* a BraroLix (command, argument) and what was set under it */
    int used, count, is_float;
    int32_t command, argument;
    int32_t values[MAX_VALUES];
    float float_value;
    char text[STRING_LENGTH];
} Item;

typedef struct {
    int unit_count, input_channels, external_channels, battery_unit;
    int throughput, state, marker_count, file_number;
    struct timespec record_start;
    uint64_t address, direct_address;
    char file_path[STRING_LENGTH];
    uint8_t ports[PORT_BYTES];
    Entry entries[MAX_ENTRIES];
    Item items[MAX_ENTRIES];
} Unit;

static int setting(const char *name, int fallback, int maximum)
{
    const char *text = getenv(name);
    int value = text ? atoi(text) : fallback;
    return value < 0 ? 0 : value > maximum ? maximum : value;
}

static void put_short(Unit *u, uint32_t port, int16_t value)
{
    u->ports[port & (PORT_BYTES - 1)] = (uint8_t)(value & 0xFF);
    u->ports[(port + 1) & (PORT_BYTES - 1)] = (uint8_t)((uint16_t)value >> 8);
}

void *Create(void)
{
    Unit *u = calloc(1, sizeof(Unit));
    if (!u) return NULL;
    u->unit_count = setting("DS5000ACCESS_UNIT_COUNT", 2, 10);
    u->input_channels = setting("DS5000ACCESS_INPUT_CHANNELS", 8, MAX_CHANNELS);
    u->external_channels = setting("DS5000ACCESS_EXTERNAL_CHANNELS", 2, 4);
    u->battery_unit = setting("DS5000ACCESS_BATTERY_UNIT", 1, 1);
    put_short(u, 96, u->battery_unit ? 0x05 : 0x01);   /* AC (bit 0), battery (bit 2) */
    for (int i = 0; i < 2 * u->unit_count; i++)          /* 25 degC: 400 sixteenths, << 4 */
        put_short(u, (i < 4 ? 52 : 128 - 8) + 2 * i, 400 << 4);
    put_short(u, 0x6c, 0x01);
    put_short(u, 0xc4, 0x02);
    return u;
}

void Close(void *handle)
{
    free(handle);
}

/* No other program shares the simulated unit: locking only checks the handle. */
int SoltaToLock(void *handle)
{
    return handle ? Success : InvalidPointer;
}

int SoltaToUnLock(void *handle)
{
    return handle ? Success : InvalidPointer;
}

/* ---- SoltaTo store ---- */

static Entry *find_entry(Unit *u, const uint16_t *key, int key_length, int create)
{
    Entry *free_entry = NULL;
    for (int i = 0; i < MAX_ENTRIES; i++) {
        Entry *e = &u->entries[i];
        if (!e->used) { if (!free_entry) free_entry = e; continue; }
        if (e->key_length == key_length && memcmp(e->key, key, key_length * sizeof(uint16_t)) == 0)
            return e;
    }
    if (!create || !free_entry) return NULL;
    free_entry->used = 1;
    free_entry->key_length = key_length;
    memcpy(free_entry->key, key, key_length * sizeof(uint16_t));
    return free_entry;
}

/* 4 words or more: group, channel, item, values...; 3 words: group, item, value. */
static int key_length_of(int command_length)
{
    return command_length >= 4 ? 3 : command_length >= 2 ? 2 : command_length;
}

static Entry *entry_for_read(Unit *u, const uint16_t *command, int command_length)
{
    Entry *e = command_length >= 3 ? find_entry(u, command, 3, 0) : NULL;
    return e ? e : find_entry(u, command, command_length >= 2 ? 2 : command_length, 0);
}

int SoltaToSet(void *handle, const uint16_t *command, int command_length)
{
    Unit *u = handle;
    if (!u || !command || command_length < 1) return InvalidPointer;
    int key_length = key_length_of(command_length);
    Entry *e = find_entry(u, command, key_length, 1);
    if (!e) return Success;
    e->is_float = 0;
    e->count = 0;
    for (int i = key_length; i < command_length && e->count < MAX_VALUES; i++)
        e->values[e->count++] = command[i];
    return Success;
}

static int write_values(Unit *u, const uint16_t *command, int command_length, const void *data, int length, int is_float)
{
    if (!u || !command || command_length < 1 || (length > 0 && !data)) return InvalidPointer;
    Entry *e = find_entry(u, command, command_length >= 3 ? 3 : command_length, 1);
    if (!e) return Success;
    e->is_float = is_float;
    e->count = length < MAX_VALUES ? length : MAX_VALUES;
    memcpy(e->values, data, e->count * sizeof(int32_t));
    return Success;
}

int SoltaToWriteLong(void *handle, const uint16_t *command, int command_length, const int32_t *data, int length)
{
    return write_values(handle, command, command_length, data, length, 0);
}

int SoltaToWriteFloat(void *handle, const uint16_t *command, int command_length, const float *data, int length)
{
    return write_values(handle, command, command_length, data, length, 1);
}

static double entry_value(const Entry *e, int i)
{
    if (!e || i >= e->count) return 0;
    if (e->is_float) { float f; memcpy(&f, &e->values[i], sizeof f); return f; }
    return e->values[i];
}

int SoltaToReadShort(void *handle, const uint16_t *command, int command_length, int16_t *data, int length)
{
    if (!handle || !command || !data) return InvalidPointer;
    Entry *e = entry_for_read(handle, command, command_length);
    for (int i = 0; i < length; i++) data[i] = (int16_t)entry_value(e, i);
    return Success;
}

int SoltaToReadLong(void *handle, const uint16_t *command, int command_length, int32_t *data, int length)
{
    if (!handle || !command || !data) return InvalidPointer;
    Entry *e = entry_for_read(handle, command, command_length);
    for (int i = 0; i < length; i++) data[i] = (int32_t)entry_value(e, i);
    return Success;
}

int SoltaToReadFloat(void *handle, const uint16_t *command, int command_length, float *data, int length)
{
    if (!handle || !command || !data) return InvalidPointer;
    Entry *e = entry_for_read(handle, command, command_length);
    for (int i = 0; i < length; i++) data[i] = (float)entry_value(e, i);
    return Success;
}

/* Nothing is queued for a plain receive (no TEDS sensor answers). */
int SoltaToReceiveShort(void *handle, int16_t *data, int length, int timeout_count)
{
    (void)timeout_count;
    if (!handle || !data) return InvalidPointer;
    memset(data, 0, length * sizeof(int16_t));
    return Success;
}

int SoltaToReceiveLong(void *handle, int32_t *data, int length, int timeout_count)
{
    (void)timeout_count;
    if (!handle || !data) return InvalidPointer;
    memset(data, 0, length * sizeof(int32_t));
    return Success;
}

int SoltaToInpShort(void *handle, uint32_t port, int16_t *data, int length)
{
    Unit *u = handle;
    if (!u || !data) return InvalidPointer;
    for (int i = 0; i < length; i++) {
        uint32_t p = port + 2 * i;
        data[i] = (int16_t)(u->ports[p & (PORT_BYTES - 1)] | (u->ports[(p + 1) & (PORT_BYTES - 1)] << 8));
    }
    return Success;
}

int SoltaToOutpByte(void *handle, uint32_t port, const uint8_t *data, int length)
{
    Unit *u = handle;
    if (!u || !data) return InvalidPointer;
    for (int i = 0; i < length; i++) u->ports[(port + i) & (PORT_BYTES - 1)] = data[i];
    return Success;
}

/* ---- BraroLix commands ---- */

static Item *find_item(Unit *u, int32_t command, int32_t argument, int create)
{
    Item *free_item = NULL;
    for (int i = 0; i < MAX_ENTRIES; i++) {
        Item *it = &u->items[i];
        if (!it->used) { if (!free_item) free_item = it; continue; }
        if (it->command == command && it->argument == argument) return it;
    }
    if (!create || !free_item) return NULL;
    free_item->used = 1;
    free_item->command = command;
    free_item->argument = argument;
    return free_item;
}

/* A read finds what was set under its own number, or under the set command it pairs with. */
static Item *item_for_read(Unit *u, const int32_t *command, int command_length)
{
    int32_t number = command[0] == GetDSName ? SetDSName
                   : command[0] == GetFanOperationState ? SetFanOperationState : command[0];
    return find_item(u, number, command_length > 1 ? command[1] : 0, 0);
}

static double elapsed_seconds(const Unit *u)
{
    struct timespec now;
    if (u->state != Record) return 0;
    clock_gettime(CLOCK_MONOTONIC, &now);
    return (now.tv_sec - u->record_start.tv_sec) + (now.tv_nsec - u->record_start.tv_nsec) / 1e9;
}

int BraroLixSet(void *handle, const int32_t *command, int command_length)
{
    Unit *u = handle;
    if (!u || !command || command_length < 1) return InvalidPointer;
    switch (command[0]) {
    case ConnectHardware: return Success;
    case DisconnectHardware: u->throughput = 0; u->state = Stop; return Success;
    case StartThroughput: u->throughput = 1; return Success;
    case StopThroughput: u->throughput = 0; return Success;
    case Reboot: u->throughput = 0; u->state = Stop; return Success;
    case StartMonitor:
        if (u->state == Stop) u->state = Monitor;
        return Success;
    case StopMonitor: u->state = Stop; return Success;
    case StartRecording: {
        Item *drive = find_item(u, SetSaveDriveName, 0, 0);
        u->state = Record;
        u->marker_count = 0;
        clock_gettime(CLOCK_MONOTONIC, &u->record_start);
        snprintf(u->file_path, sizeof u->file_path, "%.200sDS5000Recording\\DS5000_%04d_001.orf",
                 drive ? drive->text : "", ++u->file_number);
        return Success;
    }
    }
    /* anything else: [command, value] or [command, argument, values...] is kept for reading back */
    if (command_length < 2) return Success;
    int first = command_length == 2 ? 1 : 2;
    Item *it = find_item(u, command[0], command_length == 2 ? 0 : command[1], 1);
    if (!it) return Success;
    it->is_float = 0;
    it->count = 0;
    for (int i = first; i < command_length && it->count < MAX_VALUES; i++) it->values[it->count++] = command[i];
    return Success;
}

int BraroLixSetFloat(void *handle, const int32_t *command, int command_length, float value)
{
    Unit *u = handle;
    if (!u || !command || command_length < 1) return InvalidPointer;
    Item *it = find_item(u, command[0], command_length > 1 ? command[1] : 0, 1);
    if (it) { it->is_float = 1; it->float_value = value; it->count = 1; }
    return Success;
}

int BraroLixSetString(void *handle, const int32_t *command, int command_length, const char *value)
{
    Unit *u = handle;
    if (!u || !command || command_length < 1 || !value) return InvalidPointer;
    if (command[0] == AddRecordingMarker && u->state == Record) u->marker_count++;
    Item *it = find_item(u, command[0], command_length > 1 ? command[1] : 0, 1);
    if (it) snprintf(it->text, sizeof it->text, "%s", value);
    return Success;
}

static double stored_number(Unit *u, const int32_t *command, int command_length, int i)
{
    Item *it = item_for_read(u, command, command_length);
    if (!it) return 0;
    if (it->is_float) return i == 0 ? it->float_value : 0;
    return i < it->count ? it->values[i] : 0;
}

static double read_number(Unit *u, const int32_t *command, int command_length, int i)
{
    int argument = command_length > 1 ? command[1] : 0;
    if (i > 0) return stored_number(u, command, command_length, i);
    switch (command[0]) {
    case GetMountedInputChannelCount: return u->input_channels;
    case GetMountedExternalChannelCount: return u->external_channels;
    case GetMountedSignalOutputChannelCount: return 0;
    case GetMaxFrequencyRange: return 40000.0;
    case GetUnitCount: return u->unit_count;
    case GetBatteryUnitStatus: return u->battery_unit;
    case GetRecordingState: return u->state;
    case GetRecordingStopState: return 0;
    case GetRecordableTime: return RECORDABLE_SECONDS - (uint64_t)elapsed_seconds(u);
    case GetRecordingElapsedTime: return (uint64_t)elapsed_seconds(u);
    case GetInstInputValue:
    case GetHoldInputValue:
        return u->state != Stop && argument < u->input_channels ? (double)SAMPLE_AMPLITUDE / (1 << 23) : 0;
    case GetRecordingMarkerCount: return u->marker_count;
    case GetThroughputRemainingDataCount: return (double)u->address;
    }
    return stored_number(u, command, command_length, i);
}

int BraroLixReadInt32(void *handle, const int32_t *command, int command_length, int32_t *data, int length)
{
    if (!handle || !command || command_length < 1 || !data) return InvalidPointer;
    for (int i = 0; i < length; i++) data[i] = (int32_t)read_number(handle, command, command_length, i);
    return Success;
}

int BraroLixReadUInt64(void *handle, const int32_t *command, int command_length, uint64_t *data, int length)
{
    if (!handle || !command || command_length < 1 || !data) return InvalidPointer;
    for (int i = 0; i < length; i++) data[i] = (uint64_t)read_number(handle, command, command_length, i);
    return Success;
}

int BraroLixReadFloat(void *handle, const int32_t *command, int command_length, float *data, int length)
{
    if (!handle || !command || command_length < 1 || !data) return InvalidPointer;
    for (int i = 0; i < length; i++) data[i] = (float)read_number(handle, command, command_length, i);
    return Success;
}

/* The caller's buffer holds 256 characters (DS5000AccessAccessor.STRING_MAXLENGTH). */
int BraroLixReadString(void *handle, const int32_t *command, int command_length, char *text)
{
    static const char *unit_names[] = { "DS-0385", "DS-0371" };
    Unit *u = handle;
    if (!u || !command || command_length < 1 || !text) return InvalidPointer;
    int argument = command_length > 1 ? command[1] : 0;
    const char *value = NULL;
    Item *it;
    switch (command[0]) {
    case GetFpgaVersion: value = "1.00"; break;
    case GetDspVersion: value = "1.00.2109"; break;
    case GetUnitVersion: value = "1.00"; break;
    case GetUnitModelName:
        value = argument < 0 || argument >= u->unit_count ? "" : unit_names[argument == 0 ? 0 : 1];
        break;
    case GetRecordingFilePath: value = u->file_path; break;
    default:
        it = item_for_read(u, command, command_length);
        value = it ? it->text : "";
    }
    snprintf(text, STRING_LENGTH, "%s", value);
    return Success;
}

/* ---- throughput ---- */

static int samples_ready(const Unit *u)
{
    return u->throughput || u->state != Stop ? THROUGHPUT_BLOCK : 0;
}

/* count samples of channels channels from position into data, channel after channel (the PC reads
   count samples of the first channel, then of the next); per-channel scale and position. */
static void generate(Unit *u, uint64_t position, int channels, int count, int32_t *data, float *scale, uint64_t *first)
{
    for (int n = 0; n < count; n++)
        for (int c = 0; c < channels; c++)
            data[c * count + n] = (int32_t)(SAMPLE_AMPLITUDE * sin(2 * M_PI * (c + 1) * (double)((position + n) % 256) / 256));
    for (int c = 0; c < channels; c++) {
        if (scale) scale[c] = VOLT_PER_COUNT;
        if (first) first[c] = position;
    }
    u->address = position + count;
}

static int channels_of(const Unit *u, int requested)
{
    return requested < 0 ? 0 : requested < u->input_channels ? requested : u->input_channels;
}

static int count_of(const Unit *u, int requested)
{
    return requested < samples_ready(u) ? requested : samples_ready(u);
}

int BraroLixGetThroughputDataDS3000(void *handle, int32_t *data, float *scale, uint32_t *trigger_position,
                                    int32_t *return_channels, int32_t *return_count, int32_t length, uint64_t position)
{
    Unit *u = handle;
    if (!u || !data || !scale || !trigger_position || !return_channels || !return_count) return InvalidPointer;
    int ch = channels_of(u, length), count = ch ? count_of(u, length) : 0;
    generate(u, position, ch, count, data, scale, NULL);
    for (int c = 0; c < ch; c++) trigger_position[c] = (uint32_t)position;
    *return_channels = ch;
    *return_count = count;
    return Success;
}

static int throughput(Unit *u, uint64_t position, int32_t length, int32_t *data, float *volt, float *threshold,
                      uint64_t *time, uint64_t *duration, uint32_t *serial, int32_t *return_channels, int32_t *return_count)
{
    if (!data || !volt || !threshold || !time || !duration || !serial || !return_channels || !return_count)
        return InvalidPointer;
    int ch = channels_of(u, length), count = ch ? count_of(u, length) : 0;
    generate(u, position, ch, count, data, volt, time);
    for (int c = 0; c < ch; c++) {
        threshold[c] = 0;
        duration[c] = (uint64_t)count;
        serial[c] = (uint32_t)c;
    }
    *return_channels = ch;
    *return_count = count;
    return Success;
}

int BraroLixGetThroughputData(void *handle, int32_t *data, float *volt, float *threshold, uint64_t *time,
                              uint64_t *duration, uint32_t *serial, int32_t *return_channels, int32_t *return_count,
                              int32_t length, uint64_t position)
{
    if (!handle) return InvalidPointer;
    return throughput(handle, position, length, data, volt, threshold, time, duration, serial, return_channels, return_count);
}

/* Reads on from where the previous direct read stopped, a whole block of all mounted input
   channels (006 gives room for 48 channels x 4096 samples). */
int SoltaToGetThroughputDataDirectDsp(void *handle, int32_t *data, float *volt, float *threshold, uint64_t *time,
                                      uint64_t *duration, uint32_t *serial, int32_t *return_channels, int32_t *return_count)
{
    Unit *u = handle;
    if (!u) return InvalidPointer;
    int ret = throughput(u, u->direct_address, THROUGHPUT_BLOCK, data, volt, threshold, time, duration, serial,
                         return_channels, return_count);
    u->direct_address = u->address;
    return ret;
}
