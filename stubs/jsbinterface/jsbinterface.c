/*
 * jsbinterface.c - stand-in for the game's native jsbinterface plug-in (its wrapper around the
 * JSBSim flight-dynamics library), which cannot be had here.
 *
 * This is a plain point-mass model written from what the game's scripts (src/) write and read.
 * It is not a port of any flight-dynamics library: every output is computed here from the inputs
 * and from the small aircraft data file.
 *
 * Conventions:
 * - Flat earth, 110574 m per degree on both axes: north m = lat * 110574, east m = lon * 110574.
 *   Altitudes in ft. Terrain comes from the game's AGL callback (terrain = alt - agl).
 * - Heading 0 = north, +pi/2 = east; pitch positive = nose up; roll positive = right wing down.
 * - fcs/elevator-cmd-norm: positive = stick forward = nose down, negative = pull back = nose up
 *   (the game's up arrow / stick up gives +1, as in a classic sim).
 * - fcs/aileron-cmd-norm positive = roll right; fcs/rudder-cmd-norm positive = yaw left (the game
 *   sends rudder = -taxi/5); fcs/steer-cmd-norm positive = turn right on the ground.
 * - Properties: one table; every written path is stored, outputs are written after each step.
 *
 * Data file <assets>/<root>/aircraft/<name>/<name>.xml, e.g.
 *   <aircraft name="c172"><mass lbs="2300"/><stall kts="48"/>
 *   <engine kind="piston" count="1" hp="160"/><tanks count="2" lbs="168"/>
 *   <gear units="3" height="4.5"/></aircraft>
 * kind is piston, turbine (thrust as lbf="...") or turboprop (hp="..."); tanks lbs is per tank.
 */
#include <ctype.h>
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define PI 3.14159265358979323846
#define MPD 110574.0		/* metres per degree */
#define FTM 3.28084		/* ft per metre */
#define G 32.174		/* ft/s^2 */
#define KTS 1.68781		/* fps per knot */
#define SOUND 1116.45		/* fps */
#define ASTALL 0.26		/* stall angle of attack, rad */
#define CD0 0.016		/* drag/weight at the stall speed, clean */
#define CDI 0.156		/* induced drag/weight at the stall speed and 1 g */
#define PITCHMAX 1.05		/* 60 deg */
#define BANKMAX 1.31		/* 75 deg */
#define GROUNDPITCH 0.21	/* 12 deg, the most the nose can rise on the wheels */
#define SUBSTEP (1.0 / 120.0)
#define MAXE 4
#define MAXT 8
#define MAXG 8
#define NPROP 1024
#define NAMELEN 64

enum { PISTON, TURBINE, TURBOPROP };

/* ---- property table ---- */

static struct {
	char name[NAMELEN];
	double v;
	int used;
} tab[NPROP];

static int slot(const char *path, int create)
{
	unsigned h = 2166136261u;
	const char *c;
	int i, n;

	if (!path || strlen(path) >= NAMELEN)
		return -1;
	for (c = path; *c; c++)
		h = (h ^ (unsigned char)*c) * 16777619u;
	for (n = 0, i = h % NPROP; n < NPROP; n++, i = (i + 1) % NPROP) {
		if (!tab[i].used) {
			if (!create)
				return -1;
			tab[i].used = 1;
			strcpy(tab[i].name, path);
			tab[i].v = 0;
			return i;
		}
		if (!strcmp(tab[i].name, path))
			return i;
	}
	return -1;
}

static double get(const char *p)
{
	int i = slot(p, 0);
	return i < 0 ? 0 : tab[i].v;
}

static void put(const char *p, double v)
{
	int i = slot(p, 1);
	if (i >= 0)
		tab[i].v = v;
}

/* indexed path, e.g. ix("propulsion/engine[%d]/n1", 0); one buffer, use one at a time */
static const char *ix(const char *fmt, int i)
{
	static char b[NAMELEN];
	snprintf(b, sizeof b, fmt, i);
	return b;
}

/* ---- model ---- */

static struct {
	int kind, ne, nt, ng;
	double mass, vs, power, cap, gh;	/* lbs, fps, hp or lbf, lbs per tank, ft */
} ac;

static int loaded, inited, held, sel = -1;
static char assets[512], root[256];
static double (*altcb)(double lat, double lon);
static double *(*aglcb)(double lat, double lon, double alt);

