/*
 * launch.c - built under each stitching engine's file name (Plugins/PTGui/ptguiSVR_MAIN.exe,
 * Plugins/PTStitcherNG/PTStitcherNG.exe and _cuda.exe, Plugins/BrasatoTool64/BRASATO_PICTURE.exe),
 * so that the process the client starts carries the real program's name: Mono names a process
 * by its executable file, and a C# program run by mono is always "mono-sgen".  It runs the C#
 * stand-in beside it (the same name with .dll, see pano.cs) with mono as its child, with the same
 * arguments, and exits as the child does.  The child ends when the launcher is killed.
 */
#include <errno.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/prctl.h>
#include <sys/wait.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    char assembly[4096];
    ssize_t n = readlink("/proc/self/exe", assembly, sizeof assembly - 5);
    if (n < 0) { perror("launch: /proc/self/exe"); return 1; }
    assembly[n] = 0;
    char *ext = strrchr(assembly, '.');
    if (ext && strcmp(ext, ".exe") == 0) *ext = 0;
    strcat(assembly, ".dll");

    pid_t parent = getpid(), child = fork();
    if (child < 0) { perror("launch: fork"); return 1; }
    if (child == 0)
    {
        prctl(PR_SET_PDEATHSIG, SIGKILL);
        if (getppid() != parent) _exit(1);
        char **args = calloc(argc + 2, sizeof *args);
        args[0] = "mono";
        args[1] = assembly;
        for (int i = 1; i < argc; i++) args[i + 1] = argv[i];
        execvp("mono", args);
        perror("launch: mono");
        _exit(127);
    }
    int status;
    while (waitpid(child, &status, 0) < 0)
        if (errno != EINTR) return 1;
    return WIFEXITED(status) ? WEXITSTATUS(status) : 128 + WTERMSIG(status);
}
