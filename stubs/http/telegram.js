// Stand-in for the Telegram Bot API (https://api.telegram.org/bot<token>/<method>), for this
// project's tests and local runs only. It keeps every message it is sent and prints each one.
//
// Telegram.Bot 22.x drops the path of a custom base URL (TelegramBotClientOptions(token, baseUrl)
// keeps only scheme://host:port), so it calls /bot<token>/<method> at the server root; this group
// answers there and also under /telegram/bot<token>/<method>.
// Service routes (POST or GET, params as JSON body, form body or query):
//   /bot<token>/getMe        -> {"ok":true,"result":{id,is_bot:true,first_name,username}}
//   /bot<token>/sendMessage  -> {"ok":true,"result":{message_id,date,chat:{id,type,...},text}}
//   other methods            -> 404 {"ok":false,"error_code":404,"description":"Not Found: method not found"}
// Control routes:
//   GET  /telegram/_messages -> [ { message_id, date, chat_id, text, ...other params sent }, ... ]
'use strict';

const messages = [];
const chats = {}; // "@name" -> numeric id handed out for channels addressed by username

const reply = (ctx, result) => ctx.send(200, { ok: true, result });
const fail = (ctx, code, description) => ctx.send(code, { ok: false, error_code: code, description });

function chatFor(chatId) {
  const s = String(chatId);
  if (/^-?\d+$/.test(s)) return { id: Number(s), type: s.startsWith('-') ? 'channel' : 'private' };
  if (!(s in chats)) chats[s] = -1001000000000 - Object.keys(chats).length - 1;
  return { id: chats[s], type: 'channel', username: s.replace(/^@/, '') };
}

function handle(req, res, ctx) {
  if (ctx.path === '/_messages' && req.method === 'GET') return ctx.send(200, messages);

  const m = /^\/bot([^/]+)\/([^/]+)$/.exec(ctx.path);
  if (!m) return fail(ctx, 404, 'Not Found');
  const [, token, method] = m;
  const botId = /^(\d+):/.exec(token);
  if (!botId) return fail(ctx, 401, 'Unauthorized');
  const params = { ...ctx.query, ...(ctx.body || {}) };

  switch (method.toLowerCase()) {
    case 'getme':
      return reply(ctx, { id: Number(botId[1]), is_bot: true, first_name: 'bot' + botId[1],
        username: 'bot' + botId[1] + '_bot' });
    case 'sendmessage': {
      if (params.chat_id === undefined || params.chat_id === '') return fail(ctx, 400, 'Bad Request: chat not found');
      if (!params.text) return fail(ctx, 400, 'Bad Request: message text is empty');
      const msg = { message_id: messages.length + 1, date: Math.floor(Date.now() / 1000), chat_id: params.chat_id, text: params.text, ...params };
      messages.push(msg);
      console.log(`telegram sendMessage chat=${params.chat_id}: ${params.text}`);
      return reply(ctx, { message_id: msg.message_id, date: msg.date, chat: chatFor(params.chat_id), text: String(params.text) });
    }
    default:
      return fail(ctx, 404, 'Not Found: method not found');
  }
}

module.exports = { prefix: '/telegram', match: (p) => /^\/bot[^/]+\//.test(p), handle };