/* latched by the starter and magneto commands (see setProperty) */
static int starter[MAXE];
static double magneto[MAXE];

static struct {
	double north, east, alt, terrain;	/* m, m, ft, ft */
	double v, gam, psi, th, ph, p, q;	/* fps, rad, rad/s */
	double nz, wheel;
	int ground, crashed;
	int run[MAXE];
	double rpm[MAXE], n1[MAXE], n2[MAXE], hp[MAXE], thrust[MAXE];
	double thr[MAXE], mix[MAXE], adv[MAXE], fth[MAXE];
	double fuel[MAXT];
	double ail, elev, rud, flap, sbrk, spl, gear, hook, canopy;
	int impact, g10, g20, g40, gbreak;	/* events of the runLoop call with the touchdown */
} s;

static double clampd(double x, double lo, double hi)
{
	return x < lo ? lo : x > hi ? hi : x;
}

/* moves x toward target at most rate*dt */
static double toward(double x, double target, double rate, double dt)
{
	double d = rate * dt;
	return x < target - d ? x + d : x > target + d ? x - d : target;
}

static double wrap2pi(double a)
{
	a = fmod(a, 2 * PI);
	return a < 0 ? a + 2 * PI : a;
}

static double wrappi(double a)
{
	a = wrap2pi(a);
	return a > PI ? a - 2 * PI : a;
}

static double totalfuel(void)
{
	double f = 0;
	int i;

	for (i = 0; i < ac.nt; i++)
		f += s.fuel[i];
	return f;
}

/* asks the game for the ground under the aircraft; no hit (all zero) keeps the last terrain */
static void query(void)
{
	double *r;

	if (!aglcb)
		return;
	r = aglcb(s.north / MPD, s.east / MPD, s.alt);
	if (!r)
		return;
	if (r[4] != 0 || r[5] != 0 || r[6] != 0)
		s.terrain = s.alt - r[0];
	free(r);
}

/* touchdown: Nz = 1 + 0.9 * sink rate (fps); 10 fps gives 10 g, past 50 fps (46 g) it is a crash.
 * impact, the g bands and gear break hold for this runLoop call only; crashed stays until a reset */
static void touchdown(double sink)
{
	if (sink < 0)
		sink = 0;
	s.nz = 1 + 0.9 * sink;
	if (sink >= 10)
		s.impact = s.g10 = s.gbreak = 1;
	if (s.nz >= 20)
		s.g20 = 1;
	if (s.nz >= 40)
		s.g40 = 1;
	if (sink > 50 || s.gear < 1)
		s.crashed = s.impact = 1;
	s.ground = 1;
	s.alt = s.terrain + ac.gh;
	s.v = s.crashed ? 0 : s.v * cos(s.gam);
	s.gam = s.ph = s.p = s.q = 0;
}

