/* Stand-in for the native match engine "StrikerLogic" that Globals.cs calls through DllImport.
   A plain match, not the original simulation: each side's controlled player runs and shoots, the
   others keep their tactic's shape, keepers guard the goal, referees follow the ball.
   Units as Globals/Camera use them: pitch on x (width, touch lines at +-450) and z (length, goal
   lines at +-700, posts at x +-60); the home side (team 0) attacks +z. One updateState is 25 ms of
   play (the game runs 40 frames a second). */
#include <math.h>
#include <string.h>

enum { START, PLAYING, END, THROWIN = 5, GOAL, GOALKICK, CORNER, HALFTIME = 12 };
#define N 25 /* 0-9 home, 10 home keeper, 11-20 away, 21 away keeper, 22-24 referees */
#define T 0.025f
#define LEN 700.f
#define WID 450.f
#define POST 60.f
#define BAR 45.f

static float px[N], pz[N], fx[N], fz[N], bx[N], bz[N], kick[N], down[N], ball[3], bv[3], in[2][2];
static float timer, ownT, freeT;
static double ms, msStep;
static int st[N], moved[N], ctl[2], force[2], push[2], hand[2], goals[2];
static int state, owner, last, side, half, diff, cam, kids, two, coll = -1;

static float clampf(float v, float a) { return v > a ? a : v < -a ? -a : v; }
static int team(int i) { return i > 10; }
static float sgn(int t) { return t ? -1.f : 1.f; }
static int keeper(int i) { return i == 10 || i == 21; }
static float dist2(int i) { float dx = ball[0] - px[i], dz = ball[2] - pz[i]; return dx * dx + dz * dz; }

static void face(int i, float dx, float dz) {
	float d = hypotf(dx, dz);
	if (d > .01f) fx[i] = dx / d, fz[i] = dz / d;
}

/* Moves i by at most m along (dx, dz); an idle puppet faces the ball. */
static void step(int i, float dx, float dz, float m) {
	float d = hypotf(dx, dz);
	moved[i] = d > .5f && m > 0;
	if (!moved[i]) { face(i, ball[0] - px[i], ball[2] - pz[i]); return; }
	face(i, dx, dz);
	if (m > d) m = d;
	px[i] = clampf(px[i] + fx[i] * m, WID + 20);
	pz[i] = clampf(pz[i] + fz[i] * m, LEN);
}

static int nearest(int t) {
	int b = t * 11, i;
	for (i = b + 1; i < t * 11 + 10; i++) if (dist2(i) < dist2(b)) b = i;
	return b;
}

static void restart(int s, float x, float z, int t) {
	int i;
	/* After a goal the ball stays in the net past the 3 s Globals waits before its replay. */
	state = s; side = t; owner = -1; timer = s == GOAL ? 3.5f : s == HALFTIME ? 2 : 1;
	ball[0] = x; ball[1] = 0; ball[2] = z; bv[0] = bv[1] = bv[2] = 0;
	if (s == START) for (i = 0; i < 22; i++) {
		px[i] = keeper(i) ? 0 : bx[i]; pz[i] = keeper(i) ? -sgn(team(i)) * 685 : bz[i];
		face(i, 0, sgn(team(i)));
	}
}

static void kickBall(int i, float x, float y, float z) {
	bv[0] = x; bv[1] = y; bv[2] = z; owner = -1; freeT = 0; kick[i] = .3f; last = team(i);
}

/* Shot at the far post from the other side's keeper, faster with more force (0..30). */
static void shoot(int i, int f) {
	int t = team(i);
	float dx = (px[t ? 10 : 21] >= 0 ? -45 : 45) - ball[0], dz = sgn(t) * LEN - ball[2], d = hypotf(dx, dz), v = 250 + 15 * f;
	kickBall(i, dx / d * v, 60 + 2 * f, dz / d * v);
}

/* Ten "x y" grid positions (x 0..14 across, y 0..15 from the own goal), read from the text. */
static void tactic(const unsigned char *p, int t) {
	int n = 0, v[20] = {0};
	while (p && n < 20 && *p) {
		if (*p < '0' || *p > '9') { p++; continue; }
		while (*p >= '0' && *p <= '9') v[n] = v[n] * 10 + *p++ - '0';
		n++;
	}
	for (n = 0; n < 10; n++) {
		bx[t * 11 + n] = sgn(t) * (v[2 * n] - 7) * 55;
		bz[t * 11 + n] = sgn(t) * (v[2 * n + 1] * 40 - 660);
	}
}

