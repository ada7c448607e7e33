/*
 * win32stub.c - a stand-in for the Windows kernel32/user32 entry points that
 * Brasato P/Invokes, so that it can run under Mono on Linux.  The dllmap lines
 * in dllmap.config.txt point "kernel32"/"user32" at libwin32stub.so.
 *
 * kernel32 GetPrivateProfileString / WritePrivateProfileString really read and
 * write INI files.  user32 FindWindow / PostMessage reach the "windows" of
 * stand-in programs (stubs/streamer), see below.  Everything else is a
 * do-nothing stand-in that returns a neutral value (0, NULL, FALSE).
 *
 * Strings: the C# declarations use no CharSet or CharSet.Ansi, and Mono on
 * Linux then passes string / StringBuilder as UTF-8 char *.  Sizes are
 * therefore byte counts.  Return types follow the C# declarations (for
 * example GetWindowThreadProcessId is declared as returning Int64).
 */
#include <arpa/inet.h>
#include <dirent.h>
#include <errno.h>
#include <netinet/in.h>
#include <signal.h>
#include <sys/socket.h>
#include <unistd.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* ---------------------------------------------------------------- helpers */

/* Copy of path with '\' turned into '/'. */
static char *fix_path(const char *path)
{
    char *p = strdup(path), *q;
    if (p)
        for (q = p; *q; q++)
            if (*q == '\\')
                *q = '/';
    return p;
}

/* Whole file in a NUL-terminated buffer; NULL if it cannot be read. */
static char *read_all(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    char *buf = NULL;
    size_t cap = 0, n = 0, r;

    if (!f)
        return NULL;
    for (;;) {
        if (cap - n < 4096) {
            char *nb = realloc(buf, cap = cap * 2 + 4096 + 1);
            if (!nb) {
                free(buf);
                fclose(f);
                return NULL;
            }
            buf = nb;
        }
        r = fread(buf + n, 1, cap - n - 1, f);
        n += r;
        if (r == 0)
            break;
    }
    if (ferror(f)) {
        free(buf);
        fclose(f);
        return NULL;
    }
    fclose(f);
    buf[n] = '\0';
    *len = n;
    return buf;
}

static int is_blank(char c)
{
    return c == ' ' || c == '\t' || c == '\r' || c == '\n' || c == '\v' || c == '\f';
}

static void trim(const char **s, const char **e)
{
    while (*s < *e && is_blank(**s))
        (*s)++;
    while (*e > *s && is_blank((*e)[-1]))
        (*e)--;
}

/* Case-insensitive compare of [s,e) with name (name is trimmed too). */
static int same_name(const char *s, const char *e, const char *name)
{
    const char *ns = name, *ne = name + strlen(name);
    trim(&ns, &ne);
    return (size_t)(e - s) == (size_t)(ne - ns) && strncasecmp(s, ns, (size_t)(e - s)) == 0;
}

/* One line of the buffer: [start, end) is the text without "\n" / "\r\n",
 * next is where the following line starts. */
typedef struct {
    size_t start, end, next;
} Line;

/* Offset of the first line (skips a UTF-8 byte order mark). */
static size_t first_line(const char *buf, size_t len)
{
    return (len >= 3 && memcmp(buf, "\xEF\xBB\xBF", 3) == 0) ? 3 : 0;
}

static int get_line(const char *buf, size_t len, size_t pos, Line *ln)
{
    const char *nl;

    if (pos >= len)
        return 0;
    ln->start = pos;
    nl = memchr(buf + pos, '\n', len - pos);
    if (nl) {
        ln->end = (size_t)(nl - buf);
        ln->next = ln->end + 1;
    } else {
        ln->end = ln->next = len;
    }
    if (ln->end > pos && buf[ln->end - 1] == '\r')
        ln->end--;
    return 1;
}

/* "[name]" line?  Gives the trimmed name. */
static int section_line(const char *buf, const Line *ln, const char **ns, const char **ne)
{
    const char *s = buf + ln->start, *e = buf + ln->end, *c;

    trim(&s, &e);
    if (s == e || *s != '[')
        return 0;
    s++;
    c = memchr(s, ']', (size_t)(e - s));
    if (c)
        e = c;
    trim(&s, &e);
    *ns = s;
    *ne = e;
    return 1;
}

