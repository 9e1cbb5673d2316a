/*
 * Stand-in for the camera's native service layer, ControlServiceLayer.dll, which NXTether binds
 * through BellerioSdkLoader. It simulates one attached camera: for every capability of
 * BellerioBase's two dictionaries (tables.h, generated from them) it keeps the kind, a list of
 * values and the current value, reads and changes them on request and refuses unknown ones. The
 * lists whose entries the program names or parses (exposure, release and white-balance modes,
 * fluorescent types, image quality, movie file type and tone modes, focus and metering modes,
 * Picture Control, active D-Lighting, bracketing, pixel shift, portrait impression, auto ISO
 * limits, highlight brightness, shutter speeds, ISO, aperture, exposure and flash compensation,
 * colour temperature, focal length and others) hold entries in the forms that its readers take,
 * listed by tables.h from the program's own sources; the lens is a power zoom lens whose focal
 * length follows the zoom position it is driven to. A capture hands blank images to the data
 * callback, as JPEG, TIFF or both as the CompressionLevel entry's kind asks, focus shift and
 * pixel shift take the camera's number of shots, a bracketed burst counts its bracketing count down
 * and a self-timer shot waits its delay; live view hands blank JPEG frames to the live-view
 * callback, with a header that reports the AF point and its focus, the zoom and the spot
 * white-balance measurement; movie start and stop report through the event callback and hand the
 * movie file on.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include "images.h"
#include "liveview.h"
#include "tables.h"

#define EXPORT __attribute__((visibility("default")))
#define CAP_COUNT ((int)(sizeof CAP_DEFS / sizeof CAP_DEFS[0]))
#define ENUM_VALUES 8       /* values "0" .. "7" */
#define RANGE_STEPS 6       /* values "-6" .. "6" */
#define STRING_STEPS 16     /* values "0" .. "15" */
#define DEVICE_ID 1
#define CARD_SHOTS 500      /* shots the card in slot 1 takes when the module is loaded */

/* The whole frame in the camera's coordinates, in which the header reports the display area and
 * the AF frame and the program sets the AF and spot points, whatever the frame's pixel size. */
#define AREA_WIDTH 4000
#define AREA_HEIGHT 3000

typedef void *(*alloc_fn)(int32_t size);
typedef void (*free_fn)(void *memory);
typedef void (*event_fn)(void *ref, uint32_t event, uint64_t data);
typedef int32_t (*data_fn)(uint64_t client, void *info, void *data);
typedef void (*liveview_fn)(void *ref, void *liveViewData);

/* Same layout as NkMAIDCSCallback in ViewModel/CommandCallBacks.cs. */
typedef struct
{
    void *ui;
    event_fn event;
    void *progress;
    data_fn data;
    liveview_fn liveview;
    void *dummy;
} callbacks_t;

/* What the data callback receives as its info: the camera's file name, its size and whether it
 * is a still image (0) or a movie (1). */
typedef struct
{
    char name[256];
    uint64_t size;
    uint32_t kind;
} file_info_t;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t changed = PTHREAD_COND_INITIALIZER;
static callbacks_t callbacks;
static alloc_fn host_alloc;
static free_fn host_free;
static int connected;
static struct { int32_t current, y; } caps[sizeof CAP_DEFS / sizeof CAP_DEFS[0]];
static uint32_t shooting_status = kNkSDKShootingFinishedOrNotStarted, file_number;
static int cancel_requested, shots_taken, liveview_on, recording;
static struct timespec recording_start;

/* Live-view state: a generation that each start advances (a frame thread ends once another has
 * started), the focus of the AF point (m_cFocused: 0 not yet known, 1 not focused, 2 focused) and
 * the spot white-balance measurement (m_cSpotWbState: 0 off, 1 waiting, 3 success, 4 failure),
 * numbered as CameraDataManager reads them. */
static unsigned liveview_generation;
static int focused, spot_wb_state;

/* The camera's focus-shift settings: number of shots and focus step width. */
static const uint32_t focus_shift_shots = 5;
static const int32_t focus_shift_step = 3;

/* Brightness and hue of the portrait impression data set for photo (0) and movie (1), per mode. */
#define PORTRAIT_MODES 16
static struct { int32_t brightness, hue; } portrait[2][PORTRAIT_MODES];

static int find_cap(uint32_t id)
{
    int i;
    for (i = 0; i < CAP_COUNT; i++)
        if (CAP_DEFS[i].id == id)
            return i;
    return -1;
}

