/*
 * Stand-in for the native frame-grabber driver AcapLib2.dll and for the board and camera behind
 * it; it is not the real driver. It exports the entry points that src/AcapLib2.cs declares and
 * does their work on two in-memory boards, each channel with its own settings, frame buffers,
 * registers and camera. The camera writes pixel (x + 3 * y + 5 * frame) & mask, frames counted
 * from 1; its serial side is a loopback with a block of camera memory, and its GenICam features
 * live in the port memory of the channel's remote device port.
 * Build: gcc -shared -fPIC -pthread -fvisibility=hidden -o AcapLib2.dll AcapLib2.c
 */
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>

#define EXPORT __attribute__((visibility("default")))
#define STUB_VERSION "2.0.0.0 (stand-in)"

/* Callback types: f(nCh, dwEvent) and f(nCh, dwEvent, pParam). */
typedef void (*ACAP_CALLBACK)(int nCh, uint32_t dwEvent);
typedef void (*ACAP_CALLBACK_EX)(int nCh, uint32_t dwEvent, void *pParam);

enum {
    ACL_BOARD_NAME_ERROR = 0xf102, ACL_BOARD_NUMBER_ERROR = 0xf103, ACL_INVALID_HANDLE_ERROR = 0xf105,
    ACL_SELECT_CHANNEL_ERROR = 0xf106, ACL_MEM_ALLOCATE_ERROR = 0xf107, ACL_FILE_NOT_FOUND_ERROR = 0xf10a,
    ACL_EVENT_TIMEOUT_ERROR = 0xf10b, ACL_OPEN_ERROR = 0xf10c, ACL_REFLECT_PARAM_ERROR = 0xf10f,
    ACL_GRAB_START_ERROR = 0xf112, ACL_SET_EXTERNAL_TRIGGER_ERROR = 0xf11d, ACL_IMAGE_CONVERT_ERROR = 0xf121,
    ACL_SERIAL_WRITE_ERROR = 0xf126, ACL_SERIAL_READ_ERROR = 0xf127, ACL_SERIAL_SET_PARAM_ERROR = 0xf128,
    ACL_SERIAL_HANDLE_ERROR = 0xf12a, ACL_SELECT_FILE_ERROR = 0xf133, ACL_ROI_CONVERT_ERRPR = 0xf136,
    ACL_SET_DMA_OPTION_EX_ERROR = 0xf13b, ACL_PARAM_1_ERROR = 0xf201,
    ACL_3300_INVALID_PARAM = 0xf002, ACL_3300_CAPTURE_RUNNING = 0xf007, ACL_3300_TIME_OUT = 0xf008, ACL_3300_NULL_POINTER_ERROR = 0xf00b,
    ACL_3300_X_SIZE_ERROR = 0xf00c, ACL_3300_Y_SIZE_ERROR = 0xf00d, ACL_3300_OPEN_ALREADY = 0xf021,
};
#define PARAM(n) (ACL_PARAM_1_ERROR + (n) - 1)
enum { GRABSTART = 1, FRAMEEND = 2, GRABEND = 4, ABORT = 0x8000 };
enum { X_SIZE = 0x1001, Y_SIZE, CAM_BIT = 0x1006, BOARD_BIT, PIX_SHIFT, TIME_OUT, MEM_NUM, EXP_UNIT, EXP_POL,
       EXP_CYCLE, EXPOSURE, EXP_CC_OUT, EXT_EN = 0x1011, EXT_MODE, EXT_CHATTER, EXT_DELAY, ENC_EN, ENC_START,
       ENC_MODE, ENC_PHASE, ENC_DIRECTION, ENC_ZPHASE_EN, ENC_COMPARE_1, ENC_COMPARE_2, STROBE_EN, STROBE_DELAY,
       STROBE_TIME, TAP_NUM = 0x1027, DATA_MASK_LOWER = 0x1032, DATA_MASK_UPPER, HIGH_CLIP = 0x1044,
       TAP_DIRECTION = 0x1047, ARRANGE_XSIZE, LINE_REVERSE = 0x104a, IMAGE_PTR = 0x1060 };

/* Structs as AcapLib2.cs lays them out. */
typedef struct { int nBoardNum; struct { char name[16]; int id, device, custom, channels, fpga; int64_t serial; } b[8]; } BoardInfoEx;
typedef struct { int nBoardNum; struct { char name[16]; int id; } b[16]; } BoardInfo;
typedef struct { int nChannel; uint32_t common, board, ext; } ErrInfo;
typedef struct { ErrInfo e; int gc, base; uint32_t ack, reserved[32]; char msg[2048]; } ErrInfoEx;
typedef struct { void *p[256]; int n, x, y, bit; } SrcImage;
typedef struct { void *p[256]; int x, y, bit, num; } DstImage;
typedef struct { void *p; int w, h, bit, shiftFlag, shift, ox, oy, rx, ry; } RoiImage;
typedef struct { uint32_t SizeOf, tx, ty, bit, dmaType; void *p; } BuffResize;
typedef struct { uint32_t SizeOf, tx, ty, bit, dmaType, bx, by, xo, yo; void *p; } BuffRoi;
typedef struct { uint32_t xs, ys, xo, yo, size, dmaType; void *p; } Region;
typedef struct { uint32_t SizeOf, tx, ty, bit, dmaType, n; Region r[]; } BuffDivide;
typedef struct { int nType, nEntryStrNum; char entry[32][128]; char access[32]; double max, min, inc; } FeatureInfo;
typedef struct { int64_t catNum; char cat[64][128]; int64_t next[64]; int64_t featNum; char feat[64][128]; } FeatureList;
typedef struct { int64_t num; char name[32][128]; char value[32][2048]; char attr[32][128]; } PropList;

/* The stand-in's hardware. */
#define NBOARD 2
#define MAXCH 4
#define CAMMEM 1024
#define PORTMEM 4096
static const struct { const char *name; int id, device, custom, channels, fpga; int64_t serial; } boards[NBOARD] = {
    { "STUB-CL2", 0, 0x3300, 0, 2, 0x101, 330001 }, { "STUB-CXP4", 1, 0x3300, 0, 4, 0x102, 330002 } };

/* Working defaults of each channel, applied at open. */
static const int defaults[][2] = {
    { X_SIZE, 640 }, { Y_SIZE, 480 }, { CAM_BIT, 8 }, { BOARD_BIT, 8 }, { TIME_OUT, 1000 }, { MEM_NUM, 2 },
    { EXP_CYCLE, 1000 }, { EXPOSURE, 500 }, { TAP_NUM, 1 }, { ARRANGE_XSIZE, 640 }, { DATA_MASK_UPPER, 0xff } };

/* COMMON codes that BITASSIGNINFO holds, with their int index in it. */
static const int bitmap[][2] = {
    { CAM_BIT, 1 }, { PIX_SHIFT, 2 }, { TAP_NUM, 3 }, { HIGH_CLIP, 4 }, { ARRANGE_XSIZE, 5 }, { TAP_DIRECTION, 6 },
    { LINE_REVERSE, 14 }, { DATA_MASK_LOWER, 15 }, { DATA_MASK_UPPER, 16 } };

typedef struct { unsigned char *own; void *user, *dma; uint32_t dmaSize; } Slot;
typedef struct { int type; uint32_t addr, value; } Reg;

typedef struct {
    int open, ch;
    int info[0x102], bits[32], clMask;
    uint32_t gpOut;
    Reg *regs; int nregs;
    Slot *slots; int nslot, fx, fy, fbit;
    int running, stop, abort, want, frames, lines, index;
    uint32_t enabled, pending, cbMask;
    void *cb, *cbParam; int cbEx;
    pthread_cond_t cond;
    int serial, sparam[5], rxlen;
    char rx[4096];
    unsigned char cam[CAMMEM];
} Chan;

static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
static Chan chans[NBOARD][MAXCH];
static ErrInfoEx lastErr, chanErr[MAXCH + 1];

static int unlock(int r) { pthread_mutex_unlock(&mu); return r; }