/* "key=value" line (not a comment)?  Gives the trimmed key and value. */
static int key_line(const char *buf, const Line *ln, const char **ks, const char **ke,
                    const char **vs, const char **ve)
{
    const char *s = buf + ln->start, *e = buf + ln->end, *eq;

    trim(&s, &e);
    if (s == e || *s == ';' || *s == '[')
        return 0;
    eq = memchr(s, '=', (size_t)(e - s));
    if (!eq)
        return 0;
    *ks = s;
    *ke = eq;
    trim(ks, ke);
    *vs = eq + 1;
    *ve = e;
    trim(vs, ve);
    return *ks < *ke;
}

/* Where a section lies in the buffer. */
typedef struct {
    int found;
    size_t header;     /* start of the "[name]" line */
    size_t body;       /* start of the line after it */
    size_t end;        /* start of the next section, or the buffer length */
    size_t after_last; /* just after the last non-blank line of the section */
} Section;

static Section find_section(const char *buf, size_t len, const char *name)
{
    Section sec = {0, 0, 0, len, 0};
    const char *ns, *ne;
    Line ln;
    size_t pos = first_line(buf, len);

    while (get_line(buf, len, pos, &ln)) {
        if (section_line(buf, &ln, &ns, &ne)) {
            if (sec.found) {
                sec.end = ln.start;
                break;
            }
            if (same_name(ns, ne, name)) {
                sec.found = 1;
                sec.header = ln.start;
                sec.body = sec.after_last = ln.next;
            }
        } else if (sec.found) {
            const char *s = buf + ln.start, *e = buf + ln.end;
            trim(&s, &e);
            if (s < e)
                sec.after_last = ln.next;
        }
        pos = ln.next;
    }
    return sec;
}

/* Find key inside a section; fills the line and the key/value spans. */
static int find_key(const char *buf, const Section *sec, const char *key, Line *out,
                    const char **ks, const char **ke, const char **vs, const char **ve)
{
    Line ln;
    size_t pos = sec->body;

    while (pos < sec->end && get_line(buf, sec->end, pos, &ln)) {
        if (key_line(buf, &ln, ks, ke, vs, ve) && same_name(*ks, *ke, key)) {
            *out = ln;
            return 1;
        }
        pos = ln.next;
    }
    return 0;
}

/* Copy n bytes of s into buf (size bytes), truncating to size-1 on a UTF-8
 * character boundary.  Returns the number of bytes copied. */
static int copy_out(char *buf, int size, const char *s, size_t n)
{
    if ((size_t)size - 1 < n) {
        n = (size_t)size - 1;
        while (n > 0 && ((unsigned char)s[n] & 0xC0) == 0x80)
            n--;
    }
    memcpy(buf, s, n);
    buf[n] = '\0';
    return (int)n;
}

/* Appends one name to a double-NUL-terminated list in buf.  Returns 0 once
 * the buffer is full (list then truncated and ended with two NULs). */
static int list_add(char *buf, int size, int *pos, const char *s, size_t n)
{
    if ((size_t)*pos + n + 2 > (size_t)size) {
        int fit = size - 2 - *pos;
        if (fit > 0)
            memcpy(buf + *pos, s, (size_t)fit);
        buf[size - 2] = buf[size - 1] = '\0';
        *pos = size - 2;
        return 0;
    }
    memcpy(buf + *pos, s, n);
    *pos += (int)n;
    buf[(*pos)++] = '\0';
    buf[*pos] = '\0';
    return 1;
}

/* ---------------------------------------------------------------- kernel32 */

/* C#: Int32 GetPrivateProfileString(String section, String key, String defVal,
 *                                   StringBuilder retVal, Int32 size, String filePath)
 * section == NULL lists the section names, key == NULL lists the keys of the
 * section (each NUL-terminated, list ended by a second NUL). */
