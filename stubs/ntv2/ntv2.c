/*
 * Stand-in for the AJA capture libraries ntv2capture4kd.dll and ntv2captured.dll (built on AJA's NTV2
 * SDK, not available here), with those entry points imported by src/VPTool/pnlMain.cs that the built
 * code calls. src/App.config maps both DLL names to this library (libntv2stub.so).
 *
 * One input channel, "AJA SDI Input 1", carries a 1080p30 signal. Its frames are 8-bit YUV 4:2:2 in
 * the order Cb Y0 Cr Y1 (two pixels in four bytes, 3840 bytes a row), the layout WriteBMPFileFrom8BitYUV
 * reads. They come from the managed AForge.Video.StandInAjaFrames.CopyCurrent (stubs/AForge
 * StandInFrames.cs, in AForge.dll beside this library), called through Mono's embedding API: the pictures
 * of the folder named by VPTOOL_CAMERA_FRAMES, as the other stand-in cameras show them, scaled to
 * 1920 x 1080. AjaInitAndCapture4k runs the capture loop (10 frames a second) until CloseAja4k; the
 * callers run it on a managed thread, so the loop may call managed code. AJANewFrameArrived4k hands out
 * the newest frame once, NULL when none came since.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <libgen.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define FRAME_W 1920
#define FRAME_H 1080
#define FRAME_BYTES (FRAME_W * FRAME_H * 2)
#define FRAME_PERIOD_MS 100
#define FORMAT_1080P30 9 /* NTV2_FORMAT_1080p_3000 */
#define SIGNAL_CHANNEL 1

typedef struct {
    pthread_mutex_t mutex;
    int nSession;      /* each capture loop runs while its session is the newest and not closed */
    int bRunning;
    int bNewFrame;
    uint8_t *pReady;   /* newest complete frame */
    uint8_t *pReading; /* the frame last handed to the caller, valid until its next call */
    int nChannel;
} Capture;

static Capture s_cap4k = { PTHREAD_MUTEX_INITIALIZER, 0, 0, 0, NULL, NULL, SIGNAL_CHANNEL };
static char s_sChannelNames[64] = "";

/* ---- frames: AForge.Video.StandInAjaFrames.CopyCurrent(int nSession, IntPtr pFrame) ---- */

static pthread_once_t s_onceFrames = PTHREAD_ONCE_INIT;
static void *(*s_pRuntimeInvoke)(void *, void *, void **, void **);
static void *s_pCopyCurrent;

/* the method, looked up once in AForge.dll beside this library (the mono executable exports its embedding API) */
static void frames_lookup(void)
{
    void *(*pDomainGet)(void) = dlsym(RTLD_DEFAULT, "mono_domain_get");
    void *(*pDomainAssemblyOpen)(void *, const char *) = dlsym(RTLD_DEFAULT, "mono_domain_assembly_open");
    void *(*pAssemblyGetImage)(void *) = dlsym(RTLD_DEFAULT, "mono_assembly_get_image");
    void *(*pClassFromName)(void *, const char *, const char *) = dlsym(RTLD_DEFAULT, "mono_class_from_name");
    void *(*pClassGetMethodFromName)(void *, const char *, int) = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    Dl_info info = { 0 };
    char sPath[4096];
    void *pAssembly = NULL, *pClass = NULL;

    *(void **)&s_pRuntimeInvoke = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    if (pDomainGet && pDomainAssemblyOpen && pAssemblyGetImage && pClassFromName && pClassGetMethodFromName && s_pRuntimeInvoke
        && dladdr((void *)frames_lookup, &info)) {
        strncpy(sPath, info.dli_fname, sizeof(sPath) - 32);
        sPath[sizeof(sPath) - 32] = 0;
        strcat(dirname(sPath), "/AForge.dll");
        pAssembly = pDomainAssemblyOpen(pDomainGet(), sPath);
    }
    pClass = pAssembly ? pClassFromName(pAssemblyGetImage(pAssembly), "AForge.Video", "StandInAjaFrames") : NULL;
    s_pCopyCurrent = pClass ? pClassGetMethodFromName(pClass, "CopyCurrent", 2) : NULL;
    if (!s_pCopyCurrent)
        fprintf(stderr, "ntv2 stand-in: AForge.Video.StandInAjaFrames.CopyCurrent not found beside %s\n", info.dli_fname ? info.dli_fname : "libntv2stub.so");
}

