/*
 * Stand-in for the language module RC3LangDlll.dll, which NXTether binds through
 * BellerioRC3LangLoader. The product's texts are its own hidden resources, so this module holds
 * none: it answers each text id with a text made from the id alone ("IDS" and the id's number).
 * The text holds no underscore: the program cuts a localized name at its first underscore to get
 * its short form (ActiveDLighingState, PictureControlViewModel), which then is the whole text.
 */
#include <stdint.h>
#include <stdio.h>

#define EXPORT __attribute__((visibility("default")))

/* Accepts the language whose strings are asked for next; refuses an empty language code. Strings
 * cross as UTF-16, as the host marshals them. */
EXPORT int32_t RC3LoadStrings(const uint16_t *language)
{
    return language && language[0] ? 0 : -1;
}

/* Returns the text of an id as a UTF-16 string that stays valid until the calling thread asks
 * for the next one. */
EXPORT const uint16_t *RC3GetLocalizedString(uint32_t id)
{
    static __thread uint16_t text[16];
    char ascii[sizeof text / sizeof text[0]];
    int length = snprintf(ascii, sizeof ascii, "IDS%u", id), i;
    for (i = 0; i <= length; i++)
        text[i] = (uint16_t)ascii[i];
    return text;
}