/* The names capability i lists when the view model names its entries, else NULL. */
static const struct cap_names *names_of(int i)
{
    int n;
    for (n = 0; n < (int)(sizeof CAP_NAMES / sizeof CAP_NAMES[0]); n++)
        if (CAP_NAMES[n].id == CAP_DEFS[i].id)
            return &CAP_NAMES[n];
    return NULL;
}

/* The number that leads the current entry of a listed capability ("n###name" or "n"), else 0. */
static int entry_number(uint32_t id)
{
    int i = find_cap(id);
    return i < 0 || !names_of(i) ? 0 : atoi(names_of(i)->names[caps[i].current]);
}

/* Drives the power zoom to a position in mm (PowerZoomCapability's target): the lens takes the
 * focal length nearest to it, and that is the zoom position it then reports. */
static void zoom_to(int mm)
{
    int f = find_cap(kNkMAIDCapability_FocalLength), p = find_cap(kNkMAIDCapability_PowerZoomPosition), n;
    if (f < 0 || p < 0 || !names_of(f))
        return;
    for (n = 0; n < names_of(f)->count; n++)
        if (abs(atoi(names_of(f)->names[n]) - mm) < abs(atoi(names_of(f)->names[caps[f].current]) - mm))
            caps[f].current = n;
    caps[p].current = atoi(names_of(f)->names[caps[f].current]);
}

/* The live-view zoom factor of a LiveViewZoomArea entry, in the order of ZoomCommand.ToggleIndex:
 * the first entry shows the whole frame, the second the closest zoom, the last the widest. */
static int zoom_factor(int index)
{
    return index ? ENUM_VALUES - index + 1 : 1;
}

/* Number of values capability i lists: its names, or a count by its kind. */
static int value_count(int i)
{
    if (names_of(i))
        return names_of(i)->count;
    switch (CAP_DEFS[i].kind)
    {
    case KIND_ENUM: return ENUM_VALUES;
    case KIND_RANGE: return 2 * RANGE_STEPS + 1;
    case KIND_STRINGSTEP: return STRING_STEPS;
    case KIND_POINT: return 2;
    case KIND_STRING: return 1;
    default: return 0;
    }
}

static int32_t cap_current(uint32_t id)
{
    int i = find_cap(id);
    return i < 0 ? 0 : caps[i].current;
}

static void *allocate(size_t size)
{
    return host_alloc ? host_alloc((int32_t)size) : malloc(size);
}

static void deliver(const char *extension, uint32_t kind, uint8_t *data, size_t size)
{
    file_info_t info;
    memset(&info, 0, sizeof info);
    snprintf(info.name, sizeof info.name, "%s_%04u.%s", kind ? "MOV" : "IMG", ++file_number % 10000, extension);
    info.size = size;
    info.kind = kind;
    if (callbacks.data)
        callbacks.data(0, &info, data);
}

static void report(uint32_t event, uint64_t data)
{
    if (callbacks.event)
        callbacks.event(NULL, event, data);
}

/* The camera's settings when the module is loaded: listed capabilities at the entry that tables.h
 * names (the shutter speed at the first after Bulb and Time), another Range at its middle ("0"), a
 * StringStep in the middle of its steps, the battery full, a power zoom lens (the lens-type bit that
 * VMBellerioManager.CheckPowerZoomLens tests) at the focal length it starts at, a card in slot 1
 * with room for CARD_SHOTS shots, the AF point at the centre of the frame, other numbers at 0. */
__attribute__((constructor)) static void reset_capabilities(void)
{
    int i;
    for (i = 0; i < CAP_COUNT; i++)
    {
        caps[i].current = names_of(i) ? names_of(i)->start
                        : CAP_DEFS[i].kind == KIND_RANGE ? RANGE_STEPS
                        : CAP_DEFS[i].kind == KIND_STRINGSTEP ? STRING_STEPS / 2
                        : CAP_DEFS[i].id == kNkMAIDCapability_BatteryLevel ? 100
                        : CAP_DEFS[i].id == kNkMAIDCapability_LensType ? kNkMAIDLensType_PowerZoom2
                        : CAP_DEFS[i].id == kNkMAIDCapability_ActiveSlot ? ActiveSlot_Slot1
                        : CAP_DEFS[i].id == kNkMAIDCapability_SelectedSlot ? SelectedSlot_Slot1
                        : CAP_DEFS[i].id == kNkMAIDCapability_RemainCountInMedia ? CARD_SHOTS
                        : CAP_DEFS[i].id == kNkMAIDCapability_ContrastAFArea ? AREA_WIDTH / 2 : 0;
        caps[i].y = CAP_DEFS[i].id == kNkMAIDCapability_ContrastAFArea ? AREA_HEIGHT / 2 : 0;
        while (CAP_DEFS[i].id == kNkMAIDCapability_ShutterSpeed && caps[i].current < value_count(i) - 1
               && (!strcmp(names_of(i)->names[caps[i].current], "Bulb") || !strcmp(names_of(i)->names[caps[i].current], "Time")))
            caps[i].current++;
    }
    zoom_to(entry_number(kNkMAIDCapability_FocalLength));
}

