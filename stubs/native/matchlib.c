/*
 * Stand-in for the native match library that Globals.cs and accelerometerController.cs import
 * (a plain C version, not the original): a small two-team football simulation worked out from its
 * callers. Each updateState is one 1/30 s step of the match clock, which runs the minutes given to
 * init, with half time and full time. Team 0 is the player's side: it defends z = -525 and
 * attacks z = +525. The player's footballer is the team-0 player nearest the ball; setInputs moves
 * him, and a push charges a kick that is taken on release (force 0..100 in getForceStatus);
 * setAccelerometer while charging bends the kicked ball. The other side runs at the ball faster
 * with the difficulty. A goal counts when the ball crosses a goal line between the posts and under
 * the bar. getState fills the buffers in the layout Globals.setPuppetsFrame documents: 111 floats
 * and 25 ints. The online functions are never called: no game is online.
 */
#include <math.h>
#include <stdlib.h>
#include <string.h>

enum { GAME_START = 0, GAME_PLAYING = 1, GAME_END = 2, GAME_THROWIN = 5, GAME_GOAL = 6, GAME_GOALKICK = 7,
       GAME_CORNER = 8, GAME_HALFTIME = 12 };
enum { ANIM_IDLE = 0, ANIM_RUN = 1, ANIM_KICK = 2, ANIM_CELEBRATE = 3 };

#define DT (1.0f / 30.0f)
#define HALF_W 340.0f
#define HALF_L 525.0f
#define POST_X 37.0f
#define BAR_Y 24.0f
#define GRAVITY 300.0f
#define REACH 8.0f
#define PLAYERS 10
#define STEP_MS (1000.0f / 30.0f)

typedef struct { float x, z, dx, dz; int anim; } Body;

static Body team[2][PLAYERS], keeper[2], referee[3];
static float home[2][PLAYERS][2];
static float bx, by, bz, vx, vy, vz, curve;
static int owner = -1, ownerTeam = -1, lastTouch = 0, cooldown = 0;
static int state = GAME_START, kickoffTeam = 0, halfDone = 0, goals[2];
static int difficulty, control, collision, restartSteps, keeperHolding = -1;
static float clockMs, durationMs, inX, inY, force, accelX;
static int pushing, initialized;

static float frand(void) { return (float)rand() / (float)RAND_MAX; }
static float clampf(float v, float lo, float hi) { return v < lo ? lo : v > hi ? hi : v; }
static float dist(float x0, float z0, float x1, float z1) { return sqrtf((x0 - x1) * (x0 - x1) + (z0 - z1) * (z0 - z1)); }

/* A formation's text: its name on the first line, then ten lines "x y"; reading stops there. */
static void readTactic(const char *t, int side) {
	int i, n = 0, v[2 * PLAYERS];
	for (i = 0; i < 2 * PLAYERS; i++) v[i] = (i % 2) ? 3 + (i / 8) * 4 : (i * 3) % 15;
	if (t) {
		while (*t && *t != '\n') t++;
		while (*t && n < 2 * PLAYERS) {
			if (*t >= '0' && *t <= '9') { v[n++] = (int)strtol(t, (char **)&t, 10); continue; }
			t++;
		}
	}
	for (i = 0; i < PLAYERS; i++) {
		float x = (v[2 * i] / 14.0f - 0.5f) * 600.0f, z = -500.0f + v[2 * i + 1] / 15.0f * 480.0f;
		home[side][i][0] = side ? -x : x;
		home[side][i][1] = side ? -z : z;
	}
}

static void face(Body *b, float x, float z) { b->dx = x; b->dz = z; }

static void placeBall(float x, float z) { bx = x; by = 0; bz = z; vx = vy = vz = 0; curve = 0; owner = -1; keeperHolding = -1; }

static int nearest(int side, float x, float z) {
	int i, best = 0;
	for (i = 1; i < PLAYERS; i++)
		if (dist(team[side][i].x, team[side][i].z, x, z) < dist(team[side][best].x, team[side][best].z, x, z)) best = i;
	return best;
}