int init(const unsigned char *tactic0, const unsigned char *tactic1, int online, const unsigned char *ipServer,
		int typeOfIA, int cameraType, int minutes, int typeOfControl, int twoPlayers) {
	int i;
	tactic(tactic0, 0); tactic(tactic1, 1);
	diff = typeOfIA; cam = cameraType; kids = typeOfControl == 1; two = twoPlayers;
	msStep = 25.0 * 90 / (minutes > 0 ? minutes : 1);
	ms = 0; half = 0; coll = -1; last = 0;
	memset(goals, 0, sizeof goals); memset(force, 0, sizeof force); memset(push, 0, sizeof push);
	memset(in, 0, sizeof in); memset(kick, 0, sizeof kick); memset(down, 0, sizeof down); memset(moved, 0, sizeof moved); memset(st, 0, sizeof st);
	for (i = 22; i < N; i++) px[i] = i == 22 ? 80 : i == 23 ? -WID - 20 : WID + 20, pz[i] = i == 22 ? -60 : 0, fx[i] = 0, fz[i] = 1;
	restart(START, 0, 0, 0);
	ctl[0] = nearest(0); ctl[1] = nearest(1);
	return 1;
}

/* Stick to pitch: camera 0 looks along +z from behind, camera 1 looks along -x from the side;
   y < 0 is up on the screen. */
static void input(int t, float x, float y, int p) {
	in[t][0] = cam ? y : x; in[t][1] = cam ? x : -y; push[t] = p;
}
void setInputs(float x, float y, int push) { input(0, x, y, push); }
void setInputsPlayer2(float x, float y, int push2) { input(1, x, y, push2); }

int setKeepersHandPosition(float x0, float y0, float z0, float x1, float y1, float z1, int collision0, int collision1) {
	hand[0] = collision0; hand[1] = collision1;
	return 0;
}

static void players(void) {
	int i, t, hum;
	float s, d, m;
	for (t = 0; t < 2; t++) ctl[t] = owner >= 0 && !keeper(owner) && team(owner) == t ? owner : nearest(t);
	for (i = 0; i < 22; i++) {
		t = team(i); s = sgn(t); hum = t == 0 || two;
		if (state == GOAL || down[i] > 0) moved[i] = 0;
		else if (keeper(i)) {
			if (owner != i) step(i, clampf(ball[0], 50) - px[i], -s * 685 - pz[i], (30 + 25 * diff) * T);
			else if (moved[i] = 0, ownT > 1) kickBall(i, 0, 200, s * 450);
		} else if (i == ctl[t] && state == PLAYING) {
			m = (owner == i ? .85f : 1) * T * (hum ? 140 : 100 + 15 * diff);
			if (hum && !kids) d = hypotf(in[t][0], in[t][1]), step(i, in[t][0] * 1e3f, in[t][1] * 1e3f, m * (d > 1 ? 1 : d));
			else if (owner == i) step(i, -px[i], s * LEN - pz[i], m);
			else step(i, ball[0] - px[i], ball[2] - pz[i], m);
			if (!hum) { if (owner == i && fabsf(s * LEN - pz[i]) < 250) shoot(i, 12 + 6 * diff); }
			else if (push[t]) { if (force[t] < 30) force[t]++; }
			else if (force[t]) { if (owner == i) shoot(i, force[t]); force[t] = 0; }
		} else if (i == ctl[t] && t == side && state != HALFTIME) step(i, ball[0] - px[i], ball[2] - pz[i], 140 * T);
		else step(i, bx[i] - px[i], clampf(bz[i] + .6f * ball[2], 640) - pz[i], 90 * T);
	}
}

