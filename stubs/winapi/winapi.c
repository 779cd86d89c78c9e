/*
 * Stand-in for the few kernel32.dll and advapi32.dll functions that UserInfo and RegistryKey
 * import, for Mono off Windows (mapped by the <dllmap> entries in src/app.config).
 *
 * The registry is a text file named by the environment variable WINAPI_REGISTRY:
 *   [HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\Main]
 *   Start Page=http://www.example.org/
 *   Secondary Start Pages=multi:http://news.example.net/|http://mail.example.com/
 * A value is a string (REG_SZ), or with "multi:" a list split at '|' (REG_MULTI_SZ).
 * A key or value that the file lacks answers ERROR_FILE_NOT_FOUND.
 *
 * Key names arrive as UTF-16 (CharSet.Unicode). Value names and value data travel through
 * Marshal's "Auto" calls, which on Mono off Windows use one byte a character; sizes are still
 * counted in the two bytes a character that the caller divides by.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_MORE_DATA 234
#define REG_SZ 1
#define REG_MULTI_SZ 7

static const char *root_name(uint32_t root)
{
    switch (root) {
    case 0x80000000u: return "HKEY_CLASSES_ROOT";
    case 0x80000001u: return "HKEY_CURRENT_USER";
    case 0x80000002u: return "HKEY_LOCAL_MACHINE";
    case 0x80000003u: return "HKEY_USERS";
    }
    return "";
}

/* Finds the line "[name]" in the registry file; leaves the file just after it. */
static FILE *open_key(const char *name)
{
    const char *path = getenv("WINAPI_REGISTRY");
    FILE *f = path ? fopen(path, "r") : NULL;
    char line[4096];
    if (!f)
        return NULL;
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (line[0] == '[' && strlen(line) == strlen(name) + 2
            && strncasecmp(line + 1, name, strlen(name)) == 0)
            return f;
    }
    fclose(f);
    return NULL;
}

int RegOpenKeyEx(uint32_t root, const uint16_t *subKey, uint32_t options, int32_t sam, void **result)
{
    char name[1024];
    size_t n = (size_t)snprintf(name, sizeof name, "%s\\", root_name(root));
    FILE *f;
    for (; subKey && *subKey && n < sizeof name - 1; subKey++)
        name[n++] = *subKey < 128 ? (char)*subKey : '?';
    name[n] = 0;
    f = open_key(name);
    if (!f)
        return ERROR_FILE_NOT_FOUND;
    fclose(f);
    *result = strdup(name);
    return 0;
}

int RegQueryValueEx(void *key, const char *valueName, void *reserved, int32_t *type, uint8_t *data, int32_t *cbData)
{
    FILE *f = open_key((const char *)key);
    char line[4096], *value = NULL, *p;
    size_t n, len;
    int32_t kind = REG_SZ;
    if (!f)
        return ERROR_FILE_NOT_FOUND;
    while (fgets(line, sizeof line, f) && line[0] != '[') {
        line[strcspn(line, "\r\n")] = 0;
        p = strchr(line, '=');
        if (p && (size_t)(p - line) == strlen(valueName) && strncasecmp(line, valueName, (size_t)(p - line)) == 0) {
            value = p + 1;
            break;
        }
    }
    fclose(f);
    if (!value)
        return ERROR_FILE_NOT_FOUND;
    if (strncmp(value, "multi:", 6) == 0) {
        kind = REG_MULTI_SZ;
        value += 6;
    }
    /* the data with its terminating NUL; a list ends with one NUL more */
    n = strlen(value) + 1;
    len = n + (kind == REG_MULTI_SZ);
    for (p = value; kind == REG_MULTI_SZ && *p; p++)
        if (*p == '|')
            *p = 0;
    if (data) {
        if (*cbData < (int32_t)(2 * len))
            return ERROR_MORE_DATA;
        memset(data, 0, (size_t)*cbData);
        memcpy(data, value, n);
    }
    if (type)
        *type = kind;
    *cbData = (int32_t)(2 * len);
    return 0;
}

int RegCloseKey(void *key)
{
    free(key);
    return 0;
}

void *GetModuleHandle(const uint16_t *moduleName) { return (void *)1; }

void *GetProcAddress(void *module, const char *procName)
{
    return strcmp(procName, "IsWow64Process") == 0 ? (void *)1 : NULL;
}

void *GetCurrentProcess(void) { return (void *)-1; }

int GetLastError(void) { return 0; }

/* This process is never a 32-bit one on a 64-bit Windows. */
int IsWow64Process(void *process, int32_t *wow64)
{
    *wow64 = 0;
    return 1;
}