int32_t GetPrivateProfileString(const char *section, const char *key, const char *def,
                                char *buf, int32_t size, const char *file)
{
    char *path, *data = NULL;
    size_t len = 0;
    int ret = 0;

    if (!buf || size <= 0)
        return 0;
    buf[0] = '\0';
    if (!def)
        def = "";
    path = file ? fix_path(file) : NULL;
    if (path)
        data = read_all(path, &len);
    free(path);

    if (!section || !key) {
        /* List mode. */
        int pos = 0;
        if (size < 2) {
            free(data);
            return 0;
        }
        buf[1] = '\0';
        if (data) {
            const char *s, *e, *vs, *ve;
            Line ln;
            size_t p = first_line(data, len), end = len;
            if (!section) {
                while (get_line(data, len, p, &ln)) {
                    if (section_line(data, &ln, &s, &e) &&
                        !list_add(buf, size, &pos, s, (size_t)(e - s)))
                        break;
                    p = ln.next;
                }
            } else {
                Section sec = find_section(data, len, section);
                if (sec.found)
                    for (p = sec.body, end = sec.end; p < end && get_line(data, end, p, &ln);
                         p = ln.next)
                        if (key_line(data, &ln, &s, &e, &vs, &ve) &&
                            !list_add(buf, size, &pos, s, (size_t)(e - s)))
                            break;
            }
        }
        free(data);
        return pos;
    }

    if (data) {
        Section sec = find_section(data, len, section);
        const char *ks, *ke, *vs, *ve;
        Line ln;
        if (sec.found && find_key(data, &sec, key, &ln, &ks, &ke, &vs, &ve)) {
            /* Like Windows, drop one pair of matching surrounding quotes. */
            if (ve - vs >= 2 && (*vs == '"' || *vs == '\'') && ve[-1] == *vs) {
                vs++;
                ve--;
            }
            ret = copy_out(buf, size, vs, (size_t)(ve - vs));
            free(data);
            return ret;
        }
        free(data);
    }

    /* Missing file, section or key: the default, without trailing blanks. */
    {
        size_t n = strlen(def);
        while (n > 0 && (def[n - 1] == ' ' || def[n - 1] == '\t'))
            n--;
        ret = copy_out(buf, size, def, n);
    }
    return ret;
}

/* Growable output buffer for rewriting a file. */
typedef struct {
    char *p;
    size_t n, cap;
    int bad;
} Out;

static void put(Out *o, const char *s, size_t n)
{
    if (o->bad || n == 0)
        return;
    if (o->n + n > o->cap) {
        size_t cap = (o->n + n) * 2 + 256;
        char *np = realloc(o->p, cap);
        if (!np) {
            o->bad = 1;
            return;
        }
        o->p = np;
        o->cap = cap;
    }
    memcpy(o->p + o->n, s, n);
    o->n += n;
}

static void puts_(Out *o, const char *s)
{
    put(o, s, strlen(s));
}

/* C#: Int32 WritePrivateProfileString(String section, String key, String val, String filePath)
 * Creates the file if it is missing.  key == NULL deletes the section,
 * val == NULL deletes the key.  Returns nonzero on success. */
