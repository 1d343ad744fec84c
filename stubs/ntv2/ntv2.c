/*
 * Stand-in for the AJA capture libraries ntv2capture4kd.dll and ntv2captured.dll (built on AJA's NTV2
 * SDK, not available here), with the entry points src/VPTool/pnlMain.cs imports. src/App.config maps
 * both DLL names to this library (libntv2stub.so).
 *
 * One input channel, "AJA SDI Input 1", carries a 1080p30 signal. Its frames are 8-bit YUV 4:2:2 in
 * the order Cb Y0 Cr Y1 (two pixels in four bytes, 3840 bytes a row), the layout WriteBMPFileFrom8BitYUV
 * reads. They are made from the pictures of the folder named by VPTOOL_CAMERA_FRAMES, in name order,
 * each held for VPTOOL_CAMERA_HOLD_MS milliseconds (2000 when unset), looping, scaled to 1920 x 1080;
 * without pictures from a chessboard with 9 x 6 inner corners. Pictures are decoded with libgdiplus,
 * which Mono loads anyway. AjaInitAndCapture* runs the capture loop (10 frames a second) until
 * CloseAja*; AJANewFrameArrived* hands out the newest frame once, NULL when none came since.
 */
#include <dirent.h>
#include <dlfcn.h>
#include <iconv.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>

#define FRAME_W 1920
#define FRAME_H 1080
#define FRAME_BYTES (FRAME_W * FRAME_H * 2)
#define FRAME_PERIOD_MS 100
#define FORMAT_1080P30 9 /* NTV2_FORMAT_1080p_3000 */
#define SIGNAL_CHANNEL 1
#define PIXEL_FORMAT_ARGB 0x0026200A /* GDI+ 32bppARGB: B G R A in memory */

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
static Capture s_capHd = { PTHREAD_MUTEX_INITIALIZER, 0, 0, 0, NULL, NULL, SIGNAL_CHANNEL };
static char s_sChannelNames[64] = "";

/* ---- pictures ---- */

typedef struct {
    char **arySFiles;
    int nFiles;
    int nHoldMs;
    struct timespec tStart;
    int nLoaded;
    uint8_t *pBgra;
    uint8_t *pUyvy;
} FrameSource;

static int is_picture(const char *sName)
{
    const char *sExt = strrchr(sName, '.');
    return sExt && (!strcasecmp(sExt, ".jpg") || !strcasecmp(sExt, ".jpeg") || !strcasecmp(sExt, ".png") || !strcasecmp(sExt, ".bmp"));
}

static int compare_names(const void *a, const void *b)
{
    return strcmp(*(char *const *)a, *(char *const *)b);
}

static void source_open(FrameSource *pSrc)
{
    memset(pSrc, 0, sizeof *pSrc);
    pSrc->nLoaded = -1;
    const char *sHold = getenv("VPTOOL_CAMERA_HOLD_MS");
    pSrc->nHoldMs = sHold && atoi(sHold) > 0 ? atoi(sHold) : 2000;
    clock_gettime(CLOCK_MONOTONIC, &pSrc->tStart);
    pSrc->pBgra = malloc(FRAME_W * FRAME_H * 4);
    pSrc->pUyvy = malloc(FRAME_BYTES);

    const char *sFolder = getenv("VPTOOL_CAMERA_FRAMES");
    DIR *pDir = sFolder && *sFolder ? opendir(sFolder) : NULL;
    if (!pDir)
        return;
    struct dirent *pEntry;
    while ((pEntry = readdir(pDir)) != NULL) {
        if (!is_picture(pEntry->d_name))
            continue;
        pSrc->arySFiles = realloc(pSrc->arySFiles, (pSrc->nFiles + 1) * sizeof(char *));
        pSrc->arySFiles[pSrc->nFiles] = malloc(strlen(sFolder) + strlen(pEntry->d_name) + 2);
        sprintf(pSrc->arySFiles[pSrc->nFiles++], "%s/%s", sFolder, pEntry->d_name);
    }
    closedir(pDir);
    qsort(pSrc->arySFiles, pSrc->nFiles, sizeof(char *), compare_names);
}

static void source_close(FrameSource *pSrc)
{
    for (int i = 0; i < pSrc->nFiles; i++)
        free(pSrc->arySFiles[i]);
    free(pSrc->arySFiles);
    free(pSrc->pBgra);
    free(pSrc->pUyvy);
}

/* 10 x 7 squares, each a twelfth of the height, centred on white */
static void draw_chessboard(uint8_t *pBgra)
{
    int nSquare = FRAME_H / 12, nLeft = (FRAME_W - 10 * nSquare) / 2, nTop = (FRAME_H - 7 * nSquare) / 2;
    for (int y = 0; y < FRAME_H; y++)
        for (int x = 0; x < FRAME_W; x++) {
            int nCol = (x - nLeft) / nSquare, nRow = (y - nTop) / nSquare;
            int bBlack = x >= nLeft && y >= nTop && nCol < 10 && nRow < 7 && (nCol + nRow) % 2 == 0;
            memset(pBgra + (y * FRAME_W + x) * 4, bBlack ? 0 : 255, 4);
        }
}

