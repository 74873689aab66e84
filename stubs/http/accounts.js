// Stand-in for the Instagram account service that VistaController.Get_VTA_Confirmacion_Perfil asks
// for a user's profile (POST {base}UssersProcess/GetUserInfo with {"User","Pass"}), for this project's
// tests and local runs only. It answers only the profiles a test or run registered.
//
// Service route (prefix /accounts):
//   POST /accounts/UssersProcess/GetUserInfo   body {"User": name, ...} -> the JSON registered for name; 404 {} if unknown
// Control route:
//   POST /accounts/_users/{name}   body: the profile JSON to answer for that user
'use strict';

const users = {};

function handle(req, res, ctx) {
  const parts = ctx.path.split('/').filter(Boolean).map(decodeURIComponent);
  if (req.method === 'POST' && parts[0] === '_users' && parts.length === 2) {
    if (ctx.body === undefined || typeof ctx.body !== 'object') return ctx.send(400, { error: 'body must be JSON' });
    users[parts[1]] = ctx.body;
    return ctx.send(200, { ok: true, user: parts[1] });
  }
  if (req.method === 'POST' && ctx.path === '/UssersProcess/GetUserInfo') {
    // The app's body ends its object with a trailing comma, which the service's JSON reader accepts.
    let body;
    try { body = JSON.parse(ctx.raw.toString('utf8').replace(/,\s*}/g, '}')); } catch (e) { return ctx.send(400, {}); }
    const user = users[body.User];
    return user !== undefined ? ctx.send(200, user) : ctx.send(404, {});
  }
  ctx.send(404, { error: 'accounts stub: no route ' + req.method + ' ' + ctx.path });
}

module.exports = { prefix: '/accounts', handle };