static void play(void) {
	int i, t, k;
	float r;
	if (owner >= 0) {
		ball[0] = px[owner] + fx[owner] * 8; ball[2] = pz[owner] + fz[owner] * 8; ball[1] = 0;
	} else {
		for (i = 0; i < 3; i++) ball[i] += bv[i] * T;
		bv[1] -= 500 * T;
		if (ball[1] <= 0) {
			ball[1] = 0; bv[1] = bv[1] < -30 ? -bv[1] * .5f : 0;
			bv[0] *= 1 - .8f * T; bv[2] *= 1 - .8f * T;
		}
	}
	freeT += T; ownT += T;
	for (i = 0; i < 22; i++) {
		t = team(i); k = keeper(i); r = k ? 14 : 12;
		if (owner >= 0 && team(owner) == t) continue;
		if ((down[i] <= 0 && dist2(i) < r * r && ball[1] < (k ? BAR : 20) && (owner < 0 ? freeT > .15f : k || ownT > .5f)) || (k && hand[t] && owner < 0)) {
			if (k || owner >= 0) coll = 1; /* a save or a tackle: the tackled player falls for 1 s */
			if (owner >= 0) down[owner] = 1;
			owner = i; ownT = 0; last = t;
			break;
		}
	}
	if (fabsf(ball[2]) > LEN) {
		int d = ball[2] > 0;
		float g = d ? 1 : -1;
		if (fabsf(ball[0]) < POST && ball[1] < BAR) goals[!d]++, coll = 2, restart(GOAL, ball[0], g * (LEN + 15), d);
		else if (last == d) restart(CORNER, ball[0] > 0 ? WID - 10 : 10 - WID, g * (LEN - 5), !d);
		else restart(GOALKICK, ball[0] > 0 ? 50 : -50, g * (LEN - 60), d);
	} else if (fabsf(ball[0]) > WID) restart(THROWIN, ball[0] > 0 ? WID - 2 : 2 - WID, ball[2], !last);
}

void updateState(void) {
	int i, t;
	coll = -1;
	if (state == END) return;
	players();
	if (state == PLAYING) {
		play();
		if ((ms += msStep) >= 2700000 && !half) ms = 2700000, half = 1, restart(HALFTIME, 0, 0, 1);
		else if (ms >= 5400000) ms = 5400000, state = END;
	} else if ((timer -= T) <= 0) {
		if (state == GOAL || state == HALFTIME) restart(START, 0, 0, side);
		else {
			i = nearest(side);
			px[i] = ball[0]; pz[i] = ball[2] - sgn(side) * 8; fx[i] = 0; fz[i] = sgn(side);
			owner = i; ownT = 0; last = side; state = PLAYING;
		}
	}
	step(22, ball[0] + 80 - px[22], ball[2] - 60 - pz[22], 110 * T);
	step(23, -WID - 20 - px[23], fminf(ball[2], 0) - pz[23], 110 * T);
	step(24, WID + 20 - px[24], fmaxf(ball[2], 0) - pz[24], 110 * T);
	for (i = 0; i < N; i++) {
		t = team(i);
		if (i > 21) st[i] = moved[i];
		else if (keeper(i)) st[i] = owner == i ? 1 : kick[i] > 0 ? 7 : state == GOAL ? (t == side ? 12 : 11) : moved[i] ? 10 : 0;
		else st[i] = down[i] > 0 ? 6 : kick[i] > 0 ? 3 : state == GOAL && t != side ? 5 : owner == i ? 9 + moved[i] : moved[i];
		kick[i] -= T; down[i] -= T;
	}
}

/* 25 puppets (x, z, look-at x, look-at z), the ball (x, height, z) at 100..102, then the arrows over
   each side's controlled player (x, z, look-at x, look-at z) at 103..106 (home) and 107..110. */
int getState(float *p, int *s) {
	int i, c;
	for (i = 0; i < N; i++) {
		p[4 * i] = px[i]; p[4 * i + 1] = pz[i]; p[4 * i + 2] = px[i] + fx[i] * 10; p[4 * i + 3] = pz[i] + fz[i] * 10;
		s[i] = st[i];
	}
	memcpy(p + 100, ball, sizeof ball);
	for (i = 0; i < 2; i++) {
		c = ctl[i];
		p[103 + 4 * i] = px[c]; p[104 + 4 * i] = pz[c]; p[105 + 4 * i] = px[c] + fx[c] * 20; p[106 + 4 * i] = pz[c] + fz[c] * 20;
	}
	return state;
}

int getOnlineState(float *p, int *s) { return getState(p, s); }
int getMatchTime(void) { return (int)ms; }
int getLocalGoals(void) { return goals[0]; }
int getVisitorGoals(void) { return goals[1]; }
int getForceStatus(void) { return force[0]; }
int collisionType(void) { return coll; }
void release(int timeWait) {}
void closeLibrary(int online) {}
