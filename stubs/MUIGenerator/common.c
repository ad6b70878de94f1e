/* Stand-in for the native stream analyser MUIGenerator.dll (P/Invoked by MUI/src/LibWrap.cs):
 * the exported functions, errors, the .ves file (a private text form of the unit table), the .mui
 * and .xui files beside it, the queries by handle, the range copy and the time shift. The stream
 * parsers are in video.c and audio.c. Written from the callers (see README, Stand-ins). */
#define _GNU_SOURCE
#include "mui.h"
#include <dlfcn.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <fcntl.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

typedef BOOL (*MUIDLLCallBack)(uint8_t mode, int itemNo, int per, const char *msg);

typedef struct {
    const char *esPath; int type;
    int lpcmSampleFrequency, lpcmSampleSize, lpcmChAssign, lpcmMultiChAssign;
    BOOL ccSpec; int ccMode; const char *ccPath;
    uint8_t ccTC_h, ccTC_m, ccTC_s, ccTC_f; int ccTC_type;
} StMUIESItem;

typedef struct {
    int type, size; int64_t offsetInFile; char *esName;
    int64_t dts, pts; BOOL closedGOP, sequenceEnd, beginningOfGop;
} StUnitInfo;

typedef struct {
    int version; uint8_t subVersion; int esType;
    int64_t startUpTS, duration;
    int unitCount, GOPCount, closedGOPCount, mcAssign, mcFileCount, mcChNo;
    char *videoUsage;
    int specUnitOffset, specUnitCount;
    int64_t specPTSOffset, specDuration;
    char *originalVES;
} StVesInfo;

/* ---- errors (per thread) and helpers ---- */
static __thread int g_err;
static __thread char g_msg[512];

int fail(int code, const char *fmt, ...)
{
    va_list a;
    va_start(a, fmt);
    vsnprintf(g_msg, sizeof g_msg, fmt, a);
    va_end(a);
    g_err = code;
    return 0;
}

unsigned bits_get(Bits *b, int n)
{
    unsigned v = 0;
    while (n-- > 0) {
        unsigned bit = 0;
        if (b->pos < b->len * 8) bit = (b->p[b->pos >> 3] >> (7 - (b->pos & 7))) & 1;
        b->pos++;
        v = (v << 1) | bit;
    }
    return v;
}

unsigned bits_ue(Bits *b)
{
    int z = 0;
    while (bits_get(b, 1) == 0 && z < 32 && b->pos < b->len * 8) z++;
    return z ? ((1u << z) - 1 + bits_get(b, z)) : 0;
}

int bits_se(Bits *b)
{
    unsigned k = bits_ue(b);
    return (k & 1) ? (int)((k + 1) / 2) : -(int)(k / 2);
}

size_t unescape(const uint8_t *src, size_t len, uint8_t *dst, size_t max)
{
    size_t n = 0, zeros = 0;
    for (size_t i = 0; i < len && n < max; i++) {
        if (zeros >= 2 && src[i] == 3) { zeros = 0; continue; }
        zeros = src[i] ? 0 : zeros + 1;
        dst[n++] = src[i];
    }
    return n;
}

size_t next_start(const uint8_t *p, size_t len, size_t from)
{
    for (size_t i = from; i + 2 < len; i++) {
        if (p[i + 2] > 1) { i += 2; continue; }
        if (p[i] == 0 && p[i + 1] == 0 && p[i + 2] == 1) return i;
    }
    return len;
}

int64_t ticks90(int64_t t27) { return t27 / 300; }

static char *sdup(const char *s) { return strdup(s ? s : ""); }

static char *fix_path(const char *s)
{
    char *r = sdup(s);
    for (char *c = r; *c; c++) if (*c == '\\') *c = '/';
    return r;
}

static const char *base_name(const char *s)
{
    const char *b = strrchr(s, '/');
    return b ? b + 1 : s;
}

Unit *table_add(Table *t)
{
    if (t->n == t->cap) {
        t->cap = t->cap ? t->cap * 2 : 256;
        t->u = realloc(t->u, sizeof(Unit) * t->cap);
    }
    memset(&t->u[t->n], 0, sizeof(Unit));
    return &t->u[t->n++];
}

