// Stand-in HTTP server for the outside web services OxygenApi talks to (Instagram, Telegram Bot API,
// Google sign-in, parser.im, Stripe, the Instagram account service). It is a stand-in for this project's tests and local
// runs only: it holds no built-in answers; every answer comes from the control routes.
// Start: node stubs/http/server.js   (listens on 127.0.0.1:5080)
'use strict';
const http = require('node:http');

// Route groups, tried in order.
const groups = ['instagram', 'telegram', 'google', 'parser', 'stripe', 'accounts'].map((name) => require('./' + name + '.js'));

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

server.listen(5080, '127.0.0.1', () => {
  console.log(`stub http on http://127.0.0.1:5080 groups: ${groups.map((g) => g.prefix).join(' ')}`);
});
