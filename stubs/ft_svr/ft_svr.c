/*
 * ft_svr: a small working stand-in for LoggingFoot's native logging server (ft_svr.dll), which is not
 * part of this repository. It exports the four functions that LoggingFootServerWrapper P/Invokes
 * (StdCall, undecorated names on Windows; plain C elsewhere) and runs a TCP server on its own threads.
 *
 * Wire framing, both ways: every frame is a 4-byte little-endian length followed by that many bytes.
 *   - A client's first frame is "<host name>\n<process id>\n<process name>"; it raises ACCEPTED.
 *   - Each later frame is one message (e.g. "MSG\n<datetime>\n<caller>\n<category>\n<severity>\n<text>")
 *     and raises RECEIVED with the frame's text.
 *   - The client's departure raises DETECTDISCON; FTCORE_SendMessage writes one frame to each client.
 * Connection ids are decimal numbers counted from 1.
 *
 * Linux:   gcc -shared -fPIC -pthread -o ft_svr.dll ft_svr.c
 * Windows: x86_64-w64-mingw32-gcc -shared -o ft_svr.dll ft_svr.c -lws2_32 -Wl,--kill-at
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#ifdef _WIN32
#include <winsock2.h>
#include <windows.h>
#define FTAPI __declspec(dllexport) int __stdcall
#define FTCB __stdcall
typedef SRWLOCK ft_lock;
#define FT_LOCK_INIT SRWLOCK_INIT
#define ft_acquire(l) AcquireSRWLockExclusive(l)
#define ft_release(l) ReleaseSRWLockExclusive(l)
#define ft_close closesocket
#define SHUT_RDWR SD_BOTH
#define MSG_NOSIGNAL 0
#define THREAD_FN(name) static DWORD WINAPI name(void *arg)
#else
#include <arpa/inet.h>
#include <netinet/in.h>
#include <pthread.h>
#include <sys/socket.h>
#include <unistd.h>
#define FTAPI int
#define FTCB
typedef int SOCKET;
typedef pthread_mutex_t ft_lock;
#define FT_LOCK_INIT PTHREAD_MUTEX_INITIALIZER
#define ft_acquire(l) pthread_mutex_lock(l)
#define ft_release(l) pthread_mutex_unlock(l)
#define ft_close close
#define INVALID_SOCKET (-1)
#define THREAD_FN(name) static void *name(void *arg)
#endif

/* FTCORE_RESULT values used here (LoggingFootServerWrapper.FTCORE_RESULT) */
enum { SUCCESS = 0, ACCEPTED = 1, DETECTDISCON = 2, RECEIVED = 3, ERR_NOEXIST = 6, ERR_ALREADY = 7,
       ERR_PARAMETER = 8, ERR_SOCKET = 10, ERR_BINDING = 11, ERR_LISTEN = 12, ERR_DESTINATION = 15,
       ERR_MESSAGESEND = 16 };

typedef struct {
    int32_t Reason;
    const char *HostName;
    uint32_t ProcessId;
    const char *ProcessName;
    const char *ConnectionId;
    const char *Message;
} FTCORE_RECEIVED_DATA;
typedef void (FTCB *FTCORE_CALLBACK)(FTCORE_RECEIVED_DATA *data);

typedef struct conn {
    SOCKET sock;
    unsigned generation; /* the server start that accepted it */
    char id[16];
    struct conn *next;
} conn;

static ft_lock g_lock = FT_LOCK_INIT;    /* guards the fields below */
static ft_lock g_cb_lock = FT_LOCK_INIT; /* held around each callback, so none runs after ExitProcess */
static SOCKET g_listen = INVALID_SOCKET;
static FTCORE_CALLBACK g_callback;
static unsigned g_generation, g_next_id;
static conn *g_conns;

/* Threads are detached: they never keep the process alive. */
#ifdef _WIN32
static void start_thread(LPTHREAD_START_ROUTINE fn, void *arg)
{
    HANDLE h = CreateThread(NULL, 0, fn, arg, 0, NULL);
    if (h) CloseHandle(h);
}
#else
static void start_thread(void *(*fn)(void *), void *arg)
{
    pthread_t t;
    if (pthread_create(&t, NULL, fn, arg) == 0) pthread_detach(t);
}
#endif