void table_param(Table *t, const char *tag, const char *val)
{
    for (int i = 0; i < t->npar; i++)
        if (!strcmp(t->ptag[i], tag)) { free(t->pval[i]); t->pval[i] = sdup(val); return; }
    t->ptag = realloc(t->ptag, sizeof(char *) * (t->npar + 1));
    t->pval = realloc(t->pval, sizeof(char *) * (t->npar + 1));
    t->ptag[t->npar] = sdup(tag);
    t->pval[t->npar++] = sdup(val);
}

static void table_free(Table *t)
{
    if (!t) return;
    for (int i = 0; i < t->nes; i++) free(t->es[i]);
    for (int i = 0; i < t->npar; i++) { free(t->ptag[i]); free(t->pval[i]); }
    free(t->es); free(t->ptag); free(t->pval); free(t->u);
    free(t->videoUsage); free(t->orig);
    free(t);
}

static Table *table_new(void)
{
    Table *t = calloc(1, sizeof(Table));
    t->videoUsage = sdup("");
    t->orig = sdup("");
    return t;
}

/* ---- the .ves file ---- */
static int ves_write(const Table *t, const char *path)
{
    FILE *f = fopen(path, "w");
    if (!f) return fail(E_IO, "cannot write %s", path);
    fprintf(f, "[MUIVES]\nESType=%d\nStartPTS=%lld\nDuration=%lld\nGOPCount=%d\nClosedGOPCount=%d\n"
            "VideoUsage=%s\nSpecUnitOffset=%d\nSpecUnitCount=%d\nSpecPTSOffset=%lld\nSpecDuration=%lld\n"
            "OriginalVES=%s\n", t->esType, (long long)t->start, (long long)t->dur, t->gops, t->closedGops,
            t->videoUsage, t->specOff, t->specCnt, (long long)t->specPts, (long long)t->specDur, t->orig);
    for (int i = 0; i < t->nes; i++) fprintf(f, "ES=%s\n", t->es[i]);
    fprintf(f, "[Param]\n");
    for (int i = 0; i < t->npar; i++) fprintf(f, "%s=%s\n", t->ptag[i], t->pval[i]);
    fprintf(f, "[Units]\n");
    for (int i = 0; i < t->n; i++) {
        const Unit *u = &t->u[i];
        fprintf(f, "%d %d %lld %d %lld %lld %d %d %d %d\n", u->type, u->size, (long long)u->off, u->es,
                (long long)u->dts, (long long)u->pts, u->ext, u->closed, u->seqEnd, u->bog);
    }
    if (fclose(f) != 0) { unlink(path); return fail(E_IO, "cannot write %s", path); }
    return 1;
}

static void chomp(char *s) { s[strcspn(s, "\r\n")] = 0; }

static Table *ves_read(const char *path)
{
    FILE *f = fopen(path, "r");
    if (!f) { fail(E_IO, "cannot open %s", path); return NULL; }
    char line[4096];
    if (!fgets(line, sizeof line, f) || strncmp(line, "[MUIVES]", 8)) {
        fclose(f); fail(E_INV_PARAM, "%s is not a VES file of this library", path); return NULL;
    }
    Table *t = table_new();
    int sec = 0, ok = 1;
    while (ok && fgets(line, sizeof line, f)) {
        chomp(line);
        if (!strcmp(line, "[Param]")) { sec = 1; continue; }
        if (!strcmp(line, "[Units]")) { sec = 2; continue; }
        if (sec == 2) {
            Unit *u = table_add(t);
            long long off, dts, pts;
            ok = sscanf(line, "%d %d %lld %d %lld %lld %d %d %d %d", &u->type, &u->size, &off, &u->es,
                        &dts, &pts, &u->ext, &u->closed, &u->seqEnd, &u->bog) == 10;
            u->off = off; u->dts = dts; u->pts = pts;
            continue;
        }
        char *eq = strchr(line, '=');
        if (!eq) { ok = 0; break; }
        *eq++ = 0;
        if (sec == 1) { table_param(t, line, eq); continue; }
        if (!strcmp(line, "ES")) {
            t->es = realloc(t->es, sizeof(char *) * (t->nes + 1));
            t->es[t->nes++] = sdup(eq);
        }
        else if (!strcmp(line, "ESType")) t->esType = atoi(eq);
        else if (!strcmp(line, "StartPTS")) t->start = atoll(eq);
        else if (!strcmp(line, "Duration")) t->dur = atoll(eq);
        else if (!strcmp(line, "GOPCount")) t->gops = atoi(eq);
        else if (!strcmp(line, "ClosedGOPCount")) t->closedGops = atoi(eq);
        else if (!strcmp(line, "VideoUsage")) { free(t->videoUsage); t->videoUsage = sdup(eq); }
        else if (!strcmp(line, "SpecUnitOffset")) t->specOff = atoi(eq);
        else if (!strcmp(line, "SpecUnitCount")) t->specCnt = atoi(eq);
        else if (!strcmp(line, "SpecPTSOffset")) t->specPts = atoll(eq);
        else if (!strcmp(line, "SpecDuration")) t->specDur = atoll(eq);
        else if (!strcmp(line, "OriginalVES")) { free(t->orig); t->orig = sdup(eq); }
    }
    fclose(f);
    if (!ok || t->n == 0 || t->u[t->n - 1].type != FR_END) {
        table_free(t); fail(E_INV_PARAM, "%s: broken VES file", path); return NULL;
    }
    return t;
}