static int fail(int ch, uint32_t common, uint32_t board, uint32_t ext, const char *fn)
{
    ErrInfoEx e = { { ch, common, board, ext } };
    snprintf(e.msg, sizeof e.msg, "%s failed: common 0x%x, board 0x%x, extend 0x%x", fn, common, board, ext);
    lastErr = e;
    if (ch >= 0 && ch <= MAXCH) chanErr[ch] = e;
    return 0;
}
#define FAIL(common, board) fail(ch, common, board, 0, __func__)

static int boardOpen(int h)
{
    if (h < 1 || h > NBOARD) return 0;
    for (int i = 0; i < MAXCH; i++) if (chans[h - 1][i].open) return 1;
    return 0;
}

static Chan *chan(int h, int ch, const char *fn)
{
    if (!boardOpen(h)) { fail(ch, ACL_INVALID_HANDLE_ERROR, 0, 0, fn); return NULL; }
    if (ch < 1 || ch > boards[h - 1].channels || !chans[h - 1][ch - 1].open) {
        fail(ch, ACL_SELECT_CHANNEL_ERROR, 0, 0, fn); return NULL;
    }
    return &chans[h - 1][ch - 1];
}
#define ENTER(fn) pthread_mutex_lock(&mu); Chan *c = chan(h, ch, fn); if (!c) return unlock(0)

static int validCode(uint32_t t) { return (t >= 0x1001 && t <= 0x1058 && t != 0x103b) || t == IMAGE_PTR || t == 0x1101; }

/* Where a COMMON code's value lives: in BITASSIGNINFO for the codes it holds, else in info. */
static int *ref(Chan *c, uint32_t code)
{
    for (size_t i = 0; i < sizeof bitmap / sizeof *bitmap; i++) if (bitmap[i][0] == (int)code) return &c->bits[bitmap[i][1]];
    return &c->info[code - 0x1000];
}

static struct timespec after(int64_t us)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    t.tv_sec += us / 1000000; t.tv_nsec += (us % 1000000) * 1000;
    if (t.tv_nsec >= 1000000000) { t.tv_sec++; t.tv_nsec -= 1000000000; }
    return t;
}

/* ---- Boards, open and close, errors, version ---- */

EXPORT int AcapGetBoardInfoEx(BoardInfoEx *p)
{
    int ch = 0;
    if (!p) return FAIL(PARAM(1), 0);
    memset(p, 0, sizeof *p);
    p->nBoardNum = NBOARD;
    for (int i = 0; i < NBOARD; i++) {
        strcpy(p->b[i].name, boards[i].name);
        p->b[i].id = boards[i].id; p->b[i].device = boards[i].device; p->b[i].custom = boards[i].custom;
        p->b[i].channels = boards[i].channels; p->b[i].fpga = boards[i].fpga; p->b[i].serial = boards[i].serial;
    }
    return 1;
}

EXPORT int AcapGetBoardInfo(BoardInfo *p)
{
    int ch = 0;
    if (!p) return FAIL(PARAM(1), 0);
    memset(p, 0, sizeof *p);
    p->nBoardNum = NBOARD;
    for (int i = 0; i < NBOARD; i++) { strcpy(p->b[i].name, boards[i].name); p->b[i].id = boards[i].id; }
    return 1;
}

static void freeSlots(Chan *c)
{
    for (int i = 0; i < c->nslot; i++) { free(c->slots[i].own); free(c->slots[i].dma); }
    free(c->slots); c->slots = NULL; c->nslot = 0;
}

static int reflect(Chan *c, int ch, const char *fn)
{
    int x = c->info[X_SIZE - 0x1000], y = c->info[Y_SIZE - 0x1000], bit = c->info[BOARD_BIT - 0x1000];
    int n = c->info[MEM_NUM - 0x1000];
    if (c->running) return fail(ch, ACL_REFLECT_PARAM_ERROR, ACL_3300_CAPTURE_RUNNING, 0, fn);
    if (x < 1) return fail(ch, ACL_REFLECT_PARAM_ERROR, ACL_3300_X_SIZE_ERROR, 0, fn);
    if (y < 1) return fail(ch, ACL_REFLECT_PARAM_ERROR, ACL_3300_Y_SIZE_ERROR, 0, fn);
    if (bit < 1 || bit > 32 || n < 1) return fail(ch, ACL_REFLECT_PARAM_ERROR, ACL_3300_INVALID_PARAM, 0, fn);
    freeSlots(c);
    c->slots = calloc(n, sizeof *c->slots);
    for (int i = 0; c->slots && i < n; i++, c->nslot++)
        if (!(c->slots[i].own = calloc((size_t)x * y, (bit + 7) / 8))) break;
    if (!c->slots || c->nslot < n) { freeSlots(c); return fail(ch, ACL_MEM_ALLOCATE_ERROR, 0, 0, fn); }
    c->fx = x; c->fy = y; c->fbit = bit;
    return 1;
}

static void closeChan(Chan *c)
{
    if (c->running) {
        c->abort = 1;
        pthread_cond_broadcast(&c->cond);
        while (c->running) pthread_cond_wait(&c->cond, &mu);
    }
    freeSlots(c);
    free(c->regs);
    c->regs = NULL; c->nregs = 0; c->open = 0;
}

/* hAcapOpen (IntPtr) and the Obsolete int AcapOpen both bind here; a handle fits either. */
EXPORT intptr_t AcapOpen(const char *name, int no, int ch)
{
    int b = 0;
    pthread_mutex_lock(&mu);
    while (b < NBOARD && !(name && strcmp(name, boards[b].name) == 0)) b++;
    if (b == NBOARD) return unlock(FAIL(ACL_BOARD_NAME_ERROR, 0));
    if (no != boards[b].id) return unlock(FAIL(ACL_BOARD_NUMBER_ERROR, 0));
    if (ch < 1 || ch > boards[b].channels) return unlock(FAIL(ACL_SELECT_CHANNEL_ERROR, 0));
    Chan *c = &chans[b][ch - 1];
    if (c->open) return unlock(FAIL(ACL_OPEN_ERROR, ACL_3300_OPEN_ALREADY));
    memset(c, 0, sizeof *c);
    pthread_condattr_t a;
    pthread_condattr_init(&a);
    pthread_condattr_setclock(&a, CLOCK_MONOTONIC);
    pthread_cond_init(&c->cond, &a);
    c->ch = ch;
    for (size_t i = 0; i < sizeof defaults / sizeof *defaults; i++) *ref(c, defaults[i][0]) = defaults[i][1];
    if (!reflect(c, ch, __func__)) return unlock(0);
    c->open = 1;
    pthread_mutex_unlock(&mu);
    return b + 1;
}

EXPORT int AcapClose(int h, int ch)
{
    ENTER(__func__);
    closeChan(c);
    return unlock(1);
}

EXPORT void AcapGetLastErrorCode(ErrInfo *p, int reset)
{
    pthread_mutex_lock(&mu);
    if (p) *p = lastErr.e;
    if (reset) memset(&lastErr, 0, sizeof lastErr);
    pthread_mutex_unlock(&mu);
}

EXPORT int AcapGetLastErrorCodeEx(int ch, ErrInfoEx *p, int reset)
{
    pthread_mutex_lock(&mu);
    if (ch < 0 || ch > MAXCH) return unlock(FAIL(PARAM(1), 0));
    if (!p) return unlock(FAIL(PARAM(2), 0));
    *p = chanErr[ch];
    if (reset) memset(&chanErr[ch], 0, sizeof chanErr[ch]);
    return unlock(1);
}

EXPORT int AcapGetFileVersion(const char *file, char *ver)
{
    int ch = 0;
    pthread_mutex_lock(&mu);
    if (!file || strcasecmp(file, "AcapLib2.dll") != 0) return unlock(FAIL(ACL_FILE_NOT_FOUND_ERROR, 0));
    if (!ver) return unlock(FAIL(PARAM(2), 0));
    strcpy(ver, STUB_VERSION);
    return unlock(1);
}

/* ---- Capture settings, settings file, bit assignment, triggers, registers ---- */

EXPORT int AcapSetInfo(int h, int ch, uint32_t type, int mem, int value)
{
    ENTER(__func__);
    if (!validCode(type)) return unlock(FAIL(PARAM(3), 0));
    *ref(c, type) = value;
    return unlock(1);
}