int32_t WritePrivateProfileString(const char *section, const char *key, const char *val,
                                  const char *file)
{
    char *path, *data;
    const char *eol = "\r\n", *nl;
    size_t len = 0;
    Section sec;
    Out o = {NULL, 0, 0, 0};
    FILE *f;
    int ok;

    if (!section) /* (NULL, NULL, NULL, file) only flushes the cache on Windows */
        return !key && !val;
    if (!file || !(path = fix_path(file)))
        return 0;

    data = read_all(path, &len);
    if (!data) {
        if (errno != ENOENT || !key || !val) {
            /* Nothing to delete in a missing file: that is success. */
            int r = errno == ENOENT;
            free(path);
            return r;
        }
        data = strdup("");
        if (!data) {
            free(path);
            return 0;
        }
    }

    /* New lines use the file's own line ending ("\r\n" for a new file). */
    nl = memchr(data, '\n', len);
    if (nl)
        eol = (nl > data && nl[-1] == '\r') ? "\r\n" : "\n";

    sec = find_section(data, len, section);

    if (!key) { /* delete the whole section */
        if (!sec.found)
            goto unchanged;
        put(&o, data, sec.header);
        put(&o, data + sec.end, len - sec.end);
    } else {
        const char *ks, *ke, *vs, *ve;
        Line ln;
        int have_key = sec.found && find_key(data, &sec, key, &ln, &ks, &ke, &vs, &ve);

        if (!val) { /* delete the key */
            if (!have_key)
                goto unchanged;
            put(&o, data, ln.start);
            put(&o, data + ln.next, len - ln.next);
        } else if (have_key) { /* replace the value, keep the key's spelling and line end */
            put(&o, data, (size_t)(ks - data));
            put(&o, ks, (size_t)(ke - ks));
            puts_(&o, "=");
            puts_(&o, val);
            put(&o, data + ln.end, len - ln.end);
        } else if (sec.found) { /* add the key after the section's last entry */
            size_t at = sec.after_last;
            put(&o, data, at);
            if (at > 0 && data[at - 1] != '\n')
                puts_(&o, eol);
            puts_(&o, key);
            puts_(&o, "=");
            puts_(&o, val);
            puts_(&o, eol);
            put(&o, data + at, len - at);
        } else { /* add the section at the end of the file */
            put(&o, data, len);
            if (len > 0 && data[len - 1] != '\n')
                puts_(&o, eol);
            puts_(&o, "[");
            puts_(&o, section);
            puts_(&o, "]");
            puts_(&o, eol);
            puts_(&o, key);
            puts_(&o, "=");
            puts_(&o, val);
            puts_(&o, eol);
        }
    }

    ok = !o.bad && (f = fopen(path, "wb")) != NULL;
    if (ok) {
        ok = fwrite(o.p ? o.p : "", 1, o.n, f) == o.n;
        ok = (fclose(f) == 0) && ok;
    }
    free(o.p);
    free(data);
    free(path);
    return ok;

unchanged:
    free(data);
    free(path);
    return 1;
}

/* ---------------------------------------------------------------- user32 */

/* C#: int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount)  [Ansi] */
int GetWindowText(void *hwnd, char *text, int max)
{
    (void)hwnd;
    if (text && max > 0)
        text[0] = '\0';
    return 0;
}

/* C#: long GetWindowThreadProcessId(IntPtr hWnd, ref long lpdwProcessId)  [Ansi]
 * No window exists: returns 0 and leaves *pid as given. */
int64_t GetWindowThreadProcessId(void *hwnd, int64_t *pid)
{
    (void)hwnd;
    (void)pid;
    return 0;
}

/* C#: int ShowWindow(IntPtr hwnd, int nShowCmd)  and  int ShowWindow(int hwnd, int nCmdShow) */
int ShowWindow(intptr_t hwnd, int cmd)
{
    (void)hwnd;
    (void)cmd;
    return 0;
}

/* C#: IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow)  [Ansi] */
void *FindWindowEx(void *parent, void *after, const char *cls, const char *title)
{
    (void)parent;
    (void)after;
    (void)cls;
    (void)title;
    return NULL;
}

/* Windows of stand-in programs: each is a file $HOME/.win32stub/windows/<hwnd>
 * holding "class\ntitle\npid\n"; hwnd is the loopback UDP port on which the
 * program takes posted messages as text "msg wparam lparam".  A file whose
 * process is gone is removed. */
/* A process that has exited but is not yet reaped (a zombie). */
static int exited(int pid)
{
    char path[64], state = 0;
    FILE *f;

    snprintf(path, sizeof path, "/proc/%d/stat", pid);
    if ((f = fopen(path, "r"))) {
        if (fscanf(f, "%*d (%*[^)]) %c", &state) != 1)
            state = 0;
        fclose(f);
    }
    return state == 'Z';
}