/* ---- the .mui and .xui files beside the .ves (MuiManager / XuiManager layouts, MSB first) ---- */
typedef struct { uint8_t *p; size_t n, cap; int bit; } BitOut;

static void put(BitOut *o, uint64_t v, int n)
{
    while (n-- > 0) {
        if (o->bit == 0) {
            if (o->n == o->cap) { o->cap = o->cap ? o->cap * 2 : 4096; o->p = realloc(o->p, o->cap); }
            o->p[o->n++] = 0;
        }
        if ((v >> n) & 1) o->p[o->n - 1] |= 0x80 >> o->bit;
        o->bit = (o->bit + 1) & 7;
    }
}

static void put_common(BitOut *o, const Unit *u)
{
    put(o, u->type & 0xFF, 8); put(o, (uint32_t)u->size, 32);
    put(o, (uint64_t)u->dts & 0x1FFFFFFFFull, 33); put(o, (uint64_t)u->pts & 0x1FFFFFFFFull, 33); put(o, 0, 6);
}

static int save_bits(BitOut *o, const char *path)
{
    FILE *f = fopen(path, "wb");
    int ok = f && fwrite(o->p, 1, o->n, f) == o->n;
    if (f && fclose(f) != 0) ok = 0;
    free(o->p);
    return ok ? 1 : fail(E_IO, "cannot write %s", path);
}

static int side_files(const Table *t, const char *vesPath)
{
    size_t l = strlen(vesPath) - 4;
    char *path = malloc(l + 5);
    int video = t->esType >= ES_MPEG2 && t->esType <= ES_VC1, ok;
    BitOut m = {0}, x = {0};
    put(&m, video ? 1 : 2, 32);
    put(&x, 1, 32); put(&x, (uint32_t)t->esType, 32); put(&x, (uint64_t)t->start, 64); put(&x, 0, 96);
    for (int i = 0; i < t->n; i++) {
        const Unit *u = &t->u[i];
        put_common(&m, u); put_common(&x, u);
        if (!video) continue;
        put(&m, u->seqEnd, 1); put(&m, u->closed, 1); put(&m, 0, 6);
        /* the video part of an .xui item: its flags, then fields no caller reads (left 0) */
        put(&x, u->seqEnd, 1); put(&x, u->closed, 1); put(&x, u->bog, 1); put(&x, 0, 5);
        put(&x, 0, 54 * 8 - 64); put(&x, (uint64_t)u->off, 64);
    }
    memcpy(path, vesPath, l); strcpy(path + l, ".mui");
    ok = save_bits(&m, path);
    strcpy(path + l, ".xui");
    ok = save_bits(&x, path) && ok;
    free(path);
    return ok;
}

static int write_all(const Table *t, const char *vesPath)
{
    if (!ves_write(t, vesPath)) return 0;
    if (side_files(t, vesPath)) return 1;
    unlink(vesPath);
    return 0;
}

/* ---- generation ---- */
typedef struct { char *path; int type; } Item;
static MUIDLLCallBack g_cb;
static char *g_vesPath;
static int64_t g_startPTS;
static Item *g_items;
static int g_nitems, g_curItem;