EXPORT int AcapGetInfo(int h, int ch, uint32_t type, int mem, int *value)
{
    ENTER(__func__);
    if (!validCode(type)) return unlock(FAIL(PARAM(3), 0));
    if (!value) return unlock(FAIL(PARAM(5), 0));
    *value = *ref(c, type);
    return unlock(1);
}

EXPORT int AcapReflectParam(int h, int ch)
{
    ENTER(__func__);
    return unlock(reflect(c, ch, __func__));
}

EXPORT int AcapSelectFile(int h, int ch, const char *file, int flag)
{
    ENTER(__func__);
    if (flag != 0 && flag != 1) return unlock(FAIL(PARAM(4), 0));
    FILE *f = file ? fopen(file, flag ? "w" : "r") : NULL;
    if (!f) return unlock(FAIL(flag ? ACL_SELECT_FILE_ERROR : ACL_FILE_NOT_FOUND_ERROR, 0));
    unsigned code;
    int value;
    if (flag) {
        for (code = 0x1001; code <= 0x1101; code++) if (validCode(code)) fprintf(f, "0x%04x %d\n", code, *ref(c, code));
    } else {
        while (fscanf(f, "%x %d", &code, &value) == 2) if (validCode(code)) *ref(c, code) = value;
    }
    fclose(f);
    return unlock(1);
}

/* Writes values under COMMON codes, or reads them back, for the setter and getter pairs. */
static int putCodes(int h, int ch, int n, const int *codes, const int *v, const char *fn)
{
    ENTER(fn);
    for (int i = 0; i < n; i++) *ref(c, codes[i]) = v[i];
    return unlock(1);
}

static int getCodes(int h, int ch, int n, const int *codes, int **v, const char *fn)
{
    ENTER(fn);
    for (int i = 0; i < n; i++) if (v[i]) *v[i] = *ref(c, codes[i]);
    return unlock(1);
}

static const int bitCodes[] = { CAM_BIT, PIX_SHIFT, TAP_NUM, TAP_DIRECTION };
EXPORT int AcapSetBitAssign(int h, int ch, int camBit, int shift, int taps, int tapDir, int clMask)
{
    ENTER(__func__);
    int v[] = { camBit, shift, taps, tapDir };
    for (int i = 0; i < 4; i++) *ref(c, bitCodes[i]) = v[i];
    c->clMask = clMask;
    return unlock(1);
}

EXPORT int AcapGetBitAssign(int h, int ch, int *camBit, int *shift, int *taps, int *tapDir, int *clMask)
{
    ENTER(__func__);
    int *v[] = { camBit, shift, taps, tapDir };
    for (int i = 0; i < 4; i++) if (v[i]) *v[i] = *ref(c, bitCodes[i]);
    if (clMask) *clMask = c->clMask;
    return unlock(1);
}

EXPORT int AcapSetBitAssignEx(int h, int ch, const int *info)
{
    ENTER(__func__);
    if (!info) return unlock(FAIL(PARAM(3), 0));
    memcpy(c->bits, info, sizeof c->bits);
    return unlock(1);
}

EXPORT int AcapGetBitAssignEx(int h, int ch, int *info)
{
    ENTER(__func__);
    if (!info) return unlock(FAIL(PARAM(3), 0));
    memcpy(info, c->bits, sizeof c->bits);
    return unlock(1);
}

static const int extCodes[] = { EXT_EN, EXT_MODE, EXT_DELAY, EXT_CHATTER, TIME_OUT };
EXPORT int AcapSetExternalTrigger(int h, int ch, int en, int mode, int delay, int chatter, uint32_t timeout)
{
    int v[] = { en, mode, delay, chatter, (int)timeout };
    if (en < 0 || en > 4) {
        pthread_mutex_lock(&mu);
        return unlock(FAIL(ACL_SET_EXTERNAL_TRIGGER_ERROR, ACL_3300_INVALID_PARAM));
    }
    return putCodes(h, ch, 5, extCodes, v, __func__);
}

EXPORT int AcapGetExternalTrigger(int h, int ch, int *en, int *mode, int *delay, int *chatter, uint32_t *timeout)
{
    int *v[] = { en, mode, delay, chatter, (int *)timeout };
    return getCodes(h, ch, 5, extCodes, v, __func__);
}

static const int expCodes[] = { EXP_CYCLE, EXPOSURE, EXP_POL, EXP_UNIT, EXP_CC_OUT };
EXPORT int AcapSetLineTrigger(int h, int ch, uint32_t cycle, uint32_t exposure, int pol)
{
    int v[] = { (int)cycle, (int)exposure, pol };
    return putCodes(h, ch, 3, expCodes, v, __func__);
}

EXPORT int AcapGetLineTrigger(int h, int ch, uint32_t *cycle, uint32_t *exposure, int *pol)
{
    int *v[] = { (int *)cycle, (int *)exposure, pol };
    return getCodes(h, ch, 3, expCodes, v, __func__);
}

EXPORT int AcapSetShutterTrigger(int h, int ch, uint32_t cycle, uint32_t exposure, int pol, int unit, int ccSel)
{
    int v[] = { (int)cycle, (int)exposure, pol, unit, ccSel };
    return putCodes(h, ch, 5, expCodes, v, __func__);
}

EXPORT int AcapGetShutterTrigger(int h, int ch, uint32_t *cycle, uint32_t *exposure, int *pol, int *unit, int *ccSel)
{
    int *v[] = { (int *)cycle, (int *)exposure, pol, unit, ccSel };
    return getCodes(h, ch, 5, expCodes, v, __func__);
}

static const int encCodes[] = { ENC_EN, ENC_MODE, ENC_START, ENC_PHASE, ENC_DIRECTION, ENC_ZPHASE_EN, ENC_COMPARE_1, ENC_COMPARE_2 };
EXPORT int AcapSetEncoder(int h, int ch, int en, int mode, int start, int phase, int dir, int zPhase, uint32_t cmp1, uint32_t cmp2)
{
    int v[] = { en, mode, start, phase, dir, zPhase, (int)cmp1, (int)cmp2 };
    return putCodes(h, ch, 8, encCodes, v, __func__);
}

EXPORT int AcapGetEncoder(int h, int ch, int *en, int *mode, int *start, int *phase, int *dir, int *zPhase,
                          uint32_t *cmp1, uint32_t *cmp2, uint32_t *comp2Count)
{
    int *v[] = { en, mode, start, phase, dir, zPhase, (int *)cmp1, (int *)cmp2 };
    if (!getCodes(h, ch, 8, encCodes, v, __func__)) return 0;
    if (comp2Count) *comp2Count = 0; /* no encoder pulses reach the stand-in */
    return 1;
}

static const int strobeCodes[] = { STROBE_EN, STROBE_DELAY, STROBE_TIME };
EXPORT int AcapSetStrobe(int h, int ch, int en, uint16_t delay, uint16_t time)
{
    int v[] = { en, delay, time };
    return putCodes(h, ch, 3, strobeCodes, v, __func__);
}

EXPORT int AcapGetStrobe(int h, int ch, int *en, uint16_t *delay, uint16_t *time)
{
    int d, t, *v[] = { en, &d, &t };
    if (!getCodes(h, ch, 3, strobeCodes, v, __func__)) return 0;
    if (delay) *delay = (uint16_t)d;
    if (time) *time = (uint16_t)t;
    return 1;
}

EXPORT int AcapSetGPOut(int h, int ch, uint32_t level)
{
    ENTER(__func__);
    c->gpOut = level;
    return unlock(1);
}

EXPORT int AcapGetGPOut(int h, int ch, uint32_t *level)
{
    ENTER(__func__);
    if (level) *level = c->gpOut;
    return unlock(1);
}

#define REG_TYPES 4
static Reg *findReg(Chan *c, int type, uint32_t addr)
{
    for (int i = 0; i < c->nregs; i++) if (c->regs[i].type == type && c->regs[i].addr == addr) return &c->regs[i];
    return NULL;
}

