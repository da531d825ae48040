/* Stand-in for the Steam client library SteamUtility (libSteamUtility.so), written from the DllImport declarations in src/SteamUtil.cs. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define ID_MAX 256
#define STATS_FILE "SteamStats.txt"
#define ACHIEVEMENTS_FILE "achievements.txt"

/* Output capacities, in characters, of the StringBuilders the callers in SteamUtil.cs and AchievementManager.cs pass
   (a default StringBuilder holds 16); the marshalled buffer holds that many characters plus the terminating 0. */
#define CAP_DEFAULT 16
#define CAP_TEXT 256

typedef void (*received_callback)(void);
typedef void (*stored_callback)(int cur, int max);

struct stat_entry {
	char name[ID_MAX];
	char kind;	/* 'i' int, 'f' float, 'a' average rate */
	int i;
	float f;
	double count, length;
};

static char (*ids)[ID_MAX];
static int *unlocked;
static int num_ids;

static struct stat_entry *stats;
static int num_stats, cap_stats;
static int pending;

static received_callback on_received;
static stored_callback on_stored;
static char stored_text[CAP_DEFAULT + 1];

/* SteamUtil.GetBytes sends the UTF-8 bytes of an id with a terminating 0; the C side gets no length.
   Every id the game sends is made of ASCII letters, digits and '_', so the id ends at the first other byte. */
static const char *id_of(const unsigned char *p)
{
	static char buf[ID_MAX];
	int n = 0;
	while (n < ID_MAX - 1 && ((p[n] >= 'A' && p[n] <= 'Z') || (p[n] >= 'a' && p[n] <= 'z') || (p[n] >= '0' && p[n] <= '9') || p[n] == '_')) {
		buf[n] = (char)p[n];
		n++;
	}
	buf[n] = 0;
	return buf;
}

static void put(char *out, const char *text, size_t cap)
{
	size_t n = strlen(text);
	if (n > cap)
		n = cap;
	memcpy(out, text, n);
	out[n] = 0;
}

/* Reads achievements.txt from the folder of this library: one achievement id a line. */
static void load_ids(void)
{
	Dl_info info;
	char path[4096];
	char line[ID_MAX + 2];
	const char *slash;
	FILE *fp;

	free(ids);
	free(unlocked);
	ids = NULL;
	unlocked = NULL;
	num_ids = 0;
	if (!dladdr(&num_ids, &info) || info.dli_fname == NULL)
		return;
	slash = strrchr(info.dli_fname, '/');
	if (slash == NULL)
		snprintf(path, sizeof path, "%s", ACHIEVEMENTS_FILE);
	else
		snprintf(path, sizeof path, "%.*s/%s", (int)(slash - info.dli_fname), info.dli_fname, ACHIEVEMENTS_FILE);
	fp = fopen(path, "r");
	if (fp == NULL)
		return;
	while (fgets(line, sizeof line, fp) != NULL) {
		line[strcspn(line, "\r\n")] = 0;
		if (line[0] == 0)
			continue;
		ids = realloc(ids, (size_t)(num_ids + 1) * sizeof *ids);
		unlocked = realloc(unlocked, (size_t)(num_ids + 1) * sizeof *unlocked);
		snprintf(ids[num_ids], ID_MAX, "%s", line);
		unlocked[num_ids] = 0;
		num_ids++;
	}
	fclose(fp);
}

static int find_id(const char *id)
{
	int k;
	for (k = 0; k < num_ids; k++)
		if (strcmp(ids[k], id) == 0)
			return k;
	return -1;
}

static struct stat_entry *find_stat(const char *name)
{
	int k;
	for (k = 0; k < num_stats; k++)
		if (strcmp(stats[k].name, name) == 0)
			return &stats[k];
	return NULL;
}

/* The stat of that name and kind, made (zero) if there is none yet; NULL if the name holds another kind. */
static struct stat_entry *set_stat(const char *name, char kind)
{
	struct stat_entry *s = find_stat(name);
	if (s != NULL)
		return s->kind == kind ? s : NULL;
	if (num_stats == cap_stats) {
		cap_stats = cap_stats ? cap_stats * 2 : 32;
		stats = realloc(stats, (size_t)cap_stats * sizeof *stats);
	}
	s = &stats[num_stats++];
	memset(s, 0, sizeof *s);
	snprintf(s->name, ID_MAX, "%s", name);
	s->kind = kind;
	return s;
}

static int count_unlocked(void)
{
	int k, n = 0;
	for (k = 0; k < num_ids; k++)
		n += unlocked[k] != 0;
	return n;
}

static int write_stats(void)
{
	int k;
	FILE *fp = fopen(STATS_FILE, "w");
	if (fp == NULL)
		return 0;
	for (k = 0; k < num_ids; k++)
		if (unlocked[k])
			fprintf(fp, "achievement %s\n", ids[k]);
	for (k = 0; k < num_stats; k++) {
		if (stats[k].kind == 'i')
			fprintf(fp, "int %s %d\n", stats[k].name, stats[k].i);
		else if (stats[k].kind == 'f')
			fprintf(fp, "float %s %.9g\n", stats[k].name, stats[k].f);
		else
			fprintf(fp, "avgrate %s %.17g %.17g\n", stats[k].name, stats[k].count, stats[k].length);
	}
	if (fclose(fp) != 0)
		return 0;
	pending = 0;
	return 1;
}