static void gen_reset(void)
{
    for (int i = 0; i < g_nitems; i++) free(g_items[i].path);
    free(g_items); g_items = NULL; g_nitems = 0;
    free(g_vesPath); g_vesPath = NULL;
}

int progress(size_t pos, size_t len)
{
    static __thread int last = -1;
    int per = len ? (int)(pos * 100 / len) : 100;
    if (per == last && per != 100) return 1;
    last = per;
    if (g_cb && !g_cb(0, g_curItem, per, NULL)) return fail(E_ABORTED, "aborted");
    return 1;
}

void Init(void) { gen_reset(); g_err = 0; g_msg[0] = 0; }
void Terminate(void) { gen_reset(); g_cb = NULL; }
void SetCallBack(MUIDLLCallBack pf, int reserved) { (void)reserved; g_cb = pf; }
void ClearLPCMMultiInfo(void) {}
int GetErrorCode(void) { return g_err ? g_err : E_EXCEPTION; }
char *GetErrorString(void) { return sdup(g_msg[0] ? g_msg : "no error recorded"); }

char *GetExecutingPath(void)
{
    Dl_info i;
    return sdup(dladdr((void *)GetExecutingPath, &i) && i.dli_fname ? i.dli_fname : "");
}

void SetVESParam(const char *path, int64_t startPTS, BOOL outText, int channelAssign)
{
    (void)outText; (void)channelAssign;
    free(g_vesPath);
    g_vesPath = fix_path(path);
    g_startPTS = startPTS;
}

BOOL AddESItem(StMUIESItem item, const char *subStream)
{
    (void)subStream;
    if (!item.esPath || !*item.esPath) return fail(E_INV_PARAM, "no ES path");
    g_items = realloc(g_items, sizeof(Item) * (g_nitems + 1));
    g_items[g_nitems].path = fix_path(item.esPath);
    g_items[g_nitems++].type = item.type;
    return 1;
}

static const uint8_t *map_file(const char *path, size_t *len)
{
    int fd = open(path, O_RDONLY);
    struct stat st;
    if (fd < 0 || fstat(fd, &st) != 0) { if (fd >= 0) close(fd); fail(E_IO, "cannot open %s", path); return NULL; }
    *len = (size_t)st.st_size;
    void *p = *len ? mmap(NULL, *len, PROT_READ, MAP_PRIVATE, fd, 0) : MAP_FAILED;
    close(fd);
    if (p == MAP_FAILED) { fail(E_IO, "cannot read %s (empty?)", path); return NULL; }
    return p;
}

static char *es_full_path(const char *vesPath, const char *es)
{
    if (es[0] == '/') return sdup(es);
    const char *b = base_name(vesPath);
    size_t l = (size_t)(b - vesPath);
    char *r = malloc(l + strlen(es) + 1);
    memcpy(r, vesPath, l); strcpy(r + l, es);
    return r;
}

static int is_video(int type) { return type >= ES_MPEG2 && type <= ES_VC1; }

/* parses one ES; appends its units with times from base; answers the end in 27 MHz, -1 on failure */
static int64_t parse_item(Table *t, int es, int type, const char *path, int64_t base27)
{
    size_t len;
    const uint8_t *p = map_file(path, &len);
    if (!p) return -1;
    int found = sniff_type(p, len), ok, first = t->n;
    if (type == ES_UNKNOWN) type = found;
    else if (found != type && !(type == ES_DDP && found == ES_AC3) && !(type == ES_DTSHD && found == ES_DTS)) {
        munmap((void *)p, len);
        fail(E_INV_PARAM, "%s does not hold the stream kind %d its name says", path, type);
        return -1;
    }
    if (t->esType == 0) t->esType = type;
    else if (type != t->esType) type = -1;
    ParseResult r = {0};
    switch (type) {
    case ES_MPEG2: ok = parse_mpeg2(p, len, es, t, &r); break;
    case ES_AVC: ok = parse_avc(p, len, es, t, &r); break;
    case ES_VC1: ok = parse_vc1(p, len, es, t, &r); break;
    case ES_AC3: case ES_DDP: ok = parse_ac3(p, len, es, t, &r, type == ES_DDP); break;
    case ES_DTS: case ES_DTSHD: ok = parse_dts(p, len, es, t, &r, type == ES_DTSHD); break;
    case ES_LPCM: ok = parse_wav(p, len, es, t, &r); break;
    default: ok = g_err == E_INV_PARAM ? 0 : fail(E_INV_PARAM, "%s: unknown or mixed stream kind", path);
    }
    munmap((void *)p, len);
    if (!ok) return -1;
    for (int i = first; i < t->n; i++) {
        Unit *u = &t->u[i];
        int64_t p27 = base27 + u->pts * 300 + u->ext;
        u->pts = p27 / 300; u->ext = (int)(p27 % 300);
        u->dts = (base27 / 300) + u->dts;
        if (u->dts > u->pts) u->dts = u->pts;
        if (u->bog) { t->gops++; t->closedGops += u->closed; }
    }
    return base27 + r.end27;
}

