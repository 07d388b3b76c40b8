/*
 * The chain document behind every doc_* and enum_* extern in src/Module1.cs: the children
 * (presets), repeatchain, undo and redo, and the chain text format read and written by open,
 * save, import, copy and paste. ../shared/design.md is the contract.
 */
#include <errno.h>
#include <limits.h>
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* The preset fields: one table each for text, double and int values. */
#define TEXT_FIELDS(X) X(name) X(comment) X(harmonictype) X(sortfrequencies) X(runfrom) \
	X(runto) X(wobble_amp) X(wobble_freq) X(wobble_harm)
#define DOUBLE_FIELDS(X) X(amplitude) X(amplitude2) X(duty) X(dwellmultiplier) \
	X(frequencymultiplier) X(gate) X(out1fixedhz) X(out2constant) X(out2factor) X(phase1) \
	X(phase2) X(ramp) X(runfor) X(shadowconstant) X(shadowfactor) X(spacerfreq) \
	X(wobble_amp_percent) X(wobble_freq_percent)
#define INT_FIELDS(X) X(freqmax1) X(freqmax2) X(freqmin1) X(freqmin2) X(offset1) X(offset2) \
	X(reducelimit) X(spacerdwell) X(wobble_amp_steps) X(wobble_freq_steps) \
	X(applydisintegrative) X(gate1) X(gate2) X(lock) X(modulate) X(out1fixed) X(out2follow) \
	X(out2subtract) X(ramp1) X(ramp2) X(reduce) X(removeduplicate) X(repeatsequence) \
	X(shadowgen) X(spacercheck) X(stopwhencomplete) X(swapfreqamp) X(swapwaveformtime)

#define INDEX(k) F_##k,
#define KEY(k) #k,
enum { TEXT_FIELDS(INDEX) F_time, NTEXT };
enum { DOUBLE_FIELDS(INDEX) NDOUBLE };
enum { INT_FIELDS(INDEX) NINT };
static const char *text_keys[] = { TEXT_FIELDS(KEY) "time" };
static const char *double_keys[] = { DOUBLE_FIELDS(KEY) };
static const char *int_keys[] = { INT_FIELDS(KEY) };

typedef struct Preset
{
	char *text[NTEXT];	/* NULL reads as "" */
	double dbl[NDOUBLE];
	int num[NINT];
} Preset;

/* A whole chain: what an undo step restores. */
typedef struct Chain
{
	Preset **kids;
	int count;
	int repeatchain;
} Chain;

typedef struct Step
{
	Chain chain;		/* the chain to go back to */
	int *sel[2];		/* the selection that undo [0] and redo [1] restore */
	int nsel[2];
	struct Step *next;
} Step;

typedef struct Doc
{
	char *base;
	char *filename;
	Chain chain;
	Step *undo;
	Step *redo;
	int *appsel;
	int nappsel;
	char *ret;		/* the last string handed out */
} Doc;

typedef struct DocEnum
{
	char **names;
	int count;
	int pos;
} DocEnum;

static char *dupstr(const char *s)
{
	size_t len = strlen(s) + 1;
	char *copy = malloc(len);

	memcpy(copy, s, len);
	return copy;
}

static const char *text_of(const Preset *p, int f)
{
	return p->text[f] ? p->text[f] : "";
}

static void preset_free(Preset *p)
{
	int f;

	for (f = 0; f < NTEXT; f++)
		free(p->text[f]);
	free(p);
}

static Preset *preset_copy(const Preset *p)
{
	Preset *copy = malloc(sizeof(Preset));
	int f;

	*copy = *p;
	for (f = 0; f < NTEXT; f++)
		copy->text[f] = p->text[f] ? dupstr(p->text[f]) : NULL;
	return copy;
}

static void chain_clear(Chain *c)
{
	int i;

	for (i = 0; i < c->count; i++)
		preset_free(c->kids[i]);
	free(c->kids);
	c->kids = NULL;
	c->count = 0;
}

static Chain chain_copy(const Chain *c)
{
	Chain copy = { malloc(sizeof(Preset *) * (c->count + 1)), c->count, c->repeatchain };
	int i;

	for (i = 0; i < c->count; i++)
		copy.kids[i] = preset_copy(c->kids[i]);
	return copy;
}

/* Puts n presets at row pos; the chain takes them over. */
static void chain_insert(Chain *c, int pos, Preset **add, int n)
{
	c->kids = realloc(c->kids, sizeof(Preset *) * (c->count + n + 1));
	memmove(c->kids + pos + n, c->kids + pos, sizeof(Preset *) * (c->count - pos));
	memcpy(c->kids + pos, add, sizeof(Preset *) * n);
	c->count += n;
}

