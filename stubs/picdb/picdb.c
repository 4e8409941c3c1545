/* Stand-in for the main program's archive library picdb.dll, over SQLite.
 *
 * Exports the entry points that MiveniaAccessLayer (003), Mivenia32 (006, 010) and mivenia32
 * (005) import, as shared/gaps/archive.md names them, plus LoadLibraryEx for the kernel32 dllmap.
 * Strings are UTF-8; a "[MarshalAs(LPStr)] ref string" arrives as char** and gets a new malloc'd
 * string (the marshaller frees it). Lists are joined by '~'; counted lists read term~n~term~n.
 * Status: 0 = done, 1 = refused or not found, -1 = nobody logged in (WebConnectToDB: 2 = no
 * archive installed).
 *
 * The archive lives in <Programmverzeichnis>/archiv (HKCU ...\PictureDB\picdb, read from Mono's
 * file registry): picdb.db and the pictures bilder/A<id>.<ext>. Tables, as the modules' SQL
 * names them: USER(id, login, passwort), RECHT(userid, recht), BILD (one column per getPicAttr
 * field), BERU(id, b_typ, name, parent_id) with b_typ 0 keyword, 1 category, 2 place,
 * 3 person, BILD_BERU(bildid, beruid), SYNONYM, MARKIERUNG and T_MARKIERUNG(userid, bildid),
 * LOGBOOK(id, bildid, userid, date, aktion); view BILD_BEGRIFFE(bildid, b_typ, liste).
 * PRAGMA user_version 1 = a tree changed since the last reorganisation. */
#include <ctype.h>
#include <dlfcn.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>
#include "picdb.h"

#define API __attribute__((visibility("default")))
#define NEED_LOGIN if (!pd_uid) return -1
#define MAXLIST 1000
#define MAXITEMS 256

sqlite3 *pd_db;
sqlite3_int64 pd_uid;
char pd_home[4096];
static char *login;
static int maxlist = MAXLIST;

static const char *root[] = {"Schlagworte", "Kategorien", "Orte", "Personen"};
static const char *tree_right[] = {"CLASSIC-USR-Schlagwortbaum", "CLASSIC-USR-Kategoriebaum",
                                   "CLASSIC-USR-Ortbaum"};

static const char *schema =
    "CREATE TABLE IF NOT EXISTS USER(id INTEGER PRIMARY KEY, login TEXT UNIQUE NOT NULL,"
    " passwort TEXT NOT NULL);"
    "CREATE TABLE IF NOT EXISTS RECHT(userid INTEGER REFERENCES USER(id) ON DELETE CASCADE,"
    " recht TEXT, PRIMARY KEY(userid, recht));"
    "CREATE TABLE IF NOT EXISTS BILD(id INTEGER PRIMARY KEY, datei TEXT, datum, text, autor,"
    " kuenstler, kunsttitel, kunstdatum, einfuegedatum, marke, modell, zeit, blende, fokus,"
    " belichtung, brennweite, extension, resolution, iptc_autor, iptc_caption, iptc_infos,"
    " iptc_autorname, iptc_titel, iptc_rights, iptc_source, iptc_objectname, iptc_city,"
    " iptc_state, iptc_county, iptc_code, iptc_copyright, origfilename, iso,"
    " blitz INT DEFAULT 0, farbe INT DEFAULT 0, iptc_urgency INT DEFAULT 0, bytes INT DEFAULT 0,"
    " src INT DEFAULT 0, magalb INT DEFAULT 0, diabild INT DEFAULT 0, reihenfolge INT DEFAULT 0,"
    " id_webuser INT DEFAULT 0, is_raw INT DEFAULT 0, id_gruppe INT DEFAULT 0,"
    " is_special INT DEFAULT 0, favorit INT DEFAULT 0, has_gps INT DEFAULT 0);"
    "CREATE TABLE IF NOT EXISTS BERU(id INTEGER PRIMARY KEY, b_typ INT NOT NULL, name TEXT NOT NULL,"
    " parent_id INTEGER REFERENCES BERU(id) ON DELETE CASCADE, UNIQUE(b_typ, name));"
    "CREATE TABLE IF NOT EXISTS BILD_BERU(bildid INTEGER REFERENCES BILD(id) ON DELETE CASCADE,"
    " beruid INTEGER REFERENCES BERU(id) ON DELETE CASCADE, PRIMARY KEY(bildid, beruid));"
    "CREATE TABLE IF NOT EXISTS SYNONYM(beruid1 INTEGER REFERENCES BERU(id) ON DELETE CASCADE,"
    " beruid2 INTEGER REFERENCES BERU(id) ON DELETE CASCADE, PRIMARY KEY(beruid1, beruid2));"
    "CREATE TABLE IF NOT EXISTS MARKIERUNG(userid INTEGER,"
    " bildid INTEGER REFERENCES BILD(id) ON DELETE CASCADE);"
    "CREATE TABLE IF NOT EXISTS T_MARKIERUNG(userid INTEGER,"
    " bildid INTEGER REFERENCES BILD(id) ON DELETE CASCADE);"
    "CREATE TABLE IF NOT EXISTS LOGBOOK(id INTEGER PRIMARY KEY,"
    " bildid INTEGER REFERENCES BILD(id) ON DELETE CASCADE, userid INTEGER, date TEXT, aktion TEXT);"
    "CREATE VIEW IF NOT EXISTS BILD_BEGRIFFE AS SELECT x.bildid, t.b_typ,"
    " group_concat(t.name, CASE t.b_typ WHEN 3 THEN ';' ELSE ',' END) AS liste"
    " FROM BILD_BERU x JOIN BERU t ON t.id = x.beruid GROUP BY x.bildid, t.b_typ;";

