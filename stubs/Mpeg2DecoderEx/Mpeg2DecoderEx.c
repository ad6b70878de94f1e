/* Stand-in for Mpeg2DecoderEx.dll, the native MPEG-2 frame decoder that part 011's Mpeg2Decoder
 * P/Invokes for VideoMPEG2 thumbnails (not in this code, can't be had). Written from its callers:
 * GetFrame takes the header picture's bytes and a block of following pictures from the ES file,
 * and hands the decode of picture number decode_order of them (decode order, the header picture
 * is 0) on to Debian's ffmpeg (.ci/run installs it), from the I picture before the header picture
 * in the file on, so that the B pictures of an open GOP get their earlier reference too. It answers
 * the picture as bottom-up BGR rows of width*3 bytes, which Mpeg2Decoder turns top-down into its
 * bitmap; 0 on success, -1 when the asked picture is not among the caller's or the decode fails. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

/* Mpeg2Decoder.DecodeParamEx */
typedef struct {
    int width, height, mode;
    uint64_t offset;
    uint32_t frame_size;
    uint64_t header_offset;
    uint32_t header_size;
    const char *strEsFileName, *strOutputFileName;
    int decode_order, local_header;
} DecodeParamEx;

void *InitDecoder(void) { return malloc(1); }
int ExitDecoder(void *h) { free(h); return 0; }

static int is_code(const uint8_t *p, size_t i, size_t len, int code)
{
    return i + 4 <= len && p[i] == 0 && p[i + 1] == 0 && p[i + 2] == 1 && (code < 0 || p[i + 3] == code);
}

/* Where the picture at byte target of the span comes out of ffmpeg (display order, counting
 * only the pictures ffmpeg outputs: it drops the B pictures of an open GOP decoded before their
 * earlier reference), or -1 when it is not output. */
static int display_index(const uint8_t *p, size_t len, size_t target)
{
    int n = 0, gop = 0, closed = 0, refs = 0, cap = 64, t = -1, index = 0;
    int *key = malloc(cap * sizeof *key);
    for (size_t i = 0; i + 6 <= len; i++) {
        if (is_code(p, i, len, 0xB8)) { gop++; closed = i + 8 <= len && (p[i + 7] >> 6) & 1; }
        if (!is_code(p, i, len, 0x00)) continue;
        int type = (p[i + 5] >> 3) & 7, tr = (p[i + 4] << 2) | (p[i + 5] >> 6);
        int dropped = type == 3 && refs < 2 && !closed;
        if (type != 3) refs++;
        if (n == cap) key = realloc(key, (cap *= 2) * sizeof *key);
        key[n] = dropped ? -1 : gop * 1024 + tr;
        if (i == target) t = key[n];
        n++;
    }
    for (int k = 0; k < n; k++) index += key[k] >= 0 && key[k] < t;
    free(key);
    return t < 0 ? -1 : index;
}

/* The offset in the file of the last I picture before byte before, or before when there is none. */
static uint64_t prev_i(FILE *es, uint64_t before)
{
    uint8_t c[65536 + 5];
    for (uint64_t end = before, from; end > 0; end = from) {
        from = end > 65536 ? end - 65536 : 0;
        size_t len = fseeko(es, (off_t)from, SEEK_SET) ? 0 : fread(c, 1, end - from + (end < before ? 5 : 0), es);
        for (size_t i = end - from; i-- > 0;)
            if (is_code(c, i, len, 0x00) && i + 6 <= len && ((c[i + 5] >> 3) & 7) == 1) return from + i;
    }
    return before;
}

/* The target is picture number decode_order of the caller's bytes (the header picture's, then the
 * block's). The decode runs over the whole span of the file from the I picture before the header
 * picture (the previous GOP's, whose last reference is the earlier one of the B pictures that an
 * open GOP opens with) to the end of the block, so that the pictures between give the target its
 * references, after the stream's sequence header (with its extensions) unless the span starts with
 * one. */
int GetFrame(void *h, uint8_t *buffer, DecodeParamEx *p)
{
    char path[4096], tmp[] = "/tmp/mpeg2frameXXXXXX", cmd[4300];
    snprintf(path, sizeof path, "%s", p->strEsFileName ? p->strEsFileName : "");
    for (char *c = path; *c; c++) if (*c == '\\') *c = '/';
    FILE *es = fopen(path, "rb");
    if (!es || p->offset < p->header_offset) { if (es) fclose(es); return -1; }
    size_t block = p->offset - p->header_offset, span = block + p->frame_size;
    if (span < p->header_size) span = p->header_size;
    uint64_t back = prev_i(es, p->header_offset);
    size_t pre = p->header_offset - back;
    span += pre;
    uint8_t *seq = malloc(65536), *buf = malloc(span);
    size_t len = fseeko(es, 0, SEEK_SET) ? 0 : fread(seq, 1, 65536, es), from = 0, end;
    int ok = fseeko(es, (off_t)back, SEEK_SET) == 0 && fread(buf, 1, span, es) == span;
    fclose(es);
    while (from < len && !is_code(seq, from, len, 0xB3)) from++;
    for (end = from + 4; end < len && !is_code(seq, end, len, 0xB8) && !is_code(seq, end, len, 0x00); end++);
    if (is_code(buf, 0, span, 0xB3) || end >= len) end = from;
    size_t target = span;
    for (size_t i = 0, n = 0; ok && i < span && target == span; i++)
        if (i >= pre && (i < pre + p->header_size || i >= pre + block) && is_code(buf, i, span, 0x00) && n++ == (size_t)p->decode_order) target = i;
    int index = ok ? display_index(buf, span, target) : -1;
    int fd = index >= 0 ? mkstemp(tmp) : -1;
    ok = fd >= 0 && write(fd, seq + from, end - from) == (ssize_t)(end - from) && write(fd, buf, span) == (ssize_t)span;
    free(seq);
    free(buf);
    if (fd >= 0) close(fd);
    size_t want = (size_t)p->width * p->height * 3, got = 0;
    if (ok) {
        snprintf(cmd, sizeof cmd, "ffmpeg -nostdin -v error -f mpegvideo -i '%s' -vf 'select=eq(n\\,%d),vflip,scale=%d:%d'"
                 " -frames:v 1 -pix_fmt bgr24 -f rawvideo -", tmp, index, p->width, p->height);
        FILE *ff = popen(cmd, "r");
        if (ff) { got = fread(buffer, 1, want, ff); ok = pclose(ff) == 0; }
    }
    if (fd >= 0) unlink(tmp);
    return ok && got == want ? 0 : -1;
}