static void kickoff(int side) {
	int s, i, taker;
	for (s = 0; s < 2; s++)
		for (i = 0; i < PLAYERS; i++) {
			team[s][i].x = home[s][i][0];
			team[s][i].z = home[s][i][1];
			face(&team[s][i], 0, 0);
			team[s][i].anim = ANIM_IDLE;
		}
	keeper[0].x = keeper[1].x = 0;
	keeper[0].z = -HALF_L + 10;
	keeper[1].z = HALF_L - 10;
	placeBall(0, 0);
	taker = nearest(side, 0, side ? 1 : -1);
	team[side][taker].x = 0;
	team[side][taker].z = side ? REACH - 2 : -(REACH - 2);
	kickoffTeam = side;
	state = GAME_START;
	restartSteps = 0;
}

int init(const char *tactic0, const char *tactic1, int online, const char *ipServer, int typeOfIA, int cameraType,
         int minutes, int typeOfControl) {
	srand(7);
	readTactic(tactic0, 0);
	readTactic(tactic1, 1);
	difficulty = typeOfIA;
	control = typeOfControl;
	durationMs = minutes * 60000.0f;
	clockMs = 0;
	goals[0] = goals[1] = 0;
	halfDone = 0;
	force = 0;
	pushing = 0;
	accelX = 0;
	initialized = 1;
	kickoff(0);
	return 1;
}

void setInputs(float x, float y, int push) {
	inX = x;
	inY = y;
	if (push) { pushing = 1; return; }
	if (pushing) pushing = 2; /* released: the kick is taken in the next step */
}

void setAccelerometer(float x, float y) { if (force >= 15) accelX = x; }

int setKeepersHandPosition(float x0, float y0, float z0, float x1, float y1, float z1, int c0, int c1) { return 0; }

static void kick(int side, float dirx, float dirz, float speed, float lift, float bend) {
	float m = sqrtf(dirx * dirx + dirz * dirz);
	if (m < 1e-3f) { dirx = 0; dirz = side ? -1 : 1; m = 1; }
	vx = dirx / m * speed;
	vz = dirz / m * speed;
	vy = lift;
	curve = bend;
	owner = -1;
	keeperHolding = -1;
	lastTouch = side;
	cooldown = 9;
	collision = 1;
	if (state == GAME_START) state = GAME_PLAYING;
}

static void moveBody(Body *b, float tx, float tz, float speed) {
	float d = dist(b->x, b->z, tx, tz);
	if (d < 1) { b->anim = ANIM_IDLE; return; }
	if (d > speed * DT) d = speed * DT / d; else d = 1;
	face(b, tx, tz);
	b->x += (tx - b->x) * d;
	b->z += (tz - b->z) * d;
	b->anim = ANIM_RUN;
}