/* getPicAttr's fields in its order; kinds: s char**, i int32_t*, l int64_t* */
static const char *attr_sql =
    "SELECT (SELECT liste FROM BILD_BEGRIFFE WHERE bildid = b.id AND b_typ = 0) schlagworte,"
    " (SELECT liste FROM BILD_BEGRIFFE WHERE bildid = b.id AND b_typ = 1) kategorien,"
    " (SELECT liste FROM BILD_BEGRIFFE WHERE bildid = b.id AND b_typ = 2) orte,"
    " (SELECT liste FROM BILD_BEGRIFFE WHERE bildid = b.id AND b_typ = 3) personen,"
    " datum, text, autor, kuenstler, kunsttitel, kunstdatum, einfuegedatum, blitz, farbe,"
    " marke, modell, zeit, blende, fokus, belichtung, brennweite, extension, resolution,"
    " iptc_autor, iptc_caption, iptc_infos, iptc_autorname, iptc_titel, iptc_rights, iptc_source,"
    " iptc_objectname, iptc_city, iptc_state, iptc_county, iptc_code, iptc_copyright,"
    " origfilename, iso, iptc_urgency, bytes, id, src, magalb, diabild,"
    " EXISTS(SELECT 1 FROM MARKIERUNG WHERE userid = ?2 AND bildid = b.id) mark, reihenfolge,"
    " (SELECT COUNT(*) FROM BILD d WHERE d.origfilename = b.origfilename AND d.id <> b.id)"
    " doubletten, id_webuser, is_raw, id_gruppe, is_special, favorit, has_gps, datei"
    " FROM BILD b WHERE id = ?1";
static const char attr_kind[] =
    "sssssssssss" "ii" "ssssssssssssssssssssssss" "ii" "l" "iiiiii" "llllll";

/* pictures of the years ?1..?2 carrying every term in temp.krit (no date counts as year 1000) */
#define MATCHING "SELECT b.id FROM BILD b WHERE IFNULL(YEAR(b.datum), 1000)" \
    " BETWEEN CAST(?1 AS INT) AND CAST(?2 AS INT) AND (SELECT COUNT(*) FROM BILD_BERU x" \
    " WHERE x.bildid = b.id AND x.beruid IN krit) = (SELECT COUNT(*) FROM krit)"

/* ---- helpers ---------------------------------------------------------------------------- */

char *pd_slurp(const char *path)
{
    FILE *f = fopen(path, "rb");
    char *buf;
    long n;
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    rewind(f);
    buf = malloc(n + 1);
    buf[fread(buf, 1, n, f)] = 0;
    fclose(f);
    return buf;
}

static void xml_unescape(char *s)
{
    static const char *ent[] = {"&amp;", "&", "&lt;", "<", "&gt;", ">", "&quot;", "\"", "&apos;", "'"};
    char *w = s;
    while (*s) {
        int k;
        for (k = 0; k < 10 && strncmp(s, ent[k], strlen(ent[k])); k += 2)
            ;
        if (k < 10) {
            *w++ = *ent[k + 1];
            s += strlen(ent[k]);
        } else
            *w++ = *s++;
    }
    *w = 0;
}

char *pd_reg(const char *name)
{
    char path[4096], pat[256], *xml, *p, *e, *v = NULL;
    snprintf(path, sizeof path, "%s" PD_KEY "/values.xml", getenv("HOME") ? getenv("HOME") : "");
    snprintf(pat, sizeof pat, "<value name=\"%s\"", name);
    if (!(xml = pd_slurp(path)))
        return NULL;
    if ((p = strstr(xml, pat)) && (p = strchr(p, '>'))) {
        if (p[-1] == '/')
            v = strdup("");
        else if ((e = strstr(++p, "</value>"))) {
            *e = 0;
            xml_unescape(p);
            v = strdup(p);
        }
    }
    free(xml);
    return v;
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s))
        s++;
    for (e = s + strlen(s); e > s && isspace((unsigned char)e[-1]); e--)
        ;
    *e = 0;
    return s;
}

/* splits buf in place at sep into trimmed, non-empty items */
static int split(char *buf, int sep, char **item)
{
    int n = 0;
    char *p = buf, *q;
    while (p && n < MAXITEMS) {
        if ((q = strchr(p, sep)))
            *q++ = 0;
        if (*(p = trim(p)))
            item[n++] = p;
        p = q;
    }
    return n;
}

