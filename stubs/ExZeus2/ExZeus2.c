/*
 * ExZeus2.c - the stand-in for the game's native library libExZeus2.
 *
 * The game's Android build loads a native library "ExZeus2" (see
 * Assets/Android_Plugin/DownLoadOBB/script/NativeCalls.cs); it is absent, so
 * this file provides its eight exports (contract: the declarations in
 * NativeCalls.cs and the byte layout comment in src/Assets/Scripts/NetScript.cs):
 *   - level paths (InitHeroEnergy), generated from the level id by a formula;
 *   - the robot-energy block (SetEnergyData / GetEnergyData), kept in memory;
 *   - a plain local high-score server (SetNetworkTask, SetNetworkParams,
 *     HighscoreTask, HighscoreTaskResult): the scores it is sent are kept in
 *     memory and in <save>/netscores.bin, and it answers "no connection" (-1)
 *     when the player runs offline. The real high-score server is not rebuilt.
 *   - obbDownloadTask: nothing to download.
 *
 * Plain C99, libc and libm.
 * All multi-byte values are written little-endian through memcpy.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <math.h>

#define PI 3.14159265358979323846

/* ---------- little-endian byte helpers ---------- */

static void put_u32(unsigned char *p, uint32_t v)
{
    unsigned char b[4] = { (unsigned char)v, (unsigned char)(v >> 8),
                           (unsigned char)(v >> 16), (unsigned char)(v >> 24) };
    memcpy(p, b, 4);
}

static uint32_t get_u32(const unsigned char *p)
{
    return (uint32_t)p[0] | (uint32_t)p[1] << 8 | (uint32_t)p[2] << 16 | (uint32_t)p[3] << 24;
}

static void put_f32(unsigned char *p, double d)
{
    float f = (float)d;
    uint32_t u;
    memcpy(&u, &f, 4);
    put_u32(p, u);
}

#define DEG(rad) ((rad) * (180.0 / PI))

/* ---------- level paths ---------- */

#define PATH_PLANES 100     /* 4 + 100 * 32 = 3204 bytes <= 4096 */
#define PLANE_BYTES 32

/*
 * Plane i at t = i / (N-1) in [0,1]; L = 36000 + 4000*id (id clamped to 0..5).
 *   z = t*L
 *   x = A1*sin(pi*b*t) + s*A2*sin(pi*c*t): b = 2 + (3*id)%4 half-waves, c = 2b+1,
 *       A1 = 0.08*L/b, A2 = 0.02*L/c, s = +1 / -1 for even / odd ids
 *       (so the x slope stays below 0.1*pi, i.e. |yaw| < 18 degrees).
 *   y = space (id 0): 0.05*L/m * sin(pi*m*t), m = 3;
 *       ground (id >= 1): 300 + H*sin^2(pi*h*t), H = 40 + 20*id, h = 3 + id
 *       (hills only rise above the 300 cruise height).
 *   radiusX = 700 + 40*id, radiusY = 300 + 20*id.
 *   yaw = atan2(dx, dz), pitch = -atan2(dy, sqrt(dx^2 + dz^2)) from the
 *   exact derivatives, roll = 0.
 */
int InitHeroEnergy(int id, unsigned char *p)
{
    if (!p) return 0;
    int k = id < 0 ? 0 : id > 5 ? 5 : id;
    double L = 36000.0 + 4000.0 * k;
    double b = 2 + (3 * k) % 4, c = 2 * b + 1;
    double a1 = 0.08 * L / b, a2 = (k & 1 ? -0.02 : 0.02) * L / c;
    double m = 3, ay = 0.05 * L / m;
    double h = 3 + k, hh = 40.0 + 20.0 * k;
    const int n = PATH_PLANES;

    put_u32(p, (uint32_t)n);
    for (int i = 0; i < n; i++) {
        double t = (double)i / (n - 1);
        double x = a1 * sin(PI * b * t) + a2 * sin(PI * c * t);
        double dx = a1 * PI * b * cos(PI * b * t) + a2 * PI * c * cos(PI * c * t);
        double y, dy, dz = L;
        if (k == 0) {
            y = ay * sin(PI * m * t);
            dy = ay * PI * m * cos(PI * m * t);
        } else {
            double s = sin(PI * h * t);
            y = 300.0 + hh * s * s;
            dy = hh * PI * h * sin(2.0 * PI * h * t); /* d/dt sin^2 = pi*h*sin(2*pi*h*t) */
        }
        double rec[8] = {
            x, y, t * L,
            700.0 + 40.0 * k, 300.0 + 20.0 * k,
            DEG(atan2(dx, dz)),
            -DEG(atan2(dy, sqrt(dx * dx + dz * dz))),
            0.0
        };
        for (int j = 0; j < 8; j++)
            put_f32(p + 4 + i * PLANE_BYTES + j * 4, rec[j]);
    }
    return n;
}

/* ---------- robot-energy block ---------- */

#define ENERGY_BYTES 64
static unsigned char energy[ENERGY_BYTES];