static void outputs(void)
{
	double ca = cos(s.th - s.gam), hs = s.v * cos(s.gam);
	double wow = s.ground && s.gear > 0.99, fuel = totalfuel();
	int i;

	put("position/lat-gc-deg", s.north / MPD);
	put("position/long-gc-deg", s.east / MPD);
	put("position/h-sl-ft", s.alt);
	put("position/geod-alt-ft", s.alt);
	put("position/h-agl-ft", s.alt - s.terrain);
	put("position/terrain-elevation-asl-ft", s.terrain);
	put("attitude/phi-rad", s.ph);
	put("attitude/roll-rad", s.ph);
	put("attitude/theta-rad", s.th);
	put("attitude/pitch-rad", s.th);
	put("attitude/psi-rad", s.psi);
	put("attitude/heading-true-rad", s.psi);
	put("velocities/u-fps", s.ground ? s.v : s.v * ca);
	put("velocities/vt-fps", s.v);
	put("velocities/vc-fps", s.v);
	put("velocities/vc-kts", s.v / KTS);
	put("velocities/mach", s.v / SOUND);
	put("velocities/v-north-fps", hs * cos(s.psi));
	put("velocities/v-east-fps", hs * sin(s.psi));
	put("velocities/v-down-fps", -s.v * sin(s.gam));
	put("accelerations/Nz", s.nz);

	put("fcs/left-aileron-pos-norm", s.ail);
	put("fcs/right-aileron-pos-norm", -s.ail);
	put("fcs/elevator-pos-norm", s.elev);
	put("fcs/rudder-pos-norm", s.rud);
	put("fcs/flap-pos-norm", s.flap);
	put("fcs/speedbrake-pos-norm", s.sbrk);
	put("fcs/spoiler-pos-norm", s.spl);
	put("fcs/hook-pos-norm", s.hook);
	put("fcs/canopy-pos-norm", s.canopy);
	put("gear/tailhook-pos-norm", s.hook);
	put("gear/gear-pos-norm", s.gear);
	put("fcs/gear-wow", wow);
	for (i = 0; i < ac.ng; i++) {
		put(ix("gear/unit[%d]/WOW", i), wow);
		put(ix("gear/unit[%d]/z-position", i), ac.gh * s.gear);
		put(ix("gear/unit[%d]/wheel-speed-fps", i), s.wheel);
	}

	for (i = 0; i < ac.ne; i++) {
		put(ix("fcs/throttle-pos-norm[%d]", i), s.thr[i]);
		put(ix("fcs/mixture-pos-norm[%d]", i), s.mix[i]);
		put(ix("fcs/advance-pos-norm[%d]", i), s.adv[i]);
		put(ix("fcs/feather-pos-norm[%d]", i), s.fth[i]);
		put(ix("propulsion/engine[%d]/thrust-lbs", i), s.thrust[i]);
		if (ac.kind == PISTON) {
			put(ix("propulsion/engine[%d]/propeller-rpm", i), s.rpm[i]);
			put(ix("propulsion/engine[%d]/power-hp", i), s.hp[i]);
			continue;
		}
		put(ix("propulsion/engine[%d]/n1", i), s.n1[i]);
		put(ix("propulsion/engine[%d]/n2", i), s.n2[i]);
		if (ac.kind == TURBOPROP) {
			put(ix("propulsion/engine[%d]/engine-rpm", i), 138.2 * s.n2[i]);
			put(ix("propulsion/engine[%d]/propeller-rpm", i), 10.2 * s.n1[i]);
			put(ix("propulsion/engine[%d]/power-hp", i), s.hp[i]);
		}
	}
	for (i = 0; i < ac.nt; i++)
		put(ix("propulsion/tank[%d]/contents-lbs", i), s.fuel[i]);
	put("propulsion/total-fuel-lbs", fuel);

	put("systems/stall-warn-norm", !s.ground && !s.crashed && s.v < ac.vs / sqrt(1 + 0.3 * s.flap));
	put("systems/crash-detect/impact", s.impact);
	put("systems/crash-detect/over-10g", s.g10);
	put("systems/crash-detect/over-20g", s.g20);
	put("systems/crash-detect/over-40g", s.g40);
	put("systems/crash-detect/gear-break", s.gbreak);
	put("systems/crash-detect/crashed", s.crashed);
}

/* surfaces, throttles, gear, hook and canopy move toward their commands at finite rates */
static void controls(double h)
{
	int i;

	s.ail = toward(s.ail, clampd(get("fcs/aileron-cmd-norm"), -1, 1), 2, h);
	s.elev = toward(s.elev, clampd(get("fcs/elevator-cmd-norm"), -1, 1), 2, h);
	s.rud = toward(s.rud, clampd(get("fcs/rudder-cmd-norm"), -1, 1), 2, h);
	s.flap = toward(s.flap, clampd(get("fcs/flap-cmd-norm"), 0, 1), 0.25, h);
	s.sbrk = toward(s.sbrk, clampd(get("fcs/speedbrake-cmd-norm"), 0, 1), 1, h);
	s.spl = toward(s.spl, clampd(get("fcs/spoiler-cmd-norm"), 0, 1), 1, h);
	if (!s.ground)	/* the gear cannot fold while the wheels carry the aircraft */
		s.gear = toward(s.gear, clampd(get("gear/gear-cmd-norm"), 0, 1), 0.2, h);
	s.hook = toward(s.hook, get("fcs/hook-engage") > 0.5, 0.5, h);
	s.canopy = toward(s.canopy, get("fcs/canopy-engage") > 0.5, 0.25, h);
	for (i = 0; i < ac.ne; i++) {
		s.thr[i] = toward(s.thr[i], clampd(get(ix("fcs/throttle-cmd-norm[%d]", i)), 0, 1), 2, h);
		s.mix[i] = toward(s.mix[i], clampd(get(ix("fcs/mixture-cmd-norm[%d]", i)), 0, 1), 2, h);
		s.adv[i] = toward(s.adv[i], clampd(get(ix("fcs/advance-cmd-norm[%d]", i)), 0, 1), 2, h);
		s.fth[i] = toward(s.fth[i], clampd(get(ix("fcs/feather-cmd-norm[%d]", i)), 0, 1), 2, h);
	}
}

