// Stand-in for the Stripe API (https://api.stripe.com/v1/...), the billing service, for this project's
// tests and local runs only. In memory, no built-in data: it holds what the program created through it
// and what a test or run handed it (control routes). With no
// subscription handed to it, every customer is unpaid (the subscription list is empty).
// Requests as Stripe.net sends them: form-encoded POSTs with bracketed keys (line_items[0][price]),
// GETs with a query; answers are Stripe JSON objects, lists
// are {object:"list", data, has_more, url} newest first (limit, default 10); errors are
// {error:{type, message, code, param}} with 4xx.
//
// Service routes (prefix /stripe):
//   POST /v1/customers                  form: name, email, phone -> customer
//   GET  /v1/customers/{id}             -> customer, 404 resource_missing if unknown
//   POST /v1/billing_portal/sessions    form: customer (must exist), return_url -> billing_portal.session with url
//   POST /v1/checkout/sessions          form: customer, mode, success_url, cancel_url,
//                                       line_items[i][price] (must exist), line_items[i][quantity] -> checkout.session
//   GET  /v1/products | /v1/prices      -> lists
//   GET  /v1/charges?customer=          -> list of that customer's charges
//   GET  /v1/payment_methods/{id}       -> payment_method, 404 if unknown
//   GET  /v1/subscriptions?customer=[&status=]  -> list (canceled ones only when status=canceled or all)
//   GET  /p/session/{id} | /c/pay/{id}  -> the page a session's url leads to (the session's JSON)
// Control routes (body: the JSON object to hold, id given or made):
//   POST /stripe/_customers | _products | _prices | _charges | _payment_methods | _subscriptions
'use strict';
const crypto = require('node:crypto');

const KINDS = { customers: ['customer', 'cus_'], products: ['product', 'prod_'], prices: ['price', 'price_'],
  charges: ['charge', 'ch_'], payment_methods: ['payment_method', 'pm_'], subscriptions: ['subscription', 'sub_'],
  sessions: ['checkout.session', 'cs_'] };
const db = Object.fromEntries(Object.keys(KINDS).map((k) => [k, new Map()]));

const now = () => Math.floor(Date.now() / 1000);
function hold(kind, o, pre = KINDS[kind][1]) {
  const object = KINDS[kind][0];
  o = { id: pre + crypto.randomBytes(12).toString('hex'), object, created: now(), livemode: false, ...o };
  db[kind].set(o.id, o);
  return o;
}
const err = (ctx, status, message, code, param) =>
  ctx.send(status, { error: { type: 'invalid_request_error', message, code, param } });
const missing = (ctx, what, id, param) =>
  err(ctx, param ? 400 : 404, `No such ${what}: '${id}'`, 'resource_missing', param);

function list(ctx, kind, keep) {
  const all = [...db[kind].values()].filter(keep || (() => true)).reverse();
  const limit = Number(ctx.query.limit || 10);
  ctx.send(200, { object: 'list', data: all.slice(0, limit), has_more: all.length > limit, url: '/v1/' + kind });
}

function handle(req, res, ctx) {
  const parts = ctx.path.split('/').filter(Boolean).map(decodeURIComponent);
  const b = ctx.body || {}, q = ctx.query, route = req.method + ' /' + parts.join('/');

  if (req.method === 'POST' && parts.length === 1 && parts[0].startsWith('_') && KINDS[parts[0].slice(1)] && parts[0] !== '_sessions') {
    if (!b || typeof b !== 'object') return err(ctx, 400, 'body must be JSON');
    return ctx.send(200, hold(parts[0].slice(1), b));
  }
  if (req.method === 'GET' && (parts[0] === 'p' || parts[0] === 'c') && parts.length === 3) {
    const s = db.sessions.get(parts[2]);
    return s ? ctx.send(200, s) : missing(ctx, 'session', parts[2]);
  }
  if (parts[0] !== 'v1') return err(ctx, 404, 'Unrecognized request URL (' + route + ')');
  const base = `http://${req.headers.host}/stripe`;

  if (route === 'POST /v1/customers') return ctx.send(200, hold('customers', { name: b.name || null, email: b.email || null, phone: b.phone || null }));
  if (req.method === 'GET' && parts[1] === 'customers' && parts.length === 3) {
    const c = db.customers.get(parts[2]);
    return c ? ctx.send(200, c) : missing(ctx, 'customer', parts[2]);
  }
  if (route === 'POST /v1/billing_portal/sessions') {
    if (!db.customers.has(b.customer)) return missing(ctx, 'customer', b.customer, 'customer');
    const s = hold('sessions', { object: 'billing_portal.session', customer: b.customer, return_url: b.return_url || null }, 'bps_');
    s.url = `${base}/p/session/${s.id}`;
    return ctx.send(200, s);
  }
  if (route === 'POST /v1/checkout/sessions') {
    if (b.customer && !db.customers.has(b.customer)) return missing(ctx, 'customer', b.customer, 'customer');
    const items = [];
    for (let i = 0; `line_items[${i}][price]` in b; i++) {
      const price = db.prices.get(b[`line_items[${i}][price]`]);
      if (!price) return missing(ctx, 'price', b[`line_items[${i}][price]`], `line_items[${i}][price]`);
      items.push({ price, quantity: Number(b[`line_items[${i}][quantity]`] || 1) });
    }
    if (!items.length) return err(ctx, 400, 'line_items is required', 'parameter_missing', 'line_items');
    const s = hold('sessions', { customer: b.customer || null, mode: b.mode,
      success_url: b.success_url, cancel_url: b.cancel_url, status: 'open', payment_status: 'unpaid',
      line_items: { object: 'list', data: items, has_more: false } });
    s.url = `${base}/c/pay/${s.id}`;
    return ctx.send(200, s);
  }
  if (route === 'GET /v1/products') return list(ctx, 'products');
  if (route === 'GET /v1/prices') return list(ctx, 'prices');
  if (route === 'GET /v1/charges') return list(ctx, 'charges', (c) => !q.customer || c.customer === q.customer);
  if (req.method === 'GET' && parts[1] === 'payment_methods' && parts.length === 3) {
    const pm = db.payment_methods.get(parts[2]);
    return pm ? ctx.send(200, pm) : missing(ctx, 'PaymentMethod', parts[2]);
  }
  if (route === 'GET /v1/subscriptions') {
    return list(ctx, 'subscriptions', (s) => (!q.customer || s.customer === q.customer)
      && (q.status === 'all' || (q.status ? s.status === q.status : s.status !== 'canceled')));
  }
  err(ctx, 404, 'Unrecognized request URL (' + route + ')');
}

module.exports = { prefix: '/stripe', handle };
