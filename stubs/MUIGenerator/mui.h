/* Stand-in for the native stream analyser MUIGenerator.dll that part 030 (MUI/src/LibWrap.cs)
 * P/Invokes: shared declarations of the unit table, the bit reader and the parsers.
 * Written from the callers (see README, Stand-ins). */
#ifndef MUI_H
#define MUI_H
#include <stdint.h>
#include <stddef.h>

typedef int BOOL;

/* MUIESType (MUITypes.cs) */
enum { ES_UNKNOWN = 0, ES_MPEG2 = 256, ES_AVC = 257, ES_VC1 = 258, ES_AC3 = 512, ES_DTS = 513,
       ES_LPCM = 514, ES_DLL = 515, ES_DDP = 516, ES_DTSHD = 517 };
/* MUIFrameType */
enum { FR_START = 0, FR_I = 1, FR_P = 2, FR_B = 3, FR_END = 255, FR_CORE = 0, FR_EXT = 1 };
/* MUIStatusCode */
enum { E_INV_PARAM = 3, E_IO = 4, E_EXCEPTION = 5, E_ABORTED = 6 };

typedef struct {
    int type, size;
    int64_t off;           /* byte offset in its ES file */
    int es;                /* index of the ES file */
    int64_t dts, pts;      /* 90 kHz; relative to the item's start while a parser runs */
    int ext;               /* pts in 27 MHz = pts * 300 + ext */
    int closed, seqEnd, bog;
} Unit;

typedef struct {
    int esType;
    int64_t start, dur;
    int gops, closedGops;
    char *videoUsage, *orig;
    int specOff, specCnt;
    int64_t specPts, specDur;
    int nes; char **es;
    int npar; char **ptag, **pval;
    int n, cap; Unit *u;
} Table;

/* what a parser hands back besides its units */
typedef struct {
    int64_t end27;         /* exact presentation length, 27 MHz */
} ParseResult;

typedef struct { const uint8_t *p; size_t len, pos; } Bits;   /* pos in bits */
unsigned bits_get(Bits *b, int n);
unsigned bits_ue(Bits *b);
int bits_se(Bits *b);
size_t unescape(const uint8_t *src, size_t len, uint8_t *dst, size_t max);   /* drops 00 00 03 */
size_t next_start(const uint8_t *p, size_t len, size_t from);   /* offset of 00 00 01, or len */

Unit *table_add(Table *t);
void table_param(Table *t, const char *tag, const char *val);
int fail(int code, const char *fmt, ...);                     /* sets the error, answers 0 */
int progress(size_t pos, size_t len);                         /* 0: the user cancelled */
int64_t ticks90(int64_t t27);

/* parsers: append units (times relative to 0), answer 1 or 0 after fail() */
int parse_mpeg2(const uint8_t *p, size_t len, int es, Table *t, ParseResult *r);
int parse_avc(const uint8_t *p, size_t len, int es, Table *t, ParseResult *r);
int parse_vc1(const uint8_t *p, size_t len, int es, Table *t, ParseResult *r);
int parse_ac3(const uint8_t *p, size_t len, int es, Table *t, ParseResult *r, int ddp);
int parse_dts(const uint8_t *p, size_t len, int es, Table *t, ParseResult *r, int hd);
int parse_wav(const uint8_t *p, size_t len, int es, Table *t, ParseResult *r);
int sniff_type(const uint8_t *p, size_t len);
int have_cc(const uint8_t *p, size_t len, int type);
#endif