static const char *col(sqlite3_stmt *st, int i)
{
    const char *s = (const char *)sqlite3_column_text(st, i);
    return s ? s : "";
}

static int put(char **out, const char *s)
{
    *out = strdup(s ? s : "");
    return 0;
}

static sqlite3_stmt *prep(const char *sql, const char *fmt, va_list ap)
{
    sqlite3_stmt *st;
    int i;
    if (sqlite3_prepare_v2(pd_db, sql, -1, &st, NULL)) {
        fprintf(stderr, "picdb: %s\n", sqlite3_errmsg(pd_db));
        return NULL;
    }
    for (i = 1; *fmt; fmt++, i++)
        if (*fmt == 'd')
            sqlite3_bind_int(st, i, va_arg(ap, int));
        else if (*fmt == 'l')
            sqlite3_bind_int64(st, i, va_arg(ap, sqlite3_int64));
        else
            sqlite3_bind_text(st, i, va_arg(ap, const char *), -1, SQLITE_TRANSIENT);
    return st;
}

static sqlite3_stmt *query(const char *sql, const char *fmt, ...)
{
    va_list ap;
    sqlite3_stmt *st;
    va_start(ap, fmt);
    st = prep(sql, fmt, ap);
    va_end(ap);
    return st;
}

int pd_run(const char *sql, const char *fmt, ...)
{
    va_list ap;
    sqlite3_stmt *st;
    int rc;
    va_start(ap, fmt);
    st = prep(sql, fmt, ap);
    va_end(ap);
    if (!st)
        return 1;
    while ((rc = sqlite3_step(st)) == SQLITE_ROW)
        ;
    if (rc != SQLITE_DONE)
        fprintf(stderr, "picdb: %s\n", sqlite3_errmsg(pd_db));
    sqlite3_finalize(st);
    return rc != SQLITE_DONE;
}

sqlite3_int64 pd_int(const char *sql, const char *fmt, ...)
{
    va_list ap;
    sqlite3_stmt *st;
    sqlite3_int64 v = 0;
    va_start(ap, fmt);
    st = prep(sql, fmt, ap);
    va_end(ap);
    if (st && sqlite3_step(st) == SQLITE_ROW)
        v = sqlite3_column_int64(st, 0);
    sqlite3_finalize(st);
    return v;
}

/* all columns of all rows, joined by '~', into *out */
static int join(char **out, sqlite3_stmt *st)
{
    sqlite3_str *s = sqlite3_str_new(pd_db);
    char *r;
    int i, rc, n = 0;
    if (!st)
        return 1;
    while ((rc = sqlite3_step(st)) == SQLITE_ROW)
        for (i = 0; i < sqlite3_column_count(st); i++)
            sqlite3_str_appendf(s, "%s%s", n++ ? "~" : "", col(st, i));
    sqlite3_finalize(st);
    r = sqlite3_str_finish(s);
    put(out, r);
    sqlite3_free(r);
    return rc != SQLITE_DONE;
}

static int count(int32_t *n, const char *sql)
{
    NEED_LOGIN;
    *n = (int32_t)pd_int(sql, "l", pd_uid);
    return 0;
}

/* picture id from a file name "<letter><id>[.ext]" (stored name, or x<id>.jpg in TempDir) */
static sqlite3_int64 pic_id(const char *path)
{
    const char *b, *s;
    char *e;
    long long id;
    if (!path)
        return 0;
    for (b = s = path; *s; s++)
        if (*s == '/' || *s == '\\')
            b = s + 1;
    if (!isalpha((unsigned char)b[0]) || !isdigit((unsigned char)b[1]))
        return 0;
    id = strtoll(b + 1, &e, 10);
    return *e == 0 || *e == '.' ? id : 0;
}

/* term id by name (trimmed), created at the top level if asked; 0 = none */
static sqlite3_int64 term(int typ, const char *name, int create)
{
    char *t = strdup(name ? name : ""), *s = trim(t);
    sqlite3_int64 id = 0;
    if (*s && !(id = pd_int("SELECT id FROM BERU WHERE b_typ = ? AND name = ?", "ds", typ, s)) &&
        create && !pd_run("INSERT INTO BERU(b_typ, name) VALUES(?, ?)", "ds", typ, s))
        id = sqlite3_last_insert_rowid(pd_db);
    free(t);
    return id;
}

static int valid(int typ)
{
    return typ >= 0 && typ <= 3;
}

static int has_right(const char *recht)
{
    return pd_int("SELECT COUNT(*) FROM RECHT WHERE userid = ? AND recht = ?", "ls", pd_uid, recht) > 0;
}

static int may_change(int typ)
{
    return typ >= 0 && typ <= 2 && has_right(tree_right[typ]);
}

/* parent id for a name: 0 = top level (root text or empty), -1 = unknown */
static sqlite3_int64 parent_id(int typ, const char *name, int create)
{
    char *t = strdup(name ? name : ""), *s = trim(t);
    sqlite3_int64 id = 0;
    if (*s && strcmp(s, root[typ]) && !(id = term(typ, s, create)))
        id = -1;
    free(t);
    return id;
}

