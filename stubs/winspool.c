/*
 * 替身：代替 Windows 的 winspool.drv（打印后台处理程序）。
 * Mono 把 DllImport("winspool.drv") 解析为程序目录下的 libwinspool.drv.so，构建时由 SelvaLia.csproj 用 gcc 生成。
 * 只实现程序调用的函数：PdfPrintForm 的 OpenPrinter / PrinterProperties / ClosePrinter，
 * PrinterService 发 RAW 作业用的 StartDocPrinter / StartPagePrinter / WritePrinter / EndPagePrinter / EndDocPrinter。
 * 作业字节先写进临时文件，EndDocPrinter 时以 `lp -d <打印机名> -o raw` 原样交给同名 CUPS 队列。
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <fcntl.h>
#include <sys/wait.h>

typedef struct
{
    char *name;
    char *doc;
    FILE *job;
    char path[64];
} printer;

/* DOC_INFO_1：文档名、输出文件、数据类型（只支持 RAW，按原样转交） */
typedef struct
{
    const char *pDocName;
    const char *pOutputFile;
    const char *pDatatype;
} doc_info_1;

int OpenPrinter(const char *name, void **handle, void *defaults)
{
    printer *p;
    *handle = NULL;
    if (name == NULL || *name == 0) return 0;
    p = calloc(1, sizeof *p);
    p->name = strdup(name);
    *handle = p;
    return 1;
}

/* 属性对话框：此处无驱动界面，直接成功 */
int PrinterProperties(void *hwnd, void *handle)
{
    return handle != NULL;
}

int StartDocPrinter(void *handle, int level, const doc_info_1 *info)
{
    static int jobs;
    printer *p = handle;
    int fd;
    if (p == NULL || p->job != NULL) return 0;
    strcpy(p->path, "/tmp/selvalia-spool-XXXXXX");
    fd = mkstemp(p->path);
    if (fd < 0) return 0;
    p->job = fdopen(fd, "wb");
    free(p->doc);
    p->doc = strdup(info != NULL && info->pDocName != NULL ? info->pDocName : "SelvaLia");
    return ++jobs;
}

int StartPagePrinter(void *handle)
{
    return handle != NULL && ((printer *)handle)->job != NULL;
}

int EndPagePrinter(void *handle)
{
    return handle != NULL && ((printer *)handle)->job != NULL;
}

int WritePrinter(void *handle, const void *buf, unsigned int count, unsigned int *written)
{
    printer *p = handle;
    *written = 0;
    if (p == NULL || p->job == NULL) return 0;
    *written = (unsigned int)fwrite(buf, 1, count, p->job);
    return *written == count;
}

/* 作业结束：交给 CUPS 队列，lp 成功才算成功 */
int EndDocPrinter(void *handle)
{
    printer *p = handle;
    pid_t pid;
    int status = 1;
    if (p == NULL || p->job == NULL) return 0;
    fclose(p->job);
    p->job = NULL;
    pid = fork();
    if (pid == 0)
    {
        int null = open("/dev/null", O_WRONLY);
        dup2(null, 1);
        execlp("lp", "lp", "-d", p->name, "-o", "raw", "-t", p->doc, p->path, (char *)NULL);
        _exit(127);
    }
    if (pid > 0) waitpid(pid, &status, 0);
    unlink(p->path);
    return pid > 0 && WIFEXITED(status) && WEXITSTATUS(status) == 0;
}

int ClosePrinter(void *handle)
{
    printer *p = handle;
    if (p == NULL) return 0;
    if (p->job != NULL)
    {
        fclose(p->job);
        unlink(p->path);
    }
    free(p->name);
    free(p->doc);
    free(p);
    return 1;
}
