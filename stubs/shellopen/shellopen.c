/* A preload shim that stands in for the desktop's file opening (ShellExecute) under Mono 6.8:
 * Process.Start(document) tries to run the document itself and, once that fails, returns before
 * it calls the opener (xdg-open) it has found. This shim lets that first attempt go ahead for a
 * readable document (a regular file that is neither a program, a script nor a PE assembly) and,
 * when such a file is executed, runs xdg-open on it (stubs/bin/xdg-open on the test PATH).
 * A link (scheme://...), which Mono looks for as a program in the current folder, is reported as
 * one, and its run becomes xdg-open on the link. Build:
 *   gcc -shared -fPIC -O2 -o stubs/shellopen/libshellopen.so stubs/shellopen/shellopen.c -ldl
 * Use: LD_PRELOAD=/path/libshellopen.so mono Program.exe */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

static int (*real_access)(const char *, int);

static int is_document(const char *path)
{
	struct stat st;
	char head[4] = { 0 };
	int fd;

	if (stat(path, &st) != 0 || !S_ISREG(st.st_mode) || real_access(path, R_OK) != 0)
		return 0;
	fd = open(path, O_RDONLY);
	if (fd < 0)
		return 0;
	if (read(fd, head, sizeof head) < 0)
		head[0] = 0;
	close(fd);
	return memcmp(head, "\177ELF", 4) != 0 && memcmp(head, "#!", 2) != 0 && memcmp(head, "MZ", 2) != 0;
}

/* Where a link that Mono has joined to a folder starts, else NULL. */
static const char *link_in(const char *path)
{
	const char *colon = strstr(path, "://"), *start = colon;

	while (start && start > path && start[-1] != '/')
		start--;
	return start && start < colon ? start : NULL;
}

int access(const char *path, int mode)
{
	int rc, saved;

	if (!real_access)
		real_access = (int (*)(const char *, int))dlsym(RTLD_NEXT, "access");
	rc = real_access(path, mode);
	if (rc != 0 && link_in(path))
		return 0;
	if (rc == 0 || mode != X_OK || errno != EACCES)
		return rc;
	saved = errno;
	if (is_document(path))
		return 0;
	errno = saved;
	return rc;
}

int stat(const char *path, struct stat *st)
{
	static int (*real_stat)(const char *, struct stat *);

	if (!real_stat)
		real_stat = (int (*)(const char *, struct stat *))dlsym(RTLD_NEXT, "stat");
	if (!link_in(path))
		return real_stat(path, st);
	memset(st, 0, sizeof *st);
	st->st_mode = S_IFREG | 0755;
	return 0;
}

int execve(const char *path, char *const argv[], char *const envp[])
{
	static int (*real_execve)(const char *, char *const[], char *const[]);
	char *opener[] = { "xdg-open", (char *)path, NULL };

	if (!real_execve)
		real_execve = (int (*)(const char *, char *const[], char *const[]))dlsym(RTLD_NEXT, "execve");
	if (!real_access)
		real_access = (int (*)(const char *, int))dlsym(RTLD_NEXT, "access");
	if (link_in(path))
		opener[1] = (char *)link_in(path);
	if (link_in(path) || (real_access(path, X_OK) != 0 && is_document(path)))
		return execvpe("xdg-open", opener, envp);
	return real_execve(path, argv, envp);
}