EXPORT int AcapSetReg(int h, int ch, int type, uint32_t addr, uint32_t value)
{
    ENTER(__func__);
    if (type < 0 || type >= REG_TYPES) return unlock(FAIL(PARAM(3), 0));
    Reg *r = findReg(c, type, addr);
    if (!r) {
        Reg *n = realloc(c->regs, (c->nregs + 1) * sizeof *n);
        if (!n) return unlock(FAIL(ACL_MEM_ALLOCATE_ERROR, 0));
        c->regs = n;
        r = &n[c->nregs++];
        r->type = type; r->addr = addr;
    }
    r->value = value;
    return unlock(1);
}

EXPORT int AcapGetReg(int h, int ch, int type, uint32_t addr, uint32_t *value)
{
    ENTER(__func__);
    if (type < 0 || type >= REG_TYPES) return unlock(FAIL(PARAM(3), 0));
    Reg *r = findReg(c, type, addr);
    if (value) *value = r ? r->value : 0;
    return unlock(1);
}

/* ---- Grab, events, callbacks, buffers, DMA options ---- */

static uint32_t maskOf(int bit) { return bit >= 32 ? 0xffffffffu : (1u << bit) - 1; }

static void putPixel(unsigned char *p, int bytes, uint32_t v) { for (int b = 0; b < bytes; b++) p[b] = (unsigned char)(v >> 8 * b); }

static uint32_t getPixel(const unsigned char *p, int bytes)
{
    uint32_t v = 0;
    for (int b = 0; b < bytes; b++) v |= (uint32_t)p[b] << 8 * b;
    return v;
}

/* Writes the w * h part of frame n from (sx, sy) into an image dw pixels wide at (ox, oy). */
static void writeRect(unsigned char *dst, int dw, int bit, int ox, int oy, int sx, int sy, int w, int h, int rev, int n)
{
    int bytes = (bit + 7) / 8;
    for (int y = 0; y < h; y++) {
        unsigned char *row = dst + ((size_t)(oy + (rev ? h - 1 - y : y)) * dw + ox) * bytes;
        for (int x = 0; x < w; x++) putPixel(row + (size_t)x * bytes, bytes, (uint32_t)(sx + x + 3 * (sy + y) + 5 * n) & maskOf(bit));
    }
}

static void writeFrame(Chan *c, Slot *s, int n)
{
    uint32_t size = s->dmaSize;
    if (!s->dma) {
        writeRect(s->user ? s->user : s->own, c->fx, c->fbit, 0, 0, 0, 0, c->fx, c->fy, 0, n);
    } else if (size == sizeof(BuffResize)) {
        BuffResize *r = s->dma;
        writeRect(r->p, r->tx, r->bit, 0, 0, 0, 0, r->tx, r->ty, r->dmaType == 1, n);
    } else if (size == sizeof(BuffRoi)) {
        BuffRoi *r = s->dma;
        writeRect(r->p, r->bx, r->bit, r->xo, r->yo, 0, 0, r->tx, r->ty, r->dmaType == 1, n);
    } else {
        BuffDivide *d = s->dma;
        for (uint32_t i = 0; i < d->n; i++)
            writeRect(d->r[i].p, d->r[i].xs, d->bit, 0, 0, d->r[i].xo, d->r[i].yo, d->r[i].xs, d->r[i].ys, d->r[i].dmaType == 1, n);
    }
}

/* Raises events (lock held): waits see them, callbacks run without the lock. */
static void emit(Chan *c, uint32_t events, int relock)
{
    events &= c->enabled;
    c->pending |= events;
    pthread_cond_broadcast(&c->cond);
    void *cb = c->cb, *param = c->cbParam;
    int ex = c->cbEx, ch = c->ch;
    events &= c->cbMask;
    pthread_mutex_unlock(&mu);
    for (uint32_t bit = 1; cb && bit; bit <<= 1) {
        if (!(events & bit)) continue;
        if (ex) ((ACAP_CALLBACK_EX)cb)(ch, bit, param);
        else ((ACAP_CALLBACK)cb)(ch, bit);
    }
    if (relock) pthread_mutex_lock(&mu);
}

static void *grab(void *arg)
{
    Chan *c = arg;
    pthread_mutex_lock(&mu);
    emit(c, GRABSTART, 1);
    while (!c->abort && !c->stop && (c->want == 0 || c->frames < c->want)) {
        struct timespec t = after((uint32_t)c->info[EXP_CYCLE - 0x1000]);
        while (!c->abort && pthread_cond_timedwait(&c->cond, &mu, &t) != ETIMEDOUT) {}
        if (c->abort) break;
        c->frames++;
        c->index = (c->frames - 1) % c->nslot + 1;
        writeFrame(c, &c->slots[c->index - 1], c->frames);
        c->lines = c->fy;
        emit(c, FRAMEEND, 1);
    }
    c->running = 0;
    emit(c, c->abort ? ABORT | GRABEND : GRABEND, 0);
    return NULL;
}

EXPORT int AcapGrabStart(int h, int ch, int count)
{
    ENTER(__func__);
    if (c->running) return unlock(FAIL(ACL_GRAB_START_ERROR, ACL_3300_CAPTURE_RUNNING));
    if (count < 0) return unlock(FAIL(PARAM(3), 0));
    if (!c->nslot) return unlock(FAIL(ACL_GRAB_START_ERROR, 0)); /* no buffers since a failed AcapReflectParam */
    c->want = count; c->stop = c->abort = 0; c->frames = c->lines = c->index = 0;
    c->running = 1;
    pthread_t t;
    if (pthread_create(&t, NULL, grab, c) != 0) { c->running = 0; return unlock(FAIL(ACL_GRAB_START_ERROR, 0)); }
    pthread_detach(t);
    return unlock(1);
}

EXPORT int AcapGrabStop(int h, int ch)
{
    ENTER(__func__);
    c->stop = 1;
    return unlock(1);
}

EXPORT int AcapGrabAbort(int h, int ch)
{
    ENTER(__func__);
    c->abort = 1;
    pthread_cond_broadcast(&c->cond);
    return unlock(1);
}

EXPORT int AcapGetFrameNo(int h, int ch, int *frame, int *line, int *index)
{
    ENTER(__func__);
    if (frame) *frame = c->frames;
    if (line) *line = c->lines;
    if (index) *index = c->index;
    return unlock(1);
}

EXPORT int AcapSetEvent(int h, int ch, uint32_t event, int enable)
{
    ENTER(__func__);
    if (enable) c->enabled |= event;
    else { c->enabled &= ~event; c->pending &= ~event; }
    return unlock(1);
}

EXPORT int AcapWaitEvent(int h, int ch, uint32_t event, uint32_t timeout)
{
    ENTER(__func__);
    struct timespec t = after((int64_t)timeout * 1000);
    while (!(c->pending & event))
        if (pthread_cond_timedwait(&c->cond, &mu, &t) == ETIMEDOUT && !(c->pending & event))
            return unlock(FAIL(ACL_EVENT_TIMEOUT_ERROR, 0));
    c->pending &= ~event;
    return unlock(1);
}

static int regist(int h, int ch, uint32_t mask, void *f, int ex, void *param, const char *fn)
{
    ENTER(fn);
    c->cb = f; c->cbEx = ex; c->cbParam = param; c->cbMask = f ? mask : 0;
    return unlock(1);
}

EXPORT int AcapRegistCallback(int h, int ch, uint32_t mask, ACAP_CALLBACK f)
{
    return regist(h, ch, mask, (void *)f, 0, NULL, __func__);
}

EXPORT int AcapRegistCallbackEx(int h, int ch, uint32_t mask, ACAP_CALLBACK_EX f, void *param)
{
    return regist(h, ch, mask, (void *)f, 1, param, __func__);
}

static Slot *slotOf(Chan *c, int ch, uint32_t type, int mem, const char *fn)
{
    if (type != IMAGE_PTR) { fail(ch, PARAM(3), 0, 0, fn); return NULL; }
    if (mem < 1 || mem > c->nslot) { fail(ch, PARAM(4), 0, 0, fn); return NULL; }
    return &c->slots[mem - 1];
}

EXPORT int AcapGetBufferAddress(int h, int ch, uint32_t type, int mem, void **p)
{
    ENTER(__func__);
    Slot *s = slotOf(c, ch, type, mem, __func__);
    if (!s) return unlock(0);
    if (p) *p = s->user ? s->user : s->own;
    return unlock(1);
}

