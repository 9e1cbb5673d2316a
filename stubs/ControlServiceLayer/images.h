/* Blank files of the service-layer stand-in (images.c). */
#include <stddef.h>
#include <stdint.h>

#define BLANK_MOVIE_SIZE 136

size_t blank_jpeg(uint8_t *out, int width, int height);
size_t blank_jpeg_size(int width, int height);
size_t blank_tiff(uint8_t *out, int width, int height);
size_t blank_tiff_size(int width, int height);
size_t blank_movie(uint8_t *out, uint32_t milliseconds);