static int *selcopy(const int *sel, int n)
{
	int *copy = malloc(sizeof(int) * (n + 1));

	if (n > 0)
		memcpy(copy, sel, sizeof(int) * n);
	return copy;
}

static void steps_free(Step **top)
{
	while (*top)
	{
		Step *s = *top;

		*top = s->next;
		chain_clear(&s->chain);
		free(s->sel[0]);
		free(s->sel[1]);
		free(s);
	}
}

static void push_step(Step **top, const Chain *c, const int *sel, int n)
{
	Step *s = calloc(1, sizeof(Step));

	s->chain = chain_copy(c);
	s->sel[0] = selcopy(sel, n);
	s->nsel[0] = n;
	s->next = *top;
	*top = s;
}

/* Records the chain as it is now as one undo step; a new change clears the redo stack. */
static void begin_change(Doc *d, const int *sel, int n)
{
	push_step(&d->undo, &d->chain, sel, n);
	steps_free(&d->redo);
}

static void set_appsel(Doc *d, const int *sel, int n)
{
	free(d->appsel);
	d->appsel = selcopy(sel, n);
	d->nappsel = n;
}

static const char *keep(Doc *d, const char *s)
{
	char *copy = dupstr(s);

	free(d->ret);
	d->ret = copy;
	return copy;
}

static int valid(const Doc *d, int row)
{
	return row >= 0 && row < d->chain.count;
}

/* The i-th row the shared readers look at: sel[i], or row i itself when doc_X reads every row. */
#define ROW (sel ? sel[i] : i)

/* The value that the selected rows share: NaN, INT_MIN or "" when they differ or none is given. */
static const char *text_shared(Doc *d, int f, const int *sel, int n)
{
	const char *v = NULL;
	int i;

	for (i = 0; i < n; i++)
		if (valid(d, ROW))
		{
			const char *t = text_of(d->chain.kids[ROW], f);

			if (v && strcmp(v, t) != 0)
				return keep(d, "");
			v = t;
		}
	return keep(d, v ? v : "");
}

/* The same for a number: none when the rows differ or no row is given. */
#define SHARED(type, none, value) \
	type v = none; \
	int i, any = 0; \
	for (i = 0; i < n; i++) \
		if (valid(d, ROW)) \
		{ \
			type t = value; \
			if (any && t != v) \
				return none; \
			v = t; \
			any = 1; \
		} \
	return v;

static double double_shared(Doc *d, int f, const int *sel, int n)
{
	SHARED(double, NAN, d->chain.kids[ROW]->dbl[f])
}

static int int_shared(Doc *d, int f, const int *sel, int n)
{
	SHARED(int, INT_MIN, d->chain.kids[ROW]->num[f])
}

/* Setters: count the rows that change; if any, one undo step, then change them. */
#define SETTER(test, assign) \
	int i, changed = 0; \
	for (i = 0; i < n; i++) \
		if (valid(d, sel[i]) && (test)) \
			changed++; \
	if (changed == 0) \
		return 0; \
	begin_change(d, sel, n); \
	for (i = 0; i < n; i++) \
		if (valid(d, sel[i]) && (test)) \
		{ \
			assign; \
		} \
	return changed;

#define P d->chain.kids[sel[i]]
static int set_text(Doc *d, int f, const char *v, const int *sel, int n)
{
	Preset *p;

	if (!v)
		v = "";
	SETTER(strcmp(text_of(P, f), v) != 0, p = P; free(p->text[f]); p->text[f] = dupstr(v))
}

static int set_double(Doc *d, int f, double v, const int *sel, int n)
{
	SETTER(P->dbl[f] != v, P->dbl[f] = v)
}

static int set_int(Doc *d, int f, int v, const int *sel, int n)
{
	SETTER(P->num[f] != v, P->num[f] = v)
}
#undef P

#define TEXT_CALLS(k) \
	const char *doc_##k##children(Doc *d, const int *sel, int n) { return text_shared(d, F_##k, sel, n); } \
	const char *doc_##k(Doc *d) { return text_shared(d, F_##k, NULL, d->chain.count); } \
	int doc_set##k(Doc *d, const char *v, const int *sel, int n) { return set_text(d, F_##k, v, sel, n); }