/* engines and fuel; returns the total thrust in lbf */
static double engines(double h)
{
	double fuel = totalfuel(), burn = 0, total = 0, f, need;
	int cut = get("propulsion/cutoff_cmd") > 0.5, i, n;

	for (i = 0; i < ac.ne; i++) {
		if (ac.kind == PISTON) {
			/* runs with magnetos, mixture and fuel; the starter kicks it into life */
			if (magneto[i] < 1 || get(ix("fcs/mixture-cmd-norm[%d]", i)) <= 0.3 || fuel <= 0)
				s.run[i] = 0;
			else if (starter[i])
				s.run[i] = 1;
			s.rpm[i] = toward(s.rpm[i], s.run[i] ? 600 + 2100 * s.thr[i] : 0, 1000, h);
			s.hp[i] = s.run[i] ? ac.power * clampd((s.rpm[i] - 500) / 2200, 0, 1) : 0;
			s.thrust[i] = s.hp[i] * 550 * 0.8 / fmax(s.v, 150);
			if (s.run[i])
				burn += 0.5 * fmax(s.hp[i], 0.1 * ac.power) / 3600;
			continue;
		}
		/* turbine and turboprop: the starter cranks n2 to 25; fuel on (cutoff off) lights it
		 * past 20; running it spools toward 60 (idle) to 100 (full throttle) */
		if (cut || fuel <= 0)
			s.run[i] = 0;
		else if (starter[i] && s.n2[i] >= 20)
			s.run[i] = 1;
		s.n2[i] = toward(s.n2[i], s.run[i] ? 60 + 40 * s.thr[i] : starter[i] ? 25 : 0,
			s.run[i] ? 12 : 10, h);
		s.n1[i] += (s.n2[i] - s.n1[i]) * fmin(1, h / 0.5);
		f = clampd((s.n1[i] - 50) / 50, 0, 1);
		f *= f;
		if (ac.kind == TURBINE) {
			s.thrust[i] = ac.power * f;
			if (s.run[i])
				burn += 0.8 * fmax(s.thrust[i], 0.05 * ac.power) / 3600;
		} else {
			s.hp[i] = ac.power * f;
			s.thrust[i] = s.hp[i] * 550 * 0.8 / fmax(s.v, 150);
			if (s.run[i])
				burn += 0.5 * fmax(s.hp[i], 0.1 * ac.power) / 3600;
		}
	}
	for (i = 0; i < ac.ne; i++)
		total += s.thrust[i];

	if (get("propulsion/fuel_dump") > 0.5)
		for (i = 0; i < ac.nt; i++)
			s.fuel[i] = fmax(0, s.fuel[i] - 0.02 * ac.cap * h);
	/* burn evenly from the tanks that still hold fuel */
	for (need = burn * h; need > 1e-9; ) {
		for (n = 0, i = 0; i < ac.nt; i++)
			n += s.fuel[i] > 0;
		if (!n)
			break;
		f = need / n;
		for (i = 0; i < ac.nt; i++) {
			if (s.fuel[i] <= 0)
				continue;
			need -= fmin(f, s.fuel[i]);
			s.fuel[i] = fmax(0, s.fuel[i] - f);
		}
	}
	return total;
}