/* Takes the host's callbacks and memory functions; a later call replaces them. */
EXPORT int32_t MAIDInitializeSDK(const callbacks_t *cb, alloc_fn alloc, free_fn dealloc)
{
    pthread_mutex_lock(&lock);
    callbacks = *cb;
    host_alloc = alloc;
    host_free = dealloc;
    pthread_mutex_unlock(&lock);
    return kNkMAIDResult_NoError;
}

/* Lists the attached cameras: ids and types, returning how many there are. */
EXPORT int32_t MAIDEnumDevices(uint32_t *ids, uint32_t *types, int32_t capacity)
{
    if (capacity > 0)
    {
        ids[0] = DEVICE_ID;
        types[0] = DEVICE_ID;
    }
    return 1;
}

EXPORT int32_t MAIDGetDeviceName(uint32_t id, char *name, int32_t size)
{
    if (id != DEVICE_ID)
        return kNkMAIDResult_NotSupported;
    snprintf(name, (size_t)size, "Camera %u", id);
    return kNkMAIDResult_NoError;
}

EXPORT int32_t MAIDConnectDevice(uint32_t id)
{
    if (id != DEVICE_ID)
        return kNkMAIDResult_NotSupported;
    pthread_mutex_lock(&lock);
    connected = 1;
    pthread_mutex_unlock(&lock);
    return kNkMAIDResult_NoError;
}

/* Whether an operation is allowed: every capability of the tables can be read and, except the
 * texts other than the portrait impression data set, set; besides them focus shift can be
 * started and the AF tracking point set. The exposure program can be shifted (photo
 * ProgramShiftAbility, movie MovExposureProgram) when the shutter speed of that mode can be set. */
EXPORT int32_t MAIDCheckCapability(uint32_t cap, uint32_t operation)
{
    int i;
    if (cap == kNkMAIDCapability_ProgramShiftAbility || cap == kNkMAIDCapability_MovExposureProgram)
        cap = cap == kNkMAIDCapability_ProgramShiftAbility ? kNkMAIDCapability_ShutterSpeed : kNkMAIDCapability_MovieShutterSpeed;
    i = find_cap(cap);
    if (connected && ((cap == kNkMAIDCapability_CaptureFocusShiftAsync && operation == kNkMAIDCapOperation_Start)
                      || (cap == kNkMAIDCapability_TrackingAFArea && operation == kNkMAIDCapOperation_Set)))
        return kNkMAIDResult_NoError;
    if (!connected || i < 0)
        return kNkMAIDResult_NotSupported;
    if (operation == kNkMAIDCapOperation_Set && CAP_DEFS[i].kind == KIND_STRING && cap != kNkMAIDCapability_PortraitImpressionBalanceDataSet)
        return kNkMAIDResult_NotSupported;
    return kNkMAIDResult_NoError;
}

/* Current value (an index for lists, the value itself for Integer and Bool, x for Point) and the
 * number of values that MAIDGetCapabilityValue lists. The kind asked for must be the
 * capability's own. */
EXPORT int32_t MAIDGetCapability(uint32_t cap, int32_t kind, int32_t *current, int32_t *count)
{
    int i = find_cap(cap);
    if (!connected || i < 0 || CAP_DEFS[i].kind != kind)
        return kNkMAIDResult_NotSupported;
    pthread_mutex_lock(&lock);
    *current = caps[i].current;
    *count = value_count(i);
    pthread_mutex_unlock(&lock);
    return kNkMAIDResult_NoError;
}

