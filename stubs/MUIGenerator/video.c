/* Stand-in for the native stream analyser MUIGenerator.dll: the video parsers (MPEG-2, AVC,
 * VC-1 elementary streams) that build the unit table from the streams' headers, the content sniff
 * and the closed-caption search. Written from the callers (see README, Stand-ins). */
#include "mui.h"
#include <stdlib.h>
#include <string.h>

#define GROW(arr, n, cap) do { if ((n) >= (cap)) { (cap) = (cap) ? (cap) * 2 : 256; \
    (arr) = realloc((arr), sizeof(*(arr)) * (cap)); } } while (0)

/* the offset of the unit's first byte: a start code's leading zero byte belongs to it */
static size_t unit_start(const uint8_t *p, size_t s) { return s > 0 && p[s - 1] == 0 ? s - 1 : s; }

/* closes the byte ranges so that the units of this ES tile it: each ends where the next begins */
static void tile(Table *t, int first, size_t len)
{
    if (t->n > first) t->u[first].off = 0;
    for (int i = first; i < t->n; i++)
        t->u[i].size = (int)((i + 1 < t->n ? (size_t)t->u[i + 1].off : len) - (size_t)t->u[i].off);
}

static void set_time(Unit *u, int64_t t27) { u->pts = t27 / 300; u->ext = (int)(t27 % 300); }

/* ---------------------------------------------------------------- MPEG-2 video */
static const int mp2_rate[9][2] = { {0, 1}, {24000, 1001}, {24, 1}, {25, 1}, {30000, 1001}, {30, 1},
                                    {50, 1}, {60000, 1001}, {60, 1} };

typedef struct { int tr, fields; } Mp2Pic;

/* the times of a GOP's units: its pictures in temporal_reference order, adding up fields */
static void mp2_gop_times(Table *t, int first, int gop, const Mp2Pic *aux, int64_t *fields, int64_t num, int64_t den)
{
    int64_t base = *fields;
    for (int i = gop; i < t->n; i++) {
        if (t->u[i].type == FR_START) continue;
        int64_t f = base;
        for (int j = gop; j < t->n; j++)
            if (t->u[j].type != FR_START && aux[j - first].tr < aux[i - first].tr) f += aux[j - first].fields;
        set_time(&t->u[i], f * 13500000 * den / num);
        *fields += aux[i - first].fields;
    }
    set_time(&t->u[gop], base * 13500000 * den / num);
}

