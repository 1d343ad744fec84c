/*
 * Stand-in for the Windows DLLs that VPTool imports (user32.dll, gdi32.dll, kernel32, shell32.dll),
 * for Mono on Linux. src/App.config maps those DLL names here with <dllmap>.
 *  - PostMessage / SendMessage: handed to the managed Win32Stub.Messages.Deliver (Win32Stub.cs, in
 *    Win32Stub.dll beside this library) through Mono's embedding API, which delivers the message
 *    to the control on its UI thread.
 *  - CreateRoundRectRgn: a libgdiplus region (GpRegion*), the handle Mono's Region.FromHrgn copies;
 *    DeleteObject deletes it.
 *  - GetPrivateProfileStringW / WritePrivateProfileStringW: INI files read and written with GLib.
 *  - SHGetKnownFolderPath: the user's Downloads folder.
 *  - SetForegroundWindow, CreateCaret, ShowCaret: succeed (the window manager owns focus here).
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <libgen.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <glib.h>

/* ---- user32: messages ---- */

static void *mono_fn(const char *sName)
{
	// the mono executable exports its embedding API
	return dlsym(RTLD_DEFAULT, sName);
}

static void *(*s_pRuntimeInvoke)(void *, void *, void **, void **);
static void *(*s_pObjectUnbox)(void *);
static void *s_pDeliver;

// Win32Stub.Messages.Deliver, looked up once, in Win32Stub.dll beside this library
static void deliver_lookup(void)
{
	void *(*domain_get)(void) = mono_fn("mono_domain_get");
	void *(*domain_assembly_open)(void *, const char *) = mono_fn("mono_domain_assembly_open");
	void *(*assembly_get_image)(void *) = mono_fn("mono_assembly_get_image");
	void *(*class_from_name)(void *, const char *, const char *) = mono_fn("mono_class_from_name");
	void *(*class_get_method_from_name)(void *, const char *, int) = mono_fn("mono_class_get_method_from_name");
	Dl_info info;
	char sPath[4096];
	void *pAssembly, *pClass;

	s_pRuntimeInvoke = mono_fn("mono_runtime_invoke");
	s_pObjectUnbox = mono_fn("mono_object_unbox");
	if (!domain_get || !s_pRuntimeInvoke || !s_pObjectUnbox || !dladdr((void *)deliver_lookup, &info))
		return;
	strncpy(sPath, info.dli_fname, sizeof(sPath) - 32);
	sPath[sizeof(sPath) - 32] = 0;
	strcat(dirname(sPath), "/Win32Stub.dll");

	pAssembly = domain_assembly_open(domain_get(), sPath);
	if (!pAssembly)
		return;
	pClass = class_from_name(assembly_get_image(pAssembly), "Win32Stub", "Messages");
	s_pDeliver = pClass ? class_get_method_from_name(pClass, "Deliver", 5) : NULL;
}

static int deliver(void *hWnd, int nMsg, int nWParam, int nLParam, int bSend)
{
	static gsize s_nLookedUp = 0;
	void *pExc = NULL, *pRet;
	uint8_t bSendVal = (uint8_t)bSend;
	void *args[] = { &hWnd, &nMsg, &nWParam, &nLParam, &bSendVal };

	if (g_once_init_enter(&s_nLookedUp)) {
		deliver_lookup();
		g_once_init_leave(&s_nLookedUp, 1);
	}
	if (!s_pDeliver)
		return 0;
	pRet = s_pRuntimeInvoke(s_pDeliver, NULL, args, &pExc);
	return (pExc || !pRet) ? 0 : *(int *)s_pObjectUnbox(pRet);
}

int PostMessage(void *hWnd, int nMsg, int nWParam, int nLParam)
{
	return deliver(hWnd, nMsg, nWParam, nLParam, 0);
}

int SendMessage(void *hWnd, int nMsg, int nWParam, int nLParam)
{
	return deliver(hWnd, nMsg, nWParam, nLParam, 1);
}

int SetForegroundWindow(void *hWnd) { return 1; }
int CreateCaret(void *hWnd, void *hBitmap, int nWidth, int nHeight) { return 1; }
int ShowCaret(void *hWnd) { return 1; }

/* ---- gdi32: regions, built with libgdiplus ---- */

int GdipCreatePath(int nFillMode, void **ppPath);
int GdipAddPathArc(void *pPath, float x, float y, float w, float h, float fStart, float fSweep);
int GdipCreateRegionRectI(const int *pRect, void **ppRegion);
int GdipClosePathFigure(void *pPath);
int GdipCreateRegionPath(void *pPath, void **ppRegion);
int GdipDeletePath(void *pPath);
int GdipDeleteRegion(void *pRegion);
int GdiplusStartup(unsigned long *pToken, const void *pInput, void *pOutput);

// GDI+ may not be started yet when a form's constructor asks for its region first
static void gdip_start(void)
{
	static int s_bStarted = 0;
	struct { unsigned int nVersion; void *pDebugCallback; int bNoThread; int bNoCodecs; } input = { 1, NULL, 0, 0 };
	unsigned long token;
	if (!s_bStarted && GdiplusStartup(&token, &input, NULL) == 0)
		s_bStarted = 1;
}