/* moves a term below parent p (0 = top level); refused when p lies in the term's subtree */
static int move(sqlite3_int64 id, sqlite3_int64 p)
{
    if (id <= 0 || p < 0 || (p && pd_int("WITH RECURSIVE a(id) AS (SELECT ?1 UNION SELECT parent_id"
                                     " FROM BERU JOIN a USING(id) WHERE parent_id IS NOT NULL)"
                                     " SELECT COUNT(*) FROM a WHERE id = ?2", "ll", p, id)))
        return 1;
    if (pd_run("UPDATE BERU SET parent_id = NULLIF(?, 0) WHERE id = ?", "ll", p, id))
        return 1;
    return pd_run("PRAGMA user_version = 1", "");
}

/* fills temp.krit with the ids of the listed terms (lists indexed by b_typ); 1 = a term is unknown */
static int criteria(const char *list[4])
{
    char *buf, *item[MAXITEMS];
    int typ, i, n, unknown = 0;
    pd_run("CREATE TEMP TABLE IF NOT EXISTS krit(id INTEGER PRIMARY KEY)", "");
    pd_run("DELETE FROM krit", "");
    for (typ = 0; typ < 4; typ++) {
        n = split(buf = strdup(list[typ] ? list[typ] : ""), typ == 3 ? ';' : ',', item);
        for (i = 0; i < n; i++) {
            sqlite3_int64 id = term(typ, item[i], 0);
            unknown |= !id;
            pd_run("INSERT OR IGNORE INTO krit VALUES(?)", "l", id);
        }
        free(buf);
    }
    return unknown;
}

/* SQL functions of the modules' DB2 dialect that SQLite lacks: YEAR MONTH DAY CONCAT CHAR */
static void datepart(sqlite3_context *c, int argc, sqlite3_value **v)
{
    const char *s = (const char *)sqlite3_value_text(v[0]);
    int d[3], i = (int)(intptr_t)sqlite3_user_data(c);
    if (s && sscanf(s, "%d-%d-%d", &d[0], &d[1], &d[2]) > i)
        sqlite3_result_int(c, d[i]);
    else
        sqlite3_result_null(c);
}

static void concat(sqlite3_context *c, int argc, sqlite3_value **v)
{
    sqlite3_str *s = sqlite3_str_new(NULL);
    int i;
    for (i = 0; i < argc; i++)
        if (sqlite3_value_type(v[i]) != SQLITE_NULL)
            sqlite3_str_appendall(s, (const char *)sqlite3_value_text(v[i]));
    sqlite3_result_text(c, sqlite3_str_finish(s), -1, sqlite3_free);
}

static void to_char(sqlite3_context *c, int argc, sqlite3_value **v)
{
    sqlite3_result_text(c, (const char *)sqlite3_value_text(v[0]), -1, SQLITE_TRANSIENT);
}

/* the modules' SQL for SQLite: bare `user` after = < > is the login, FETCH FIRST n ROWS ONLY
 * is LIMIT n; quoted text stays as it is */
static char *rewrite(const char *p)
{
    sqlite3_str *o = sqlite3_str_new(pd_db);
    char last = 0, w1[16], w2[16], w3[16];
    int n, k;
    while (*p) {
        if (*p == '\'' || *p == '"') {
            const char *s = p++;
            while (*p && (*p != *s || p[1] == *s))
                p += *p == *s ? 2 : 1;
            if (*p)
                p++;
            sqlite3_str_append(o, s, (int)(p - s));
            last = 'a';
        } else if (isalpha((unsigned char)*p) || *p == '_') {
            const char *s = p;
            while (isalnum((unsigned char)*p) || *p == '_' || (unsigned char)*p >= 0x80)
                p++;
            if (p - s == 4 && !strncasecmp(s, "user", 4) && last && strchr("=<>", last))
                sqlite3_str_appendf(o, "%Q", login);
            else if (p - s == 5 && !strncasecmp(s, "fetch", 5) &&
                     sscanf(p, " %15[A-Za-z] %d %15[A-Za-z] %15[A-Za-z]%n", w1, &n, w2, w3, &k) == 4 &&
                     !strcasecmp(w1, "first") && !strncasecmp(w2, "row", 3) && !strcasecmp(w3, "only")) {
                sqlite3_str_appendf(o, "LIMIT %d", n);
                p += k;
            } else
                sqlite3_str_append(o, s, (int)(p - s));
            last = 'a';
        } else {
            if (!isspace((unsigned char)*p))
                last = *p;
            sqlite3_str_appendchar(o, 1, *p++);
        }
    }
    return sqlite3_str_finish(o);
}

static sqlite3_stmt *prep_user_sql(const char *sql)
{
    char *s = rewrite(sql);
    sqlite3_stmt *st = NULL;
    if (sqlite3_prepare_v2(pd_db, s, -1, &st, NULL))
        fprintf(stderr, "picdb: %s in: %s\n", sqlite3_errmsg(pd_db), s);
    sqlite3_free(s);
    return st;
}