BOOL DoGenerate(void)
{
    if (!g_vesPath || g_nitems == 0) return fail(E_INV_PARAM, "no VES path or no ES item");
    Table *t = table_new();
    int64_t end27 = g_startPTS * 300;
    int64_t esSize = 0;
    for (int i = 0; i < g_nitems && end27 >= 0; i++) {
        char *full = es_full_path(g_vesPath, g_items[i].path);
        t->es = realloc(t->es, sizeof(char *) * (t->nes + 1));
        t->es[t->nes++] = sdup(base_name(full));
        g_curItem = i;
        if (!progress(0, 1)) end27 = -1;
        else end27 = parse_item(t, i, g_items[i].type, full, end27);
        struct stat st;
        esSize = stat(full, &st) == 0 ? st.st_size : 0;
        free(full);
    }
    int ok = end27 >= 0;
    if (ok) {
        Unit *e = table_add(t);
        e->type = FR_END; e->off = esSize; e->es = t->nes - 1;
        e->pts = e->dts = end27 / 300; e->ext = (int)(end27 % 300);
        t->start = g_startPTS;
        t->dur = e->pts - t->start;
        char v[16];
        snprintf(v, sizeof v, "%d", e->ext);
        table_param(t, "EndPTSExt", v);
        ok = progress(1, 1) && write_all(t, g_vesPath);
    }
    table_free(t);
    return ok;
}

/* ---- VES handles ---- */
static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static Table **g_tab;
static int g_ntab;

static Table *get(int h)
{
    pthread_mutex_lock(&g_lock);
    Table *t = h >= 0 && h < g_ntab ? g_tab[h] : NULL;
    pthread_mutex_unlock(&g_lock);
    if (!t) fail(E_INV_PARAM, "bad VES handle %d", h);
    return t;
}

int CreateVesInfo(const char *vesPath)
{
    char *p = fix_path(vesPath);
    Table *t = ves_read(p);
    free(p);
    if (!t) return -1;
    pthread_mutex_lock(&g_lock);
    g_tab = realloc(g_tab, sizeof(Table *) * (g_ntab + 1));
    int h = g_ntab++;
    g_tab[h] = t;
    pthread_mutex_unlock(&g_lock);
    return h;
}

void DeleteVesInfo(int h)
{
    pthread_mutex_lock(&g_lock);
    Table *t = NULL;
    if (h >= 0 && h < g_ntab) { t = g_tab[h]; g_tab[h] = NULL; }
    pthread_mutex_unlock(&g_lock);
    table_free(t);
}

BOOL GetVesInfo(int h, StVesInfo *info)
{
    Table *t = get(h);
    if (!t || !info) return 0;
    memset(info, 0, sizeof *info);
    info->version = 1;
    info->esType = t->esType;
    info->startUpTS = t->start; info->duration = t->dur;
    info->unitCount = t->n; info->GOPCount = t->gops; info->closedGOPCount = t->closedGops;
    info->videoUsage = sdup(t->videoUsage); info->originalVES = sdup(t->orig);
    info->specUnitOffset = t->specOff; info->specUnitCount = t->specCnt;
    info->specPTSOffset = t->specPts; info->specDuration = t->specDur;
    return 1;
}

int GetVesEsCount(int h) { Table *t = get(h); return t ? t->nes : 0; }

char *GetVesEsName(int h, int no)
{
    Table *t = get(h);
    if (!t || no < 0 || no >= t->nes) { if (t) fail(E_INV_PARAM, "no ES %d", no); return NULL; }
    return sdup(t->es[no]);
}

