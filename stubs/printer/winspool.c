/*
 * Plain stand-in for the Windows print spooler (winspool.drv), for running BRAMEDEX Logger
 * under Mono where there is no printer. It is not a spooler: it has one "default printer"
 * and writes each raw document to a new file in /tmp/bramedex-printer/, named
 * <document name>-<job number>.txt. Mono loads it as libwinspool.drv.so from beside
 * BRAMEDEX.exe:
 *   gcc -shared -fPIC -o src/bin/Debug/net48/libwinspool.drv.so stubs/printer/winspool.c
 */
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define PRINTER_NAME "Stand-in printer"
#define JOB_FOLDER "/tmp/bramedex-printer"

typedef struct { const char *pDocName; const char *pOutputFile; const char *pDataType; } DOC_INFO_1A;
typedef struct { FILE *job; } PRINTER;

static PRINTER printer;

int GetDefaultPrinterA(char *buffer, unsigned int *size)
{
    unsigned int needed = sizeof(PRINTER_NAME);
    if (size == NULL) return 0;
    if (buffer == NULL || *size < needed) { *size = needed; return 0; }
    memcpy(buffer, PRINTER_NAME, needed);
    *size = needed;
    return 1;
}

int OpenPrinterA(const char *name, void **handle, void *defaults)
{
    (void)defaults;
    if (name == NULL || strcmp(name, PRINTER_NAME) != 0) return 0;
    printer.job = NULL;
    *handle = &printer;
    return 1;
}

int ClosePrinter(void *handle)
{
    PRINTER *p = handle;
    if (p->job != NULL) fclose(p->job);
    p->job = NULL;
    return 1;
}

unsigned int StartDocPrinterA(void *handle, unsigned int level, DOC_INFO_1A *info)
{
    PRINTER *p = handle;
    char path[512];
    unsigned int n;
    if (level != 1 || info == NULL || info->pDataType == NULL || strcmp(info->pDataType, "RAW") != 0) return 0;
    mkdir(JOB_FOLDER, 0777);
    for (n = 1; n < 100000; n++) {
        snprintf(path, sizeof(path), "%s/%s-%u.txt", JOB_FOLDER, info->pDocName ? info->pDocName : "Document", n);
        if (access(path, F_OK) != 0) break;
    }
    p->job = fopen(path, "wb");
    return p->job != NULL ? n : 0;
}

int StartPagePrinter(void *handle) { return ((PRINTER *)handle)->job != NULL; }

int EndPagePrinter(void *handle) { return ((PRINTER *)handle)->job != NULL; }

int WritePrinter(void *handle, const void *data, unsigned int count, unsigned int *written)
{
    PRINTER *p = handle;
    *written = 0;
    if (p->job == NULL) return 0;
    *written = (unsigned int)fwrite(data, 1, count, p->job);
    return *written == count;
}

int EndDocPrinter(void *handle)
{
    PRINTER *p = handle;
    if (p->job == NULL) return 0;
    fclose(p->job);
    p->job = NULL;
    return 1;
}