EXPORT int32_t MAIDGetCapabilityValue(uint32_t cap, int32_t index, char *text, int32_t size)
{
    int i = find_cap(cap), value;
    if (!connected || i < 0)
        return kNkMAIDResult_NotSupported;
    if (index < 0 || index >= value_count(i))
        return kNkMAIDResult_ValueOutOfBounds;
    if (names_of(i))
    {
        snprintf(text, (size_t)size, "%s", names_of(i)->names[index]);
        return kNkMAIDResult_NoError;
    }
    switch (CAP_DEFS[i].kind)
    {
    case KIND_RANGE: value = index - RANGE_STEPS; break;
    case KIND_POINT: value = index ? caps[i].y : caps[i].current; break;
    case KIND_STRING:
        /* The portrait impression data set of the mode in use: "live-view mode,mode,brightness,hue"
         * as PortraitImpressionBalanceDataSetCapability parses it; other texts are empty. */
        if (CAP_DEFS[i].id == kNkMAIDCapability_PortraitImpressionBalanceDataSet)
        {
            int movie = cap_current(kNkMAIDCapability_LiveViewSelector) == kNkMAIDLiveViewSelector_Movie;
            int mode = entry_number(movie ? kNkMAIDCapability_MoviePortraitImpressionBalance : kNkMAIDCapability_PortraitImpressionBalance);
            mode = mode >= 0 && mode < PORTRAIT_MODES ? mode : 0;
            snprintf(text, (size_t)size, "%d,%d,%d,%d", movie, mode, portrait[movie][mode].brightness, portrait[movie][mode].hue);
            return kNkMAIDResult_NoError;
        }
        text[0] = '\0';
        return kNkMAIDResult_NoError;
    case KIND_STRINGSTEP:
        /* While high-speed flicker reduction is off there is no flicker-reduction shutter speed:
         * the view model reads "1/0.0" as that and then loads the plain shutter speeds. */
        if (CAP_DEFS[i].id == kNkMAIDCapability_FlickerReductionShutterSpeed && !cap_current(kNkMAIDCapability_HighSpeedFlickerReduction))
        {
            snprintf(text, (size_t)size, "1/0.0");
            return kNkMAIDResult_NoError;
        }
        value = index;
        break;
    default: value = CAP_DEFS[i].id == kNkMAIDCapability_LiveViewZoomArea ? zoom_factor(index) : index; break;
    }
    snprintf(text, (size_t)size, "%d", value);
    return kNkMAIDResult_NoError;
}

/* The live-view frame size, by the LiveViewImageSize capability: index 0 QVGA, 1 VGA, 2 XGA. */
static void frame_size(int *width, int *height)
{
    static const int widths[] = { 320, 640, 1024 }, heights[] = { 240, 480, 768 };
    int32_t size = cap_current(kNkMAIDCapability_LiveViewImageSize);
    *width = widths[size >= 0 && size < 3 ? size : 0];
    *height = heights[size >= 0 && size < 3 ? size : 0];
}

/* Whether the point of a Point capability lies in the live-view frame. */
static int point_in_frame(uint32_t id)
{
    int i = find_cap(id);
    return i >= 0 && caps[i].current > 0 && caps[i].current < AREA_WIDTH && caps[i].y > 0 && caps[i].y < AREA_HEIGHT;
}

/* What a change does (called with the lock held): the power zoom moves the lens; in live view
 * moving the AF area leaves its focus unknown, AF focuses the point when it lies in the frame,
 * switching spot white balance on waits for a point and off ends it, and a spot point is measured
 * at once while it is on. */
static void on_changed(uint32_t id)
{
    if (id == kNkMAIDCapability_PowerZoomPosition)
        zoom_to(cap_current(id));
    else if (id == kNkMAIDCapability_ContrastAFArea)
        focused = 0;
    else if (id == kNkMAIDCapability_ContrastAF && cap_current(id) == kNkMAIDContrastAF_Start)
        focused = point_in_frame(kNkMAIDCapability_ContrastAFArea) ? 2 : 1;
    else if (id == kNkMAIDCapability_SpotWBMode)
        spot_wb_state = cap_current(id) == kNkMAIDSpotWBMode_ON ? 1 : 0;
    else if (id == kNkMAIDCapability_SpotWBChangeArea && cap_current(kNkMAIDCapability_SpotWBMode) == kNkMAIDSpotWBMode_ON)
        spot_wb_state = point_in_frame(id) ? 3 : 4;
}

/* Changes a capability: selects a list index, sets an Integer, switches a Bool, moves a Point to
 * (index, value) or steps a StringStep up (index 0) or down (index 1) by value steps. */