void *CreateRoundRectRgn(int nLeft, int nTop, int nRight, int nBottom, int nWidthEllipse, int nHeightEllipse)
{
	void *pPath = NULL, *pRegion = NULL;
	// as in Windows, the corner ellipse is at most as large as the rectangle
	float w = MIN(nWidthEllipse, nRight - nLeft), h = MIN(nHeightEllipse, nBottom - nTop);

	gdip_start();
	if (w <= 0 || h <= 0) {
		// no rounding: the plain rectangle (x, y, width, height), empty when it has no area
		int rect[4] = { nLeft, nTop, MAX(nRight - nLeft, 0), MAX(nBottom - nTop, 0) };
		GdipCreateRegionRectI(rect, &pRegion);
		return pRegion;
	}
	GdipCreatePath(0, &pPath);
	GdipAddPathArc(pPath, nLeft, nTop, w, h, 180, 90);
	GdipAddPathArc(pPath, nRight - w, nTop, w, h, 270, 90);
	GdipAddPathArc(pPath, nRight - w, nBottom - h, w, h, 0, 90);
	GdipAddPathArc(pPath, nLeft, nBottom - h, w, h, 90, 90);
	GdipClosePathFigure(pPath);
	GdipCreateRegionPath(pPath, &pRegion);
	GdipDeletePath(pPath);
	return pRegion;
}

// the only GDI objects made here are regions; as in Windows, a region made into a Region is deleted apart from it
int DeleteObject(void *hObject)
{
	return hObject != NULL && GdipDeleteRegion(hObject) == 0;
}

/* ---- kernel32: INI files (the callers use CharSet.Unicode: UTF-16 strings) ---- */

static gchar *to_utf8(const gunichar2 *s)
{
	return s ? g_utf16_to_utf8(s, -1, NULL, NULL, NULL) : NULL;
}

static gchar *ini_path(const gunichar2 *sFile)
{
	gchar *sPath = to_utf8(sFile);
	// Windows paths: backslashes are separators
	g_strdelimit(sPath, "\\", '/');
	return sPath;
}

int GetPrivateProfileStringW(const gunichar2 *sSection, const gunichar2 *sKey, const gunichar2 *sDefault,
	gunichar2 *sRet, int nSize, const gunichar2 *sFile)
{
	GKeyFile *kf = g_key_file_new();
	gchar *sPath = ini_path(sFile), *sGroup = to_utf8(sSection), *sName = to_utf8(sKey), *sVal = NULL;
	gunichar2 *sVal16;
	glong nLen = 0;

	if (g_key_file_load_from_file(kf, sPath, G_KEY_FILE_NONE, NULL))
		sVal = g_key_file_get_value(kf, sGroup, sName, NULL);
	// a missing file, section or key gives the default
	if (!sVal)
		sVal = sDefault ? to_utf8(sDefault) : g_strdup("");
	sVal16 = g_utf8_to_utf16(sVal, -1, NULL, &nLen, NULL);
	// the value is cut to fit the buffer of nSize characters with its terminating zero
	nLen = MIN(nLen, nSize - 1);
	if (nSize > 0) {
		memcpy(sRet, sVal16, nLen * sizeof(gunichar2));
		sRet[nLen] = 0;
	}
	g_free(sVal16);
	g_free(sVal);
	g_free(sName);
	g_free(sGroup);
	g_free(sPath);
	g_key_file_free(kf);
	return nSize > 0 ? (int)nLen : 0;
}

long WritePrivateProfileStringW(const gunichar2 *sSection, const gunichar2 *sKey, const gunichar2 *sVal,
	const gunichar2 *sFile)
{
	GKeyFile *kf = g_key_file_new();
	gchar *sPath = ini_path(sFile), *sGroup = to_utf8(sSection), *sName = to_utf8(sKey), *sValue = to_utf8(sVal);
	long bOk = 0;

	// the file and the section are created when missing; an unreadable file is left as it is
	if (g_key_file_load_from_file(kf, sPath, G_KEY_FILE_KEEP_COMMENTS, NULL)
		|| !g_file_test(sPath, G_FILE_TEST_EXISTS)) {
		if (!sName)
			g_key_file_remove_group(kf, sGroup, NULL);
		else if (!sValue)
			g_key_file_remove_key(kf, sGroup, sName, NULL);
		else
			g_key_file_set_value(kf, sGroup, sName, sValue);
		bOk = g_key_file_save_to_file(kf, sPath, NULL);
	}
	g_free(sValue);
	g_free(sName);
	g_free(sGroup);
	g_free(sPath);
	g_key_file_free(kf);
	return bOk;
}

/* ---- shell32: known folders ---- */

// FOLDERID_Downloads {374DE290-123F-4565-9164-39C4925E467B}, in its in-memory GUID layout
static const unsigned char FOLDERID_Downloads[16] = { 0x90, 0xE2, 0x4D, 0x37, 0x3F, 0x12, 0x65, 0x45,
	0x91, 0x64, 0x39, 0xC4, 0x92, 0x5E, 0x46, 0x7B };

int SHGetKnownFolderPath(const void *pId, int nFlags, void *hToken, gunichar2 **psPath)
{
	const gchar *sDir = g_get_user_special_dir(G_USER_DIRECTORY_DOWNLOAD);
	gchar *sDefault = g_build_filename(g_get_home_dir(), "Downloads", NULL);
	gunichar2 *sPath16;
	glong nLen = 0;

	*psPath = NULL;
	if (memcmp(pId, FOLDERID_Downloads, 16) != 0) {
		g_free(sDefault);
		return (int)0x80070002;	// E_FILENOTFOUND: only Downloads is known here
	}
	sPath16 = g_utf8_to_utf16(sDir ? sDir : sDefault, -1, NULL, &nLen, NULL);
	// the caller frees it with Marshal.FreeCoTaskMem, which is free() under Mono
	*psPath = malloc((nLen + 1) * sizeof(gunichar2));
	memcpy(*psPath, sPath16, (nLen + 1) * sizeof(gunichar2));
	g_free(sPath16);
	g_free(sDefault);
	return 0;
}