EXPORT int AcapSetBufferAddress(int h, int ch, uint32_t type, int mem, void *p)
{
    ENTER(__func__);
    Slot *s = slotOf(c, ch, type, mem, __func__);
    if (!s) return unlock(0);
    s->user = p;
    return unlock(1);
}

EXPORT int AcapSetDmaOptionEx(int h, int ch, int mem, const void *info)
{
    ENTER(__func__);
    if (mem < 1 || mem > c->nslot) return unlock(FAIL(PARAM(3), 0));
    if (!info) return unlock(FAIL(PARAM(4), 0));
    uint32_t size = *(const uint32_t *)info;
    const BuffDivide *d = info;
    int divide = size != sizeof(BuffResize) && size != sizeof(BuffRoi);
    int ok = !divide ? (size == sizeof(BuffResize) ? ((const BuffResize *)info)->p : ((const BuffRoi *)info)->p) != NULL
           : d->n >= 1 && size == sizeof(BuffDivide) + d->n * sizeof(Region);
    for (uint32_t i = 0; ok && divide && i < d->n; i++) ok = d->r[i].p != NULL;
    if (!ok) return unlock(FAIL(ACL_SET_DMA_OPTION_EX_ERROR, ACL_3300_INVALID_PARAM));
    Slot *s = &c->slots[mem - 1];
    void *copy = malloc(size);
    if (!copy) return unlock(FAIL(ACL_MEM_ALLOCATE_ERROR, 0));
    memcpy(copy, info, size);
    free(s->dma);
    s->dma = copy; s->dmaSize = size;
    return unlock(1);
}

EXPORT int AcapGetDmaOptionEx(int h, int ch, int mem, uint32_t *size, void **info)
{
    ENTER(__func__);
    if (mem < 1 || mem > c->nslot) return unlock(FAIL(PARAM(3), 0));
    if (size) *size = c->slots[mem - 1].dmaSize;
    if (info) *info = c->slots[mem - 1].dma;
    return unlock(1);
}

/* ---- Image conversion ---- */

/* Copies count pixels, turning them from inBit to 8 bits by dropping low bits where toByte is set. */
static void convert(unsigned char *dst, const unsigned char *src, size_t count, int inBit, int toByte)
{
    int ib = (inBit + 7) / 8, ob = toByte ? 1 : ib, shift = toByte && inBit > 8 ? inBit - 8 : 0;
    for (size_t i = 0; i < count; i++) putPixel(dst + i * ob, ob, getPixel(src + i * ib, ib) >> shift);
}

EXPORT int AcapImageConvert(int h, int ch, SrcImage s, int divUni, int mode, DstImage *d)
{
    ENTER(__func__);
    int bad = s.n < 1 || s.n > 256 ? 3 : divUni != 0 && divUni != 1 ? 4 : mode != 0 && mode != 1 ? 5 : !d ? 6 : 0;
    for (int i = 0; !bad && i < s.n; i++)
        bad = (divUni == 0 || i == 0) && !s.p[i] ? 3 : (divUni == 1 || i == 0) && !d->p[i] ? 6 : 0;
    if (bad) return unlock(fail(ch, ACL_IMAGE_CONVERT_ERROR, 0, PARAM(bad), __func__));
    size_t outBytes = mode ? 1 : (size_t)(s.bit + 7) / 8, rows = divUni ? s.y / s.n : s.y;
    size_t piece = (size_t)s.x * rows;
    for (int i = 0; i < s.n; i++) {
        if (divUni) convert(d->p[i], (unsigned char *)s.p[0] + i * piece * ((s.bit + 7) / 8), piece, s.bit, mode);
        else convert((unsigned char *)d->p[0] + i * piece * outBytes, s.p[i], piece, s.bit, mode);
    }
    d->x = s.x; d->y = divUni ? (int)rows : s.y * s.n; d->bit = mode ? 8 : s.bit; d->num = divUni ? s.n : 1;
    return unlock(1);
}

static int roiInside(const RoiImage *i, const RoiImage *r)
{
    return r->ox >= 0 && r->oy >= 0 && r->rx >= 1 && r->ry >= 1 && r->ox + r->rx <= i->w && r->oy + r->ry <= i->h;
}

EXPORT int AcapRoiConvert(int h, int ch, RoiImage s, RoiImage d)
{
    ENTER(__func__);
    RoiImage at = d;
    at.rx = s.rx; at.ry = s.ry;
    if (!s.p || !d.p) return unlock(FAIL(ACL_ROI_CONVERT_ERRPR, ACL_3300_NULL_POINTER_ERROR));
    if (!roiInside(&s, &s) || !roiInside(&d, &at)) return unlock(FAIL(ACL_ROI_CONVERT_ERRPR, ACL_3300_INVALID_PARAM));
    int ib = (s.bit + 7) / 8, ob = (d.bit + 7) / 8;
    for (int y = 0; y < s.ry; y++)
        for (int x = 0; x < s.rx; x++) {
            uint32_t v = getPixel((unsigned char *)s.p + ((size_t)(s.oy + y) * s.w + s.ox + x) * ib, ib);
            if (s.shiftFlag) v >>= s.shift;
            putPixel((unsigned char *)d.p + ((size_t)(d.oy + y) * d.w + d.ox + x) * ob, ob, v & maskOf(d.bit));
        }
    return unlock(1);
}

/* ---- Serial link: a loopback camera with a block of memory ---- */

#define SERIAL_ENTER ENTER(__func__); if (!c->serial) return unlock(FAIL(ACL_SERIAL_HANDLE_ERROR, 0))

EXPORT int AcapSerialOpen(int h, int ch)
{
    ENTER(__func__);
    static const int start[5] = { 9600, 8, 0, 1, 0 };
    c->serial = 1; c->rxlen = 0;
    memcpy(c->sparam, start, sizeof start);
    return unlock(1);
}

EXPORT int AcapSerialClose(int h, int ch)
{
    SERIAL_ENTER;
    c->serial = 0;
    return unlock(1);
}

EXPORT int AcapSerialSetParameter(int h, int ch, int baud, int dataBit, int parity, int stopBit, int flow)
{
    SERIAL_ENTER;
    if (baud != 9600 && baud != 19200 && baud != 38400 && baud != 57600 && baud != 115200)
        return unlock(FAIL(ACL_SERIAL_SET_PARAM_ERROR, ACL_3300_INVALID_PARAM));
    int v[5] = { baud, dataBit, parity, stopBit, flow };
    memcpy(c->sparam, v, sizeof v);
    return unlock(1);
}

EXPORT int AcapSerialGetParameter(int h, int ch, int *baud, int *dataBit, int *parity, int *stopBit, int *flow)
{
    SERIAL_ENTER;
    int *v[5] = { baud, dataBit, parity, stopBit, flow };
    for (int i = 0; i < 5; i++) if (v[i]) *v[i] = c->sparam[i];
    return unlock(1);
}

EXPORT int AcapSerialWrite(int h, int ch, int ascii, const char *cmd, const char *startStr, const char *endStr)
{
    SERIAL_ENTER;
    const char *end = endStr ? endStr : "", *text = cmd ? cmd : "";
    size_t len = strlen(text), n = len + strlen(end);
    if (c->rxlen + n > sizeof c->rx) return unlock(FAIL(ACL_SERIAL_WRITE_ERROR, 0));
    /* The camera receives startStr + cmd + endStr and answers cmd + endStr, with no terminator. */
    memcpy(c->rx + c->rxlen, text, len);
    memcpy(c->rx + c->rxlen + len, end, n - len);
    c->rxlen += n;
    return unlock(1);
}

