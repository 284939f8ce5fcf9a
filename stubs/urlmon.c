/* Stands in for Windows' urlmon.dll, with FindMimeFromData only: the type is sniffed from the
   buffer by libmagic. Built as liburlmon.so beside the program, where Mono finds "urlmon.dll". */
#include <magic.h>
#include <stdlib.h>
#include <string.h>

int FindMimeFromData(void *bc, const void *url, const void *buffer, int size, const void *proposed,
                     int flags, unsigned short **mime_out, int reserved)
{
    magic_t magic = magic_open(MAGIC_MIME_TYPE);
    const char *mime = magic && magic_load(magic, NULL) == 0 ? magic_buffer(magic, buffer, size) : NULL;
    size_t i;

    if (mime == NULL)
    {
        magic_close(magic);
        return (int)0x80004005; /* E_FAIL */
    }
    *mime_out = malloc((strlen(mime) + 1) * sizeof(unsigned short));
    for (i = 0; i <= strlen(mime); i++)
        (*mime_out)[i] = (unsigned char)mime[i];
    magic_close(magic);
    return 0;
}