int parse_mpeg2(const uint8_t *p, size_t len, int es, Table *t, ParseResult *r)
{
    int first = t->n, gop = -1, cur = -1, inHeader = 0, progSeq = 0, firstField = 0, anyB = 0, closed = 0, cap = 0;
    int64_t num = 0, den = 1, fields = 0;
    Mp2Pic *aux = NULL;
    for (size_t s = next_start(p, len, 0); s + 3 < len; s = next_start(p, len, s + 3)) {
        uint8_t code = p[s + 3];
        Bits b = { p + s + 4, len - s - 4 > 16 ? 16 : len - s - 4, 0 };
        if (!progress(s, len)) { free(aux); return 0; }
        if (code == 0xB3 || code == 0xB8) {
            if (!inHeader) {   /* a new GOP: one header unit before its pictures */
                if (gop >= 0) mp2_gop_times(t, first, gop, aux, &fields, num, den);
                gop = t->n;
                Unit *u = table_add(t);
                GROW(aux, t->n - first, cap);
                aux[gop - first].tr = -1; aux[gop - first].fields = 0;
                u->type = FR_START; u->off = unit_start(p, s); u->es = es; u->bog = 1;
                inHeader = 1; closed = 0;
            }
            if (code == 0xB3) {
                bits_get(&b, 28);
                int rc = (int)bits_get(&b, 4);
                if (rc < 1 || rc > 8) { free(aux); return fail(E_INV_PARAM, "MPEG-2: bad frame_rate_code %d", rc); }
                num = mp2_rate[rc][0]; den = mp2_rate[rc][1];
            } else {
                bits_get(&b, 25);
                closed = (int)bits_get(&b, 1);
                t->u[gop].closed = closed;
            }
        } else if (code == 0xB5) {
            int id = (int)bits_get(&b, 4);
            if (id == 1) {   /* sequence extension */
                bits_get(&b, 8);
                progSeq = (int)bits_get(&b, 1);
                bits_get(&b, 2 + 2 + 2 + 12 + 1 + 8 + 1);
                int n = (int)bits_get(&b, 2), d = (int)bits_get(&b, 5);
                num *= n + 1; den *= d + 1;
            } else if (id == 8 && cur >= 0) {   /* picture coding extension */
                bits_get(&b, 16 + 2);
                int st = (int)bits_get(&b, 2), tff = (int)bits_get(&b, 1);
                bits_get(&b, 5);
                int rff = (int)bits_get(&b, 1), f;
                if (st != 3) f = 1;
                else if (progSeq) f = rff ? (tff ? 6 : 4) : 2;
                else f = 2 + rff;
                if (st != 3 && firstField) {   /* the second field of a pair: one unit with the first */
                    aux[cur - 1 - first].fields += f;
                    t->n--;
                    cur--;
                    firstField = 0;
                } else {
                    aux[cur - first].fields = f;
                    firstField = st != 3;
                }
            }
        } else if (code == 0x00) {
            if (!num || gop < 0) { free(aux); return fail(E_INV_PARAM, "MPEG-2: a picture before any sequence or GOP header"); }
            inHeader = 0;
            cur = t->n;
            Unit *u = table_add(t);
            GROW(aux, t->n - first, cap);
            aux[cur - first].tr = (int)bits_get(&b, 10);
            aux[cur - first].fields = 2;
            int pt = (int)bits_get(&b, 3);
            u->type = pt == 1 ? FR_I : pt == 2 ? FR_P : FR_B;
            anyB |= u->type == FR_B;
            u->off = unit_start(p, s); u->es = es; u->closed = closed;
        } else if (code == 0xB7 && cur >= 0) {
            t->u[cur].seqEnd = 1;
        }
    }
    if (cur < 0) { free(aux); return fail(E_INV_PARAM, "MPEG-2: no picture found"); }
    mp2_gop_times(t, first, gop, aux, &fields, num, den);
    /* DTS: one frame before the decode position when pictures are reordered; a header takes its
       first picture's */
    int64_t frame27 = 27000000 * den / num;
    int k = 0;
    for (int i = first; i < t->n; i++)
        if (t->u[i].type != FR_START) t->u[i].dts = anyB ? ((k++ - 1) * frame27) / 300 : t->u[i].pts;
    for (int i = t->n - 2; i >= first; i--)
        if (t->u[i].type == FR_START) t->u[i].dts = t->u[i + 1].dts;
    tile(t, first, len);
    r->end27 = fields * 13500000 * den / num;
    free(aux);
    return 1;
}

/* ---------------------------------------------------------------- AVC (H.264) video */
typedef struct {
    int valid, sepColour, log2Fn, pocType, log2Lsb, frameMbsOnly, deltaZero, offNonRef, offT2B, nCycle;
    int cycle[256];
    int cpbDpb, cpbLen, dpbLen, picStruct;
    uint32_t units, scale;
} Sps;
typedef struct { int valid, sps, bottomPoc; } Pps;

static void skip_hrd(Bits *b, Sps *s)
{
    int n = (int)bits_ue(b) + 1;
    bits_get(b, 8);
    for (int i = 0; i < n && i < 32; i++) { bits_ue(b); bits_ue(b); bits_get(b, 1); }
    bits_get(b, 5);
    s->cpbLen = (int)bits_get(b, 5) + 1;
    s->dpbLen = (int)bits_get(b, 5) + 1;
    bits_get(b, 5);
    s->cpbDpb = 1;
}

