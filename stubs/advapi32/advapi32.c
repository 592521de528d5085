/* Stand-in for Windows' advapi32.dll: the registry calls NOAH3DataCollector P/Invokes (006
 * src/Registry/Imports.cs). RegOpenKeyExW, RegQueryValueExW and RegCloseKey read HKEY_LOCAL_MACHINE
 * from Mono's own registry store, the values.xml files Microsoft.Win32.Registry reads under Mono
 * ($MONO_REGISTRY_PATH, else <Mono's config dir>/mono/registry; LocalMachine/<key path, lower-case>);
 * string, expand and int values are read. RegCreateKeyW and RegSetValueExW refuse.
 * Strings are UTF-16 (LPWStr), so uint16_t here. build.sh builds it as libadvapi32.so beside the exe. */
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

#define HKEY_LOCAL_MACHINE 0x80000002u
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_SUPPORTED 50
#define ERROR_MORE_DATA 234
#define MAX_KEYS 64

static char *keys[MAX_KEYS]; /* the folder of each open key; its handle is index + 1 */

/* A handle RegOpenKeyExW gave out and RegCloseKey has not closed. */
static int is_open(uint32_t hKey)
{
	return hKey != 0 && hKey <= MAX_KEYS && keys[hKey - 1];
}

static uint32_t lower(uint32_t c)
{
	return c >= 'A' && c <= 'Z' ? c + 'a' - 'A' : c;
}

/* UTF-16 to UTF-8; lower-cased (ASCII) with '\' as '/' for a key path, as Mono names the folders. */
static char *to_utf8(const uint16_t *s, int path)
{
	size_t n = 0;
	while (s && s[n])
		n++;
	char *out = malloc(n * 3 + 1), *o = out;
	for (size_t i = 0; i < n; i++) {
		uint32_t c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n)
			c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
		if (path && c == '\\')
			c = '/';
		if (path)
			c = lower(c);
		if (c < 0x80)
			*o++ = c;
		else if (c < 0x800)
			*o++ = 0xC0 | c >> 6, *o++ = 0x80 | (c & 0x3F);
		else if (c < 0x10000)
			*o++ = 0xE0 | c >> 12, *o++ = 0x80 | (c >> 6 & 0x3F), *o++ = 0x80 | (c & 0x3F);
		else
			*o++ = 0xF0 | c >> 18, *o++ = 0x80 | (c >> 12 & 0x3F), *o++ = 0x80 | (c >> 6 & 0x3F), *o++ = 0x80 | (c & 0x3F);
	}
	*o = 0;
	return out;
}

/* UTF-8 text with its XML escapes (as Mono writes them) to UTF-16 with a terminator; n counts bytes. */
static uint16_t *to_utf16(const char *s, size_t len, int *n)
{
	static const char *names[] = { "&amp;", "&lt;", "&gt;", "&quot;", "&apos;" };
	uint16_t *out = malloc((len + 1) * 2), *o = out;
	const unsigned char *p = (const unsigned char *)s, *end = p + len;
	while (p < end) {
		uint32_t c = *p++;
		if (c == '&') {
			for (int i = 0; i < 5; i++)
				if (!strncmp((const char *)p - 1, names[i], strlen(names[i]))) {
					c = "&<>\"'"[i];
					p += strlen(names[i]) - 1;
					break;
				}
		} else if (c >= 0xF0)
			c = (c & 7) << 18 | (p[0] & 0x3F) << 12 | (p[1] & 0x3F) << 6 | (p[2] & 0x3F), p += 3;
		else if (c >= 0xE0)
			c = (c & 0xF) << 12 | (p[0] & 0x3F) << 6 | (p[1] & 0x3F), p += 2;
		else if (c >= 0xC0)
			c = (c & 0x1F) << 6 | (p[0] & 0x3F), p += 1;
		if (c >= 0x10000)
			*o++ = 0xD800 + ((c - 0x10000) >> 10), c = 0xDC00 + ((c - 0x10000) & 0x3FF);
		*o++ = c;
	}
	*o++ = 0;
	*n = (int)((o - out) * 2);
	return out;
}

/* The machine store where Mono keeps it: $MONO_REGISTRY_PATH, else next to its machine.config. */
static char *local_machine(void)
{
	const char *store = getenv("MONO_REGISTRY_PATH");
	const char *(*config_dir)(void) = (const char *(*)(void))dlsym(RTLD_DEFAULT, "mono_get_config_dir");
	char *dir = malloc(4096);
	if (store)
		snprintf(dir, 4096, "%s/LocalMachine", store);
	else
		snprintf(dir, 4096, "%s/mono/registry/LocalMachine", config_dir ? config_dir() : "/etc");
	return dir;
}

