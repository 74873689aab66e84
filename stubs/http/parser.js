// Stand-in for the parser.im API (https://parser.im/api.php?key=...&mode=create|status|result), for
// this project's tests and local runs only. Tasks live in memory; their status and result lines are
// whatever a test set (control route below).
//
// Service route (prefix /parser), what ParseController calls and reads back:
//   GET /parser/api.php?key=K&mode=create&type=&name=&links=&act=&spec=&limit=
//       -> {"status":"ok","tid":"<new id>"}                (tid read into mResponseExtractPArce.tid)
//   GET /parser/api.php?key=K&mode=status&tid=T -> {"status":"ok","tid":"T","tid_status":"<status>"}
//       (status defaults to "in progress" until a test sets it)
//   GET /parser/api.php?key=K&mode=result&tid=T -> text/plain, the result exactly as the test gave it
//       (the app splits it on "\n" and each line as "igid:username")
//   Errors (missing key, unknown mode or tid): {"status":"error","text":"..."}
// Control route:
//   POST /parser/_tasks/{tid}  body { "status"?: "...", "result"?: "1:user\n2:user2" } -> create/update task
'use strict';

const tasks = {};
// New tids count up from the start time, so they do not repeat after a restart (the program keeps them in Mongo).
let nextId = Date.now();

function newTask(tid, params) {
  return { tid, status: 'in progress', result: '', params };
}

const error = (ctx, text) => ctx.send(200, { status: 'error', text });

function handle(req, res, ctx) {
  const p = ctx.path, q = ctx.query;

  if (req.method === 'POST' && p.startsWith('/_tasks/')) {
    const tid = decodeURIComponent(p.slice('/_tasks/'.length));
    const b = ctx.body || {};
    const t = tasks[tid] || (tasks[tid] = newTask(tid, {}));
    if (b.status !== undefined) t.status = String(b.status);
    if (b.result !== undefined) t.result = Array.isArray(b.result) ? b.result.join('\n') : String(b.result);
    return ctx.send(200, t);
  }

  if (p !== '/api.php') return ctx.send(404, { error: 'parser stub: no route ' + req.method + ' ' + p });
  if (!q.key) return error(ctx, 'key is empty');

  if (q.mode === 'create') {
    while (tasks[String(nextId)]) nextId++;
    const tid = String(nextId++);
    const { key, mode, ...params } = q;
    tasks[tid] = newTask(tid, params);
    return ctx.send(200, { status: 'ok', tid });
  }
  if (q.mode === 'status' || q.mode === 'result') {
    const t = tasks[q.tid];
    if (!t) return error(ctx, 'task not found');
    if (q.mode === 'status') return ctx.send(200, { status: 'ok', tid: t.tid, tid_status: t.status });
    return ctx.send(200, t.result, 'text/plain; charset=utf-8');
  }
  error(ctx, 'unknown mode');
}

module.exports = { prefix: '/parser', handle };