/* answers the SPS id, or -1 */
static int parse_sps(Bits *b, Sps *all)
{
    int profile = (int)bits_get(b, 8);
    bits_get(b, 16);
    unsigned id = bits_ue(b);
    if (id > 31) return -1;
    Sps *s = &all[id];
    memset(s, 0, sizeof *s);
    if (profile == 100 || profile == 110 || profile == 122 || profile == 244 || profile == 44 || profile == 83 ||
        profile == 86 || profile == 118 || profile == 128 || profile == 138 || profile == 139 || profile == 134 ||
        profile == 135) {
        int chroma = (int)bits_ue(b);
        if (chroma == 3) s->sepColour = (int)bits_get(b, 1);
        bits_ue(b); bits_ue(b); bits_get(b, 1);
        if (bits_get(b, 1))
            for (int i = 0; i < (chroma != 3 ? 8 : 12); i++) {
                if (!bits_get(b, 1)) continue;
                int last = 8, next = 8;
                for (int j = 0; j < (i < 6 ? 16 : 64); j++) {
                    if (next) next = (last + bits_se(b) + 256) % 256;
                    last = next ? next : last;
                }
            }
    }
    s->log2Fn = (int)bits_ue(b) + 4;
    s->pocType = (int)bits_ue(b);
    if (s->pocType == 0) s->log2Lsb = (int)bits_ue(b) + 4;
    else if (s->pocType == 1) {
        s->deltaZero = (int)bits_get(b, 1);
        s->offNonRef = bits_se(b);
        s->offT2B = bits_se(b);
        s->nCycle = (int)bits_ue(b) & 255;
        for (int i = 0; i < s->nCycle; i++) s->cycle[i] = bits_se(b);
    }
    bits_ue(b); bits_get(b, 1); bits_ue(b); bits_ue(b);
    s->frameMbsOnly = (int)bits_get(b, 1);
    if (!s->frameMbsOnly) bits_get(b, 1);
    bits_get(b, 1);
    if (bits_get(b, 1)) { bits_ue(b); bits_ue(b); bits_ue(b); bits_ue(b); }
    s->units = 1; s->scale = 50;   /* no timing information: 25 frames a second */
    if (bits_get(b, 1)) {   /* VUI */
        if (bits_get(b, 1) && bits_get(b, 8) == 255) bits_get(b, 32);
        if (bits_get(b, 1)) bits_get(b, 1);
        if (bits_get(b, 1)) { bits_get(b, 4); if (bits_get(b, 1)) bits_get(b, 24); }
        if (bits_get(b, 1)) { bits_ue(b); bits_ue(b); }
        if (bits_get(b, 1)) {
            uint32_t u = bits_get(b, 32), sc = bits_get(b, 32);
            if (u && sc) { s->units = u; s->scale = sc; }
            bits_get(b, 1);
        }
        int nal = (int)bits_get(b, 1);
        if (nal) skip_hrd(b, s);
        int vcl = (int)bits_get(b, 1);
        if (vcl) skip_hrd(b, s);
        if (nal || vcl) bits_get(b, 1);
        s->picStruct = (int)bits_get(b, 1);
    }
    s->valid = 1;
    return (int)id;
}

/* SEI: the pic_struct of a picture timing message (-1 if none) */
static int sei_pic_struct(const uint8_t *d, size_t n, const Sps *s)
{
    size_t i = 0;
    while (i + 2 <= n && d[i] != 0x80) {
        int type = 0, size = 0;
        while (i < n && d[i] == 0xFF) type += d[i++];
        if (i < n) type += d[i++];
        while (i < n && d[i] == 0xFF) size += d[i++];
        if (i < n) size += d[i++];
        if (type == 1 && s && s->valid) {
            Bits b = { d + i, n - i, 0 };
            if (s->cpbDpb) bits_get(&b, s->cpbLen + s->dpbLen);
            return s->picStruct ? (int)bits_get(&b, 4) : -1;
        }
        i += (size_t)size;
    }
    return -1;
}

typedef struct { int64_t poc; int fields, idr, period; } AvcPic;