#define DOUBLE_CALLS(k) \
	double doc_##k##children(Doc *d, const int *sel, int n) { return double_shared(d, F_##k, sel, n); } \
	double doc_##k(Doc *d) { return double_shared(d, F_##k, NULL, d->chain.count); } \
	int doc_set##k(Doc *d, double v, const int *sel, int n) { return set_double(d, F_##k, v, sel, n); }
#define INT_CALLS(k) \
	int doc_##k##children(Doc *d, const int *sel, int n) { return int_shared(d, F_##k, sel, n); } \
	int doc_##k(Doc *d) { return int_shared(d, F_##k, NULL, d->chain.count); } \
	int doc_set##k(Doc *d, int v, const int *sel, int n) { return set_int(d, F_##k, v, sel, n); }

TEXT_FIELDS(TEXT_CALLS)
DOUBLE_FIELDS(DOUBLE_CALLS)
INT_FIELDS(INT_CALLS)

/* time has no setter: it is read only. */
const char *doc_timechildren(Doc *d, const int *sel, int n)
{
	return text_shared(d, F_time, sel, n);
}

const char *doc_time(Doc *d)
{
	return text_shared(d, F_time, NULL, d->chain.count);
}

/* ---- the chain text format ---- */

static void set_key(Preset *p, const char *key, const char *value)
{
	int f;

	for (f = 0; f < NTEXT; f++)
		if (strcmp(key, text_keys[f]) == 0)
		{
			free(p->text[f]);
			p->text[f] = dupstr(value);
			return;
		}
	for (f = 0; f < NDOUBLE; f++)
		if (strcmp(key, double_keys[f]) == 0)
		{
			p->dbl[f] = strtod(value, NULL);
			return;
		}
	for (f = 0; f < NINT; f++)
		if (strcmp(key, int_keys[f]) == 0)
		{
			p->num[f] = (int)strtol(value, NULL, 10);
			return;
		}
}

typedef struct Parsed
{
	Chain chain;		/* the presets and repeatchain */
	Preset *head;		/* the lines before the first [preset], read as a preset */
	int *sel;
	int nsel;
} Parsed;

static void parse_selected(Parsed *r, const char *value)
{
	const char *s = value;
	char *end;

	while (*s)
	{
		long row = strtol(s, &end, 10);

		if (end == s)
			break;
		r->sel = realloc(r->sel, sizeof(int) * (r->nsel + 1));
		r->sel[r->nsel++] = (int)row;
		s = *end == ',' ? end + 1 : end;
	}
}

/* Reads chain text: the presets after each [preset] header, and the chain's own lines. */
static Parsed parse(char *text)
{
	Parsed r = { { NULL, 0, 1 }, calloc(1, sizeof(Preset)), NULL, 0 };
	Preset *cur = NULL;
	char *line = text;

	while (line && *line)
	{
		char *eol = strchr(line, '\n');
		char *eq, *tail;

		if (eol)
			*eol++ = '\0';
		tail = line + strlen(line);
		while (tail > line && (tail[-1] == '\r' || tail[-1] == ' ' || tail[-1] == '\t'))
			*--tail = '\0';
		if (strcmp(line, "[preset]") == 0)
		{
			cur = calloc(1, sizeof(Preset));
			chain_insert(&r.chain, r.chain.count, &cur, 1);
		}
		else if ((eq = strchr(line, '=')) != NULL)
		{
			*eq = '\0';
			if (cur)
				set_key(cur, line, eq + 1);
			else
			{
				if (strcmp(line, "repeatchain") == 0)
					r.chain.repeatchain = atoi(eq + 1);
				else if (strcmp(line, "selected") == 0)
					parse_selected(&r, eq + 1);
				set_key(r.head, line, eq + 1);
			}
		}
		line = eol;
	}
	return r;
}

static void parsed_free(Parsed *r)
{
	chain_clear(&r->chain);
	if (r->head)
		preset_free(r->head);
	free(r->sel);
}

typedef struct Buf
{
	char *s;
	size_t len, cap;
} Buf;

static void put(Buf *b, const char *s)
{
	size_t n = strlen(s);

	if (b->len + n + 1 > b->cap)
	{
		b->cap = (b->len + n + 1) * 2;
		b->s = realloc(b->s, b->cap);
	}
	memcpy(b->s + b->len, s, n + 1);
	b->len += n;
}

