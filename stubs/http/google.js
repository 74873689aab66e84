// Stand-in for Google sign-in (www.googleapis.com/oauth2/v3/tokeninfo, accounts.google.com OAuth 2.0
// authorize, oauth2.googleapis.com/token, www.googleapis.com/oauth2/v3/userinfo), for this project's
// tests and local runs only. It signs in only users a test registered and knows only tokens a test
// registered or that it issued itself.
//
// Service routes (prefix /google):
//   GET  /google/oauth2/v3/tokeninfo?access_token=T -> JSON registered for T, else 400 invalid_token
//   GET  /google/o/oauth2/v2/auth?client_id&redirect_uri&state&scope
//        -> 302 redirect_uri?code=C&state=S&scope=..., signed in as the current user (400 "no user set" if none)
//   POST /google/token  form: code (client_id, client_secret, redirect_uri, grant_type not checked)
//        -> {access_token, token_type:"Bearer", expires_in:3599, scope, id_token (unsigned)}, unknown code: 400 invalid_grant
//   GET  /google/oauth2/v3/userinfo  Authorization: Bearer <access_token> -> that user's JSON, else 401
// Control routes:
//   POST /google/_tokens/{token}  body: JSON tokeninfo answer for that token (e.g. {email, expires_in, ...})
//   POST /google/_users           body: { sub, email, name, given_name, family_name, picture? } -> user every
//                                 later authorize call signs in (until set again)
'use strict';
const crypto = require('node:crypto');

const tokens = {}, codes = {}, accessTokens = {};
let user = null;

const newId = (prefix) => prefix + crypto.randomBytes(12).toString('hex');
const b64url = (buf) => Buffer.from(buf).toString('base64url');

function handle(req, res, ctx) {
  const p = ctx.path, q = ctx.query, body = ctx.body || {};

  if (req.method === 'POST' && p.startsWith('/_tokens/')) {
    tokens[decodeURIComponent(p.slice('/_tokens/'.length))] = ctx.body;
    return ctx.send(200, { ok: true });
  }
  if (req.method === 'POST' && p === '/_users') { user = ctx.body; return ctx.send(200, { ok: true }); }

  if (req.method === 'GET' && p === '/oauth2/v3/tokeninfo') {
    const info = tokens[q.access_token];
    return info ? ctx.send(200, info) : ctx.send(400, { error: 'invalid_token', error_description: 'Invalid Value' });
  }

  if (req.method === 'GET' && p === '/o/oauth2/v2/auth') {
    if (!user) return ctx.send(400, 'no user set');
    const code = newId('4/');
    codes[code] = { user, client_id: q.client_id, scope: q.scope || '' };
    const to = new URL(q.redirect_uri);
    to.searchParams.set('code', code);
    if (q.state !== undefined) to.searchParams.set('state', q.state);
    if (q.scope) to.searchParams.set('scope', q.scope);
    res.writeHead(302, { Location: to.toString() });
    return res.end();
  }

  if (req.method === 'POST' && p === '/token') {
    const c = codes[body.code];
    delete codes[body.code]; // codes are single use
    if (!c) return ctx.send(400, { error: 'invalid_grant', error_description: 'Bad Request' });
    const access = newId('ya29.');
    accessTokens[access] = c.user;
    const now = Math.floor(Date.now() / 1000);
    const idToken = [b64url(JSON.stringify({ alg: 'none', typ: 'JWT' })),
      b64url(JSON.stringify({ iss: 'https://accounts.google.com', aud: c.client_id, iat: now, exp: now + 3599, ...c.user })), ''].join('.');
    return ctx.send(200, { access_token: access, token_type: 'Bearer', expires_in: 3599, scope: c.scope, id_token: idToken });
  }

  if (req.method === 'GET' && p === '/oauth2/v3/userinfo') {
    const m = /^Bearer\s+(.+)$/i.exec(req.headers.authorization || '');
    const u = m && accessTokens[m[1].trim()];
    return u ? ctx.send(200, u) : ctx.send(401, { error: 'invalid_request', error_description: 'Invalid Credentials' });
  }
  ctx.send(404, { error: 'google stub: no route ' + req.method + ' ' + p });
}

module.exports = { prefix: '/google', handle };