int parse_avc(const uint8_t *p, size_t len, int es, Table *t, ParseResult *r)
{
    static const int psFields[9] = { 2, 1, 1, 2, 2, 3, 3, 4, 6 };
    Sps *sps = calloc(32, sizeof(Sps));
    Pps *pps = calloc(256, sizeof(Pps));
    AvcPic *aux = NULL;
    uint8_t buf[4096];   /* the start of a NAL unit: headers, and SEI messages before a picture timing one */
    int first = t->n, cap = 0, cur = -1, lastSps = -1, timingSps = 0, pendPs = -1, pulldown = 0, period = -1;
    int curFn = -1, curPps = -1, curField = 0, curBottom = 0, curRef = 0, curIdr = 0, curIdrId = -1, paired = 0;
    int64_t curLsb = -1, curDb = 0, prevMsb = 0, prevLsb = 0, fnOff = 0, prevFn = 0;
    int anyB = 0, forceNew = 1;
    size_t auStart = 0;
    int haveAuStart = 0;
    for (size_t s = next_start(p, len, 0), e; s + 3 < len; s = e) {
        int nalType = p[s + 3] & 0x1F, ref = (p[s + 3] >> 5) & 3;
        e = next_start(p, len, s + 3);
        size_t n = unescape(p + s + 4, e > s + 3 ? e - s - 4 : 0, buf, sizeof buf);
        Bits b = { buf, n, 0 };
        if (!progress(s, len)) goto abort;
        if (nalType == 6 || nalType == 7 || nalType == 8 || nalType == 9 || (nalType >= 14 && nalType <= 18)) {
            if (!haveAuStart) { auStart = unit_start(p, s); haveAuStart = 1; }
            forceNew = 1;
            if (nalType == 7) lastSps = parse_sps(&b, sps);
            else if (nalType == 8) {
                unsigned id = bits_ue(&b), sid = bits_ue(&b);
                if (id < 256 && sid < 32) {
                    bits_get(&b, 1);
                    pps[id].valid = 1; pps[id].sps = (int)sid; pps[id].bottomPoc = (int)bits_get(&b, 1);
                }
            } else if (nalType == 6) {
                int ps = sei_pic_struct(buf, n, lastSps >= 0 && lastSps < 32 ? &sps[lastSps] : NULL);
                if (ps >= 0) pendPs = ps;
            }
            continue;
        }
        if (nalType == 10 || nalType == 11) { if (cur >= 0) t->u[cur].seqEnd |= nalType == 10; continue; }
        if (nalType != 1 && nalType != 5) continue;
        /* slice header */
        unsigned firstMb = bits_ue(&b), st = bits_ue(&b) % 5, ppsId = bits_ue(&b);
        if (ppsId > 255 || !pps[ppsId].valid || !sps[pps[ppsId].sps].valid) {
            free(sps); free(pps); free(aux);
            return fail(E_INV_PARAM, "AVC: a slice before its SPS/PPS at byte %zu", s);
        }
        Sps *q = &sps[pps[ppsId].sps];
        lastSps = timingSps = pps[ppsId].sps;
        if (q->sepColour) bits_get(&b, 2);
        int fn = (int)bits_get(&b, q->log2Fn), field = 0, bottom = 0, idr = nalType == 5, idrId = -1;
        if (!q->frameMbsOnly && (field = (int)bits_get(&b, 1))) bottom = (int)bits_get(&b, 1);
        if (idr) idrId = (int)bits_ue(&b);
        int64_t lsb = 0, db = 0, d0 = 0, d1 = 0;
        if (q->pocType == 0) {
            lsb = bits_get(&b, q->log2Lsb);
            if (pps[ppsId].bottomPoc && !field) db = bits_se(&b);
        } else if (q->pocType == 1 && !q->deltaZero) {
            d0 = bits_se(&b);
            if (pps[ppsId].bottomPoc && !field) d1 = bits_se(&b);
        }
        int isNew = forceNew || cur < 0 || firstMb == 0 || fn != curFn || (int)ppsId != curPps || field != curField ||
                    bottom != curBottom || (ref == 0) != (curRef == 0) || idr != curIdr || idrId != curIdrId ||
                    lsb != curLsb || db != curDb;
        forceNew = 0;
        if (isNew) {
            /* picture order count */
            int64_t poc, maxFn = (int64_t)1 << q->log2Fn;
            if (q->pocType == 0) {
                int64_t max = (int64_t)1 << q->log2Lsb, msb;
                if (idr) prevMsb = prevLsb = 0;
                if (lsb < prevLsb && prevLsb - lsb >= max / 2) msb = prevMsb + max;
                else if (lsb > prevLsb && lsb - prevLsb > max / 2) msb = prevMsb - max;
                else msb = prevMsb;
                poc = msb + lsb;
                if (!field && db < 0) poc += db;
                if (ref) { prevMsb = msb; prevLsb = lsb; }
            } else {
                int64_t off = idr ? 0 : prevFn > fn ? fnOff + maxFn : fnOff;
                if (q->pocType == 2) poc = idr ? 0 : 2 * (off + fn) - (ref == 0);
                else {
                    int64_t abs = q->nCycle ? off + fn : 0, sum = 0, exp = 0;
                    if (ref == 0 && abs > 0) abs--;
                    for (int i = 0; i < q->nCycle; i++) sum += q->cycle[i];
                    if (abs > 0) {
                        exp = (abs - 1) / q->nCycle * sum;
                        for (int i = 0; i <= (abs - 1) % q->nCycle; i++) exp += q->cycle[i];
                    }
                    if (ref == 0) exp += q->offNonRef;
                    poc = exp + d0;
                    if (!field && q->offT2B + d1 < 0) poc += q->offT2B + d1;
                    else if (field && bottom) poc += q->offT2B;
                }
                fnOff = off; prevFn = fn;
            }
            /* the second field of a pair (an IDR field may be followed by a non-IDR one) */
            int second = cur >= 0 && field && curField && !paired && bottom != curBottom && fn == curFn && (!idr || curIdr);
            if (second) {
                paired = 1;
                if (poc < aux[cur - first].poc) aux[cur - first].poc = poc;
                aux[cur - first].fields += pendPs >= 0 && pendPs <= 8 ? psFields[pendPs] : 1;
            } else {
                if (idr || period < 0) period++;
                cur = t->n;
                Unit *u = table_add(t);
                GROW(aux, t->n - first, cap);
                u->off = haveAuStart ? auStart : unit_start(p, s); u->es = es; u->type = FR_I;
                u->closed = idr;
                aux[cur - first].poc = poc; aux[cur - first].idr = idr; aux[cur - first].period = period;
                aux[cur - first].fields = pendPs >= 0 && pendPs <= 8 ? psFields[pendPs] : field ? 1 : 2;
                paired = 0;
            }
            pulldown |= pendPs == 5 || pendPs == 6;
            pendPs = -1; haveAuStart = 0;
            curFn = fn; curPps = (int)ppsId; curField = field; curBottom = bottom; curRef = ref; curIdr = idr;
            curIdrId = idrId; curLsb = lsb; curDb = db;
        }
        Unit *u = &t->u[cur];
        if (paired) continue;   /* the first field decides the type of a field pair */
        if (st == 1) u->type = FR_B;
        else if ((st == 0 || st == 3) && u->type == FR_I) u->type = FR_P;
        anyB |= st == 1;
    }
    if (cur < 0) { free(sps); free(pps); free(aux); return fail(E_INV_PARAM, "AVC: no picture found"); }
    {
        /* display order: by POC within each IDR period; fields add up in that order */
        int cnt = t->n - first, *order = malloc(sizeof(int) * cnt);
        for (int i = 0; i < cnt; i++) order[i] = i;
        for (int i = 1; i < cnt; i++)   /* insertion sort: (period, poc), stable */
            for (int j = i; j > 0; j--) {
                AvcPic *a = &aux[order[j - 1]], *c = &aux[order[j]];
                if (a->period < c->period || (a->period == c->period && a->poc <= c->poc)) break;
                int tmp = order[j]; order[j] = order[j - 1]; order[j - 1] = tmp;
            }
        const Sps *q = &sps[timingSps];
        int64_t fields = 0, d = 0, longGop = 0, lastI = -1;
        int *disp = malloc(sizeof(int) * cnt);
        for (int i = 0; i < cnt; i++) {
            set_time(&t->u[first + order[i]], fields * 27000000 * q->units / q->scale);
            fields += aux[order[i]].fields;
            disp[order[i]] = i;
        }
        for (int k = 0; k < cnt; k++) if (k - disp[k] > d) d = k - disp[k];
        int64_t frame27 = 2 * 27000000 * (int64_t)q->units / q->scale, end = fields * 27000000 * q->units / q->scale;
        for (int k = 0; k < cnt; k++) {
            Unit *u = &t->u[first + k];
            u->dts = anyB ? (k - d) * frame27 / 300 : u->pts;
            if (u->type == FR_I) {
                u->bog = 1;
                if (lastI >= 0 && u->pts - lastI > 90090) longGop = 1;   /* 24 frames at 23.976 are a second */
                lastI = u->pts;
            }
        }
        if (end / 300 - lastI > 90090) longGop = 1;
        r->end27 = end;
        table_param(t, "AVC_have_long_GOP", longGop ? "1" : "0");
        table_param(t, "AVC_PullDownFlag", pulldown ? "1" : "0");
        free(order); free(disp);
    }
    tile(t, first, len);
    free(sps); free(pps); free(aux);
    return 1;
abort:
    free(sps); free(pps); free(aux);
    return 0;
}