EXPORT int32_t MAIDSetCapability(uint32_t cap, int32_t kind, uint32_t index, double value)
{
    int i = find_cap(cap), next;
    int32_t result = kNkMAIDResult_NoError;
    if (!connected || i < 0 || CAP_DEFS[i].kind != kind)
        return kNkMAIDResult_NotSupported;
    pthread_mutex_lock(&lock);
    switch (kind)
    {
    case KIND_ENUM:
    case KIND_RANGE:
        if (index >= (uint32_t)value_count(i))
            result = kNkMAIDResult_ValueOutOfBounds;
        else
            caps[i].current = (int32_t)index;
        break;
    case KIND_BOOL:
        if (index > 1)
            result = kNkMAIDResult_ValueOutOfBounds;
        else
            caps[i].current = (int32_t)index;
        break;
    case KIND_INTEGER:
        caps[i].current = (int32_t)index;
        break;
    case KIND_POINT:
        caps[i].current = (int32_t)index;
        caps[i].y = (int32_t)value;
        break;
    case KIND_STRINGSTEP:
        next = caps[i].current + (index ? -(int)value : (int)value);
        if (index > 1 || next < 0 || next >= STRING_STEPS)
            result = kNkMAIDResult_ValueOutOfBounds;
        else
            caps[i].current = next;
        break;
    default:
        result = kNkMAIDResult_NotSupported;
    }
    if (result == kNkMAIDResult_NoError)
        on_changed(cap);
    pthread_mutex_unlock(&lock);
    return result;
}

/* Changes a capability given as text: the portrait impression data set takes
 * "live-view mode,mode,brightness,hue", as PortraitImpressionViewModel sends it. */
EXPORT int32_t MAIDSetCapabilityText(uint32_t cap, const char *text)
{
    unsigned movie, mode;
    int brightness, hue, i = find_cap(kNkMAIDCapability_PortraitImpressionBalance);
    if (!connected || cap != kNkMAIDCapability_PortraitImpressionBalanceDataSet || find_cap(cap) < 0)
        return kNkMAIDResult_NotSupported;
    if (sscanf(text, "%u,%u,%d,%d", &movie, &mode, &brightness, &hue) != 4 || movie > 1 || i < 0 || mode >= (unsigned)value_count(i) || mode >= PORTRAIT_MODES)
        return kNkMAIDResult_ValueOutOfBounds;
    pthread_mutex_lock(&lock);
    portrait[movie][mode].brightness = brightness;
    portrait[movie][mode].hue = hue;
    pthread_mutex_unlock(&lock);
    return kNkMAIDResult_NoError;
}

/* ---- shooting ---- */

typedef struct { uint32_t type, bulb, interval, shots; } shooting_t;

/* Waits the given seconds unless a cancel comes first; returns nonzero when cancelled. */
static int wait_seconds(uint32_t seconds)
{
    struct timespec until;
    int cancelled;
    clock_gettime(CLOCK_REALTIME, &until);
    until.tv_sec += seconds;
    pthread_mutex_lock(&lock);
    while (!cancel_requested && pthread_cond_timedwait(&changed, &lock, &until) == 0)
        ;
    cancelled = cancel_requested;
    pthread_mutex_unlock(&lock);
    return cancelled;
}

/* Records one shot on the card unless SaveMedia sends the shots to the computer only: the
 * remaining count goes down, and at 0 slot 1 reports no space. */
static void record_on_card(void)
{
    int remain = find_cap(kNkMAIDCapability_RemainCountInMedia), slot = find_cap(kNkMAIDCapability_SelectedSlot);
    pthread_mutex_lock(&lock);
    if (cap_current(kNkMAIDCapability_SaveMedia) != PC && remain >= 0 && caps[remain].current > 0
        && --caps[remain].current == 0 && slot >= 0)
        caps[slot].current = SelectedSlot_Slot1_NoSpace;
    pthread_mutex_unlock(&lock);
}

/* Takes one shot: records it on the card as SaveMedia asks and hands it to the host in the kinds
 * the CompressionLevel entry names (kind 0 RAW, kept in a TIFF container under the
 * extension that VMBellerioManager.CountsAsShot compares; 1 JPEG; 2 RAW and JPEG;
 * 3 TIFF; any other JPEG), unless SaveMedia keeps the shots on the card. */
static void take_picture(void)
{
    const int width = 160, height = 120;
    int32_t quality = entry_number(kNkMAIDCapability_CompressionLevel);
    uint8_t *data;
    size_t size;
    record_on_card();
    if (cap_current(kNkMAIDCapability_SaveMedia) == XQD)
        return;
    if (quality == 0 || quality == 2 || quality == 3)
    {
        data = allocate(blank_tiff_size(width, height));
        size = blank_tiff(data, width, height);
        deliver(quality == 3 ? "TIF" : "nef", 0, data, size);
    }
    if (quality != 0 && quality != 3)
    {
        data = allocate(blank_jpeg_size(width, height));
        size = blank_jpeg(data, width, height);
        deliver("JPG", 0, data, size);
    }
}