EXPORT int AcapSerialRead(int h, int ch, int ascii, uint32_t timeout, int size, const char *endStr, char *buf, int *count)
{
    SERIAL_ENTER;
    if (size < 1 || !buf) return unlock(FAIL(PARAM(size < 1 ? 5 : 7), 0));
    if (c->rxlen == 0) {
        struct timespec t = after((int64_t)timeout * 1000);
        pthread_mutex_unlock(&mu);
        clock_nanosleep(CLOCK_MONOTONIC, TIMER_ABSTIME, &t, NULL);
        pthread_mutex_lock(&mu);
        if (c->rxlen == 0) return unlock(FAIL(ACL_SERIAL_READ_ERROR, ACL_3300_TIME_OUT));
    }
    size_t n = c->rxlen, el = endStr ? strlen(endStr) : 0;
    for (size_t i = 0; el && i + el <= (size_t)c->rxlen; i++)
        if (memcmp(c->rx + i, endStr, el) == 0) { n = i + el; break; }
    if (n > (size_t)size - 1) n = size - 1;
    memcpy(buf, c->rx, n);
    buf[n] = 0;
    memmove(c->rx, c->rx + n, c->rxlen - n);
    c->rxlen -= n;
    if (count) *count = (int)n;
    return unlock(1);
}

EXPORT int AcapSerialWriteBinary(int h, int ch, int addr, int size, const void *buf)
{
    SERIAL_ENTER;
    if (addr < 0 || size < 0 || addr + size > CAMMEM || !buf) return unlock(FAIL(ACL_SERIAL_WRITE_ERROR, ACL_3300_INVALID_PARAM));
    memcpy(c->cam + addr, buf, size);
    return unlock(1);
}

EXPORT int AcapSerialReadBinary(int h, int ch, uint32_t timeout, int addr, int size, void *buf, int *count)
{
    SERIAL_ENTER;
    if (addr < 0 || size < 0 || addr + size > CAMMEM || !buf) return unlock(FAIL(ACL_SERIAL_READ_ERROR, ACL_3300_INVALID_PARAM));
    memcpy(buf, c->cam + addr, size);
    if (count) *count = size;
    return unlock(1);
}

/* ---- Camera features and GenICam ports ---- */

enum { T_INT = 2, T_BOOL = 3, T_CMD = 4, T_FLOAT = 5, T_STRING = 6, T_CAT = 8, T_ENUM = 9 };
enum { IFACE, LOCAL, REMOTE, STREAM };
static const char *typeNames[10] = { [T_INT] = "Integer", [T_BOOL] = "Boolean", [T_CMD] = "Command", [T_FLOAT] = "Float",
                                     [T_STRING] = "String", [T_CAT] = "Category", [T_ENUM] = "Enumeration" };

/* A feature: values live at addr in port memory, 8-byte little-endian (len bytes for a string). A
 * command writes cmd at addr. list holds a category's children or an enumeration's entries. */
typedef struct { char name[64]; int type; char access[4]; uint32_t addr, len; double min, max, inc; int64_t cmd; char list[512]; } Feature;
typedef struct { int init, kind, nf; Feature *f; unsigned char mem[PORTMEM]; } Port;

static const Feature camera[] = {
    { "Root", T_CAT, "RO", .list = "DeviceControl,ImageFormatControl,AcquisitionControl" },
    { "DeviceControl", T_CAT, "RO", .list = "DeviceModelName,DeviceUserID" },
    { "DeviceModelName", T_STRING, "RO", 0x00, 32 },
    { "DeviceUserID", T_STRING, "RW", 0x20, 32 },
    { "ImageFormatControl", T_CAT, "RO", .list = "Width,Height,PixelFormat,ReverseX" },
    { "Width", T_INT, "RW", 0x40, 8, 16, 4096, 16 },
    { "Height", T_INT, "RW", 0x48, 8, 1, 4096, 1 },
    { "PixelFormat", T_ENUM, "RW", 0x50, 8, .list = "Mono8,Mono10,Mono12" },
    { "ReverseX", T_BOOL, "RW", 0x58, 8 },
    { "AcquisitionControl", T_CAT, "RO", .list = "ExposureTime,AcquisitionStart,AcquisitionStop,AcquisitionStatus" },
    { "ExposureTime", T_FLOAT, "RW", 0x60, 8, 10, 1000000 },
    { "AcquisitionStart", T_CMD, "WO", 0x68, 8, .cmd = 1 },
    { "AcquisitionStop", T_CMD, "WO", 0x68, 8, .cmd = 0 },
    { "AcquisitionStatus", T_BOOL, "RO", 0x68, 8 },
};
static const char *cameraValues[][2] = { { "DeviceModelName", "STUB-CAMERA" }, { "Width", "640" }, { "Height", "480" }, { "ExposureTime", "500" } };

#define PORTS_PER_BOARD (1 + 3 * MAXCH)
static Port ports[NBOARD * PORTS_PER_BOARD];

static intptr_t handleOf(int h, int ch, int kind) { return (intptr_t)(h - 1) * PORTS_PER_BOARD + (kind == IFACE ? 0 : 1 + (ch - 1) * 3 + kind - 1) + 1; }

/* The ith item of a comma-separated list, or 0 where there is none. */
static int item(const char *list, int i, char *out, size_t n)
{
    for (; i > 0 && list; i--) if ((list = strchr(list, ','))) list++;
    if (!list || !*list) return 0;
    size_t len = strcspn(list, ",");
    snprintf(out, n, "%.*s", (int)len, list);
    return 1;
}

static int items(const char *list)
{
    char tmp[128];
    int n = 0;
    while (item(list, n, tmp, sizeof tmp)) n++;
    return n;
}

static Feature *need(Port *p, const char *name, int type)
{
    for (int i = 0; name && i < p->nf; i++)
        if (strcmp(p->f[i].name, name) == 0) return type == 0 || p->f[i].type == type ? &p->f[i] : NULL;
    return NULL;
}

static int64_t getI(Port *p, const Feature *f) { int64_t v; memcpy(&v, p->mem + f->addr, 8); return v; } /* little-endian host */

/* Sets a feature from text: 0 done, 1 not writable, 2 value not valid for it. */
static int store(Port *p, Feature *f, const char *v, int force)
{
    char *end, entry[128];
    int64_t i;
    double d;
    if (!force && strcmp(f->access, "RO") == 0) return 1;
    switch (f->type) {
    case T_INT: case T_BOOL:
        i = strtoll(v, &end, 0);
        if (end == v || *end || (f->type == T_INT && (i < f->min || i > f->max))) return 2;
        if (f->type == T_BOOL) i = i != 0;
        memcpy(p->mem + f->addr, &i, 8);
        return 0;
    case T_FLOAT:
        d = strtod(v, &end);
        if (end == v || *end || d < f->min || d > f->max) return 2;
        memcpy(p->mem + f->addr, &d, 8);
        return 0;
    case T_STRING:
        if (strlen(v) >= f->len) return 2;
        memset(p->mem + f->addr, 0, f->len);
        memcpy(p->mem + f->addr, v, strlen(v));
        return 0;
    case T_ENUM:
        for (i = 0; item(f->list, (int)i, entry, sizeof entry); i++)
            if (strcmp(entry, v) == 0) { memcpy(p->mem + f->addr, &i, 8); return 0; }
        return 2;
    }
    return 1;
}

/* A feature's value as text; 0 for a category or command, which have none. */
static int valueText(Port *p, const Feature *f, char *out, size_t n)
{
    double d;
    switch (f->type) {
    case T_INT: case T_BOOL: snprintf(out, n, "%lld", (long long)getI(p, f)); return 1;
    case T_FLOAT: memcpy(&d, p->mem + f->addr, 8); snprintf(out, n, "%.17g", d); return 1;
    case T_STRING: snprintf(out, n, "%.*s", (int)f->len, (const char *)p->mem + f->addr); return 1;
    case T_ENUM: return item(f->list, (int)getI(p, f), out, n);
    }
    return 0;
}

static Port *portOf(intptr_t hp, const char *fn)
{
    if (hp < 1 || hp > NBOARD * PORTS_PER_BOARD) { fail(0, ACL_INVALID_HANDLE_ERROR, 0, 0, fn); return NULL; }
    Port *p = &ports[hp - 1];
    int idx = (int)((hp - 1) % PORTS_PER_BOARD);
    if (!p->init) {
        p->init = 1;
        p->kind = idx == 0 ? IFACE : (idx - 1) % 3 + 1;
        if (p->kind == REMOTE && (p->f = malloc(sizeof camera))) {
            memcpy(p->f, camera, sizeof camera);
            p->nf = sizeof camera / sizeof *camera;
            for (size_t i = 0; i < sizeof cameraValues / sizeof *cameraValues; i++) store(p, need(p, cameraValues[i][0], 0), cameraValues[i][1], 1);
        }
    }
    return p;
}
#define PENTER pthread_mutex_lock(&mu); Port *p = portOf(hp, __func__); if (!p) return unlock(0)
#define PFAIL(n) unlock(fail(0, PARAM(n), 0, 0, __func__))