void SetEnergyData(int size, unsigned char *p)
{
    int n = size < 0 ? 0 : size > ENERGY_BYTES ? ENERGY_BYTES : size;
    memset(energy, 0, sizeof energy);
    if (p && n > 0) memcpy(energy, p, (size_t)n);
}

void GetEnergyData(int size, unsigned char *p)
{
    if (!p || size <= 0) return;
    int n = size > ENERGY_BYTES ? ENERGY_BYTES : size;
    memcpy(p, energy, (size_t)n);
    if (size > n) memset(p + n, 0, (size_t)(size - n));
}

/* ---------- obb download ---------- */

int obbDownloadTask(int x)
{
    (void)x;
    return 0; /* nothing to download */
}

/* ---------- local high-score server ---------- */

enum { TASK_NONE = 0, TASK_HIGH_PLUGIN = 1, TASK_GET_TABLE = 2, TASK_SEND_SCORE = 3 };

#define ENTRY_BYTES 16
#define MAX_ENTRIES 100
#define PARAM_BYTES 64
#define SCORE_FILE "netscores.bin"

static unsigned char table[MAX_ENTRIES][ENTRY_BYTES];
static int table_count;
static int last_rank = -1;          /* place of the last sent entry, -1 if none */
static char save_dir[4096];
static int save_dir_known;          /* 0 until a table has been loaded */

static unsigned char params[PARAM_BYTES];
static int cur_task = TASK_NONE, task_started, task_calls, task_offline;
static int done_task = -1;          /* last finished task, -1 if none */

static void score_path(char *out, size_t size, const char *dir)
{
    snprintf(out, size, "%s/%s", dir, SCORE_FILE);
}

/* Place for an entry of this score: after every kept entry scoring >= it. */
static int insert_place(uint32_t score)
{
    int i = 0;
    while (i < table_count && get_u32(table[i]) >= score) i++;
    return i;
}

/* Insert an entry; returns its place, or -1 if it did not make the table. */
static int insert_entry(const unsigned char *e)
{
    int at = insert_place(get_u32(e));
    if (at >= MAX_ENTRIES) return -1;
    int keep = table_count < MAX_ENTRIES ? table_count : MAX_ENTRIES - 1;
    memmove(table[at + 1], table[at], (size_t)(keep - at) * ENTRY_BYTES);
    memcpy(table[at], e, ENTRY_BYTES);
    table[at][14] = table[at][15] = 0;
    table_count = keep + 1;
    return at;
}

static void load_table(const char *dir)
{
    char path[4200];
    unsigned char e[ENTRY_BYTES];
    table_count = 0;
    last_rank = -1;
    score_path(path, sizeof path, dir);
    FILE *f = fopen(path, "rb");
    if (!f) return;
    for (int i = 0; i < MAX_ENTRIES && fread(e, 1, ENTRY_BYTES, f) == ENTRY_BYTES; i++)
        insert_entry(e); /* keeps the file's order for ties, sorts if needed */
    fclose(f);
}

static void save_table(void)
{
    char path[4200];
    score_path(path, sizeof path, save_dir);
    FILE *f = fopen(path, "wb");
    if (!f) return;
    fwrite(table, ENTRY_BYTES, (size_t)table_count, f);
    fclose(f);
}

void SetNetworkTask(int task)
{
    const char *off = getenv("EXZEUS2_OFFLINE");
    cur_task = task;
    task_started = 1;
    task_calls = 0;
    task_offline = off && strcmp(off, "0") != 0;
    if (task_offline) return; /* no connection: nothing is read or changed */

    const char *dir = getenv("EXZEUS2_SAVE");
    if (!dir || !*dir) dir = ".";
    if (!save_dir_known || strcmp(dir, save_dir) != 0) {
        snprintf(save_dir, sizeof save_dir, "%s", dir);
        save_dir_known = 1;
        load_table(save_dir);
    }
}

void SetNetworkParams(int size, unsigned char *p)
{
    int n = size < 0 ? 0 : size > PARAM_BYTES ? PARAM_BYTES : size;
    memset(params, 0, sizeof params);
    if (p && n > 0) memcpy(params, p, (size_t)n);
}

int HighscoreTask(int x)
{
    (void)x;
    if (!task_started) SetNetworkTask(TASK_NONE);
    if (task_offline) return -1;
    if (cur_task == TASK_NONE) { done_task = TASK_NONE; return 1; }
    if (task_calls == 0) { task_calls = 1; return 0; } /* first call: working */
    if (task_calls == 1) {           /* second call: the task turns done now */
        task_calls = 2;
        if (cur_task == TASK_SEND_SCORE) {
            last_rank = insert_entry(params);
            if (last_rank >= 0) save_table();
        }
        done_task = cur_task;
    }
    return 1;
}

int HighscoreTaskResult(unsigned char *p)
{
    if (!p) return 0;
    int has_table = done_task == TASK_GET_TABLE || done_task == TASK_SEND_SCORE;
    int count = has_table ? table_count : 0;
    put_u32(p, (uint32_t)count);
    put_u32(p + 4, (uint32_t)(has_table ? last_rank : -1));
    if (count > 0) memcpy(p + 8, table, (size_t)count * ENTRY_BYTES);
    return count;
}