/* Single, continuous and bracketing shots follow each other at once; BULB exposes for the bulb
 * seconds; SelfTimer waits the bulb seconds (the caller's self-timer delay) before its shot;
 * Interval repeats every bulb seconds (the caller's interval length); BULBInterval exposes for the
 * bulb seconds and repeats every interval seconds. While bracketing is on, a continuous burst is
 * the bracketing program: before each shot is handed on, BracketingCount reports the shots that
 * remain, that one included, so it reads 1 once the last is taken. */
static void *shoot(void *arg)
{
    shooting_t s = *(shooting_t *)arg;
    uint32_t shots = s.shots ? s.shots : 1, exposure = 0, period = 0, i;
    int count = s.type == kNkSDKShootingTypeContinuous && cap_current(kNkMAIDCapability_EnableBracketing)
              ? find_cap(kNkMAIDCapability_BracketingCount) : -1;
    free(arg);
    if (s.type == kNkSDKShootingTypeBULB || s.type == kNkSDKShootingTypeBULBInterval || s.type == kNkSDKShootingTypeSelfTimer)
        exposure = s.bulb;
    if (s.type == kNkSDKShootingTypeInterval)
        period = s.bulb;
    if (s.type == kNkSDKShootingTypeBULBInterval)
        period = s.interval;
    report(kNkMAIDEvent_ShootingStarted, s.type);
    for (i = 0; i < shots; i++)
    {
        if (wait_seconds(exposure))
            break;
        pthread_mutex_lock(&lock);
        if (count >= 0)
            caps[count].current = (int32_t)(shots - i);
        pthread_mutex_unlock(&lock);
        take_picture();
        pthread_mutex_lock(&lock);
        shots_taken++;
        pthread_cond_broadcast(&changed);
        pthread_mutex_unlock(&lock);
        if (i + 1 < shots && wait_seconds(period > exposure ? period - exposure : 0))
            break;
    }
    pthread_mutex_lock(&lock);
    shooting_status = kNkSDKShootingFinishedOrNotStarted;
    pthread_cond_broadcast(&changed);
    pthread_mutex_unlock(&lock);
    report(kNkMAIDEvent_ShootingFinished, s.type);
    return NULL;
}

/* Starts a shooting of the given type on its own thread; without a number of shots, focus shift
 * and pixel shift take the camera's own. With async nonzero the call returns at once, otherwise
 * when the first shot has been handed over (or the shooting ended before it). */
EXPORT int32_t MAIDCapture(uint32_t type, int32_t autoFocus, uint32_t bulb, uint32_t interval, uint32_t shots, int32_t async)
{
    shooting_t *s;
    pthread_t thread;
    (void)autoFocus;
    pthread_mutex_lock(&lock);
    if (!connected || shooting_status != kNkSDKShootingFinishedOrNotStarted)
    {
        pthread_mutex_unlock(&lock);
        return connected ? kNkMAIDResult_DeviceBusy : kNkMAIDResult_NotSupported;
    }
    shooting_status = kNkSDKShootingExecuting;
    cancel_requested = 0;
    shots_taken = 0;
    pthread_mutex_unlock(&lock);
    s = malloc(sizeof *s);
    s->type = type;
    s->bulb = bulb;
    s->interval = interval;
    s->shots = shots ? shots
             : type == kNkSDKShootingTypeFocusShift ? focus_shift_shots
             : type == kNkSDKShootingTypePixelShift ? (uint32_t)entry_number(kNkMAIDCapability_PixelShiftShootingNumberOfShots) : 0;
    if (pthread_create(&thread, NULL, shoot, s) != 0)
    {
        free(s);
        pthread_mutex_lock(&lock);
        shooting_status = kNkSDKShootingFinishedOrNotStarted;
        pthread_mutex_unlock(&lock);
        return kNkMAIDResult_UnexpectedError;
    }
    pthread_detach(thread);
    pthread_mutex_lock(&lock);
    while (!async && shots_taken == 0 && shooting_status != kNkSDKShootingFinishedOrNotStarted)
        pthread_cond_wait(&changed, &lock);
    pthread_mutex_unlock(&lock);
    return kNkMAIDResult_NoError;
}

