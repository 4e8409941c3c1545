/* Stand-in for the main program's importer pixin.exe: imports one file into the archive of
 * picdb.dll (stubs/picdb), copying it to <archive>/bilder/A<id>.<ext>.
 *
 *   pixin.exe -U user -P password -f file [-s keywords] [-k categories] [-o places]
 *             [-p persons] [-t description] [-d date] [-c author] [-m] [-M] [-S] [-q y] [-T]
 *
 * -s -k -o are ','-lists, -p a ';'-list of "first,last"; new terms are created. -d dd.mm.yyyy
 * is stored as yyyy-mm-dd. -m marks the new picture for the user, -M moves the file (deletes it
 * after the import), -S stores it as special-format file. -q and -T are accepted and have no
 * effect here. Exit code 0 = imported, 1 = error, 2 = login refused. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include "picdb.h"

static const char raw_ext[] = ".crw.orf.nef.cr2.dng.dcr.dcs.mrw.mdc.pef.x3f.raf.kdc.sr2.raw.srf"
                              ".mef.arw.3fr.nrw.";

static int copy(const char *from, const char *to, long *bytes)
{
    FILE *in = fopen(from, "rb"), *out = in ? fopen(to, "wb") : NULL;
    char buf[65536];
    size_t n;
    int rc = 0;
    *bytes = 0;
    if (!out) {
        if (in)
            fclose(in);
        return 1;
    }
    while ((n = fread(buf, 1, sizeof buf, in)) > 0) {
        rc |= fwrite(buf, 1, n, out) != n;
        *bytes += (long)n;
    }
    rc |= ferror(in);
    fclose(in);
    return (fclose(out) != 0) | rc;
}

int main(int argc, char **argv)
{
    const char *opt[128] = {0}, *name, *dot;
    char file[4096], ext[32] = "", date[64], stored[64], path[4200];
    sqlite3_int64 id;
    long bytes;
    int i, c, is_raw;

    for (i = 1; i < argc; i++) {
        c = argv[i][0] == '-' && argv[i][1] && !argv[i][2] ? argv[i][1] : 0;
        if (c && strchr("TmMS", c))
            opt[c] = "1";
        else if (c && strchr("UPqfskoptdc", c) && i + 1 < argc)
            opt[c] = argv[++i];
        else {
            fprintf(stderr, "pixin: unknown argument %s\n", argv[i]);
            return 1;
        }
    }
    if (!opt['f']) {
        fprintf(stderr, "pixin: no file given (-f)\n");
        return 1;
    }
    if (pd_login(opt['U'], opt['P'])) {
        fprintf(stderr, "pixin: login refused\n");
        return 2;
    }
    snprintf(file, sizeof file, "%s", opt['f']);
    if (access(file, R_OK))         /* a Windows-style path from the modules */
        for (i = 0; file[i]; i++)
            if (file[i] == '\\')
                file[i] = '/';
    name = strrchr(file, '/') ? strrchr(file, '/') + 1 : file;
    if ((dot = strrchr(name, '.')) && strlen(dot) < sizeof ext - 1)
        for (i = 0; dot[i]; i++)
            ext[i] = (char)tolower((unsigned char)dot[i]);
    snprintf(stored, sizeof stored, "%s.", ext);
    is_raw = *ext && strstr(raw_ext, stored);

    pd_run("BEGIN", "");
    if (pd_run("INSERT INTO BILD(origfilename, datum, text, autor, einfuegedatum, extension,"
               " is_raw, is_special) VALUES(?, ?, ?, ?, datetime('now', 'localtime'), ?, ?, ?)",
               "sssssdd", name, pd_date(date, sizeof date, opt['d']), opt['t'] ? opt['t'] : "",
               opt['c'] ? opt['c'] : "", ext, is_raw, opt['S'] != NULL))
        goto fail;
    id = sqlite3_last_insert_rowid(pd_db);
    snprintf(stored, sizeof stored, "A%lld%s", (long long)id, ext);
    snprintf(path, sizeof path, "%s/bilder/%s", pd_home, stored);
    if (copy(file, path, &bytes)) {
        fprintf(stderr, "pixin: cannot copy %s to %s\n", file, path);
        unlink(path);
        goto fail;
    }
    pd_add_terms(0, opt['s'], id);
    pd_add_terms(1, opt['k'], id);
    pd_add_terms(2, opt['o'], id);
    pd_add_terms(3, opt['p'], id);
    if (pd_run("UPDATE BILD SET datei = ?, bytes = ? WHERE id = ?", "sll", stored,
               (sqlite3_int64)bytes, id) ||
        pd_run("INSERT INTO LOGBOOK(bildid, userid, date, aktion) VALUES(?, ?,"
               " datetime('now', 'localtime'), 'Import')", "ll", id, pd_uid) ||
        (opt['m'] && pd_mark(id, 1)) || pd_run("COMMIT", "")) {
        unlink(path);
        goto fail;
    }
    if (opt['M'] && unlink(file))
        fprintf(stderr, "pixin: imported, but cannot remove %s\n", file);
    return 0;
fail:
    pd_run("ROLLBACK", "");
    return 1;
}