/* ---- shared with pixin and setup -------------------------------------------------------- */

int pd_open(int create)
{
    char *dir, path[4200];
    if (pd_db)
        return 0;
    if (!(dir = pd_reg("Programmverzeichnis"))) {
        fprintf(stderr, "picdb: no registry value Programmverzeichnis (run stubs/install.sh)\n");
        return 1;
    }
    snprintf(pd_home, sizeof pd_home, "%s/archiv", dir);
    free(dir);
    snprintf(path, sizeof path, "%s/picdb.db", pd_home);
    if (sqlite3_open_v2(path, &pd_db, SQLITE_OPEN_READWRITE | (create ? SQLITE_OPEN_CREATE : 0), NULL)) {
        fprintf(stderr, "picdb: cannot open %s: %s\n", path, sqlite3_errmsg(pd_db));
        sqlite3_close(pd_db);
        pd_db = NULL;
        return 1;
    }
    sqlite3_busy_timeout(pd_db, 10000);
    sqlite3_exec(pd_db, "PRAGMA foreign_keys = ON", NULL, NULL, NULL);
    if (create)
        sqlite3_exec(pd_db, schema, NULL, NULL, NULL);
    sqlite3_create_function(pd_db, "YEAR", 1, SQLITE_UTF8, (void *)0, datepart, NULL, NULL);
    sqlite3_create_function(pd_db, "MONTH", 1, SQLITE_UTF8, (void *)1, datepart, NULL, NULL);
    sqlite3_create_function(pd_db, "DAY", 1, SQLITE_UTF8, (void *)2, datepart, NULL, NULL);
    sqlite3_create_function(pd_db, "CONCAT", -1, SQLITE_UTF8, NULL, concat, NULL, NULL);
    sqlite3_create_function(pd_db, "CHAR", -1, SQLITE_UTF8, NULL, to_char, NULL, NULL);
    return 0;
}

int pd_login(const char *user, const char *password)
{
    pd_uid = 0;
    if (pd_open(0))
        return 2;
    pd_uid = pd_int("SELECT id FROM USER WHERE login = ? AND passwort = ?", "ss", user, password);
    free(login);
    login = pd_uid ? strdup(user) : NULL;
    return pd_uid ? 0 : 1;
}

void pd_add_terms(int typ, const char *list, sqlite3_int64 bild)
{
    char *buf = strdup(list ? list : ""), *item[MAXITEMS];
    int i, n = split(buf, typ == 3 ? ';' : ',', item);
    for (i = 0; i < n; i++)
        pd_run("INSERT OR IGNORE INTO BILD_BERU SELECT id, ?1 FROM BILD WHERE id = ?2 OR (?2 = 0 AND"
               " id IN (SELECT bildid FROM MARKIERUNG WHERE userid = ?3))",
               "lll", term(typ, item[i], 1), bild, pd_uid);
    free(buf);
}

const char *pd_date(char *buf, int size, const char *in)
{
    int d, m, y;
    if (in && sscanf(in, "%2d.%2d.%4d", &d, &m, &y) == 3)
        snprintf(buf, size, "%04d-%02d-%02d", y, m, d);
    else
        snprintf(buf, size, "%s", in ? in : "");
    return buf;
}

int pd_mark(sqlite3_int64 bild, int on)
{
    if (pd_run("DELETE FROM MARKIERUNG WHERE userid = ? AND bildid = ?", "ll", pd_uid, bild))
        return 1;
    return on ? pd_run("INSERT INTO MARKIERUNG VALUES(?, ?)", "ll", pd_uid, bild) : 0;
}

/* ---- MiveniaAccessLayer (003) ----------------------------------------------------------- */

API void *LoadLibraryEx(const char *file, void *reserved, int flags)
{
    return dlopen(file, RTLD_NOW);
}

API int WebConnectToDB(const char *user, const char *password)
{
    return pd_login(user, password);
}

API int hasCurrentUserRight(const char *recht)
{
    NEED_LOGIN;
    return !has_right(recht);
}

API int clearMarks(void)
{
    NEED_LOGIN;
    return pd_run("DELETE FROM MARKIERUNG WHERE userid = ?", "l", pd_uid);
}

API int picdbm(const char *bild, int32_t mark)
{
    sqlite3_int64 id = pic_id(bild);
    NEED_LOGIN;
    return id ? pd_mark(id, mark) : 1;
}

API int getCountMarked(int32_t *n)
{
    return count(n, "SELECT COUNT(DISTINCT bildid) FROM MARKIERUNG WHERE userid = ?");
}

API int getCountOrigfilenameDuplicateInMarks(int32_t *n)
{
    return count(n, "SELECT COUNT(*) FROM (SELECT origfilename FROM BILD WHERE id IN"
                    " (SELECT bildid FROM MARKIERUNG WHERE userid = ?) AND origfilename <> ''"
                    " GROUP BY origfilename HAVING COUNT(*) > 1)");
}