/* ---------------------------------------------------------------- content sniff, captions */
int sniff_type(const uint8_t *p, size_t len)
{
    if (len >= 12 && !memcmp(p, "RIFF", 4) && !memcmp(p + 8, "WAVE", 4)) return ES_LPCM;
    if (len >= 6 && p[0] == 0x0B && p[1] == 0x77) return (p[5] >> 3) <= 10 ? ES_AC3 : ES_DDP;
    if (len >= 4 && p[0] == 0x7F && p[1] == 0xFE && p[2] == 0x80 && p[3] == 0x01) return ES_DTS;
    if (len >= 4 && p[0] == 0x64 && p[1] == 0x58 && p[2] == 0x20 && p[3] == 0x25) return ES_DTSHD;
    size_t s = next_start(p, len, 0);
    for (size_t i = 0; i < s; i++) if (p[i]) return ES_UNKNOWN;   /* only zero bytes may lead */
    if (s + 3 >= len) return ES_UNKNOWN;
    uint8_t c = p[s + 3];
    if (c == 0xB3) return ES_MPEG2;
    if (c == 0x0F || c == 0x0E) return ES_VC1;
    if (!(c & 0x80) && ((c & 0x1F) == 9 || (c & 0x1F) == 7 || (c & 0x1F) == 6 || (c & 0x1F) == 5)) return ES_AVC;
    return ES_UNKNOWN;   /* e.g. a program stream (pack header 000001BA) */
}