static void step(double h)
{
	double W = ac.mass, r = s.v / ac.vs, alpha = s.th - s.gam, thrust, clmax, clraw, n, drag;
	double eff, brake, fric, ve, hs;

	controls(h);
	thrust = engines(h);
	if (s.crashed) {	/* a wreck does not move */
		s.v = s.gam = s.p = s.q = 0;
		s.nz = 1;
		return;
	}

	/* lift as a load factor: (speed / stall speed)^2 times a lift ratio that tops out at the
	 * stall angle, so below the stall speed there is less than 1 g and the aircraft sinks */
	clmax = 1 + 0.3 * s.flap;
	clraw = (alpha + 0.07 * s.flap) / ASTALL;
	n = clampd(r * r * clampd(clraw, -1, clmax) * (1 - 0.3 * s.spl), -3, 6);
	drag = W * (CD0 * (1 + s.flap + 1.5 * s.sbrk + 0.8 * s.spl) * r * r
		+ CDI * n * n / fmax(r * r, 1e-6));

	if (s.ground) {
		/* back stick raises the nose once there is speed; lift-off when lift passes weight */
		eff = clampd(r * r, 0, 1);
		s.th = toward(s.th, clampd(-s.elev, 0, 1) * GROUNDPITCH * eff, 0.15, h);
		s.ph = s.gam = s.p = s.q = 0;
		brake = fmax(0.5 * (get("fcs/left-brake-cmd-norm") + get("fcs/right-brake-cmd-norm")),
			get("fcs/center-brake-cmd-norm"));
		fric = W * fmax(0, 1 - n) * (0.02 + 0.5 * clampd(brake, 0, 1));
		s.v = fmax(0, s.v + G * (thrust - drag - fric) / W * h);
		s.psi += clampd(get("fcs/steer-cmd-norm"), -1, 1) * fmin(0.03 * s.v, 0.5) * h;
		s.nz = 1;
		if (n >= 1)
			s.ground = 0;
	} else {
		/* pitch rate from elevator, roll rate from ailerons (weak levelling), the nose drops
		 * when stalled; turn from bank and rudder; path angle from lift against gravity */
		eff = clampd(r, 0.2, 1);
		ve = fmax(s.v, 30);
		s.q += (-s.elev * 0.35 * eff - (clraw > clmax ? 2 * (clraw - clmax) * ASTALL : 0) - s.q)
			* fmin(1, h / 0.3);
		s.p += (s.ail * 1.2 * eff - 0.1 * s.ph - s.p) * fmin(1, h / 0.3);
		s.th = clampd(s.th + s.q * h, -PITCHMAX, PITCHMAX);
		s.ph = clampd(s.ph + s.p * h, -BANKMAX, BANKMAX);
		s.gam = clampd(s.gam + G / ve * (n * cos(s.ph) - cos(s.gam)) * h, -1.4, 1.4);
		s.psi += (G * n * sin(s.ph) / (ve * cos(s.gam)) - s.rud * 0.2 * eff) * h;
		s.v = fmax(0, s.v + G * ((thrust - drag) / W - sin(s.gam)) * h);
		s.nz = n;
	}
	s.psi = wrap2pi(s.psi);

	hs = s.v * cos(s.gam);
	s.north += hs * cos(s.psi) * h / FTM;
	s.east += hs * sin(s.psi) * h / FTM;
	if (!s.ground)
		s.alt += s.v * sin(s.gam) * h;
	query();
	if (s.ground)
		s.alt = s.terrain + ac.gh;
	else if (s.alt - s.terrain < ac.gh - 0.01 || (s.alt - s.terrain <= ac.gh && s.gam < 0))
		touchdown(-s.v * sin(s.gam));
	s.wheel = s.ground ? s.v : s.wheel * (1 - fmin(1, 0.5 * h));
}

/* starts the model at the ic values (ic/lat-gc-deg and the rest) */
static void start(void)
{
	double lat = get("ic/lat-gc-deg"), lon = get("ic/long-gc-deg"), h = get("ic/h-sl-ft");
	double u = get("ic/u-fps"), v = get("ic/v-fps"), w = get("ic/w-fps"), a;
	int i;

	if (altcb) {	/* the game's own idea of the altitude; used when no ic altitude was set */
		a = altcb(lat, lon);
		if (slot("ic/h-sl-ft", 0) < 0)
			h = a;
		else if (fabs(a - h) > 1)
			fprintf(stderr, "jsbinterface: ic/h-sl-ft %.1f ft, altitude callback %.1f ft\n", h, a);
	}
	memset(&s, 0, sizeof s);
	s.north = lat * MPD;
	s.east = lon * MPD;
	s.alt = h;
	s.psi = wrap2pi(get("ic/psi-true-rad"));
	s.gear = 1;
	s.nz = 1;
	for (i = 0; i < ac.nt; i++)
		s.fuel[i] = ac.cap;
	query();
	if (s.alt - s.terrain <= ac.gh + 2) {	/* on the wheels, at rest */
		s.ground = 1;
		s.alt = s.terrain + ac.gh;
	} else {
		s.th = clampd(wrappi(get("ic/theta-rad")), -PITCHMAX, PITCHMAX);
		s.ph = clampd(wrappi(get("ic/phi-rad")), -BANKMAX, BANKMAX);
		s.v = sqrt(u * u + v * v + w * w);
		s.gam = clampd(s.th - (u > 0 ? atan2(w, u) : 0), -1.4, 1.4);
	}
}

