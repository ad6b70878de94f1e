/* Stand-in for the native stream analyser MUIGenerator.dll: the audio parsers (AC-3, E-AC-3,
 * DTS core and DTS-HD, LPCM in a WAV file) that build the unit table from the frame headers.
 * Written from the callers (see README, Stand-ins). */
#include "mui.h"
#include <stdio.h>
#include <string.h>

static uint32_t be32(const uint8_t *p) { return (uint32_t)p[0] << 24 | p[1] << 16 | p[2] << 8 | p[3]; }
static uint32_t le32(const uint8_t *p) { return (uint32_t)p[3] << 24 | p[2] << 16 | p[1] << 8 | p[0]; }
static unsigned le16(const uint8_t *p) { return (unsigned)p[1] << 8 | p[0]; }

static Unit *audio_unit(Table *t, int es, int type, size_t off, size_t size, int64_t t27)
{
    Unit *u = table_add(t);
    u->type = type; u->es = es; u->off = (int64_t)off; u->size = (int)size;
    u->pts = t27 / 300; u->ext = (int)(t27 % 300); u->dts = u->pts;
    return u;
}

/* the bytes after the last whole frame join it, so that the units cover the file */
static int audio_end(Table *t, int first, size_t pos, size_t len, const char *kind)
{
    if (t->n == first) return fail(E_INV_PARAM, "%s: no frame found", kind);
    t->u[t->n - 1].size += (int)(len - pos);
    return 1;
}

/* AC-3 (bsid <= 10) and E-AC-3 (bsid 11..16) syncframes: one unit each; a dependent substream's
   frame is an extension unit at the time of its independent frame */
int parse_ac3(const uint8_t *p, size_t len, int es, Table *t, ParseResult *r, int ddp)
{
    static const int rates[3] = { 48000, 44100, 32000 }, rates2[3] = { 24000, 22050, 16000 };
    static const int kbps[19] = { 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 384, 448, 512, 576, 640 };
    static const int blocks[4] = { 1, 2, 3, 6 };
    int first = t->n;
    int64_t t27 = 0, frameStart = 0;
    size_t pos = 0;
    while (pos + 6 <= len) {
        if (p[pos] != 0x0B || p[pos + 1] != 0x77)
            return fail(E_INV_PARAM, "AC-3: no syncword at byte %zu", pos);
        if (!progress(pos, len)) return 0;
        int bsid = p[pos + 5] >> 3, fscod = p[pos + 4] >> 6, rate, samples, dep = 0;
        size_t size;
        if (bsid <= 10) {
            int code = p[pos + 4] & 0x3F;
            if (fscod == 3 || code > 37) return fail(E_INV_PARAM, "AC-3: bad frame header at byte %zu", pos);
            rate = rates[fscod];
            int br = kbps[code / 2];
            size = 2 * (size_t)(fscod == 0 ? br * 2 : fscod == 2 ? br * 3 : br * 1536000 / 705600 + (code & 1));
            samples = 1536;
        } else if (bsid <= 16) {
            if (!ddp) return fail(E_INV_PARAM, "AC-3: an E-AC-3 frame at byte %zu", pos);
            dep = (p[pos + 2] >> 6) == 1;
            size = 2 * ((((size_t)p[pos + 2] & 7) << 8 | p[pos + 3]) + 1);
            if (fscod == 3) { int f2 = (p[pos + 4] >> 4) & 3; if (f2 == 3) return fail(E_INV_PARAM, "E-AC-3: bad fscod2"); rate = rates2[f2]; samples = 1536; }
            else { rate = rates[fscod]; samples = 256 * blocks[(p[pos + 4] >> 4) & 3]; }
        } else return fail(E_INV_PARAM, "AC-3: unknown bsid %d at byte %zu", bsid, pos);
        if (pos + size > len) break;
        if (!dep) frameStart = t27;
        audio_unit(t, es, dep ? FR_EXT : FR_CORE, pos, size, frameStart);
        if (!dep) t27 += (int64_t)samples * 27000000 / rate;
        pos += size;
    }
    r->end27 = t27;
    return audio_end(t, first, pos, len, "AC-3");
}

/* DTS core frames (sync 7FFE8001) and, for DTS-HD, the extension substream (sync 64582025) after
   each: the core frame unit 0, the extension unit 1 at the same time */