static int ga94(const uint8_t *d, size_t n) { return n >= 5 && !memcmp(d, "GA94", 4) && d[4] == 3; }

/* ATSC A/53 caption data: "GA94" with user_data_type_code 3 in MPEG-2 or VC-1 user data, or in an
   AVC registered user data SEI (country 0xB5, provider 0x0031) */
int have_cc(const uint8_t *p, size_t len, int type)
{
    uint8_t buf[64];
    for (size_t s = next_start(p, len, 0); s + 4 < len; s = next_start(p, len, s + 3)) {
        uint8_t c = p[s + 3];
        size_t n = unescape(p + s + 4, len - s - 4 < sizeof buf ? len - s - 4 : sizeof buf, buf, sizeof buf);
        if (type == ES_MPEG2 && c == 0xB2 && ga94(buf, n)) return 1;
        if (type == ES_VC1 && c >= 0x1B && c <= 0x1F && ga94(buf, n)) return 1;
        if (type == ES_AVC && (c & 0x1F) == 6) {
            size_t i = 0;
            int pt = 0;
            while (i < n && buf[i] == 0xFF) pt += buf[i++];
            if (i < n) pt += buf[i++];
            while (i < n && buf[i] == 0xFF) i++;
            i++;
            if (pt == 4 && i + 3 < n && buf[i] == 0xB5 && buf[i + 1] == 0x00 && buf[i + 2] == 0x31 && ga94(buf + i + 3, n - i - 3))
                return 1;
        }
    }
    return 0;
}

/* ---------------------------------------------------------------- VC-1 (advanced profile) video */
typedef struct { int fields, anchor; } Vc1Pic;