int RegOpenKeyExW(uint32_t hKey, const uint16_t *lpSubKey, int32_t ulOptions, int32_t samDesired, uint32_t *phkResult)
{
	char *base = hKey == HKEY_LOCAL_MACHINE ? local_machine() : NULL;
	if (!base && !is_open(hKey))
		return ERROR_INVALID_HANDLE;
	char *sub = to_utf8(lpSubKey, 1), *dir = malloc(strlen(base ? base : keys[hKey - 1]) + strlen(sub) + 2);
	sprintf(dir, "%s/%s", base ? base : keys[hKey - 1], sub);
	free(base);
	free(sub);
	struct stat st;
	int slot = 0;
	while (slot < MAX_KEYS && keys[slot])
		slot++;
	if (stat(dir, &st) != 0 || !S_ISDIR(st.st_mode) || slot == MAX_KEYS) {
		free(dir);
		return ERROR_FILE_NOT_FOUND;
	}
	keys[slot] = dir;
	*phkResult = slot + 1;
	return 0;
}

int RegQueryValueExW(uint32_t hKey, const uint16_t *lpValueName, int32_t lpReserved, uint32_t *lpType, uint8_t *lpData, int32_t *lpcbData)
{
	if (!is_open(hKey))
		return ERROR_INVALID_HANDLE;
	char path[4096], *xml = NULL;
	snprintf(path, sizeof path, "%s/values.xml", keys[hKey - 1]);
	FILE *f = fopen(path, "rb");
	if (f) {
		fseek(f, 0, SEEK_END);
		long len = ftell(f);
		xml = calloc(len + 1, 1);
		fseek(f, 0, SEEK_SET);
		fread(xml, 1, len, f);
		fclose(f);
	}
	/* <value name="..." type="string|expand|int|...">text</value> (or "/>" when empty), one per value */
	int rc = ERROR_FILE_NOT_FOUND, bytes;
	for (char *v = xml; v && (v = strstr(v, "<value ")) != NULL; v++) {
		char *end = strchr(v, '>'), *n = strstr(v, "name=\""), *t = strstr(v, "type=\"");
		if (!end || !n || !t || n > end || t > end)
			break;
		n += 6;
		uint16_t *found = to_utf16(n, strchr(n, '"') - n, &bytes);
		int i = 0; /* names match as on Windows, ignoring (ASCII) case */
		while (found[i] && lower(found[i]) == lower(lpValueName[i]))
			i++;
		int same = lower(found[i]) == lower(lpValueName[i]);
		free(found);
		if (!same)
			continue;
		char *text = end + 1, *close = end[-1] == '/' ? text : strstr(text, "</value>");
		uint8_t *data = NULL;
		uint32_t type = 0;
		t += 6;
		if (!strncmp(t, "string\"", 7) || !strncmp(t, "expand\"", 7)) {
			type = t[0] == 's' ? 1 : 2;
			data = (uint8_t *)to_utf16(text, close ? close - text : 0, &bytes);
		} else if (!strncmp(t, "int\"", 4)) {
			int32_t dword = (int32_t)strtol(text, NULL, 10);
			type = 4;
			bytes = 4;
			data = malloc(4);
			memcpy(data, &dword, 4);
		} else {
			rc = ERROR_NOT_SUPPORTED;
			break;
		}
		if (lpType)
			*lpType = type;
		rc = 0;
		if (lpData && lpcbData && *lpcbData < bytes)
			rc = ERROR_MORE_DATA;
		else if (lpData)
			memcpy(lpData, data, bytes);
		if (lpcbData)
			*lpcbData = bytes;
		free(data);
		break;
	}
	free(xml);
	return rc;
}

int RegCloseKey(uint32_t hKey)
{
	if (hKey == HKEY_LOCAL_MACHINE)
		return 0;
	if (!is_open(hKey))
		return ERROR_INVALID_HANDLE;
	free(keys[hKey - 1]);
	keys[hKey - 1] = NULL;
	return 0;
}

/* Writing is not stood in for: the collector only reads. */
int RegCreateKeyW(uint32_t hKey, const uint16_t *keyName, uint32_t *keyHandle)
{
	return ERROR_ACCESS_DENIED;
}

int RegSetValueExW(uint32_t hKey, const uint16_t *valueName, int32_t reserved, uint32_t type, const void *data, int32_t rawDataLength)
{
	return ERROR_ACCESS_DENIED;
}