int parse_dts(const uint8_t *p, size_t len, int es, Table *t, ParseResult *r, int hd)
{
    static const int rates[16] = { 0, 8000, 16000, 32000, 0, 0, 11025, 22050, 44100, 0, 0, 12000, 24000, 48000, 0, 0 };
    int first = t->n;
    int64_t t27 = 0;
    size_t pos = 0;
    while (pos + 12 <= len) {
        if (!progress(pos, len)) return 0;
        uint32_t sync = be32(p + pos);
        Bits b = { p + pos + 4, 8, 0 };
        if (sync == 0x64582025 && t->n > first) {   /* extension substream */
            bits_get(&b, 8 + 2);
            int wide = (int)bits_get(&b, 1);
            bits_get(&b, wide ? 12 : 8);
            size_t size = bits_get(&b, wide ? 20 : 16) + 1;
            if (pos + size > len) break;
            if (hd) audio_unit(t, es, FR_EXT, pos, size, t->u[t->n - 1].pts * 300 + t->u[t->n - 1].ext);
            else t->u[t->n - 1].size += (int)size;
            pos += size;
            continue;
        }
        if (sync != 0x7FFE8001) return fail(E_INV_PARAM, "DTS: no core syncword at byte %zu", pos);
        bits_get(&b, 1 + 5 + 1);
        int nblks = (int)bits_get(&b, 7);
        size_t size = bits_get(&b, 14) + 1;
        bits_get(&b, 6);
        int rate = rates[bits_get(&b, 4)];
        if (!rate || size < 96 || nblks < 5) return fail(E_INV_PARAM, "DTS: bad core frame header at byte %zu", pos);
        if (pos + size > len) break;
        audio_unit(t, es, FR_CORE, pos, size, t27);
        t27 += (int64_t)(nblks + 1) * 32 * 27000000 / rate;
        pos += size;
    }
    r->end27 = t27;
    return audio_end(t, first, pos, len, "DTS");
}

/* a WAV file as BD LPCM: unit 0 the header up to the samples, then 5 ms frames */
int parse_wav(const uint8_t *p, size_t len, int es, Table *t, ParseResult *r)
{
    if (len < 12 || memcmp(p, "RIFF", 4) || memcmp(p + 8, "WAVE", 4)) return fail(E_INV_PARAM, "WAV: not a RIFF WAVE file");
    unsigned tag = 0, ch = 0, align = 0, bits = 0, valid = 0;
    uint32_t rate = 0, mask = 0;
    size_t data = 0, dataLen = 0, pos = 12;
    while (pos + 8 <= len && !data) {
        uint32_t size = le32(p + pos + 4);
        const uint8_t *c = p + pos + 8;
        if (!memcmp(p + pos, "fmt ", 4) && size >= 16 && pos + 8 + size <= len) {
            tag = le16(c); ch = le16(c + 2); rate = le32(c + 4); align = le16(c + 12); bits = valid = le16(c + 14);
            if (tag == 0xFFFE && size >= 40) { valid = le16(c + 18); mask = le32(c + 20); tag = le16(c + 24); }
        } else if (!memcmp(p + pos, "data", 4)) {
            data = pos + 8;
            dataLen = size > len - data ? len - data : size;
        }
        pos += 8 + (size_t)size + (size & 1);
    }
    if (!data || !rate) return fail(E_INV_PARAM, "WAV: no fmt or data chunk");
    if (tag != 1 || ch < 1 || ch > 8 || rate % 200 || (valid != 16 && valid != 20 && valid != 24) || align != ch * ((bits + 7) / 8))
        return fail(E_INV_PARAM, "WAV: not PCM that BD LPCM can carry (format %u, %u ch, %u Hz, %u bits)", tag, ch, rate, valid);
    static const int assign[9] = { 0, 1, 3, 4, 7, 8, 9, 10, 11 };
    int code = assign[ch];
    if (ch == 3 && mask && !(mask & 4)) code = 5;   /* 2/1 instead of 3/0 */
    if (ch == 4 && mask && (mask & 4)) code = 6;    /* 3/1 instead of 2/2 */
    int first = t->n;
    audio_unit(t, es, FR_CORE, 0, data, 0);
    int64_t total = (int64_t)(dataLen / align), done = 0, spf = rate / 200;
    size_t even = (ch + 1) / 2 * 2, bps = valid == 16 ? 2 : 3;
    while (done < total) {
        if (!progress((size_t)done, (size_t)total)) return 0;
        int64_t n = total - done < spf ? total - done : spf;
        audio_unit(t, es, FR_CORE, data + (size_t)done * align, (size_t)n * even * bps, done * 27000000 / rate);
        done += n;
    }
    if (t->n == first + 1) return fail(E_INV_PARAM, "WAV: no samples");
    char v[16];
    table_param(t, "WAVE_Type[0]", "WAVE");
    snprintf(v, sizeof v, "%d", code);
    table_param(t, "LPCM_ChannelAssgin", v);
    snprintf(v, sizeof v, "%u", valid);
    table_param(t, "LPCM_SampleSize", v);
    r->end27 = total * 27000000 / rate;
    return 1;
}
