// Stand-in HTTP server for the outside web services OxygenApi talks to (Instagram, Telegram Bot API,
// Google sign-in, parser.im, Stripe, the Instagram account service). It is a stand-in for this project's tests and local
// runs only: it holds no built-in answers; every answer comes from the control routes (or from the
// JSON file named by env STUB_HTTP_DATA, same shape: { "<group>": { ...what its control routes take } }).
// Start: node stubs/http/server.js   (listens on 127.0.0.1:$STUB_HTTP_PORT, default 5080)
// Control: POST /_reset puts every group back to its start state (empty + STUB_HTTP_DATA).
'use strict';
const http = require('node:http');
const fs = require('node:fs');
const path = require('node:path');

// Route groups, tried in order. Adding one = adding its name here (missing files are skipped).
const GROUP_NAMES = ['instagram', 'telegram', 'google', 'parser', 'stripe', 'accounts'];

const groups = [];
for (const name of GROUP_NAMES) {
  const file = path.join(__dirname, name + '.js');
  if (fs.existsSync(file)) groups.push({ name, ...require(file) });
}

function loadAll() {
  const file = process.env.STUB_HTTP_DATA;
  const data = file ? JSON.parse(fs.readFileSync(file, 'utf8')) : {};
  for (const g of groups) {
    if (g.reset) g.reset();
    if (g.load && data[g.name]) g.load(data[g.name]);
  }
}

function send(res, status, body, type) {
  if (Buffer.isBuffer(body) || typeof body === 'string') {
    res.writeHead(status, { 'Content-Type': type || 'text/plain; charset=utf-8' });
    return res.end(body);
  }
  res.writeHead(status, { 'Content-Type': 'application/json; charset=utf-8' });
  res.end(JSON.stringify(body));
}

function parseBody(raw, type) {
  if (!raw.length) return {};
  try {
    if (/json/i.test(type)) return JSON.parse(raw.toString('utf8'));
    if (/x-www-form-urlencoded/i.test(type)) return Object.fromEntries(new URLSearchParams(raw.toString('utf8')));
  } catch (e) { return undefined; }
  return undefined;
}

const server = http.createServer((req, res) => {
  const chunks = [];
  req.on('data', (c) => chunks.push(c));
  req.on('end', () => {
    const url = new URL(req.url, 'http://' + (req.headers.host || '127.0.0.1'));
    const p = url.pathname;
    const raw = Buffer.concat(chunks);
    const ctx = { url, query: Object.fromEntries(url.searchParams), raw,
      body: parseBody(raw, req.headers['content-type'] || ''), path: p,
      send: (status, body, type) => send(res, status, body, type) };
    try {
      if (req.method === 'POST' && p === '/_reset') { loadAll(); return ctx.send(200, { ok: true }); }
      for (const g of groups) {
        // ctx.path is the path with the group prefix stripped ("/instagram/x" -> "/x");
        // a group may also claim other paths with match(path), then ctx.path is the full path.
        if (p === g.prefix || p.startsWith(g.prefix + '/')) ctx.path = p.slice(g.prefix.length) || '/';
        else if (!(g.match && g.match(p))) continue;
        return g.handle(req, res, ctx);
      }
      ctx.send(404, { error: 'no stub route for ' + req.method + ' ' + p });
    } catch (e) {
      console.error(e);
      ctx.send(500, { error: String(e && e.message || e) });
    }
  });
});

loadAll();
const port = Number(process.env.STUB_HTTP_PORT || 5080);
server.listen(port, '127.0.0.1', () => {
  console.log(`stub http on http://127.0.0.1:${port} groups: ${groups.map((g) => g.prefix).join(' ')}`);
});