/* ---- data file ---- */

/* value of attribute key in the first <tag ...> element, or NULL */
static const char *attr(const char *buf, const char *tag, const char *key)
{
	static char val[64];
	size_t tl = strlen(tag), kl = strlen(key), n;
	const char *p = buf, *e, *q;

	while ((p = strchr(p, '<')) != NULL) {
		p++;
		if (!strncmp(p, tag, tl) && isspace((unsigned char)p[tl]))
			break;
	}
	if (!p || !(e = strchr(p, '>')))
		return NULL;
	for (q = p + tl; (q = strstr(q, key)) != NULL && q < e; q += kl)
		if (isspace((unsigned char)q[-1]) && q[kl] == '=' && (q[kl + 1] == '"' || q[kl + 1] == '\''))
			break;
	if (!q || q >= e)
		return NULL;
	q += kl + 2;
	n = strcspn(q, "\"'");
	if (n >= sizeof val || q + n > e)
		return NULL;
	memcpy(val, q, n);
	val[n] = 0;
	return val;
}

/* positive number attribute; returns 0 when missing or bad */
static int num(const char *buf, const char *tag, const char *key, double *v)
{
	const char *a = attr(buf, tag, key);
	char *end;

	if (!a)
		return 0;
	*v = strtod(a, &end);
	return end != a && *end == 0 && *v > 0;
}

/* ---- exports ---- */

void setupAltCallback(double (*cb)(double lat, double lon))
{
	altcb = cb;
}

void setupAGLCallback(double *(*cb)(double lat, double lon, double alt))
{
	aglcb = cb;
}

void initAssetManager(const char *assetsPath)
{
	snprintf(assets, sizeof assets, "%s", assetsPath ? assetsPath : "");
}

void setRootDir(const char *dir)
{
	snprintf(root, sizeof root, "%s", dir ? dir : "");
}

void terminate(void)
{
	memset(tab, 0, sizeof tab);
	memset(&s, 0, sizeof s);
	memset(&ac, 0, sizeof ac);
	memset(starter, 0, sizeof starter);
	memset(magneto, 0, sizeof magneto);
	loaded = inited = 0;
	sel = -1;
}

int load(const char *name)
{
	static char buf[8192];
	char path[1024];
	const char *bad = NULL;
	char kind[16];
	double ne, nt, ng;
	size_t len;
	FILE *f;

	terminate();
	if (!name || !*name || strchr(name, '/')) {
		fprintf(stderr, "jsbinterface: bad model name\n");
		return 0;
	}
	snprintf(path, sizeof path, "%s%s%s%saircraft/%s/%s.xml", assets, *assets ? "/" : "",
		root, *root ? "/" : "", name, name);
	if (!(f = fopen(path, "rb"))) {
		fprintf(stderr, "jsbinterface: cannot open model file %s\n", path);
		return 0;
	}
	len = fread(buf, 1, sizeof buf - 1, f);
	fclose(f);
	buf[len] = 0;
	snprintf(kind, sizeof kind, "%s", attr(buf, "engine", "kind") ? attr(buf, "engine", "kind") : "");
	if (!strstr(buf, "<aircraft"))
		bad = "aircraft";
	else if (!num(buf, "mass", "lbs", &ac.mass))
		bad = "mass lbs";
	else if (!num(buf, "stall", "kts", &ac.vs))
		bad = "stall kts";
	else if ((strcmp(kind, "piston") && strcmp(kind, "turbine") && strcmp(kind, "turboprop")))
		bad = "engine kind";
	else if (!strcmp(kind, "turbine") ? !num(buf, "engine", "lbf", &ac.power) : !num(buf, "engine", "hp", &ac.power))
		bad = "engine hp/lbf";
	else if (!num(buf, "engine", "count", &ne) || ne > MAXE || ne != floor(ne))
		bad = "engine count";
	else if (!num(buf, "tanks", "count", &nt) || nt > MAXT || nt != floor(nt))
		bad = "tanks count";
	else if (!num(buf, "tanks", "lbs", &ac.cap))
		bad = "tanks lbs";
	else if (!num(buf, "gear", "units", &ng) || ng > MAXG || ng != floor(ng))
		bad = "gear units";
	else if (!num(buf, "gear", "height", &ac.gh))
		bad = "gear height";
	if (bad) {
		fprintf(stderr, "jsbinterface: invalid model file %s (%s)\n", path, bad);
		memset(&ac, 0, sizeof ac);
		return 0;
	}
	ac.kind = !strcmp(kind, "piston") ? PISTON : !strcmp(kind, "turbine") ? TURBINE : TURBOPROP;
	ac.ne = (int)ne;
	ac.nt = (int)nt;
	ac.ng = (int)ng;
	ac.vs *= KTS;
	loaded = 1;
	put("gear/gear-cmd-norm", 1);
	put("propulsion/active_engine", -1);
	return 1;
}