static int read_window(long hwnd, char *cls, char *title, size_t n)
{
    char path[4096], pid[32];
    const char *home = getenv("HOME");
    FILE *f;
    int ok;

    snprintf(path, sizeof path, "%s/.win32stub/windows/%ld", home ? home : "/tmp", hwnd);
    if (!(f = fopen(path, "r")))
        return 0;
    ok = fgets(cls, (int)n, f) && fgets(title, (int)n, f) && fgets(pid, sizeof pid, f);
    fclose(f);
    if (!ok)
        return 0;
    cls[strcspn(cls, "\n")] = title[strcspn(title, "\n")] = '\0';
    if (kill(atoi(pid), 0) != 0 ? errno == ESRCH : exited(atoi(pid))) {
        unlink(path);
        return 0;
    }
    return 1;
}

/* C#: IntPtr FindWindow(string lpClassName, string lpWindowName) */
void *FindWindow(const char *cls, const char *title)
{
    char dir[4096], c[256], t[256], *end;
    const char *home = getenv("HOME");
    struct dirent *e;
    DIR *d;
    long hwnd;
    void *found = NULL;

    snprintf(dir, sizeof dir, "%s/.win32stub/windows", home ? home : "/tmp");
    if (!(d = opendir(dir)))
        return NULL;
    while (!found && (e = readdir(d))) {
        hwnd = strtol(e->d_name, &end, 10);
        if (hwnd > 0 && hwnd < 65536 && !*end && read_window(hwnd, c, t, sizeof c) &&
            (!cls || !strcmp(cls, c)) && (!title || !strcmp(title, t)))
            found = (void *)(intptr_t)hwnd;
    }
    closedir(d);
    return found;
}

/* C#: int SystemParametersInfo(int uAction, int uParam, ref Rectangle lpvParam, int fuWinIni)
 * FALSE; the rectangle is left as given. */
int SystemParametersInfo(int action, int param, void *pv, int winini)
{
    (void)action;
    (void)param;
    (void)pv;
    (void)winini;
    return 0;
}

/* C#: int GetComboBoxInfo(IntPtr hwnd, out COMBOBOXINFO comboInfo)
 * FALSE; the struct is left as given. */
int GetComboBoxInfo(void *hwnd, void *info)
{
    (void)hwnd;
    (void)info;
    return 0;
}

/* C#: bool ReleaseCapture()  (LoginFrm.Designer.cs; bool comes back as a 4-byte BOOL) */
int ReleaseCapture(void)
{
    return 1;
}

/* C#: int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam) */
int SendMessage(void *hwnd, int msg, int wparam, int lparam)
{
    (void)hwnd;
    (void)msg;
    (void)wparam;
    (void)lparam;
    return 0;
}

/* C#: bool PostMessage(IntPtr hWnd, uint Msg, uint wParam, uint lParam)
 * Sends the message to a stand-in program's window (see FindWindow). */
int PostMessage(void *hwnd, unsigned int msg, unsigned int wparam, unsigned int lparam)
{
    char c[256], t[256], text[64];
    struct sockaddr_in to;
    int s, ok;

    if (!read_window((long)(intptr_t)hwnd, c, t, sizeof c))
        return 0;
    memset(&to, 0, sizeof to);
    to.sin_family = AF_INET;
    to.sin_port = htons((unsigned short)(intptr_t)hwnd);
    to.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    snprintf(text, sizeof text, "%u %u %u", msg, wparam, lparam);
    if ((s = socket(AF_INET, SOCK_DGRAM, 0)) < 0)
        return 0;
    ok = sendto(s, text, strlen(text), 0, (struct sockaddr *)&to, sizeof to) >= 0;
    close(s);
    return ok;
}

/* Win32API.SetParent/SetWindowLong/MoveWindow (V2PanoLive.cs): no window can be
 * embedded here. */

void *SetParent(void *child, void *parent)
{
    (void)child;
    (void)parent;
    return NULL;
}

int SetWindowLong(void *hwnd, int index, int value)
{
    (void)hwnd;
    (void)index;
    (void)value;
    return 0;
}

int MoveWindow(void *hwnd, int x, int y, int w, int h, int repaint)
{
    (void)hwnd;
    (void)x;
    (void)y;
    (void)w;
    (void)h;
    (void)repaint;
    return 0;
}