/* Replaces the unlocks and stats in memory with those of SteamStats.txt; no file means nothing unlocked yet. */
static void read_stats(void)
{
	char line[2 * ID_MAX];
	char kind[16], name[ID_MAX];
	double a, b;
	int k;
	struct stat_entry *s;
	FILE *fp;

	for (k = 0; k < num_ids; k++)
		unlocked[k] = 0;
	num_stats = 0;
	pending = 0;
	fp = fopen(STATS_FILE, "r");
	if (fp == NULL)
		return;
	while (fgets(line, sizeof line, fp) != NULL) {
		if (sscanf(line, "%15s %255s", kind, name) != 2)
			continue;
		if (strcmp(kind, "achievement") == 0) {
			k = find_id(name);
			if (k >= 0)
				unlocked[k] = 1;
		} else if (strcmp(kind, "int") == 0 && sscanf(line, "%*s %*s %d", &k) == 1) {
			if ((s = set_stat(name, 'i')) != NULL)
				s->i = k;
		} else if (strcmp(kind, "float") == 0 && sscanf(line, "%*s %*s %lf", &a) == 1) {
			if ((s = set_stat(name, 'f')) != NULL)
				s->f = (float)a;
		} else if (strcmp(kind, "avgrate") == 0 && sscanf(line, "%*s %*s %lf %lf", &a, &b) == 2) {
			if ((s = set_stat(name, 'a')) != NULL) {
				s->count = a;
				s->length = b;
			}
		}
	}
	fclose(fp);
}

int SteamInit(int appId)
{
	(void)appId;
	load_ids();
	read_stats();
	return 1;
}

int SteamShutDown(void)
{
	return pending ? write_stats() : 1;
}

int SteamGetAchievement(const unsigned char *id)
{
	int k = find_id(id_of(id));
	return k >= 0 && unlocked[k];
}

int SteamGetAchievementByIndex(int id)
{
	return id >= 0 && id < num_ids && unlocked[id];
}

void SteamSetCallbackStatsReceived(received_callback cb)
{
	on_received = cb;
}

void SteamSetCallbackStatsStored(stored_callback cb)
{
	on_stored = cb;
}

/* Writes what the last store reported to the stored callback, "cur/max", or nothing before the first store. */
void SteamSetStatsStoredString(char *rntStr)
{
	put(rntStr, stored_text, CAP_DEFAULT);
}

int SteamUnlockAchievement(const unsigned char *id)
{
	int k = find_id(id_of(id));
	if (k < 0)
		return 0;
	unlocked[k] = 1;
	pending = 1;
	return 1;
}

int SteamGetFloat(const unsigned char *id, float *ret_value)
{
	struct stat_entry *s = find_stat(id_of(id));
	if (s == NULL)
		*ret_value = 0.0f;
	else if (s->kind == 'f')
		*ret_value = s->f;
	else if (s->kind == 'a')
		*ret_value = s->length > 0.0 ? (float)(s->count / s->length) : 0.0f;
	else
		return 0;
	return 1;
}

int SteamGetInt(const unsigned char *id, int *ret_value)
{
	struct stat_entry *s = find_stat(id_of(id));
	if (s == NULL)
		*ret_value = 0;
	else if (s->kind == 'i')
		*ret_value = s->i;
	else
		return 0;
	return 1;
}

int SteamSetFloat(const unsigned char *id, float in_value)
{
	struct stat_entry *s = set_stat(id_of(id), 'f');
	if (s == NULL)
		return 0;
	s->f = in_value;
	pending = 1;
	return 1;
}

int SteamSetInt(const unsigned char *id, int in_value)
{
	struct stat_entry *s = set_stat(id_of(id), 'i');
	if (s == NULL)
		return 0;
	s->i = in_value;
	pending = 1;
	return 1;
}

/* Writes SteamStats.txt, then tells the stored callback how many achievements are unlocked out of how many. */
int SteamStoreStats(void)
{
	if (!write_stats())
		return 0;
	snprintf(stored_text, sizeof stored_text, "%d/%d", count_unlocked(), num_ids);
	if (on_stored != NULL)
		on_stored(count_unlocked(), num_ids);
	return 1;
}

int SteamRequestCurrentStats(void)
{
	read_stats();
	if (on_received != NULL)
		on_received();
	return 1;
}

void SteamUpdate(void)
{
}

int SteamUpdateAvgRateStat(const unsigned char *id, float flCountThisSession, double dSessionLength)
{
	struct stat_entry *s = set_stat(id_of(id), 'a');
	if (s == NULL)
		return 0;
	s->count += flCountThisSession;
	s->length += dSessionLength;
	pending = 1;
	return 1;
}

int SteamGetNumAchievements(void)
{
	return num_ids;
}

/* Returns the length of the name written, 0 for an index out of range. */
int SteamGetAchievementNameByIndex(int id, char *rntStr)
{
	if (id < 0 || id >= num_ids) {
		rntStr[0] = 0;
		return 0;
	}
	put(rntStr, ids[id], CAP_DEFAULT);
	return (int)strlen(rntStr);
}

/* There is no display text here: every key ("name", "desc") answers the id itself. */
void GetAchievementDisplayAttributeByIndex(char *rntStr, int id, const unsigned char *key)
{
	(void)key;
	put(rntStr, id >= 0 && id < num_ids ? ids[id] : "", CAP_TEXT);
}

int GetAchievementDisplayAttribute(char *rntStr, const unsigned char *name, const unsigned char *key)
{
	int k = find_id(id_of(name));
	(void)key;
	put(rntStr, k >= 0 ? ids[k] : "", CAP_TEXT);
	return k >= 0;
}

int SteamGetCurrentGameLanguage(char *rntStr)
{
	const char *language = getenv("STEAM_LANGUAGE");
	put(rntStr, language != NULL && language[0] != 0 ? language : "english", CAP_TEXT);
	return 1;
}

void SteamResetAllStats(int bAchievementsToo)
{
	int k;
	num_stats = 0;
	if (bAchievementsToo)
		for (k = 0; k < num_ids; k++)
			unlocked[k] = 0;
	SteamStoreStats();
}