/* Writes one [preset] section; a value that is still "" or 0 is left out. */
static void write_preset(Buf *b, const Preset *p)
{
	char line[64];
	int f;

	put(b, "[preset]\n");
	for (f = 0; f < NTEXT; f++)
		if (*text_of(p, f))
		{
			put(b, text_keys[f]);
			put(b, "=");
			put(b, p->text[f]);
			put(b, "\n");
		}
	for (f = 0; f < NDOUBLE; f++)
		if (p->dbl[f] != 0)
		{
			snprintf(line, sizeof line, "%s=%.15g\n", double_keys[f], p->dbl[f]);
			put(b, line);
		}
	for (f = 0; f < NINT; f++)
		if (p->num[f] != 0)
		{
			snprintf(line, sizeof line, "%s=%d\n", int_keys[f], p->num[f]);
			put(b, line);
		}
}

static char *path_of(const Doc *d, const char *file)
{
	char *path;

	if (file[0] == '/' || !*d->base)
		return dupstr(file);
	path = malloc(strlen(d->base) + strlen(file) + 2);
	sprintf(path, "%s/%s", d->base, file);
	return path;
}

/* Reads a whole file (relative names against the base folder); NULL with errno on failure. */
static char *read_file(const Doc *d, const char *file)
{
	char *path = path_of(d, file);
	FILE *in = fopen(path, "rb");
	Buf b = { NULL, 0, 0 };
	char chunk[4096];
	size_t got;

	if (!in)
	{
		int why = errno;

		free(path);
		errno = why;
		return NULL;
	}
	free(path);
	put(&b, "");
	while ((got = fread(chunk, 1, sizeof chunk - 1, in)) > 0)
	{
		chunk[got] = '\0';
		put(&b, chunk);
	}
	fclose(in);
	return b.s;
}

static void message(char *err, int errlen, const char *what, const char *file, const char *why)
{
	if (err && errlen > 0)
		snprintf(err, (size_t)errlen, "%s %s: %s", what, file, why);
}

/* ---- the document ---- */

Doc *doc_new(const char *base)
{
	Doc *d = calloc(1, sizeof(Doc));

	d->base = dupstr(base ? base : "");
	d->filename = dupstr("");
	d->chain.repeatchain = 1;
	d->appsel = selcopy(NULL, 0);
	return d;
}

void doc_free(Doc *d)
{
	if (!d)
		return;
	chain_clear(&d->chain);
	steps_free(&d->undo);
	steps_free(&d->redo);
	free(d->base);
	free(d->filename);
	free(d->appsel);
	free(d->ret);
	free(d);
}

int doc_childrencount(Doc *d)
{
	return d->chain.count;
}

const char *doc_filename(Doc *d)
{
	return d->filename;
}

int doc_repeatchain(Doc *d)
{
	return d->chain.repeatchain;
}

int doc_setrepeatchain(Doc *d, int v, const int *sel, int n)
{
	if (d->chain.repeatchain == v)
		return 0;
	begin_change(d, sel, n);
	d->chain.repeatchain = v;
	return 1;
}

DocEnum *doc_enum_names(Doc *d)
{
	DocEnum *e = calloc(1, sizeof(DocEnum));
	int i;

	e->names = malloc(sizeof(char *) * (d->chain.count + 1));
	for (i = 0; i < d->chain.count; i++)
		e->names[i] = dupstr(text_of(d->chain.kids[i], F_name));
	e->count = d->chain.count;
	return e;
}

const char *enum_next(DocEnum *e)
{
	return e->pos < e->count ? e->names[e->pos++] : NULL;
}

void enum_free(DocEnum *e)
{
	int i;

	for (i = 0; i < e->count; i++)
		free(e->names[i]);
	free(e->names);
	free(e);
}

/* Moves each selected row one step up (dir -1) or down (dir 1); rows packed against that edge stay. */
static int move(Doc *d, const int *sel, int n, int dir)
{
	int j, moved = 0;

	for (j = 0; j < n; j++)
	{
		int k = dir < 0 ? j : n - 1 - j;
		int edge = dir < 0 ? j : d->chain.count - 1 - j;

		if (valid(d, sel[k]) && sel[k] != edge)
			moved++;
	}
	if (moved == 0)
		return 0;
	begin_change(d, sel, n);
	for (j = 0; j < n; j++)
	{
		int k = dir < 0 ? j : n - 1 - j;
		int edge = dir < 0 ? j : d->chain.count - 1 - j;

		if (valid(d, sel[k]) && sel[k] != edge)
		{
			Preset *p = d->chain.kids[sel[k]];

			d->chain.kids[sel[k]] = d->chain.kids[sel[k] + dir];
			d->chain.kids[sel[k] + dir] = p;
		}
	}
	return moved;
}