/* Hands text to a caller's buffer of *size bytes; too small fails and sets *size to what it needs. */
static int textOut(const char *text, char *buf, size_t *size, int pn, const char *fn)
{
    size_t needed = strlen(text) + 1;
    if (!size) return fail(0, PARAM(pn), 0, 0, fn);
    if (!buf || *size < needed) { *size = needed; return fail(0, PARAM(pn), 0, 0, fn); }
    memcpy(buf, text, needed);
    *size = needed;
    return 1;
}

static int featureInfo(Port *p, const char *name, FeatureInfo *info, int pn, const char *fn)
{
    Feature *f = need(p, name, 0);
    if (!f) return fail(0, PARAM(pn), 0, 0, fn);
    if (!info) return fail(0, PARAM(pn + 2), 0, 0, fn);
    memset(info, 0, sizeof *info);
    info->nType = f->type;
    strcpy(info->access, f->access);
    info->max = f->max; info->min = f->min; info->inc = f->inc;
    while (f->type == T_ENUM && info->nEntryStrNum < 32 && item(f->list, info->nEntryStrNum, info->entry[info->nEntryStrNum], 128))
        info->nEntryStrNum++;
    return 1;
}

static int categoryList(Port *p, const char *name, FeatureList *l, int pn, const char *fn)
{
    Feature *f = need(p, name, T_CAT), *g;
    char child[128];
    if (!f) return fail(0, PARAM(pn), 0, 0, fn);
    if (!l) return fail(0, PARAM(pn + 2), 0, 0, fn);
    memset(l, 0, sizeof *l);
    for (int i = 0; item(f->list, i, child, sizeof child); i++) {
        if (!(g = need(p, child, 0))) continue;
        if (g->type == T_CAT && l->catNum < 64) { strcpy(l->cat[l->catNum], child); l->next[l->catNum++] = items(g->list); }
        else if (g->type != T_CAT && l->featNum < 64) strcpy(l->feat[l->featNum++], child);
    }
    return 1;
}

static void addProperty(Port *p, const Feature *f, PropList *l)
{
    snprintf(l->name[l->num], 128, "%s", f->name);
    valueText(p, f, l->value[l->num], 2048);
    snprintf(l->attr[l->num++], 128, "%s", f->access);
}

static int propertyList(Port *p, const char *name, PropList *l, int pn, const char *fn)
{
    Feature *f = need(p, name, 0), *g;
    char child[128];
    if (!l) return fail(0, PARAM(pn + 2), 0, 0, fn);
    memset(l, 0, sizeof *l);
    if (!f) return fail(0, PARAM(pn), 0, 0, fn);
    if (f->type != T_CAT) addProperty(p, f, l);
    for (int i = 0; f->type == T_CAT && item(f->list, i, child, sizeof child); i++)
        if ((g = need(p, child, 0)) && g->type != T_CAT && l->num < 32) addProperty(p, g, l);
    return 1;
}

EXPORT int AcapGetCameraCategoryFeatureList(int h, int ch, const char *name, int option, FeatureList *l)
{
    ENTER(__func__);
    return unlock(categoryList(portOf(handleOf(h, ch, REMOTE), __func__), name, l, 3, __func__));
}

EXPORT int AcapGetCameraFeatureInfo(int h, int ch, const char *name, int option, FeatureInfo *info)
{
    ENTER(__func__);
    return unlock(featureInfo(portOf(handleOf(h, ch, REMOTE), __func__), name, info, 3, __func__));
}

EXPORT int AcapGetCameraPropertyList(int h, int ch, const char *name, int option, PropList *l)
{
    ENTER(__func__);
    return unlock(propertyList(portOf(handleOf(h, ch, REMOTE), __func__), name, l, 3, __func__));
}

EXPORT intptr_t AcapGenICamGetInterfaceHandle(int h)
{
    int ch = 0;
    pthread_mutex_lock(&mu);
    if (!boardOpen(h)) return unlock(FAIL(ACL_INVALID_HANDLE_ERROR, 0));
    pthread_mutex_unlock(&mu);
    return handleOf(h, 0, IFACE);
}

EXPORT intptr_t AcapGenICamGetLocalDeviceHandle(int h, int ch)
{
    ENTER(__func__);
    pthread_mutex_unlock(&mu);
    return handleOf(h, ch, LOCAL);
}

EXPORT intptr_t AcapGenICamGetRemoteDeviceHandle(int h, int ch)
{
    ENTER(__func__);
    pthread_mutex_unlock(&mu);
    return handleOf(h, ch, REMOTE);
}

EXPORT int AcapGenICamGetStreamCount(intptr_t hp, uint32_t *count)
{
    PENTER;
    if (!count) return PFAIL(2);
    *count = p->kind == LOCAL;
    return unlock(1);
}

EXPORT intptr_t AcapGenICamGetStreamHandle(intptr_t hp, int index)
{
    PENTER;
    if (p->kind != LOCAL) return PFAIL(1);
    if (index != 0) return PFAIL(2);
    pthread_mutex_unlock(&mu);
    return hp + STREAM - LOCAL;
}

EXPORT int AcapGenICamGetInteger(intptr_t hp, const char *name, int64_t *v)
{
    PENTER;
    Feature *f = need(p, name, T_INT);
    if (!f) return PFAIL(2);
    if (v) *v = getI(p, f);
    return unlock(1);
}

EXPORT int AcapGenICamGetFloat(intptr_t hp, const char *name, double *v)
{
    PENTER;
    Feature *f = need(p, name, T_FLOAT);
    if (!f) return PFAIL(2);
    if (v) memcpy(v, p->mem + f->addr, 8);
    return unlock(1);
}

EXPORT int AcapGenICamGetBoolean(intptr_t hp, const char *name, unsigned char *v)
{
    PENTER;
    Feature *f = need(p, name, T_BOOL);
    if (!f) return PFAIL(2);
    if (v) *v = getI(p, f) != 0;
    return unlock(1);
}

/* Text of a feature of the given type (0: any type with a value). */
static int getText(intptr_t hp, const char *name, int type, char *buf, size_t *size, const char *fn)
{
    char text[2048];
    pthread_mutex_lock(&mu);
    Port *p = portOf(hp, fn);
    if (!p) return unlock(0);
    Feature *f = need(p, name, type);
    if (!f || !valueText(p, f, text, sizeof text)) return unlock(fail(0, PARAM(2), 0, 0, fn));
    return unlock(textOut(text, buf, size, 4, fn));
}

EXPORT int AcapGenICamGetString(intptr_t hp, const char *name, char *buf, size_t *size) { return getText(hp, name, T_STRING, buf, size, __func__); }
EXPORT int AcapGenICamGetEnumeration(intptr_t hp, const char *name, char *buf, size_t *size) { return getText(hp, name, T_ENUM, buf, size, __func__); }
EXPORT int AcapGenICamGetFeature(intptr_t hp, const char *name, char *buf, size_t *size) { return getText(hp, name, 0, buf, size, __func__); }

/* Sets a feature of the given type (0: any type) from text. */
static int setText(intptr_t hp, const char *name, int type, const char *v, const char *fn)
{
    pthread_mutex_lock(&mu);
    Port *p = portOf(hp, fn);
    if (!p) return unlock(0);
    Feature *f = need(p, name, type);
    int r = f ? store(p, f, v ? v : "", 0) : 1;
    return unlock(r ? fail(0, PARAM(r + 1), 0, 0, fn) : 1);
}

EXPORT int AcapGenICamSetInteger(intptr_t hp, const char *name, int64_t v)
{
    char t[32];
    snprintf(t, sizeof t, "%lld", (long long)v);
    return setText(hp, name, T_INT, t, __func__);
}

EXPORT int AcapGenICamSetFloat(intptr_t hp, const char *name, double v)
{
    char t[64];
    snprintf(t, sizeof t, "%.17g", v);
    return setText(hp, name, T_FLOAT, t, __func__);
}

