/* Stand-in for the main program's set-up (run by stubs/install.sh): writes the registry values
 * the modules read into Mono's file registry and creates the archive of picdb.dll with one login.
 *
 *   picdb-setup <program folder> <user> <password> [right ...]
 *
 * HKCU ...\PictureDB\picdb: Programmverzeichnis = the folder, TempDir = <folder>/temp, AI_Webuser
 * "0", AI_EXIF "ja", AI_Datum, AI_Beschreibung, AI_Kategorien, AI_Orte, AI_Personen,
 * AI_Schlagworte "", SigFontPath = the DejaVu TrueType folder; HKLM SOFTWARE\mivenia: Programmverzeichnis = the folder. Other values of
 * these keys are kept. The archive is <folder>/archiv; an existing one is kept. Without rights
 * given the login gets all four CLASSIC-USR-* rights ("" gives none); an existing login gets the
 * new password and rights. */
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include "picdb.h"

static void mkdirs(const char *dir)
{
    char p[4200], *s;
    snprintf(p, sizeof p, "%s", dir);
    for (s = p + 1; *s; s++)
        if (*s == '/') {
            *s = 0;
            mkdir(p, 0755);
            *s = '/';
        }
    mkdir(p, 0755);
}

static void xml_escape(FILE *f, const char *s)
{
    for (; *s; s++)
        switch (*s) {
        case '&': fputs("&amp;", f); break;
        case '<': fputs("&lt;", f); break;
        case '>': fputs("&gt;", f); break;
        case '"': fputs("&quot;", f); break;
        case '\'': fputs("&apos;", f); break;
        default: fputc(*s, f);
        }
}

/* sets n name/value pairs in a key folder of Mono's registry (its values.xml), keeping the rest */
static int reg_set(const char *key, const char **kv, int n)
{
    char path[4300], *old, *p, *e, *name;
    int i, keep;
    FILE *f;
    mkdirs(key);
    snprintf(path, sizeof path, "%s/values.xml", key);
    old = pd_slurp(path);
    if (!(f = fopen(path, "w"))) {
        free(old);
        return 1;
    }
    fputs("<values>\n", f);
    for (p = old; p && (p = strstr(p, "<value name=\"")) && (e = strchr(p, '>')); p = e) {
        if (e[-1] == '/')
            e++;
        else if ((e = strstr(e, "</value>")))
            e += 8;
        else
            break;
        name = p + 13;
        for (keep = 1, i = 0; i < 2 * n; i += 2)
            keep &= strncmp(name, kv[i], strlen(kv[i])) || name[strlen(kv[i])] != '"';
        if (keep)
            fprintf(f, "%.*s\n", (int)(e - p), p);
    }
    for (i = 0; i < 2 * n; i += 2) {
        fprintf(f, "<value name=\"%s\" type=\"string\">", kv[i]);
        xml_escape(f, kv[i + 1]);
        fputs("</value>\n", f);
    }
    fputs("</values>\n", f);
    free(old);
    return fclose(f) != 0;
}

int main(int argc, char **argv)
{
    static const char *all[] = {"CLASSIC-USR-Schlagwortbaum", "CLASSIC-USR-Kategoriebaum",
                                "CLASSIC-USR-Ortbaum", "CLASSIC-USR-Reorganisation"};
    char dir[PATH_MAX], temp[PATH_MAX + 16], key[PATH_MAX + 128];
    const char **rights = argc > 4 ? (const char **)argv + 4 : all;
    int i, nrights = argc > 4 ? argc - 4 : 4;
    sqlite3_int64 uid;

    if (argc < 4 || !*argv[2] || !*argv[3]) {
        fprintf(stderr, "usage: picdb-setup <program folder> <user> <password> [right ...]\n");
        return 2;
    }
    mkdirs(argv[1]);
    if (!realpath(argv[1], dir)) {
        perror(argv[1]);
        return 1;
    }
    snprintf(temp, sizeof temp, "%s/temp", dir);
    mkdirs(temp);
    snprintf(key, sizeof key, "%s/archiv/bilder", dir);
    mkdirs(key);

    const char *hkcu[] = {"Programmverzeichnis", dir, "TempDir", temp, "AI_Webuser", "0",
                          "AI_EXIF", "ja", "AI_Datum", "", "AI_Beschreibung", "",
                          "AI_Kategorien", "", "AI_Orte", "", "AI_Personen", "",
                          "AI_Schlagworte", "", "SigFontPath", "/usr/share/fonts/truetype/dejavu"};
    const char *hklm[] = {"Programmverzeichnis", dir};
    snprintf(key, sizeof key, "%s" PD_KEY, getenv("HOME") ? getenv("HOME") : "");
    if (reg_set(key, hkcu, 11)) {
        perror(key);
        return 1;
    }
    snprintf(key, sizeof key, "%s/LocalMachine/software/mivenia",
             getenv("MONO_REGISTRY_PATH") ? getenv("MONO_REGISTRY_PATH") : "/etc/mono/registry");
    if (reg_set(key, hklm, 1))
        perror(key);    /* HKLM is the modules' last way to find picdb.dll: go on without it */

    if (pd_open(1) ||
        pd_run("INSERT INTO USER(login, passwort) VALUES(?1, ?2)"
               " ON CONFLICT(login) DO UPDATE SET passwort = ?2", "ss", argv[2], argv[3]))
        return 1;
    uid = pd_int("SELECT id FROM USER WHERE login = ?", "s", argv[2]);
    pd_run("DELETE FROM RECHT WHERE userid = ?", "l", uid);
    for (i = 0; i < nrights; i++)
        if (*rights[i] && pd_run("INSERT OR IGNORE INTO RECHT VALUES(?, ?)", "ls", uid, rights[i]))
            return 1;
    printf("archive %s/archiv, login %s\n", dir, argv[2]);
    return 0;
}
