/*
 * Part of the stand-in for the camera's native service layer (ControlServiceLayer.dll): writes the
 * blank files that its simulated camera hands to the host, a uniform grey JPEG or TIFF image of a
 * given size and a QuickTime movie header of a given length with no media.
 */
#include <stdint.h>
#include <string.h>
#include "images.h"

static void put16(uint8_t *p, unsigned v) { p[0] = (uint8_t)(v >> 8); p[1] = (uint8_t)v; }
static void put32(uint8_t *p, uint32_t v) { put16(p, v >> 16); put16(p + 2, v & 0xFFFF); }
static void le16(uint8_t *p, unsigned v) { p[0] = (uint8_t)v; p[1] = (uint8_t)(v >> 8); }
static void le32(uint8_t *p, uint32_t v) { le16(p, v & 0xFFFF); le16(p + 2, v >> 16); }

/* Baseline greyscale JPEG of mid grey: after the level shift every 8x8 block has only zero
 * coefficients, so each block is coded as DC category 0 and end-of-block, one bit each, with two
 * one-code Huffman tables. */
size_t blank_jpeg(uint8_t *out, int width, int height)
{
    static const uint8_t head[] = {
        0xFF, 0xD8,                                     /* SOI */
        0xFF, 0xDB, 0x00, 0x43, 0x00 };                 /* DQT, table 0 follows: 64 ones */
    size_t n = 0, blocks = (size_t)((width + 7) / 8) * (size_t)((height + 7) / 8), bits, i;
    memcpy(out, head, sizeof head);
    n = sizeof head;
    memset(out + n, 1, 64);
    n += 64;
    uint8_t sof[] = { 0xFF, 0xC0, 0x00, 0x0B, 8, 0, 0, 0, 0, 1, 1, 0x11, 0 };
    put16(sof + 5, (unsigned)height);
    put16(sof + 7, (unsigned)width);
    memcpy(out + n, sof, sizeof sof);
    n += sizeof sof;
    for (i = 0; i < 2; i++)                             /* DHT: DC table 0, then AC table 0 */
    {
        uint8_t dht[22] = { 0xFF, 0xC4, 0x00, 0x14, (uint8_t)(i << 4), 1 };
        memcpy(out + n, dht, sizeof dht);                /* one code of length 1 for symbol 0 */
        n += sizeof dht;
    }
    static const uint8_t sos[] = { 0xFF, 0xDA, 0x00, 0x08, 1, 1, 0x00, 0, 63, 0 };
    memcpy(out + n, sos, sizeof sos);
    n += sizeof sos;
    bits = blocks * 2;                                  /* all-zero code bits, padded with ones */
    memset(out + n, 0, bits / 8);
    n += bits / 8;
    if (bits % 8)
        out[n++] = (uint8_t)(0xFF >> (bits % 8));
    out[n++] = 0xFF;
    out[n++] = 0xD9;                                    /* EOI */
    return n;
}

size_t blank_jpeg_size(int width, int height)
{
    return 2 + 5 + 64 + 13 + 2 * 22 + 10 + ((size_t)((width + 7) / 8) * ((height + 7) / 8) * 2 + 7) / 8 + 2;
}

/* Uncompressed 8-bit greyscale TIFF, little endian, one strip of mid grey. */
size_t blank_tiff(uint8_t *out, int width, int height)
{
    static const uint16_t tags[][2] = {                 /* tag, type (3 short, 4 long) */
        { 256, 4 }, { 257, 4 }, { 258, 3 }, { 259, 3 }, { 262, 3 },
        { 273, 4 }, { 277, 3 }, { 278, 4 }, { 279, 4 } };
    const int count = (int)(sizeof tags / sizeof tags[0]);
    const uint32_t pixels = (uint32_t)width * (uint32_t)height, data = 8 + 2 + 12 * count + 4;
    const uint32_t values[] = { (uint32_t)width, (uint32_t)height, 8, 1, 1, data, 1, (uint32_t)height, pixels };
    uint8_t *p = out;
    int i;
    memcpy(p, "II*\0", 4);
    le32(p + 4, 8);
    le16(p + 8, (unsigned)count);
    p += 10;
    for (i = 0; i < count; i++, p += 12)
    {
        le16(p, tags[i][0]);
        le16(p + 2, tags[i][1]);
        le32(p + 4, 1);
        le32(p + 8, 0);
        if (tags[i][1] == 3)
            le16(p + 8, values[i]);
        else
            le32(p + 8, values[i]);
    }
    le32(p, 0);
    memset(out + data, 0x80, pixels);
    return data + pixels;
}

size_t blank_tiff_size(int width, int height)
{
    return 8 + 2 + 12 * 9 + 4 + (size_t)width * (size_t)height;
}

/* QuickTime file with a file-type box and a movie header whose duration, in a time scale of
 * 1000, is the recorded length in milliseconds. */
size_t blank_movie(uint8_t *out, uint32_t milliseconds)
{
    uint8_t *m;
    memset(out, 0, BLANK_MOVIE_SIZE);
    put32(out, 20);
    memcpy(out + 4, "ftypqt  ", 8);
    memcpy(out + 16, "qt  ", 4);
    put32(out + 20, 8 + 108);
    memcpy(out + 24, "moov", 4);
    m = out + 28;
    put32(m, 108);
    memcpy(m + 4, "mvhd", 4);
    put32(m + 20, 1000);                                /* time scale */
    put32(m + 24, milliseconds);                        /* duration */
    put32(m + 28, 0x00010000);                          /* rate 1.0 */
    put16(m + 32, 0x0100);                              /* volume 1.0 */
    put32(m + 44, 0x00010000);                          /* identity matrix */
    put32(m + 60, 0x00010000);
    put32(m + 76, 0x40000000);
    put32(m + 104, 1);                                  /* next track id */
    return BLANK_MOVIE_SIZE;
}