API int markierteGruppieren(void)
{
    NEED_LOGIN;
    return pd_run("UPDATE BILD SET id_gruppe = (SELECT IFNULL(MAX(id_gruppe), 0) + 1 FROM BILD)"
                  " WHERE id IN (SELECT bildid FROM MARKIERUNG WHERE userid = ?)", "l", pd_uid);
}

/* captions the user's marked pictures from the registry values AI_* (empty = leave);
 * AI_Webuser and AI_EXIF are not used */
API int annotatemarkedpics(void)
{
    static const char *name[] = {"AI_Schlagworte", "AI_Kategorien", "AI_Orte", "AI_Personen",
                                 "AI_Beschreibung", "AI_Datum"};
    char *v[6], date[64];
    int i, rc = 0;
    NEED_LOGIN;
    for (i = 0; i < 6; i++)
        v[i] = pd_reg(name[i]);
    pd_run("BEGIN", "");
    for (i = 0; i < 4; i++)
        pd_add_terms(i, v[i], 0);
    if (v[4] && *v[4])
        rc |= pd_run("UPDATE BILD SET text = ? WHERE id IN (SELECT bildid FROM MARKIERUNG"
                     " WHERE userid = ?)", "sl", v[4], pd_uid);
    if (v[5] && *v[5])
        rc |= pd_run("UPDATE BILD SET datum = ? WHERE id IN (SELECT bildid FROM MARKIERUNG"
                     " WHERE userid = ?)", "sl", pd_date(date, sizeof date, v[5]), pd_uid);
    rc |= pd_run("COMMIT", "");
    for (i = 0; i < 6; i++)
        free(v[i]);
    return rc;
}

API void ignoreMaxListLen(int32_t ignore)
{
    maxlist = ignore ? -1 : MAXLIST;
}

static int list(char **out, int typ, const char *prefix)
{
    NEED_LOGIN;
    return join(out, query("SELECT name FROM BERU WHERE b_typ = ? AND name LIKE replace(replace("
                          "replace(?, '\\', '\\\\'), '%', '\\%'), '_', '\\_') || '%' ESCAPE '\\'"
                          " ORDER BY name LIMIT ?", "dsd", typ, prefix ? prefix : "", maxlist));
}

static int children(char **out, int typ, const char *parent)
{
    sqlite3_int64 p;
    NEED_LOGIN;
    p = parent_id(typ, parent, 0);
    return join(out, query("SELECT name FROM BERU WHERE b_typ = ? AND parent_id IS NULLIF(?, 0)"
                          " AND ? >= 0 ORDER BY name LIMIT ?", "dlld", typ, p, p, maxlist));
}

API int getWortList(char **v, const char *prefix) { return list(v, 0, prefix); }
API int getKategorienListFlat(char **v, const char *prefix) { return list(v, 1, prefix); }
API int getOrtList(char **v, const char *prefix) { return list(v, 2, prefix); }
API int getPersonList(char **v, const char *prefix) { return list(v, 3, prefix); }
API int getWortbaum(char **v, const char *parent) { return children(v, 0, parent); }
API int getKategoriebaum(char **v, const char *parent) { return children(v, 1, parent); }
API int getOrtbaum(char **v, const char *parent) { return children(v, 2, parent); }

API int getPicAttr(const char *path, char **schlagworte, char **kategorien, char **orte,
                   char **personen, char **datmade, char **text, char **autor, char **kuenstler,
                   char **kunstTitel, char **kunstDatum, char **einfuegeDatum, int32_t *blitz,
                   int32_t *farbe, char **marke, char **modell, char **zeit, char **blende,
                   char **fokus, char **belichtung, char **brennweite, char **extension,
                   char **resolution, char **iptcAutor, char **iptcCaption, char **iptcInfos,
                   char **iptcAutorname, char **iptcTitel, char **iptcRights, char **iptcSource,
                   char **iptcObjectname, char **iptcCity, char **iptcState, char **iptcCounty,
                   char **iptcCode, char **iptcCopyright, char **origfilename, char **iso,
                   int32_t *iptcUrgency, int32_t *bytes, int64_t *id, int32_t *src,
                   int32_t *magAlb, int32_t *diaBild, int32_t *mark, int32_t *order,
                   int32_t *countDoubletten, int64_t *idWebuser, int64_t *isRaw, int64_t *idGruppe,
                   int64_t *isSpecial, int64_t *favorit, int64_t *hasGPSData)
{
    void *out[] = {schlagworte, kategorien, orte, personen, datmade, text, autor, kuenstler,
                   kunstTitel, kunstDatum, einfuegeDatum, blitz, farbe, marke, modell, zeit,
                   blende, fokus, belichtung, brennweite, extension, resolution, iptcAutor,
                   iptcCaption, iptcInfos, iptcAutorname, iptcTitel, iptcRights, iptcSource,
                   iptcObjectname, iptcCity, iptcState, iptcCounty, iptcCode, iptcCopyright,
                   origfilename, iso, iptcUrgency, bytes, id, src, magAlb, diaBild, mark, order,
                   countDoubletten, idWebuser, isRaw, idGruppe, isSpecial, favorit, hasGPSData};
    sqlite3_stmt *st;
    int i;
    NEED_LOGIN;
    if (!(st = query(attr_sql, "ll", pic_id(path), pd_uid)) || sqlite3_step(st) != SQLITE_ROW) {
        sqlite3_finalize(st);
        return 1;
    }
    for (i = 0; attr_kind[i]; i++)
        if (attr_kind[i] == 's')
            put(out[i], (const char *)sqlite3_column_text(st, i));
        else if (attr_kind[i] == 'i')
            *(int32_t *)out[i] = sqlite3_column_int(st, i);
        else
            *(int64_t *)out[i] = sqlite3_column_int64(st, i);
    sqlite3_finalize(st);
    return 0;
}

