/*
 * Stand-in for kernel32.dll (Windows) under Mono: GetDiskFreeSpaceEx only, the one kernel32
 * call that LoggerIF's CLogger makes (CLogger.GetFreeDiskSpace), answered for real from statvfs.
 * ./build.sh builds it to stubs/bin/libkernel32.so; 004_LoggerIF/LoggerIF.dll.config maps
 * LoggerIF's kernel32.dll imports to it.
 */
#include <stddef.h>
#include <stdint.h>
#include <sys/statvfs.h>

#define EXPORT __attribute__((visibility("default")))

/* dir arrives as UTF-8 (CharSet.Auto under Mono) and may use Windows separators.
 * A null dir is read as the current folder ("."), as the Windows call takes it for the current disk.
 * Returns nonzero on success, 0 when the folder cannot be read, like the Windows call. */
EXPORT int GetDiskFreeSpaceEx(const char *dir, uint64_t *freeBytesAvailable, uint64_t *totalNumberOfBytes, uint64_t *totalNumberOfFreeBytes)
{
	char path[4096];
	struct statvfs st;
	size_t i;

	if (dir == NULL)
	{
		dir = ".";
	}
	for (i = 0; dir[i] != '\0'; i++)
	{
		if (i == sizeof(path) - 1)
		{
			return 0;
		}
		path[i] = (dir[i] == '\\') ? '/' : dir[i];
	}
	path[i] = '\0';

	if (statvfs(path, &st) != 0)
	{
		return 0;
	}
	*freeBytesAvailable = (uint64_t)st.f_bavail * st.f_frsize;
	*totalNumberOfBytes = (uint64_t)st.f_blocks * st.f_frsize;
	*totalNumberOfFreeBytes = (uint64_t)st.f_bfree * st.f_frsize;
	return 1;
}