char *GetVesParamString(int h, const char *tag)
{
    Table *t = get(h);
    if (!t || !tag) return NULL;
    for (int i = 0; i < t->npar; i++) if (!strcmp(t->ptag[i], tag)) return sdup(t->pval[i]);
    fail(E_INV_PARAM, "no parameter %s", tag);
    return NULL;
}

static int match(const Table *t, const Unit *u, int type)
{
    if (type == -1 || u->type == type) return 1;
    return type == FR_START && (t->esType == ES_AVC || t->esType == ES_VC1) && u->bog;
}

int GetNextUnit(int h, int start, int type)
{
    Table *t = get(h);
    if (!t) return -1;
    for (int i = start < 0 ? 0 : start + 1; i < t->n; i++) if (match(t, &t->u[i], type)) return i;
    return -1;
}

int GetPrevUnit(int h, int start, int type)
{
    Table *t = get(h);
    if (!t) return -1;
    for (int i = (start > t->n ? t->n : start) - 1; i >= 0; i--) if (match(t, &t->u[i], type)) return i;
    return -1;
}

int FindUnit(int h, int64_t pts, int type, int64_t range)
{
    Table *t = get(h);
    if (!t) return -1;
    int end = t->n - 1, best = -1, first = -1;
    if (pts >= t->u[end].pts) return end;
    for (int i = 0; i < end; i++) {
        const Unit *u = &t->u[i];
        if (!match(t, u, type)) continue;
        if (u->pts <= pts && (best < 0 || u->pts > t->u[best].pts)) best = i;
        if (first < 0 || u->pts < t->u[first].pts) first = i;
    }
    if (best >= 0 && pts - t->u[best].pts <= range) return best;
    if (best < 0 && first >= 0 && t->u[first].pts - pts <= range) return first;
    fail(E_INV_PARAM, "no unit near %lld", (long long)pts);
    return -1;
}

BOOL GetUnitInfo(int h, int no, int chNo, StUnitInfo *info)
{
    (void)chNo;
    Table *t = get(h);
    if (!t || !info) return 0;
    if (no < 0 || no >= t->n) return fail(E_INV_PARAM, "no unit %d", no);
    const Unit *u = &t->u[no];
    info->type = u->type; info->size = u->size; info->offsetInFile = u->off;
    info->esName = sdup(u->es < t->nes ? t->es[u->es] : "");
    info->dts = u->dts; info->pts = u->pts;
    info->closedGOP = u->closed; info->sequenceEnd = u->seqEnd; info->beginningOfGop = u->bog;
    return 1;
}

BOOL GetVirtualUnitInfo(int h, int no, StUnitInfo *info) { return GetUnitInfo(h, no, 0, info); }

BOOL HaveCC(const char *esPath, int esType)
{
    if (!is_video(esType)) return 0;
    char *p = fix_path(esPath);
    size_t len;
    const uint8_t *d = map_file(p, &len);
    free(p);
    if (!d) return 0;
    int r = have_cc(d, len > (64u << 20) ? (64u << 20) : len, esType);
    munmap((void *)d, len);
    return r;
}

/* ---- range copy (the mux request's partial streams) ---- */
BOOL StartRange(const char *srcVes, const char *dstVes, int unitOffset, int unitCount, BOOL outText)
{
    (void)outText;
    char *src = fix_path(srcVes), *dst = fix_path(dstVes);
    Table *t = ves_read(src);
    int ok = 0;
    if (t && (unitOffset < 0 || unitCount <= 0 || unitOffset + unitCount > t->n - 1))
        fail(E_INV_PARAM, "range %d+%d outside the %d units of %s", unitOffset, unitCount, t->n, src);
    else if (t && progress(0, 1)) {
        Unit end = t->u[unitOffset + unitCount];
        int64_t start = INT64_MAX;
        memmove(t->u, t->u + unitOffset, sizeof(Unit) * unitCount);
        t->n = unitCount;
        t->gops = t->closedGops = 0;
        for (int i = 0; i < t->n; i++) {
            if (t->u[i].pts < start) start = t->u[i].pts;
            if (t->u[i].bog) { t->gops++; t->closedGops += t->u[i].closed; }
        }
        Unit *e = table_add(t);
        e->type = FR_END; e->off = end.off; e->es = end.es;
        e->pts = e->dts = end.pts; e->ext = end.ext;
        t->specOff = unitOffset; t->specCnt = unitCount;
        t->specPts = start - t->start;
        t->start = start; t->dur = t->specDur = e->pts - start;
        free(t->orig); t->orig = sdup(base_name(src));
        char v[16];
        snprintf(v, sizeof v, "%d", e->ext);
        table_param(t, "EndPTSExt", v);
        ok = write_all(t, dst) && progress(1, 1);
    }
    table_free(t);
    free(src); free(dst);
    return ok;
}

