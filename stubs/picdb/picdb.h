/* Stand-in for the main program's archive library picdb.dll: what picdb.c shares with
 * pixin.exe (stubs/pixin) and picdb-setup (setup.c). */
#ifndef PICDB_H
#define PICDB_H
#include <sqlite3.h>

/* HKCU key of the main program as Mono's file registry stores it (lower case, below $HOME). */
#define PD_KEY "/.mono/registry/CurrentUser/software/vb and vba program settings/picturedb/picdb"

extern sqlite3 *pd_db;          /* the archive database, open after pd_open */
extern sqlite3_int64 pd_uid;    /* logged-in user, 0 = nobody */
extern char pd_home[];          /* <Programmverzeichnis>/archiv: picdb.db and bilder/ */

char *pd_slurp(const char *path);               /* whole file (malloc'd) or NULL */
char *pd_reg(const char *name);                 /* HKCU picdb value (malloc'd) or NULL */
int pd_open(int create);                        /* 0 = archive open */
int pd_login(const char *user, const char *password);   /* 0 = logged in */
int pd_run(const char *sql, const char *fmt, ...);  /* fmt: d int, l int64, s text; 0 = done */
sqlite3_int64 pd_int(const char *sql, const char *fmt, ...); /* first value, 0 if none */
void pd_add_terms(int typ, const char *list, sqlite3_int64 bild); /* bild 0 = all marked */
const char *pd_date(char *buf, int size, const char *in);    /* dd.mm.yyyy -> yyyy-mm-dd */
int pd_mark(sqlite3_int64 bild, int on);

#endif