int parse_vc1(const uint8_t *p, size_t len, int es, Table *t, ParseResult *r)
{
    static const int nr[8] = { 0, 24, 25, 30, 50, 60, 48, 72 };
    uint8_t buf[64];
    Vc1Pic *aux = NULL;
    int first = t->n, cap = 0, cur = -1, haveSeq = 0, interlace = 0, pulldown = 0, tfcntr = 0, psf = 0;
    int entry = 0, closedEntry = 0, anyB = 0, pendStart = 0;
    int64_t num = 25, den = 1;
    size_t start = 0;
    for (size_t s = next_start(p, len, 0); s + 3 < len; s = next_start(p, len, s + 3)) {
        uint8_t c = p[s + 3];
        size_t n = unescape(p + s + 4, len - s - 4 < sizeof buf ? len - s - 4 : sizeof buf, buf, sizeof buf);
        Bits b = { buf, n, 0 };
        if (!progress(s, len)) { free(aux); return 0; }
        if (c == 0x0F || c == 0x0E || c == 0x1F || c == 0x1E || c == 0x1D) {
            if (!pendStart) { start = unit_start(p, s); pendStart = 1; }
            if (c == 0x0F) {
                if (bits_get(&b, 2) != 3) { free(aux); return fail(E_INV_PARAM, "VC-1: not the advanced profile"); }
                bits_get(&b, 3 + 2 + 3 + 5 + 1 + 12 + 12);
                pulldown = (int)bits_get(&b, 1); interlace = (int)bits_get(&b, 1); tfcntr = (int)bits_get(&b, 1);
                bits_get(&b, 2);
                psf = (int)bits_get(&b, 1);
                if (bits_get(&b, 1)) {   /* display extension */
                    bits_get(&b, 28);
                    if (bits_get(&b, 1) && bits_get(&b, 4) == 15) bits_get(&b, 16);
                    if (bits_get(&b, 1)) {
                        if (bits_get(&b, 1)) { num = bits_get(&b, 16) + 1; den = 32; }
                        else {
                            int rn = (int)bits_get(&b, 8), rd = (int)bits_get(&b, 4);
                            if (rn >= 1 && rn <= 7 && (rd == 1 || rd == 2)) { num = nr[rn] * 1000; den = rd == 1 ? 1000 : 1001; }
                        }
                    }
                }
                haveSeq = 1;
            } else if (c == 0x0E) {
                bits_get(&b, 1);
                closedEntry = (int)bits_get(&b, 1);
                entry = 1;
            }
        } else if (c == 0x0D) {
            if (!haveSeq) { free(aux); return fail(E_INV_PARAM, "VC-1: a frame before the sequence header"); }
            cur = t->n;
            Unit *u = table_add(t);
            GROW(aux, t->n - first, cap);
            u->off = pendStart ? start : unit_start(p, s); u->es = es;
            pendStart = 0;
            int fcm = interlace && bits_get(&b, 1) ? 1 + (int)bits_get(&b, 1) : 0, type, anchor;
            if (fcm == 2) {
                int fp = (int)bits_get(&b, 3);
                type = fp < 2 ? FR_I : fp < 4 ? FR_P : fp < 6 ? FR_B : FR_I;
                anchor = fp < 4;
            } else {
                int k = 0;
                while (k < 4 && bits_get(&b, 1)) k++;
                type = k == 0 || k == 4 ? FR_P : k == 1 ? FR_B : FR_I;   /* P, B, I, BI, skipped */
                anchor = k != 1 && k != 3;
            }
            if (tfcntr) bits_get(&b, 8);
            int f = 2;
            if (pulldown) {
                if (!interlace || psf) f = 2 + 2 * (int)bits_get(&b, 2);
                else { bits_get(&b, 1); f = 2 + (int)bits_get(&b, 1); }
            }
            u->type = type; u->bog = entry; u->closed = entry && closedEntry;
            entry = 0;
            anyB |= !anchor;
            aux[cur - first].fields = f; aux[cur - first].anchor = anchor;
        } else if (c == 0x0A && cur >= 0) {
            t->u[cur].seqEnd = 1;
        }
    }
    if (cur < 0) { free(aux); return fail(E_INV_PARAM, "VC-1: no frame found"); }
    /* display order: an anchor frame waits for the next anchor; B and BI frames show at once */
    int64_t fields = 0, lastEntry = -1, longGop = 0, frame27 = 27000000 * den / num;
    int pending = -1, k = 0;
    for (int i = first; i <= t->n; i++) {
        int show = i == t->n || aux[i - first].anchor ? pending : i;
        if (i < t->n && aux[i - first].anchor) pending = i;
        if (show < 0) continue;
        set_time(&t->u[show], fields * 13500000 * den / num);
        fields += aux[show - first].fields;
    }
    for (int i = first; i < t->n; i++) {
        Unit *u = &t->u[i];
        u->dts = anyB ? ((k++ - 1) * frame27) / 300 : u->pts;
        if (!u->bog) continue;
        if (lastEntry >= 0 && u->pts - lastEntry > 90090) longGop = 1;
        lastEntry = u->pts;
    }
    r->end27 = fields * 13500000 * den / num;
    if (r->end27 / 300 - lastEntry > 90090) longGop = 1;
    table_param(t, "VC1_have_long_GOP", longGop ? "1" : "0");
    tile(t, first, len);
    free(aux);
    return 1;
}