/* the frame due now into pFrame; 0 when none could be made */
static int frames_copy_current(int nSession, uint8_t *pFrame)
{
    void *pExc = NULL;
    void *args[] = { &nSession, &pFrame };

    pthread_once(&s_onceFrames, frames_lookup);
    if (!s_pCopyCurrent)
        return 0;
    s_pRuntimeInvoke(s_pCopyCurrent, NULL, args, &pExc);
    return pExc == NULL;
}

/* ---- capture ---- */

static void capture_run(Capture *pCap)
{
    uint8_t *pWriting = malloc(FRAME_BYTES);
    pthread_mutex_lock(&pCap->mutex);
    int nSession = ++pCap->nSession;
    pCap->bRunning = 1;
    pCap->bNewFrame = 0;
    if (!pCap->pReady)
        pCap->pReady = malloc(FRAME_BYTES);
    pthread_mutex_unlock(&pCap->mutex);

    for (;;) {
        pthread_mutex_lock(&pCap->mutex);
        int bGoOn = pCap->bRunning && pCap->nSession == nSession;
        int bSignal = pCap->nChannel == SIGNAL_CHANNEL;
        pthread_mutex_unlock(&pCap->mutex);
        if (!bGoOn)
            break;
        if (bSignal && frames_copy_current(nSession, pWriting)) {
            pthread_mutex_lock(&pCap->mutex);
            uint8_t *pDone = pWriting;
            pWriting = pCap->pReady;
            pCap->pReady = pDone;
            pCap->bNewFrame = 1;
            pthread_mutex_unlock(&pCap->mutex);
        }
        usleep(FRAME_PERIOD_MS * 1000);
    }
    free(pWriting);
}

static void capture_close(Capture *pCap)
{
    pthread_mutex_lock(&pCap->mutex);
    pCap->bRunning = 0;
    pthread_mutex_unlock(&pCap->mutex);
}

static void *capture_new_frame(Capture *pCap)
{
    void *pFrame = NULL;
    pthread_mutex_lock(&pCap->mutex);
    if (pCap->bNewFrame) {
        uint8_t *pFresh = pCap->pReady;
        pCap->pReady = pCap->pReading ? pCap->pReading : malloc(FRAME_BYTES);
        pCap->pReading = pFresh;
        pCap->bNewFrame = 0;
        pFrame = pFresh;
    }
    pthread_mutex_unlock(&pCap->mutex);
    return pFrame;
}

static void capture_set_channel(Capture *pCap, int nIdx)
{
    pthread_mutex_lock(&pCap->mutex);
    pCap->nChannel = nIdx;
    pthread_mutex_unlock(&pCap->mutex);
}

static int capture_format(Capture *pCap)
{
    pthread_mutex_lock(&pCap->mutex);
    int nFormat = pCap->nChannel == SIGNAL_CHANNEL ? FORMAT_1080P30 : 0;
    pthread_mutex_unlock(&pCap->mutex);
    return nFormat;
}

/* ---- ntv2capture4kd.dll ---- */

void AjaInitAndCapture4k(void) { capture_run(&s_cap4k); }
int AJANewFrameSize4k(void) { return FRAME_BYTES; }
void *AJANewFrameArrived4k(void) { return capture_new_frame(&s_cap4k); }
int AJAGetResolutionW4k(void) { return FRAME_W; }
int AJAGetResolutionH4k(void) { return FRAME_H; }
void CloseAja4k(void) { capture_close(&s_cap4k); }
/* the channel whose signal (4K or 1080) the next capture and format reading use */
void Aja4KOr1080(int nIdx) { capture_set_channel(&s_cap4k, nIdx); }
int AJAGetVideoFormat4k(void) { return capture_format(&s_cap4k); }
void setChannalIdx4K(int nIdx) { capture_set_channel(&s_cap4k, nIdx); }

/* the names of the channels that carry a signal, each followed by ';' */
void AJAcheckChannals4K(void) { snprintf(s_sChannelNames, sizeof s_sChannelNames, "AJA SDI Input %d;", SIGNAL_CHANNEL); }
const char *getAllChannelName(void) { return s_sChannelNames; }

/* ---- ntv2captured.dll ---- */

/* the HD capture: of its entry points the built code calls only this one, and never starts a capture */
void CloseAja(void) { }