/* writes paiFolder/<file name without extension, '0'-padded to 10>.pai: one "field=value"
 * line per picture field, for an import into another archive */
API int saveinfos(const char *imageFileName, const char *paiFolder)
{
    const char *b = strrchr(imageFileName, '/') ? strrchr(imageFileName, '/') + 1 : imageFileName;
    const char *dot = strrchr(b, '.');
    int len = dot ? (int)(dot - b) : (int)strlen(b), i;
    char path[4200];
    sqlite3_stmt *st;
    FILE *f;
    NEED_LOGIN;
    snprintf(path, sizeof path, "%s/%.*s%.*s.pai", paiFolder, len < 10 ? 10 - len : 0,
             "0000000000", len, b);
    if (!(st = query(attr_sql, "ll", pic_id(b), pd_uid)) || sqlite3_step(st) != SQLITE_ROW ||
        !(f = fopen(path, "w"))) {
        sqlite3_finalize(st);
        return 1;
    }
    for (i = 0; i < sqlite3_column_count(st); i++)
        fprintf(f, "%s=%s\n", sqlite3_column_name(st, i), col(st, i));
    sqlite3_finalize(st);
    return fclose(f) != 0;
}

/* ---- Mivenia32 of Query (006) ----------------------------------------------------------- */

API int clearTempMarks(void)
{
    NEED_LOGIN;
    return pd_run("DELETE FROM T_MARKIERUNG WHERE userid = ?", "l", pd_uid);
}

API int getCountTempMarked(int32_t *n)
{
    return count(n, "SELECT COUNT(DISTINCT bildid) FROM T_MARKIERUNG WHERE userid = ?");
}

/* runs the marking statement; *n = rows it inserted */
API int executeQuery(const char *sql, int64_t *n)
{
    sqlite3_stmt *st;
    int rc;
    NEED_LOGIN;
    if (!(st = prep_user_sql(sql)))
        return 1;
    rc = sqlite3_step(st);
    if (rc != SQLITE_DONE)
        fprintf(stderr, "picdb: %s\n", sqlite3_errmsg(pd_db));
    sqlite3_finalize(st);
    *n = sqlite3_changes(pd_db);
    return rc != SQLITE_DONE;
}

/* runs a read-only statement; one line per row into file, columns separated by ';' */
API int arbitraryQuery(const char *sql, const char *file, int64_t *n)
{
    sqlite3_stmt *st;
    FILE *f;
    int i, rc;
    NEED_LOGIN;
    if (!(st = prep_user_sql(sql)) || !sqlite3_stmt_readonly(st) || !(f = fopen(file, "w"))) {
        sqlite3_finalize(st);
        return 1;
    }
    for (*n = 0; (rc = sqlite3_step(st)) == SQLITE_ROW; ++*n)
        for (i = 0; i < sqlite3_column_count(st); i++)
            fprintf(f, "%s%s", col(st, i), i + 1 < sqlite3_column_count(st) ? ";" : "\n");
    sqlite3_finalize(st);
    return (fclose(f) != 0) | (rc != SQLITE_DONE);
}

API int needsReorganisation(void)
{
    NEED_LOGIN;
    return (int)pd_int("PRAGMA user_version", "");
}

/* gives every picture all ancestors of its terms */
API int reorgAllTrees(void)
{
    NEED_LOGIN;
    if (!has_right("CLASSIC-USR-Reorganisation") ||
        pd_run("WITH RECURSIVE a(bildid, beruid) AS (SELECT bildid, beruid FROM BILD_BERU UNION"
               " SELECT a.bildid, t.parent_id FROM a JOIN BERU t ON t.id = a.beruid"
               " WHERE t.parent_id IS NOT NULL) INSERT OR IGNORE INTO BILD_BERU SELECT * FROM a", ""))
        return 1;
    return pd_run("PRAGMA user_version = 0", "");
}

API int getTopBegriffe(char **v, int32_t typ, int32_t max)
{
    NEED_LOGIN;
    return join(v, query("SELECT t.name, COUNT(*) FROM BERU t JOIN BILD_BERU x ON x.beruid = t.id"
                        " WHERE t.b_typ = ? GROUP BY t.id ORDER BY 2 DESC, t.name LIMIT ?",
                        "dd", typ, max));
}