int initialize(int mode)
{
	(void)mode;
	if (!loaded)
		return 0;
	start();
	inited = 1;
	outputs();
	return 1;
}

void runLoop(float dt)
{
	double peak = 1;
	int i, n;

	if (!inited || held || !(dt > 0))
		return;
	if (dt > 10)
		dt = 10;
	n = (int)ceil(dt / SUBSTEP - 1e-9);
	s.impact = s.g10 = s.g20 = s.g40 = s.gbreak = 0;
	for (i = 0; i < n; i++) {
		step(dt / n);
		if (fabs(s.nz) > fabs(peak))
			peak = s.nz;
	}
	s.nz = peak;	/* a touchdown spike stays visible for the whole call */
	outputs();
}

void hold(int h)
{
	held = h != 0;
}

double getProperty(const char *path)
{
	return get(path);
}

/*
 * Stores the value; a few command paths also act when written:
 * - propulsion/active_engine >= 0 selects the engine that the following magneto and starter
 *   commands act on; the starter command uses the selection up, after which commands act on
 *   every engine again (default -1 = all engines).
 * - propulsion/set-running, propulsion/refuel, simulation/reset and simulation/do_simple_trim
 *   act once per write of a true value.
 */
void setProperty(const char *path, double v)
{
	int i;

	if (!path)
		return;
	put(path, v);
	if (!loaded)
		return;
	if (!strcmp(path, "propulsion/active_engine")) {
		sel = v >= 0 && v < ac.ne ? (int)v : -1;
	} else if (!strcmp(path, "propulsion/magneto_cmd")) {
		for (i = 0; i < ac.ne; i++)
			if (sel < 0 || sel == i)
				magneto[i] = v;
	} else if (!strcmp(path, "propulsion/starter_cmd")) {
		for (i = 0; i < ac.ne; i++)
			if (sel < 0 || sel == i)
				starter[i] = v > 0.5;
		sel = -1;
	} else if (v <= 0.5) {
		return;
	} else if (!strcmp(path, "propulsion/set-running")) {
		for (i = 0; i < ac.ne; i++) {
			s.run[i] = 1;
			magneto[i] = 3;
			if (get(ix("fcs/mixture-cmd-norm[%d]", i)) <= 0.3)
				put(ix("fcs/mixture-cmd-norm[%d]", i), 1);
			s.rpm[i] = fmax(s.rpm[i], 600);
			s.n1[i] = fmax(s.n1[i], 60);
			s.n2[i] = fmax(s.n2[i], 60);
		}
		put("propulsion/cutoff_cmd", 0);
	} else if (!strcmp(path, "propulsion/refuel")) {
		for (i = 0; i < ac.nt; i++)
			s.fuel[i] = ac.cap;
	} else if (!strcmp(path, "simulation/reset") && inited) {
		start();
	} else if (!strcmp(path, "simulation/do_simple_trim")) {
		s.p = s.q = 0;
	} else {
		return;
	}
	if (inited)
		outputs();
}