static int io_all(SOCKET s, char *buf, size_t len, int sending)
{
    while (len > 0) {
        int n = sending ? send(s, buf, (int)len, MSG_NOSIGNAL) : recv(s, buf, (int)len, 0);
        if (n <= 0) return -1;
        buf += n;
        len -= (size_t)n;
    }
    return 0;
}

/* Reads one frame into a new NUL-terminated buffer; NULL when the connection ends. */
static char *read_frame(SOCKET s)
{
    unsigned char h[4];
    if (io_all(s, (char *)h, 4, 0) < 0) return NULL;
    uint32_t len = h[0] | h[1] << 8 | h[2] << 16 | (uint32_t)h[3] << 24;
    char *buf = malloc((size_t)len + 1);
    if (buf && io_all(s, buf, len, 0) == 0) {
        buf[len] = '\0';
        return buf;
    }
    free(buf);
    return NULL;
}

static int write_frame(SOCKET s, const char *msg)
{
    uint32_t len = (uint32_t)strlen(msg);
    unsigned char h[4] = { len & 0xFF, len >> 8 & 0xFF, len >> 16 & 0xFF, len >> 24 };
    return (io_all(s, (char *)h, 4, 1) == 0 && io_all(s, (char *)msg, len, 1) == 0) ? 0 : -1;
}

static int is_running(unsigned generation) /* call with g_lock held */
{
    return g_listen != INVALID_SOCKET && g_generation == generation;
}

static void notify(unsigned generation, FTCORE_RECEIVED_DATA *data)
{
    ft_acquire(&g_cb_lock);
    ft_acquire(&g_lock);
    FTCORE_CALLBACK callback = is_running(generation) ? g_callback : NULL;
    ft_release(&g_lock);
    if (callback) callback(data);
    ft_release(&g_cb_lock);
}

THREAD_FN(client_thread)
{
    conn *c = arg;
    unsigned generation = c->generation;
    char *intro = read_frame(c->sock), *msg;
    if (intro) {
        /* "<host>\n<pid>\n<process name>" */
        char *pid = strchr(intro, '\n'), *name = NULL;
        if (pid) {
            *pid++ = '\0';
            name = strchr(pid, '\n');
            if (name) *name++ = '\0';
        }
        FTCORE_RECEIVED_DATA d = { ACCEPTED, intro, pid ? (uint32_t)strtoul(pid, NULL, 10) : 0,
                                   name ? name : "", c->id, "" };
        notify(generation, &d);
        while ((msg = read_frame(c->sock)) != NULL) {
            d.Reason = RECEIVED;
            d.Message = msg;
            notify(generation, &d);
            free(msg);
        }
        d.Reason = DETECTDISCON;
        d.Message = "";
        notify(generation, &d);
        free(intro);
    }
    ft_acquire(&g_lock);
    for (conn **p = &g_conns; *p; p = &(*p)->next) {
        if (*p == c) {
            *p = c->next;
            break;
        }
    }
    ft_release(&g_lock);
    ft_close(c->sock);
    free(c);
    return 0;
}

THREAD_FN(accept_thread)
{
    conn *server = arg; /* the listening socket and its start */
    SOCKET l = server->sock;
    unsigned generation = server->generation;
    free(server);
    for (;;) {
        SOCKET s = accept(l, NULL, NULL);
        ft_acquire(&g_lock);
        int running = is_running(generation);
        conn *c = (s != INVALID_SOCKET && running) ? calloc(1, sizeof(conn)) : NULL;
        if (c) {
            c->sock = s;
            c->generation = generation;
            snprintf(c->id, sizeof c->id, "%u", ++g_next_id);
            c->next = g_conns;
            g_conns = c;
        }
        ft_release(&g_lock);
        if (c) {
            start_thread(client_thread, c);
        } else if (s != INVALID_SOCKET) {
            ft_close(s);
        } else if (!running) {
            break;
        }
    }
#ifndef _WIN32
    ft_close(l); /* on Windows FTCORE_ExitProcess closes it to end the blocked accept */
#endif
    return 0;
}