/* libgdiplus flat API, looked up at run time */
typedef struct { uint32_t nVersion; void *pDebugCallback; int bSuppressThread; int bSuppressCodecs; } GdipStartupInput;
typedef struct { int nX, nY, nWidth, nHeight; } GdipRect;
/* GDI+'s BitmapData; libgdiplus writes its own fields after these, hence the room at the end */
typedef struct { uint32_t nWidth, nHeight; int nStride; int nFormat; uint8_t *pScan0; uintptr_t nReserved; char aryRest[256]; } GdipBitmapData;
static int (*pGdiplusStartup)(uintptr_t *, const GdipStartupInput *, void *);
static int (*pGdipCreateBitmapFromFile)(const uint16_t *, void **);
static int (*pGdipCreateBitmapFromScan0)(int, int, int, int, uint8_t *, void **);
static int (*pGdipGetImageGraphicsContext)(void *, void **);
static int (*pGdipDrawImageRectI)(void *, void *, int, int, int, int);
static int (*pGdipGraphicsClear)(void *, uint32_t);
static int (*pGdipBitmapLockBits)(void *, const GdipRect *, unsigned, int, GdipBitmapData *);
static int (*pGdipBitmapUnlockBits)(void *, GdipBitmapData *);
static int (*pGdipDeleteGraphics)(void *);
static int (*pGdipDisposeImage)(void *);

static int gdiplus_ready(void)
{
    static int nState = 0; /* 0 not tried, 1 ready, -1 missing */
    if (nState)
        return nState > 0;
    void *h = dlopen("libgdiplus.so.0", RTLD_NOW);
    if (!h)
        h = dlopen("libgdiplus.so", RTLD_NOW);
    nState = -1;
    if (!h)
        return 0;
    *(void **)&pGdiplusStartup = dlsym(h, "GdiplusStartup");
    *(void **)&pGdipCreateBitmapFromFile = dlsym(h, "GdipCreateBitmapFromFile");
    *(void **)&pGdipCreateBitmapFromScan0 = dlsym(h, "GdipCreateBitmapFromScan0");
    *(void **)&pGdipGetImageGraphicsContext = dlsym(h, "GdipGetImageGraphicsContext");
    *(void **)&pGdipDrawImageRectI = dlsym(h, "GdipDrawImageRectI");
    *(void **)&pGdipGraphicsClear = dlsym(h, "GdipGraphicsClear");
    *(void **)&pGdipBitmapLockBits = dlsym(h, "GdipBitmapLockBits");
    *(void **)&pGdipBitmapUnlockBits = dlsym(h, "GdipBitmapUnlockBits");
    *(void **)&pGdipDeleteGraphics = dlsym(h, "GdipDeleteGraphics");
    *(void **)&pGdipDisposeImage = dlsym(h, "GdipDisposeImage");
    uintptr_t nToken = 0;
    GdipStartupInput input = { 1, NULL, 0, 0 };
    char aryOutput[64];
    if (pGdiplusStartup && pGdipCreateBitmapFromFile && pGdipCreateBitmapFromScan0 && pGdipGetImageGraphicsContext
        && pGdipDrawImageRectI && pGdipGraphicsClear && pGdipBitmapLockBits && pGdipBitmapUnlockBits && pGdipDeleteGraphics && pGdipDisposeImage && pGdiplusStartup(&nToken, &input, aryOutput) == 0)
        nState = 1;
    return nState > 0;
}

/* the picture scaled onto the 1920 x 1080 frame; 0 when it cannot be read */
static int load_picture(const char *sPath, uint8_t *pBgra)
{
    uint16_t arySPath[4096] = { 0 };
    char *pIn = (char *)sPath, *pOut = (char *)arySPath;
    size_t nIn = strlen(sPath), nOut = sizeof arySPath - 2;
    iconv_t cd = iconv_open("UTF-16LE", "UTF-8");
    if (cd == (iconv_t)-1)
        return 0;
    size_t nRet = iconv(cd, &pIn, &nIn, &pOut, &nOut);
    iconv_close(cd);
    void *pPicture = NULL, *pFrame = NULL, *pGraphics = NULL;
    if (nRet == (size_t)-1 || !gdiplus_ready() || pGdipCreateBitmapFromFile(arySPath, &pPicture) != 0)
        return 0;
    GdipRect rect = { 0, 0, FRAME_W, FRAME_H };
    GdipBitmapData data;
    int bOk = pGdipCreateBitmapFromScan0(FRAME_W, FRAME_H, 0, PIXEL_FORMAT_ARGB, NULL, &pFrame) == 0
        && pGdipGetImageGraphicsContext(pFrame, &pGraphics) == 0
        && pGdipGraphicsClear(pGraphics, 0xFFFFFFFF) == 0
        && pGdipDrawImageRectI(pGraphics, pPicture, 0, 0, FRAME_W, FRAME_H) == 0;
    if (pGraphics)
        pGdipDeleteGraphics(pGraphics);
    if (bOk && pGdipBitmapLockBits(pFrame, &rect, 1 /* read */, PIXEL_FORMAT_ARGB, &data) == 0) {
        for (int y = 0; y < FRAME_H; y++)
            memcpy(pBgra + y * FRAME_W * 4, data.pScan0 + y * data.nStride, FRAME_W * 4);
        pGdipBitmapUnlockBits(pFrame, &data);
    }
    else
        bOk = 0;
    if (pFrame)
        pGdipDisposeImage(pFrame);
    pGdipDisposeImage(pPicture);
    return bOk;
}