int doc_move_up(Doc *d, const int *sel, int n)
{
	return move(d, sel, n, -1);
}

int doc_move_down(Doc *d, const int *sel, int n)
{
	return move(d, sel, n, 1);
}

int doc_deletechildren(Doc *d, const int *sel, int n)
{
	int i, kept = 0, removed;
	char *gone = calloc((size_t)d->chain.count + 1, 1);

	for (i = 0; i < n; i++)
		if (valid(d, sel[i]))
			gone[sel[i]] = 1;
	removed = 0;
	for (i = 0; i < d->chain.count; i++)
		removed += gone[i];
	if (removed > 0)
	{
		begin_change(d, sel, n);
		for (i = 0; i < d->chain.count; i++)
			if (gone[i])
				preset_free(d->chain.kids[i]);
			else
				d->chain.kids[kept++] = d->chain.kids[i];
		d->chain.count = kept;
	}
	free(gone);
	return removed;
}

int doc_copy(Doc *d, const int *sel, int n, void (*callback)(void *, const char *), void *context)
{
	Buf b = { NULL, 0, 0 };
	int i, copied = 0;

	put(&b, "");
	for (i = 0; i < n; i++)
		if (valid(d, sel[i]))
		{
			write_preset(&b, d->chain.kids[sel[i]]);
			copied++;
		}
	if (copied > 0)
		callback(context, b.s);
	free(b.s);
	return copied;
}

/* The row after the last selected one, or the end when none is selected. */
static int after_selection(const Doc *d, const int *sel, int n)
{
	return n > 0 && valid(d, sel[n - 1]) ? sel[n - 1] + 1 : d->chain.count;
}

int doc_paste(Doc *d, const char *text, int textlen, char *err, int errlen, const int *sel, int n)
{
	char *copy = malloc((size_t)textlen + 1);
	Parsed r;
	int count;

	memcpy(copy, text, (size_t)textlen);
	copy[textlen] = '\0';
	r = parse(copy);
	free(copy);
	count = r.chain.count;
	if (count == 0)
		message(err, errlen, "cannot paste", "the text", "it holds no [preset]");
	else
	{
		begin_change(d, sel, n);
		chain_insert(&d->chain, after_selection(d, sel, n), r.chain.kids, count);
		r.chain.count = 0;
	}
	parsed_free(&r);
	return count;
}

/* The file's name with no folder and no extension. */
static char *stem(const char *file)
{
	const char *slash = strrchr(file, '/');
	char *name = dupstr(slash ? slash + 1 : file);
	char *dot = strrchr(name, '.');

	if (dot && dot != name)
		*dot = '\0';
	return name;
}

int doc_importfiles(Doc *d, char **files, int nfiles, int pos, char *err, int errlen, const int *sel, int n, int skipbad, int *added)
{
	Chain all = { NULL, 0, 1 };
	int i, bad = 0;

	if (err && errlen > 0)
		*err = '\0';
	for (i = 0; i < nfiles; i++)
	{
		char *text = read_file(d, files[i]);
		Parsed r;

		if (!text)
		{
			size_t used = err ? strlen(err) : 0;

			if (err && used + 1 < (size_t)errlen)
			{
				if (used > 0)
					err[used++] = '\n';
				message(err + used, errlen - (int)used, "cannot open", files[i], strerror(errno));
			}
			bad++;
			continue;
		}
		r = parse(text);
		free(text);
		if (r.chain.count == 0)
		{
			/* A file with no [preset] header is one preset, named after the file. */
			if (!r.head->text[F_name])
				r.head->text[F_name] = stem(files[i]);
			chain_insert(&r.chain, 0, &r.head, 1);
			r.head = NULL;
		}
		chain_insert(&all, all.count, r.chain.kids, r.chain.count);
		r.chain.count = 0;
		parsed_free(&r);
	}
	if (bad > 0 && !skipbad)
		chain_clear(&all);
	if (all.count > 0)
	{
		if (pos < 0 || pos > d->chain.count)
			pos = d->chain.count;
		begin_change(d, sel, n);
		chain_insert(&d->chain, pos, all.kids, all.count);
	}
	if (added)
		*added = all.count;
	free(all.kids);
	return bad == 0;
}