FTAPI FTCORE_StartProcess(uint16_t port, FTCORE_CALLBACK callback)
{
    int ret = SUCCESS;
    conn *server = calloc(1, sizeof(conn));
    ft_acquire(&g_lock);
    if (g_listen != INVALID_SOCKET) {
        ret = ERR_ALREADY;
    } else if (port == 0 || callback == NULL || server == NULL) {
        ret = ERR_PARAMETER;
    } else {
#ifdef _WIN32
        WSADATA wsa;
        WSAStartup(MAKEWORD(2, 2), &wsa);
#endif
        SOCKET s = socket(AF_INET, SOCK_STREAM, 0);
        struct sockaddr_in addr;
        memset(&addr, 0, sizeof addr);
        addr.sin_family = AF_INET;
        addr.sin_port = htons(port);
        addr.sin_addr.s_addr = htonl(INADDR_ANY);
#ifndef _WIN32
        int on = 1;
        if (s != INVALID_SOCKET) setsockopt(s, SOL_SOCKET, SO_REUSEADDR, &on, sizeof on);
#endif
        if (s == INVALID_SOCKET) {
            ret = ERR_SOCKET;
        } else if (bind(s, (struct sockaddr *)&addr, sizeof addr) != 0) {
            ret = ERR_BINDING;
        } else if (listen(s, SOMAXCONN) != 0) {
            ret = ERR_LISTEN;
        }
        if (ret == SUCCESS) {
            g_listen = server->sock = s;
            g_callback = callback;
            server->generation = ++g_generation;
            start_thread(accept_thread, server);
            server = NULL;
        } else if (s != INVALID_SOCKET) {
            ft_close(s);
        }
    }
    ft_release(&g_lock);
    free(server);
    return ret;
}

FTAPI FTCORE_ExitProcess(void)
{
    ft_acquire(&g_cb_lock);
    ft_acquire(&g_lock);
    SOCKET l = g_listen;
    g_listen = INVALID_SOCKET;
    if (l != INVALID_SOCKET) {
#ifdef _WIN32
        closesocket(l);
#else
        shutdown(l, SHUT_RDWR);
#endif
        for (conn *c = g_conns; c; c = c->next) shutdown(c->sock, SHUT_RDWR);
    }
    ft_release(&g_lock);
    ft_release(&g_cb_lock);
    return l == INVALID_SOCKET ? ERR_NOEXIST : SUCCESS;
}

FTAPI FTCORE_SendMessage(char **connectionIds, uint32_t count, const char *message)
{
    int ret = SUCCESS;
    if (connectionIds == NULL || message == NULL) return ERR_PARAMETER;
    ft_acquire(&g_lock);
    if (g_listen == INVALID_SOCKET) ret = ERR_NOEXIST;
    for (uint32_t i = 0; ret != ERR_NOEXIST && i < count; i++) {
        conn *c = g_conns;
        while (c && strcmp(c->id, connectionIds[i]) != 0) c = c->next;
        if (c == NULL) {
            ret = ERR_DESTINATION;
        } else if (write_frame(c->sock, message) != 0) {
            ret = ERR_MESSAGESEND;
        }
    }
    ft_release(&g_lock);
    return ret;
}

/* Writes the file version "a.b.c.d" of a PE file into version (260 bytes), or "" when it has none. */
FTAPI FTCORE_GetModuleVersion(const char *modulePath, char *version)
{
    if (modulePath == NULL || version == NULL) return ERR_PARAMETER;
    version[0] = '\0';
    FILE *f = fopen(modulePath, "rb");
    if (f == NULL) return SUCCESS;
    unsigned char *b = NULL;
    long size = (fseek(f, 0, SEEK_END) == 0) ? ftell(f) : -1;
    if (size > 64 && fseek(f, 0, SEEK_SET) == 0 && (b = malloc((size_t)size)) != NULL &&
        fread(b, 1, (size_t)size, f) == (size_t)size && b[0] == 'M' && b[1] == 'Z') {
        /* VS_FIXEDFILEINFO: dwSignature 0xFEEF04BD, dwStrucVersion, dwFileVersionMS, dwFileVersionLS */
        for (long i = 0; i + 16 <= size; i++) {
            if (b[i] == 0xBD && b[i + 1] == 0x04 && b[i + 2] == 0xEF && b[i + 3] == 0xFE) {
                unsigned char *v = b + i + 8;
                snprintf(version, 260, "%u.%u.%u.%u", v[2] | v[3] << 8, v[0] | v[1] << 8,
                         v[6] | v[7] << 8, v[4] | v[5] << 8);
                break;
            }
        }
    }
    free(b);
    fclose(f);
    return SUCCESS;
}