/* ---- time shift (a play-list mark's duration: 033 ChangePLMarkDuration through 009 MuiXuiVesInfo) ----
 * The units from startUnit on (with the GOP header unit just before it, which belongs to its
 * picture) and the END unit move by frames frames of the stream (one frame: the shortest step
 * between the table's presentation times); the units before stay. */
static int cmp64(const void *a, const void *b)
{
    int64_t x = *(const int64_t *)a, y = *(const int64_t *)b;
    return x < y ? -1 : x > y;
}

static int64_t pts27(const Unit *u) { return u->pts * 300 + u->ext; }

/* answers the first unit that moves and the shift in 27 MHz, or 0 after fail() */
static int shift_check(const Table *t, int startUnit, int frames, int64_t *shift)
{
    int first = startUnit;
    if (first > 0 && first < t->n && is_video(t->esType) && t->u[first - 1].type == FR_START) first--;
    if (first < 1 || startUnit >= t->n)
        return fail(E_INV_PARAM, "shift from unit %d: outside units 1..%d, or it moves the first picture", startUnit, t->n - 1);
    int64_t *p = malloc(sizeof(int64_t) * t->n), frame = 0, before = -1, after = INT64_MAX;
    for (int i = 0; i < t->n; i++) p[i] = pts27(&t->u[i]);
    for (int i = 0; i < t->n; i++) {
        if (i < first && p[i] > before) before = p[i];
        if (i >= first && p[i] < after) after = p[i];
    }
    qsort(p, t->n, sizeof(int64_t), cmp64);
    for (int i = 1; i < t->n; i++)
        if (p[i] > p[i - 1] && (frame == 0 || p[i] - p[i - 1] < frame)) frame = p[i] - p[i - 1];
    free(p);
    if (frame == 0) return fail(E_INV_PARAM, "no frame length: the units share one time");
    *shift = frame * frames;
    /* the last unit before keeps at least one frame; the times stay within 33 bits */
    if (after + *shift < before + frame)
        return fail(E_INV_PARAM, "a shift of %d frames from unit %d overlaps the units before it", frames, startUnit);
    if (pts27(&t->u[t->n - 1]) + *shift >= (0x200000000ll * 300))
        return fail(E_INV_PARAM, "a shift of %d frames runs past the 33-bit time stamps", frames);
    return first;
}

BOOL IsValidShiftTime(const char *srcVes, int startUnit, int frames)
{
    char *src = fix_path(srcVes);
    Table *t = ves_read(src);
    int64_t shift;
    int ok = t && shift_check(t, startUnit, frames, &shift);
    table_free(t);
    free(src);
    return ok;
}

BOOL ShiftTime(const char *srcVes, const char *dstVes, int startUnit, int frames, BOOL outText)
{
    (void)outText;
    char *src = fix_path(srcVes), *dst = fix_path(dstVes);
    Table *t = ves_read(src);
    int64_t shift;
    int first = t ? shift_check(t, startUnit, frames, &shift) : 0, ok = first > 0;
    if (ok) {
        for (int i = first; i < t->n; i++) {
            Unit *u = &t->u[i];
            int64_t p = pts27(u) + shift;
            u->dts += p / 300 - u->pts;
            u->pts = p / 300; u->ext = (int)(p % 300);
        }
        const Unit *e = &t->u[t->n - 1];
        t->dur = e->pts - t->start;
        if (t->specCnt) t->specDur = t->dur;
        char v[16];
        snprintf(v, sizeof v, "%d", e->ext);
        table_param(t, "EndPTSExt", v);
        ok = write_all(t, dst);
    }
    table_free(t);
    free(src); free(dst);
    return ok;
}