static void playStep(void) {
	int s, i, me = nearest(0, bx, bz), chaser = nearest(1, bx, bz);
	float aiSpeed = 80.0f * (0.8f + 0.15f * difficulty), push = 0;
	int held = state == GAME_START;

	/* the player's footballer: the joystick, or running at the ball in kids' control */
	Body *p = &team[0][me];
	if (!held || kickoffTeam == 0) {
		if (control == 1 && !held) moveBody(p, bx, bz, 90);
		else if (!held) {
			p->x = clampf(p->x + inX * 90 * DT, -HALF_W, HALF_W);
			p->z = clampf(p->z - inY * 90 * DT, -HALF_L, HALF_L);
			if (inX != 0 || inY != 0) { face(p, p->x + inX, p->z - inY); p->anim = ANIM_RUN; } else p->anim = ANIM_IDLE;
		}
	}
	if (pushing == 1 && force < 100) force += 2;
	if (pushing == 2) {
		pushing = 0;
		push = force;
		force = 0;
	}
	if (push > 0 && dist(p->x, p->z, bx, bz) < REACH + 4 && keeperHolding < 0) {
		/* aimed at the goal's centre; a long push lifts and bends the ball */
		float speed = push < 15 ? 250 : 300 + push * 4;
		kick(0, 0 - bx + inX * 100, HALF_L - bz, speed, push < 15 ? 0 : push * 1.1f, push < 15 ? 0 : accelX * 80);
		p->anim = ANIM_KICK;
		accelX = 0;
	}

	/* everyone else: the rival nearest the ball runs at it, the rest keep their places */
	for (s = 0; s < 2; s++)
		for (i = 0; i < PLAYERS; i++) {
			Body *b = &team[s][i];
			if (s == 0 && i == me) continue;
			if (held && s != kickoffTeam && dist(b->x, b->z, 0, 0) < 90) continue;
			if (s == 1 && i == chaser && !held) moveBody(b, bx, bz, aiSpeed);
			else if (!held) moveBody(b, home[s][i][0] + bx * 0.3f, home[s][i][1] + bz * 0.3f, 60);
			else b->anim = ANIM_IDLE;
		}

	/* kick-offs: the rival takes its own after a second, the player's is his first push */
	if (held) {
		restartSteps++;
		if (kickoffTeam == 1 && restartSteps > 30) kick(1, frand() * 200 - 100, -200, 250, 0, 0);
		else if (kickoffTeam == 0 && restartSteps > 150) kick(0, 100, 200, 250, 0, 0);
		return;
	}

	/* possession: a free low ball goes to the nearest player in reach; the rival tackles */
	if (cooldown > 0) cooldown--;
	if (owner < 0 && keeperHolding < 0 && by < 6 && cooldown == 0) {
		for (s = 0; s < 2; s++) {
			i = nearest(s, bx, bz);
			if (dist(team[s][i].x, team[s][i].z, bx, bz) < REACH) { owner = i; ownerTeam = s; lastTouch = s; vx = vy = vz = 0; break; }
		}
	} else if (owner >= 0 && ownerTeam == 0 && dist(team[1][chaser].x, team[1][chaser].z, bx, bz) < REACH && frand() < 0.04f + 0.04f * difficulty) {
		owner = chaser; ownerTeam = 1; lastTouch = 1; collision = 2;
	} else if (owner >= 0 && ownerTeam == 1 && owner != chaser) owner = -1;
	if (owner >= 0) {
		Body *o = &team[ownerTeam][owner];
		if (ownerTeam == 0 && owner != me) owner = -1;
		else {
			float fx = o->dx - o->x, fz = o->dz - o->z, m = sqrtf(fx * fx + fz * fz);
			if (m < 1e-3f) { fx = 0; fz = ownerTeam ? -1 : 1; m = 1; }
			bx = o->x + fx / m * 5;
			bz = o->z + fz / m * 5;
			by = 0;
			if (ownerTeam == 1) {
				/* the rival dribbles at the goal and shoots from close in, more precisely when harder */
				moveBody(o, o->x * 0.9f, -HALF_L, aiSpeed);
				if (o->z < -HALF_L + 220) kick(1, (frand() - 0.5f) * (160 - 50 * difficulty) - bx, -HALF_L - bz, 450, 40, 0);
			}
		}
	}

	/* keepers: along their line, following the ball; one in reach holds it, then clears it */
	for (s = 0; s < 2; s++) {
		Body *k = &keeper[s];
		moveBody(k, clampf(bx * 0.3f, -30, 30), s ? HALF_L - 10 : -HALF_L + 10, 60);
		face(k, bx, bz);
		if (keeperHolding == s) {
			bx = k->x; bz = k->z + (s ? -5 : 5); by = 10;
			if (++restartSteps > 30) kick(s, frand() * 200 - 100, s ? -1 : 1, 400, 60, 0);
		}
	}

	/* the free ball: gravity, bounces, rolling friction, and the bend of a curled shot */
	if (owner < 0 && keeperHolding < 0) {
		vy -= GRAVITY * DT;
		vx += curve * DT;
		float fromZ = bz;
		bx += vx * DT; by += vy * DT; bz += vz * DT;
		if (by <= 0) {
			by = 0;
			vy = vy < -40 ? -vy * 0.4f : 0;
			vx *= 1 - 0.6f * DT; vz *= 1 - 0.6f * DT;
		}
		/* a keeper holds a ball that passes his line within reach, under his arms' height */
		for (s = 0; s < 2; s++) {
			Body *k = &keeper[s];
			if ((fromZ - k->z) * (bz - k->z) <= 0 && fabsf(bx - k->x) < 12 && by < 30) {
				keeperHolding = s; restartSteps = 0; vx = vy = vz = curve = 0; lastTouch = s; collision = 2;
				bz = k->z;
			}
		}
	}

	/* out of play: goal, throw-in, corner or goal kick */
	if (fabsf(bz) > HALF_L) {
		int defender = bz > 0 ? 1 : 0;
		if (fabsf(bx) < POST_X && by < BAR_Y) {
			goals[1 - defender]++;
			state = GAME_GOAL;
			kickoffTeam = defender;
		} else if (lastTouch == defender) state = GAME_CORNER;
		else state = GAME_GOALKICK;
		restartSteps = 0;
		vx = vy = vz = curve = 0;
	} else if (fabsf(bx) > HALF_W) {
		state = GAME_THROWIN;
		restartSteps = 0;
		vx = vy = vz = curve = 0;
	}
}

