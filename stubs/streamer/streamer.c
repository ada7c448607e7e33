/*
 * streamer.c - stand-in for the live streamer BRASATO_STREAMER.exe, the outside program that
 * stitches the camera's four lens streams with its template and pushes the panorama live.  It is
 * NOT the streamer: it renders and pushes nothing.  The build puts it at
 * Plugins/Stitch/BRASATO_STREAMER.exe (AppConfig.PHTH_CALLED_STITCH_EXE), where V2PanoLive starts
 * it, so that its process is named BRASATO_STREAMER:
 *
 *   BRASATO_STREAMER.exe <template .zip>      (a '\' in the path is taken as '/')
 *
 * In its working folder it reads config.dat (the encoded lens/template config: it must be there
 * and not empty) and setting.ini ([network] address, [encoder] res, [Video_Save] save_path and
 * save_enabled).  It then opens its window "CombinePicture" the way the win32 stand-in
 * (stubs/win32) finds it: a file $HOME/.win32stub/windows/<hwnd> holding
 * "class\ntitle\npid\n", hwnd being the loopback UDP port where posted messages arrive as
 * "msg wparam lparam".  Messages:
 *   0x0801  start pushing: opens a recording live_<time>.txt in save_path (when save_enabled is
 *           true) and writes a line to it every second while pushing
 *   0x0802  stop pushing
 *   0x0010  WM_CLOSE: stops and exits
 * One line per event goes to stdout.
 */
#include <arpa/inet.h>
#include <errno.h>
#include <netinet/in.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define WM_CLOSE 0x0010
#define START 0x0801
#define STOP 0x0802

/* Value of key in [section] of an INI file ("" when absent). */
static void ini(const char *file, const char *section, const char *key, char *out, size_t n)
{
    char line[1024], cur[256] = "";
    FILE *f = fopen(file, "r");

    out[0] = '\0';
    if (!f)
        return;
    while (fgets(line, sizeof line, f)) {
        char *eq;
        line[strcspn(line, "\r\n")] = '\0';
        if (line[0] == '[')
            snprintf(cur, sizeof cur, "%.*s", (int)strcspn(line + 1, "]"), line + 1);
        else if ((eq = strchr(line, '=')) && !strcmp(cur, section) &&
                 (size_t)(eq - line) == strlen(key) && !strncmp(line, key, strlen(key)))
            snprintf(out, n, "%s", eq + 1);
    }
    fclose(f);
}

static void mkdirs(char *path)
{
    char *p;
    for (p = path + 1; *p; p++)
        if (*p == '/') {
            *p = '\0';
            mkdir(path, 0755);
            *p = '/';
        }
    mkdir(path, 0755);
}

static int fail(const char *msg, const char *what)
{
    printf("streamer: %s %s\n", msg, what);
    return 1;
}

int main(int argc, char **argv)
{
    char address[1024], res[64], save_path[2048], save[16], stamp[64], window[4096], *p;
    struct sockaddr_in me;
    socklen_t len = sizeof me;
    struct timeval second = {1, 0};
    struct stat st;
    FILE *record = NULL, *w;
    int s, pushing = 0;
    const char *home = getenv("HOME");

    setvbuf(stdout, NULL, _IOLBF, 0);
    if (argc < 2)
        return fail("no template archive", "");
    for (p = argv[1]; *p; p++)
        if (*p == '\\')
            *p = '/';
    if (stat(argv[1], &st) != 0)
        return fail("template archive not found:", argv[1]);
    if (stat("config.dat", &st) != 0 || st.st_size == 0)
        return fail("config.dat missing or empty", "");
    ini("setting.ini", "network", "address", address, sizeof address);
    ini("setting.ini", "encoder", "res", res, sizeof res);
    ini("setting.ini", "Video_Save", "save_path", save_path, sizeof save_path);
    ini("setting.ini", "Video_Save", "save_enabled", save, sizeof save);

    s = socket(AF_INET, SOCK_DGRAM, 0);
    memset(&me, 0, sizeof me);
    me.sin_family = AF_INET;
    me.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    if (s < 0 || bind(s, (struct sockaddr *)&me, sizeof me) != 0 ||
        getsockname(s, (struct sockaddr *)&me, &len) != 0)
        return fail("no window:", strerror(errno));
    setsockopt(s, SOL_SOCKET, SO_RCVTIMEO, &second, sizeof second);
    snprintf(window, sizeof window, "%s/.win32stub/windows", home ? home : "/tmp");
    mkdirs(window);
    snprintf(window + strlen(window), sizeof window - strlen(window), "/%d", ntohs(me.sin_port));
    if (!(w = fopen(window, "w")))
        return fail("no window:", window);
    fprintf(w, "CombinePicture\nCombinePicture\n%d\n", (int)getpid());
    fclose(w);
    printf("streamer: window %d, template %s, address %s, res %s\n", ntohs(me.sin_port), argv[1], address, res);

    for (;;) {
        char text[64];
        ssize_t n = recv(s, text, sizeof text - 1, 0);
        time_t now = time(NULL);
        int msg = 0;

        if (n > 0) {
            text[n] = '\0';
            msg = atoi(text);
        }
        if (msg == START && !pushing) {
            pushing = 1;
            printf("streamer: push to %s\n", address);
            if (!strcmp(save, "true") && save_path[0]) {
                char file[4096];
                mkdirs(save_path);
                strftime(stamp, sizeof stamp, "live_%Y%m%d_%H%M%S.txt", localtime(&now));
                snprintf(file, sizeof file, "%s/%s", save_path, stamp);
                record = fopen(file, "w");
            }
        }
        if (n < 0 && record) {
            strftime(stamp, sizeof stamp, "%H:%M:%S", localtime(&now));
            fprintf(record, "%s %s %s\n", stamp, address, res);
            fflush(record);
        }
        if ((msg == STOP || msg == WM_CLOSE) && pushing) {
            pushing = 0;
            printf("streamer: stop\n");
            if (record)
                fclose(record);
            record = NULL;
        }
        if (msg == WM_CLOSE) {
            printf("streamer: close\n");
            unlink(window);
            return 0;
        }
    }
}