/* Stops a running shooting and returns once it has ended. */
EXPORT int32_t MAIDCancelShooting(void)
{
    pthread_mutex_lock(&lock);
    if (shooting_status == kNkSDKShootingFinishedOrNotStarted)
    {
        pthread_mutex_unlock(&lock);
        return kNkMAIDResult_UnexpectedError;
    }
    cancel_requested = 1;
    pthread_cond_broadcast(&changed);
    while (shooting_status != kNkSDKShootingFinishedOrNotStarted)
        pthread_cond_wait(&changed, &lock);
    pthread_mutex_unlock(&lock);
    return kNkMAIDResult_NoError;
}

EXPORT uint32_t MAIDGetShootingStatus(void)
{
    return shooting_status;
}

/* The settings of a special shooting: focus shift's number of shots and step width. */
EXPORT int32_t MAIDGetSpecialShootingInfo(uint32_t type, uint32_t *number, int32_t *step)
{
    int known = connected && type == kNkSDKShootingTypeFocusShift;
    *number = known ? focus_shift_shots : 0;
    *step = known ? focus_shift_step : -1;
    return known ? kNkMAIDResult_NoError : kNkMAIDResult_NotSupported;
}

/* ---- live view ---- */

/* Fills in what the camera reports about the frame (called with the lock held): the AF frame at
 * the ContrastAFArea point (the centre until one is set) and its focus, the displayed area
 * narrowed by the LiveViewZoomArea factor around the AF point, and the spot white balance. */
static void describe_frame(NKMAIDLiveViewHeader *h, int width, int height)
{
    int i = find_cap(kNkMAIDCapability_ContrastAFArea), zoom = zoom_factor(cap_current(kNkMAIDCapability_LiveViewZoomArea));
    uint32_t x = (uint32_t)width / 2, y = (uint32_t)height / 2;
    if (point_in_frame(kNkMAIDCapability_ContrastAFArea))
    {
        x = (uint32_t)caps[i].current;
        y = (uint32_t)caps[i].y;
    }
    h->m_AFCenterW.uiSize = x;
    h->m_AFCenterH.uiSize = y;
    h->m_cFocused = (int8_t)focused;
    h->m_cSpotWbState = (int8_t)spot_wb_state;
    if (zoom > 1)
    {
        h->m_DispAreaW.uiSize = (uint32_t)(width / zoom);
        h->m_DispAreaH.uiSize = (uint32_t)(height / zoom);
        x = x < h->m_DispAreaW.uiSize / 2 ? h->m_DispAreaW.uiSize / 2 : x > width - h->m_DispAreaW.uiSize / 2 ? width - h->m_DispAreaW.uiSize / 2 : x;
        y = y < h->m_DispAreaH.uiSize / 2 ? h->m_DispAreaH.uiSize / 2 : y > height - h->m_DispAreaH.uiSize / 2 ? height - h->m_DispAreaH.uiSize / 2 : y;
        h->m_DispCenterW.uiSize = x;
        h->m_DispCenterH.uiSize = y;
    }
}

/* Sends a blank frame every 100 ms until live view stops or is started again, sized by the
 * LiveViewImageSize capability. */
static void *run_liveview(void *arg)
{
    unsigned generation = (unsigned)(uintptr_t)arg;
    uint32_t frame = 0;
    for (;;)
    {
        int w, h;
        NKMAIDLiveViewHeader header;
        NkMAIDLiveViewData *lv;
        pthread_mutex_lock(&lock);
        if (!liveview_on || generation != liveview_generation)
        {
            pthread_mutex_unlock(&lock);
            break;
        }
        frame_size(&w, &h);
        fill_liveview_header(&header, AREA_WIDTH, AREA_HEIGHT, ++frame);
        describe_frame(&header, AREA_WIDTH, AREA_HEIGHT);
        pthread_mutex_unlock(&lock);
        lv = allocate(sizeof *lv);
        memset(lv, 0, sizeof *lv);
        lv->stLiveViewHeader = header;
        lv->ulLvImageSize = (uint32_t)blank_jpeg_size(w, h);
        lv->pImageData = allocate(lv->ulLvImageSize);
        blank_jpeg(lv->pImageData, w, h);
        if (callbacks.liveview)
            callbacks.liveview(NULL, lv);
        else if (host_free)
        {
            host_free(lv->pImageData);
            host_free(lv);
        }
        usleep(100000);
    }
    return NULL;
}

