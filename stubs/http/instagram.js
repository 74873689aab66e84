// Stand-in for Instagram's public web (https://www.instagram.com/{username}/?__a=1 profile JSON and
// profile picture downloads), for this project's tests and local runs only. It answers only what a
// test or run registered (control routes below).
//
// Service routes (prefix /instagram):
//   GET /instagram/{username}/?__a=1     -> the JSON registered for username (exactly as given), 404 {} if unknown
//   GET /instagram/pictures/{name}       -> the bytes registered for name, with their content type; 404 if unknown
// Control routes:
//   POST /instagram/_profiles/{username}  body: any JSON -> becomes that user's profile JSON
//   POST /instagram/_pictures/{name}      body: raw bytes (Content-Type kept) -> served at /instagram/pictures/{name}
'use strict';

const profiles = {};
const pictures = {};

function handle(req, res, ctx) {
  const parts = ctx.path.split('/').filter(Boolean).map(decodeURIComponent);

  if (req.method === 'POST' && parts[0] === '_profiles' && parts.length === 2) {
    if (ctx.body === undefined || typeof ctx.body !== 'object') return ctx.send(400, { error: 'body must be JSON' });
    profiles[parts[1]] = ctx.body;
    return ctx.send(200, { ok: true, username: parts[1] });
  }

  if (req.method === 'POST' && parts[0] === '_pictures' && parts.length === 2) {
    pictures[parts[1]] = { type: req.headers['content-type'] || 'application/octet-stream', bytes: ctx.raw };
    return ctx.send(200, { ok: true, name: parts[1], bytes: ctx.raw.length });
  }
  if (req.method === 'GET' && parts[0] === 'pictures' && parts.length === 2) {
    const pic = pictures[parts[1]];
    return pic ? ctx.send(200, pic.bytes, pic.type) : ctx.send(404, 'Not Found');
  }

  // Profile: /{username}/ (the app adds ?__a=1; the query is not required here)
  if (req.method === 'GET' && parts.length === 1 && !parts[0].startsWith('_')) {
    const profile = profiles[parts[0]];
    return profile !== undefined ? ctx.send(200, profile) : ctx.send(404, {});
  }
  ctx.send(404, { error: 'instagram stub: no route ' + req.method + ' ' + ctx.path });
}

module.exports = { prefix: '/instagram', handle };