/* terms of typ on the pictures of the years carrying all given terms, at least minBilder times */
API int getZugehoerigeBegriffe(char **v, int32_t typ, const char *von, const char *bis,
                               int32_t minBilder, const char *person, const char *schlagwort,
                               const char *ort, const char *kategorie)
{
    const char *l[4] = {schlagwort, kategorie, ort, person};
    NEED_LOGIN;
    if (criteria(l))
        return put(v, "");
    return join(v, query("SELECT t.name, COUNT(*) FROM BERU t JOIN BILD_BERU x ON x.beruid = t.id"
                        " WHERE x.bildid IN (" MATCHING ") AND t.b_typ = ?3 AND t.id NOT IN krit"
                        " GROUP BY t.id HAVING COUNT(*) >= ?4 ORDER BY 2 DESC, t.name",
                        "ssdd", von, bis, typ, minBilder));
}

API int getAnzahlBilderZuBegriff(int32_t typ, const char *begriff, const char *von,
                                 const char *bis, int32_t *n)
{
    const char *l[4] = {NULL};
    NEED_LOGIN;
    if (!valid(typ))
        return 1;
    l[typ] = begriff;
    *n = criteria(l) ? 0 : (int32_t)pd_int("SELECT COUNT(*) FROM (" MATCHING ")", "ss", von, bis);
    return 0;
}

API int markBilderZuKriterien(const char *von, const char *bis, const char *personen,
                              const char *worte, const char *orte, const char *kategorien)
{
    const char *l[4] = {worte, kategorien, orte, personen};
    NEED_LOGIN;
    if (criteria(l))
        return 0;
    return pd_run("INSERT INTO MARKIERUNG SELECT ?3, id FROM (" MATCHING ") WHERE id NOT IN"
                  " (SELECT bildid FROM MARKIERUNG WHERE userid = ?3)", "ssl", von, bis, pd_uid);
}

API int renameBegriff(int32_t typ, const char *alt, const char *neu)
{
    NEED_LOGIN;
    char *t = strdup(neu ? neu : ""), *s = trim(t);
    int rc = 1;
    if (may_change(typ) && *s && strcmp(s, root[typ]) &&
        !pd_run("UPDATE BERU SET name = ? WHERE b_typ = ? AND name = ?", "sds", s, typ, alt))
        rc = sqlite3_changes(pd_db) != 1;
    free(t);
    return rc;
}

/* deletes the term with its sub-terms (and their picture links, by cascade) */
API int deleteBegriff(int32_t typ, const char *name)
{
    NEED_LOGIN;
    if (!may_change(typ) || pd_run("DELETE FROM BERU WHERE b_typ = ? AND name = ?", "ds", typ, name))
        return 1;
    return sqlite3_changes(pd_db) != 1;
}

API int moveBegriff(int32_t typ, const char *name, const char *newParent)
{
    NEED_LOGIN;
    return !may_change(typ) || move(term(typ, name, 0), parent_id(typ, newParent, 0));
}

/* ---- Mivenia32 of Thesaurus (010) ------------------------------------------------------- */

/* puts child (created if missing) below parent (created under the root if missing) */
API int addBaumBegriff(int32_t typ, const char *child, const char *parent, const char *root_text)
{
    sqlite3_int64 p;
    NEED_LOGIN;
    if (!may_change(typ) || (root_text && child && !strcmp(child, root_text)))
        return 1;
    p = parent && root_text && !strcmp(parent, root_text) ? 0 : parent_id(typ, parent, 1);
    return move(term(typ, child, 1), p);
}

API int connectSynonym(int32_t typ, const char *a, const char *b)
{
    sqlite3_int64 x, y;
    NEED_LOGIN;
    if (!valid(typ) || !(x = term(typ, a, 1)) || !(y = term(typ, b, 1)) || x == y)
        return 1;
    return pd_run("INSERT OR IGNORE INTO SYNONYM VALUES(MIN(?1, ?2), MAX(?1, ?2))", "ll", x, y);
}

/* every call above is committed when it returns */
API int commitChanges(void)
{
    NEED_LOGIN;
    return 0;
}

/* ---- mivenia32 of DBCheck (005) --------------------------------------------------------- */

API int deleteImage(uint32_t id)
{
    char path[4200];
    sqlite3_stmt *st;
    NEED_LOGIN;
    if (!(st = query("SELECT datei FROM BILD WHERE id = ?", "l", (sqlite3_int64)id)) ||
        sqlite3_step(st) != SQLITE_ROW) {
        sqlite3_finalize(st);
        return 1;
    }
    snprintf(path, sizeof path, "%s/bilder/%s", pd_home, sqlite3_column_text(st, 0));
    sqlite3_finalize(st);
    if (pd_run("DELETE FROM BILD WHERE id = ?", "l", (sqlite3_int64)id))
        return 1;
    unlink(path);
    return 0;
}

API int getBildDateien(char **v)
{
    NEED_LOGIN;
    return join(v, query("SELECT ? || '/bilder/' || datei FROM BILD ORDER BY id", "s", pd_home));
}