EXPORT int32_t MAIDStartLiveView(void)
{
    pthread_t thread;
    if (!connected)
        return kNkMAIDResult_NotSupported;
    pthread_mutex_lock(&lock);
    if (!liveview_on)
    {
        liveview_on = 1;
        if (pthread_create(&thread, NULL, run_liveview, (void *)(uintptr_t)++liveview_generation) == 0)
            pthread_detach(thread);
        else
            liveview_on = 0;
    }
    pthread_mutex_unlock(&lock);
    return kNkMAIDResult_NoError;
}

EXPORT int32_t MAIDStopLiveView(void)
{
    pthread_mutex_lock(&lock);
    liveview_on = 0;
    pthread_mutex_unlock(&lock);
    return kNkMAIDResult_NoError;
}

EXPORT uint32_t MAIDGetLiveViewStatus(void)
{
    return liveview_on ? eNkMAIDLVStatus_ON_RemoteLV : eNkMAIDLVStatus_OFF;
}

/* ---- movie ---- */

EXPORT int32_t MAIDStartMovie(void)
{
    if (!connected)
        return kNkMAIDResult_NotSupported;
    if (recording)
        return kNkMAIDResult_DeviceBusy;
    recording = 1;
    clock_gettime(CLOCK_MONOTONIC, &recording_start);
    report(kNkMAIDEvent_RecordingStarted, 0);
    return kNkMAIDResult_NoError;
}

/* Ends the recording, hands the movie file on and reports the stop. */
EXPORT int32_t MAIDStopMovie(void)
{
    struct timespec now;
    uint32_t ms;
    uint8_t *data;
    if (!recording)
        return kNkMAIDResult_UnexpectedError;
    recording = 0;
    clock_gettime(CLOCK_MONOTONIC, &now);
    ms = (uint32_t)((now.tv_sec - recording_start.tv_sec) * 1000 + (now.tv_nsec - recording_start.tv_nsec) / 1000000);
    data = allocate(BLANK_MOVIE_SIZE);
    deliver("MOV", 1, data, blank_movie(data, ms));
    report(kNkMAIDEvent_RecordingStopped, ms);
    return kNkMAIDResult_NoError;
}

/* ---- focus and other calls ---- */

/* Tracking AF: a nonzero state starts tracking at (x, y), which moves the AF point there and
 * focuses it when it lies in the frame; state 0 ends tracking and leaves the focus unknown. */
EXPORT int32_t MAIDSetAFTracking(int32_t state, int32_t x, int32_t y)
{
    int i = find_cap(kNkMAIDCapability_ContrastAFArea);
    if (!connected)
        return kNkMAIDResult_NotSupported;
    pthread_mutex_lock(&lock);
    if (state && i >= 0)
    {
        caps[i].current = x;
        caps[i].y = y;
    }
    focused = state ? (point_in_frame(kNkMAIDCapability_ContrastAFArea) ? 2 : 1) : 0;
    pthread_mutex_unlock(&lock);
    return kNkMAIDResult_NoError;
}

EXPORT int32_t MAIDIsFullFunctionSupported(void)
{
    return connected;
}

/* Fills a camera-control structure of the given size from a settings block of another
 * platform; this camera knows no other layout than the structure's own, so the block's bytes
 * are laid over it. */
EXPORT int32_t MAIDSetCameraControlState(void *control, int32_t controlSize, const void *data, uint64_t size, void **result)
{
    if (!control)
        control = allocate((size_t)controlSize);
    memset(control, 0, (size_t)controlSize);
    memcpy(control, data, size < (uint64_t)controlSize ? (size_t)size : (size_t)controlSize);
    *result = control;
    return kNkMAIDResult_NoError;
}

/* Releases the connected camera: live view, shooting and recording end, and every call that
 * needs the camera is refused until it is connected again. */
EXPORT int32_t MAIDDisconnectDevice(uint32_t id)
{
    if (id != DEVICE_ID)
        return kNkMAIDResult_NotSupported;
    liveview_on = 0;
    if (shooting_status != kNkSDKShootingFinishedOrNotStarted)
        MAIDCancelShooting();
    pthread_mutex_lock(&lock);
    connected = 0;
    recording = 0;
    pthread_mutex_unlock(&lock);
    return kNkMAIDResult_NoError;
}

EXPORT void MAIDFreeSDK(void)
{
    MAIDStopLiveView();
    if (shooting_status != kNkSDKShootingFinishedOrNotStarted)
        MAIDCancelShooting();
    pthread_mutex_lock(&lock);
    connected = 0;
    recording = 0;
    memset(&callbacks, 0, sizeof callbacks);
    pthread_mutex_unlock(&lock);
}