EXPORT int AcapGenICamSetBoolean(intptr_t hp, const char *name, unsigned char v) { return setText(hp, name, T_BOOL, v ? "1" : "0", __func__); }
EXPORT int AcapGenICamSetString(intptr_t hp, const char *name, const char *v) { return setText(hp, name, T_STRING, v, __func__); }
EXPORT int AcapGenICamSetEnumeration(intptr_t hp, const char *name, const char *v) { return setText(hp, name, T_ENUM, v, __func__); }
EXPORT int AcapGenICamSetFeature(intptr_t hp, const char *name, const char *v) { return setText(hp, name, 0, v, __func__); }

EXPORT int AcapGenICamGetEnumEntryCount(intptr_t hp, const char *name, uint64_t *count)
{
    PENTER;
    Feature *f = need(p, name, T_ENUM);
    if (!f) return PFAIL(2);
    if (count) *count = items(f->list);
    return unlock(1);
}

EXPORT int AcapGenICamGetEnumEntryName(intptr_t hp, const char *name, uint64_t index, char *buf, size_t *size)
{
    char entry[128];
    PENTER;
    Feature *f = need(p, name, T_ENUM);
    if (!f) return PFAIL(2);
    if (index >= (uint64_t)items(f->list)) return PFAIL(3);
    item(f->list, (int)index, entry, sizeof entry);
    return unlock(textOut(entry, buf, size, 5, __func__));
}

EXPORT int AcapGenICamExecuteCommand(intptr_t hp, const char *name)
{
    PENTER;
    Feature *f = need(p, name, T_CMD);
    if (!f) return PFAIL(2);
    memcpy(p->mem + f->addr, &f->cmd, 8);
    return unlock(1);
}

EXPORT int AcapGenICamGetCommandDone(intptr_t hp, const char *name, unsigned char *done)
{
    PENTER;
    if (!need(p, name, T_CMD)) return PFAIL(2);
    if (done) *done = 1; /* the stand-in finishes a command at once */
    return unlock(1);
}

EXPORT int AcapGenICamGetFeatureInfo(intptr_t hp, const char *name, int option, FeatureInfo *info)
{
    PENTER;
    return unlock(featureInfo(p, name, info, 2, __func__));
}

EXPORT int AcapGenICamCategoryFeatureList(intptr_t hp, const char *name, int option, FeatureList *l)
{
    PENTER;
    return unlock(categoryList(p, name, l, 2, __func__));
}

EXPORT int AcapGenICamGetPropertyList(intptr_t hp, const char *name, int option, PropList *l)
{
    PENTER;
    return unlock(propertyList(p, name, l, 2, __func__));
}

static int portCopy(intptr_t hp, uint64_t addr, void *buf, size_t *size, int write, const char *fn)
{
    pthread_mutex_lock(&mu);
    Port *p = portOf(hp, fn);
    if (!p) return unlock(0);
    if (!buf) return unlock(fail(0, PARAM(3), 0, 0, fn));
    if (!size || *size > PORTMEM || addr > PORTMEM - *size) return unlock(fail(0, PARAM(size ? 2 : 4), 0, 0, fn));
    if (write) memcpy(p->mem + addr, buf, *size);
    else memcpy(buf, p->mem + addr, *size);
    return unlock(1);
}

EXPORT int AcapGenICamReadPort(intptr_t hp, uint64_t addr, void *buf, size_t *size) { return portCopy(hp, addr, buf, size, 0, __func__); }
EXPORT int AcapGenICamWritePort(intptr_t hp, uint64_t addr, void *buf, size_t *size) { return portCopy(hp, addr, buf, size, 1, __func__); }

EXPORT int AcapGenICamGetCameraXML(intptr_t hp, const char *file)
{
    char child[128];
    PENTER;
    FILE *out = file ? fopen(file, "w") : NULL;
    if (!out) return unlock(fail(0, ACL_FILE_NOT_FOUND_ERROR, 0, 0, __func__));
    fprintf(out, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<RegisterDescription>\n");
    for (int i = 0; i < p->nf; i++) {
        const Feature *f = &p->f[i];
        fprintf(out, "  <%s Name=\"%s\">", typeNames[f->type], f->name);
        if (f->type != T_CAT)
            fprintf(out, "<Address>0x%x</Address><Length>%u</Length><AccessMode>%s</AccessMode>", f->addr, f->len, f->access);
        if (f->type == T_INT || f->type == T_FLOAT)
            fprintf(out, "<Min>%.17g</Min><Max>%.17g</Max><Inc>%.17g</Inc>", f->min, f->max, f->inc);
        if (f->type == T_CMD) fprintf(out, "<CommandValue>%lld</CommandValue>", (long long)f->cmd);
        for (int j = 0; (f->type == T_CAT || f->type == T_ENUM) && item(f->list, j, child, sizeof child); j++)
            fprintf(out, f->type == T_CAT ? "<pFeature>%s</pFeature>" : "<EnumEntry Name=\"%s\"/>", child);
        fprintf(out, "</%s>\n", typeNames[f->type]);
    }
    fprintf(out, "</RegisterDescription>\n");
    fclose(out);
    return unlock(1);
}

/* Finds prefix in [s, end) and copies what follows it up to '<' (or '"' after an attribute). */
static const char *xmlValue(const char *s, const char *end, const char *prefix, char *out, size_t n)
{
    const char *v = strstr(s, prefix);
    if (!v || v >= end) return NULL;
    v += strlen(prefix);
    size_t len = strcspn(v, prefix[strlen(prefix) - 1] == '"' ? "\"" : "<");
    snprintf(out, n, "%.*s", (int)len, v);
    return v + len;
}

EXPORT int AcapGenICamAttachCameraXML(intptr_t hp, const char *file)
{
    static const char *numbers[] = { "<Address>", "<Length>", "<Min>", "<Max>", "<Inc>", "<CommandValue>" };
    char v[128];
    PENTER;
    FILE *in = file ? fopen(file, "rb") : NULL;
    if (!in) return unlock(fail(0, ACL_FILE_NOT_FOUND_ERROR, 0, 0, __func__));
    fseek(in, 0, SEEK_END);
    long size = ftell(in);
    char *text = calloc(size + 1, 1);
    rewind(in);
    int ok = text && fread(text, 1, size, in) == (size_t)size && strstr(text, "<RegisterDescription"), n = 0;
    fclose(in);
    Feature *fs = NULL;
    for (char *s = text; ok && (s = strchr(s, '<')); s++) {
        int t = 1;
        while (t < 10 && !(typeNames[t] && strncmp(s + 1, typeNames[t], strlen(typeNames[t])) == 0 && s[1 + strlen(typeNames[t])] == ' ')) t++;
        if (t == 10) continue;
        char close[32];
        snprintf(close, sizeof close, "</%s>", typeNames[t]);
        char *end = strstr(s, close);
        Feature f = { .type = t }, *grown = realloc(fs, (n + 1) * sizeof *fs);
        if (!grown || !end || !xmlValue(s, end, " Name=\"", f.name, sizeof f.name)) { ok = 0; fs = grown ? grown : fs; break; }
        fs = grown;
        double num[6] = { 0 };
        for (int i = 0; i < 6; i++) if (xmlValue(s, end, numbers[i], v, sizeof v)) num[i] = strtod(v, NULL);
        f.addr = (uint32_t)num[0]; f.len = (uint32_t)num[1]; f.min = num[2]; f.max = num[3]; f.inc = num[4]; f.cmd = (int64_t)num[5];
        xmlValue(s, end, "<AccessMode>", f.access, sizeof f.access);
        for (const char *q = s; (q = xmlValue(q, end, t == T_CAT ? "<pFeature>" : "<EnumEntry Name=\"", v, sizeof v));)
            snprintf(f.list + strlen(f.list), sizeof f.list - strlen(f.list), "%s%s", *f.list ? "," : "", v);
        if (f.addr > PORTMEM - 8 || f.len > PORTMEM - f.addr) { ok = 0; break; }
        fs[n++] = f;
        s = end;
    }
    free(text);
    if (!ok) { free(fs); return PFAIL(2); }
    free(p->f);
    p->f = fs; p->nf = n;
    return unlock(1);
}