/* After a second's pause (three after a goal) the ball is put back into play by the side it goes to. */
static void restart(void) {
	int side = 1 - lastTouch, i;
	if (++restartSteps < (state == GAME_GOAL ? 90 : 30)) return;
	if (state == GAME_GOAL) { kickoff(kickoffTeam); return; }
	if (state == GAME_THROWIN) placeBall(bx > 0 ? HALF_W - 1 : -HALF_W + 1, bz);
	else if (state == GAME_CORNER) { side = 1 - (bz > 0 ? 1 : 0); placeBall(bx > 0 ? HALF_W - 1 : -HALF_W + 1, bz > 0 ? HALF_L - 1 : -HALF_L + 1); }
	else { side = bz > 0 ? 1 : 0; placeBall(0, bz > 0 ? HALF_L - 60 : -HALF_L + 60); }
	i = nearest(side, bx, bz);
	team[side][i].x = bx;
	team[side][i].z = bz + (bz > 0 ? 3 : -3);
	state = GAME_PLAYING;
	kick(side, -bx * 0.5f, side ? -250 : 250, 300, 30, 0);
}

void updateState(void) {
	if (!initialized || state == GAME_END) return;
	collision = 0;
	if (state == GAME_HALFTIME) {
		if (++restartSteps >= 90) { halfDone = 1; kickoff(1); }
		return;
	}
	if (state != GAME_START) clockMs += STEP_MS;
	if (clockMs >= durationMs) { clockMs = durationMs; state = GAME_END; return; }
	if (!halfDone && clockMs >= durationMs / 2 && state == GAME_PLAYING) { state = GAME_HALFTIME; restartSteps = 0; return; }
	if (state == GAME_PLAYING || state == GAME_START) playStep();
	else restart();
}

static float *putBody(float *f, Body *b) { f[0] = b->x; f[1] = b->z; f[2] = b->dx; f[3] = b->dz; return f + 4; }

int getState(float *f, int *st) {
	int s, i, me = nearest(0, bx, bz), chaser = nearest(1, bx, bz);
	float *p = f;
	referee[0].x = bx + 40; referee[0].z = bz - 40;
	referee[1].x = -HALF_W - 5; referee[1].z = bz;
	referee[2].x = HALF_W + 5; referee[2].z = bz;
	for (s = 0; s < 2; s++) {
		for (i = 0; i < PLAYERS; i++) {
			p = putBody(p, &team[s][i]);
			st[s * 11 + i] = state == GAME_GOAL && s != kickoffTeam ? ANIM_CELEBRATE : team[s][i].anim;
		}
		p = putBody(p, &keeper[s]);
		st[s * 11 + 10] = keeperHolding == s ? ANIM_KICK : keeper[s].anim;
	}
	for (i = 0; i < 3; i++) {
		face(&referee[i], bx, bz);
		p = putBody(p, &referee[i]);
		st[22 + i] = state == GAME_PLAYING ? ANIM_RUN : ANIM_IDLE;
	}
	f[100] = bx; f[101] = by; f[102] = bz;
	/* arrows over the player's footballer and the rival running at the ball, facing their way */
	f[103] = team[0][me].x; f[104] = team[0][me].z; f[105] = team[0][me].dx; f[106] = team[0][me].dz;
	f[107] = team[1][chaser].x; f[108] = team[1][chaser].z; f[109] = team[1][chaser].dx; f[110] = team[1][chaser].dz;
	return state;
}

int getMatchTime(void) { return (int)clockMs; }
int getLocalGoals(void) { return goals[0]; }
int getVisitorGoals(void) { return goals[1]; }
int getForceStatus(void) { return (int)force; }
int collisionType(void) { return collision; }
/* The clock counts steps, not wall time, so a pause or a replay needs nothing released. */
void release(int timeWait) {}
void closeLibrary(int online) { initialized = 0; }
int getOnlineState(float *f, int *st) { return getState(f, st); }
int getOnlineStatus(void) { return 0; }