int doc_openfile(Doc *d, const char *file, char *err, int errlen, const int *sel, int n)
{
	char *text = read_file(d, file);
	Parsed r;
	int i, kept = 0;

	if (!text)
	{
		message(err, errlen, "cannot open", file, strerror(errno));
		return 0;
	}
	r = parse(text);
	free(text);
	if (r.chain.count == 0)
	{
		message(err, errlen, "cannot open", file, "it holds no [preset]");
		parsed_free(&r);
		return 0;
	}
	begin_change(d, sel, n);
	chain_clear(&d->chain);
	d->chain = r.chain;
	r.chain.kids = NULL;
	r.chain.count = 0;
	for (i = 0; i < r.nsel; i++)
		if (valid(d, r.sel[i]))
			r.sel[kept++] = r.sel[i];
	set_appsel(d, r.sel, kept);
	free(d->filename);
	d->filename = dupstr(file);
	parsed_free(&r);
	return 1;
}

static int write_chain(Doc *d, const char *file, char *err, int errlen, const int *sel, int n)
{
	char *path = path_of(d, file);
	FILE *out = fopen(path, "wb");
	Buf b = { NULL, 0, 0 };
	char line[32];
	int i, ok;

	free(path);
	if (!out)
	{
		message(err, errlen, "cannot save", file, strerror(errno));
		return 0;
	}
	snprintf(line, sizeof line, "repeatchain=%d\nselected=", d->chain.repeatchain);
	put(&b, line);
	for (i = 0; i < n; i++)
	{
		snprintf(line, sizeof line, i ? ",%d" : "%d", sel[i]);
		put(&b, line);
	}
	put(&b, "\n");
	for (i = 0; i < d->chain.count; i++)
		write_preset(&b, d->chain.kids[i]);
	ok = fwrite(b.s, 1, b.len, out) == b.len;
	ok = fclose(out) == 0 && ok;
	free(b.s);
	if (!ok)
		message(err, errlen, "cannot save", file, strerror(errno));
	return ok;
}

int doc_save(Doc *d, char *err, int errlen, const int *sel, int n)
{
	if (!*d->filename)
	{
		message(err, errlen, "cannot save", "the chain", "it has no file name yet");
		return 0;
	}
	return write_chain(d, d->filename, err, errlen, sel, n);
}

int doc_saveas(Doc *d, const char *file, char *err, int errlen, const int *sel, int n)
{
	if (!write_chain(d, file, err, errlen, sel, n))
		return 0;
	free(d->filename);
	d->filename = dupstr(file);
	return 1;
}

/* Swaps the chain with the top step of one stack, restores the step's selection for that side
 * and moves the step to the other stack. */
static void restore(Doc *d, Step **from, Step **to, int side)
{
	Step *s = *from;
	Chain now = d->chain;

	*from = s->next;
	d->chain = s->chain;
	s->chain = now;
	set_appsel(d, s->sel[side], s->nsel[side]);
	s->next = *to;
	*to = s;
}

int doc_undo(Doc *d, const int *sel, int n)
{
	if (!d->undo)
		return 0;
	free(d->undo->sel[1]);
	d->undo->sel[1] = selcopy(sel, n);
	d->undo->nsel[1] = n;
	restore(d, &d->undo, &d->redo, 0);
	return 1;
}

int doc_redo(Doc *d)
{
	if (!d->redo)
		return 0;
	restore(d, &d->redo, &d->undo, 1);
	return 1;
}

int doc_canundo(Doc *d)
{
	return d->undo != NULL;
}

int doc_canredo(Doc *d)
{
	return d->redo != NULL;
}

int *doc_appstate(Doc *d, int *nsel, int *count, int *canundo, int *canredo)
{
	*nsel = d->nappsel;
	*count = d->chain.count;
	*canundo = doc_canundo(d);
	*canredo = doc_canredo(d);
	return d->appsel;
}

/* "h:mm:ss", "m:ss" or "s" in seconds. */
static long seconds(const char *time)
{
	long total = 0;

	while (*time)
	{
		char *end;
		long part = strtol(time, &end, 10);

		if (end == time)
			break;
		total = total * 60 + part;
		time = *end == ':' ? end + 1 : end;
	}
	return total;
}

char *doc_runtimestr(Doc *d, char *buf)
{
	long total = 0;
	int i;

	for (i = 0; i < d->chain.count; i++)
		total += seconds(text_of(d->chain.kids[i], F_time));
	total *= d->chain.repeatchain < 1 ? 1 : d->chain.repeatchain;
	snprintf(buf, 32, "%ld:%02ld:%02ld", total / 3600, total / 60 % 60, total % 60);
	return buf;
}