/* BT.601 studio range; each pair of pixels shares the mean of their chroma */
static void bgra_to_uyvy(const uint8_t *pBgra, uint8_t *pUyvy)
{
    for (int i = 0; i < FRAME_W * FRAME_H; i += 2, pBgra += 8, pUyvy += 4) {
        int nB = pBgra[0] + pBgra[4], nG = pBgra[1] + pBgra[5], nR = pBgra[2] + pBgra[6];
        pUyvy[0] = (uint8_t)(((-38 * nR - 74 * nG + 112 * nB + 256) >> 9) + 128);
        pUyvy[1] = (uint8_t)(((66 * pBgra[2] + 129 * pBgra[1] + 25 * pBgra[0] + 128) >> 8) + 16);
        pUyvy[2] = (uint8_t)(((112 * nR - 94 * nG - 18 * nB + 256) >> 9) + 128);
        pUyvy[3] = (uint8_t)(((66 * pBgra[6] + 129 * pBgra[5] + 25 * pBgra[4] + 128) >> 8) + 16);
    }
}

/* the frame due now */
static const uint8_t *source_current(FrameSource *pSrc)
{
    struct timespec tNow;
    clock_gettime(CLOCK_MONOTONIC, &tNow);
    long nElapsedMs = (tNow.tv_sec - pSrc->tStart.tv_sec) * 1000 + (tNow.tv_nsec - pSrc->tStart.tv_nsec) / 1000000;
    int nIdx = pSrc->nFiles ? (int)(nElapsedMs / pSrc->nHoldMs % pSrc->nFiles) : 0;
    if (nIdx != pSrc->nLoaded) {
        if (!pSrc->nFiles || !load_picture(pSrc->arySFiles[nIdx], pSrc->pBgra)) {
            if (pSrc->nFiles)
                fprintf(stderr, "ntv2 stand-in: cannot read %s\n", pSrc->arySFiles[nIdx]);
            draw_chessboard(pSrc->pBgra);
        }
        bgra_to_uyvy(pSrc->pBgra, pSrc->pUyvy);
        pSrc->nLoaded = nIdx;
    }
    return pSrc->pUyvy;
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

    FrameSource src;
    source_open(&src);
    for (;;) {
        pthread_mutex_lock(&pCap->mutex);
        int bGoOn = pCap->bRunning && pCap->nSession == nSession;
        int bSignal = pCap->nChannel == SIGNAL_CHANNEL;
        pthread_mutex_unlock(&pCap->mutex);
        if (!bGoOn)
            break;
        if (bSignal) {
            memcpy(pWriting, source_current(&src), FRAME_BYTES);
            pthread_mutex_lock(&pCap->mutex);
            uint8_t *pDone = pWriting;
            pWriting = pCap->pReady;
            pCap->pReady = pDone;
            pCap->bNewFrame = 1;
            pthread_mutex_unlock(&pCap->mutex);
        }
        usleep(FRAME_PERIOD_MS * 1000);
    }
    source_close(&src);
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

void AjaInitAndCapture(void) { capture_run(&s_capHd); }
int AJANewFrameSize(void) { return FRAME_BYTES; }
void *AJANewFrameArrived(void) { return capture_new_frame(&s_capHd); }
int AJAGetResolutionW(void) { return FRAME_W; }
int AJAGetResolutionH(void) { return FRAME_H; }
const char *GetAjaInputChannel(void)
{
    static char sName[32];
    snprintf(sName, sizeof sName, "AJA SDI Input %d", s_capHd.nChannel);
    return sName;
}
void CloseAja(void) { capture_close(&s_capHd); }
int AJAGetVideoFormat(void) { return capture_format(&s_capHd); }
void setChannelIdx(int nIdx) { capture_set_channel(&s_capHd, nIdx); }
