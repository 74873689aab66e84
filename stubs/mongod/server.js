// Stand-in for a MongoDB server, for this project's tests and local runs only (not a database).
// Speaks the MongoDB wire protocol on 127.0.0.1 (legacy OP_QUERY for the driver's first hello,
// OP_MSG for everything after; no compression, auth or TLS) and keeps all data in memory.
// Query matching, update operators and aggregation are done by `mingo`, BSON by `bson`.
// Only the commands MongoDB.Driver sends for this project's calls are answered; any other
// command gets {ok:0, code:59} and its name is logged.
'use strict';
const net = require('node:net');
const BSON = require('bson');
const mingo = require('mingo');

const { ObjectId, Long } = BSON;
const HOST = '127.0.0.1';
const PORT = 27017;
const OP_REPLY = 1, OP_QUERY = 2004, OP_MSG = 2013;
const MAX_BSON = 16 * 1024 * 1024;

const collections = new Map(); // "db.collection" -> { docs: [documents], ids: Set of _id keys }
const cursors = new Map();     // cursor id -> { ns, docs, pos }
let nextCursorId = 1, nextConnectionId = 1, nextRequestId = 1;

function collection(db, name, create) {
  const ns = `${db}.${name}`;
  if (create && !collections.has(ns)) collections.set(ns, { docs: [], ids: new Set() });
  return collections.get(ns) || { docs: [], ids: new Set() };
}
const docsOf = (db, name) => collection(db, name).docs;

class CommandError extends Error {
  constructor(message, code, codeName) { super(message); this.code = code; this.codeName = codeName; }
}

// ---- cursors: first batch / getMore, kept under the 16 MiB reply size ----

function takeBatch(cursor, batchSize) {
  const batch = [];
  let size = 0;
  while (cursor.pos < cursor.docs.length && (!batchSize || batch.length < batchSize)) {
    size += BSON.calculateObjectSize(cursor.docs[cursor.pos], { ignoreUndefined: true });
    if (batch.length && size > MAX_BSON - 64 * 1024) break;
    batch.push(cursor.docs[cursor.pos++]);
  }
  return batch;
}

function cursorReply(ns, docs, batchSize, singleBatch) {
  const cursor = { ns, docs, pos: 0 };
  const firstBatch = takeBatch(cursor, batchSize == null ? 101 : batchSize);
  let id = 0;
  if (!singleBatch && cursor.pos < docs.length) { id = nextCursorId++; cursors.set(id, cursor); }
  return { cursor: { firstBatch, id: Long.fromNumber(id), ns }, ok: 1 };
}

// ---- update helpers ----

const isReplacement = (u) => !Object.keys(u).some((k) => k.startsWith('$'));
const bytes = (doc) => BSON.serialize(doc, { ignoreUndefined: true });
const sameDoc = (a, b) => bytes(a).equals(bytes(b));

function applyUpdate(doc, u) {
  if (isReplacement(u.u)) return { _id: doc._id, ...u.u };
  const copy = BSON.deserialize(bytes(doc));
  mingo.update(copy, u.u);
  return copy;
}

function checkIdUnchanged(id, doc) {
  if (idKey(id) !== idKey(doc._id)) {
    throw new CommandError("Performing an update on the path '_id' would modify the immutable field '_id'", 66, 'ImmutableField');
  }
}

const idKey = (id) => (id instanceof ObjectId ? id.toHexString() : BSON.EJSON.stringify({ id }, { relaxed: false }));

function duplicateKeyError(index, ns, id) {
  return { index, code: 11000, errmsg: `E11000 duplicate key error collection: ${ns} index: _id_ dup key: { _id: ${BSON.EJSON.stringify(id)} }` };
}

// ---- commands ----

function hello(cmd, db, conn) {
  return {
    helloOk: true, ismaster: true, isWritablePrimary: true,
    maxBsonObjectSize: MAX_BSON, maxMessageSizeBytes: 48000000, maxWriteBatchSize: 100000,
    localTime: new Date(), logicalSessionTimeoutMinutes: 30, connectionId: conn.id,
    minWireVersion: 0, maxWireVersion: 21, readOnly: false, ok: 1,
  };
}

const commands = {
  hello, isMaster: hello, ismaster: hello,
  ping: () => ({ ok: 1 }),
  buildInfo: () => ({ version: '7.0.0', versionArray: [7, 0, 0, 0], maxBsonObjectSize: MAX_BSON, ok: 1 }),
  endSessions: () => ({ ok: 1 }),

  find(cmd, db) {
    let cur = new mingo.Query(cmd.filter || {}).find(docsOf(db, cmd.find), cmd.projection);
    if (cmd.limit) cur = cur.limit(Math.abs(cmd.limit));
    return cursorReply(`${db}.${cmd.find}`, cur.all(), cmd.batchSize, cmd.singleBatch || cmd.limit < 0);
  },

  aggregate(cmd, db) {
    const out = new mingo.Aggregator(cmd.pipeline || [], { processingMode: mingo.ProcessingMode.CLONE_INPUT })
      .run(docsOf(db, cmd.aggregate));
    return cursorReply(`${db}.${cmd.aggregate}`, out, cmd.cursor && cmd.cursor.batchSize, false);
  },

  getMore(cmd) {
    const id = Number(cmd.getMore), cursor = cursors.get(id);
    if (!cursor) throw new CommandError(`cursor id ${id} not found`, 43, 'CursorNotFound');
    const nextBatch = takeBatch(cursor, cmd.batchSize);
    const done = cursor.pos >= cursor.docs.length;
    if (done) cursors.delete(id);
    return { cursor: { nextBatch, id: Long.fromNumber(done ? 0 : id), ns: cursor.ns }, ok: 1 };
  },

  insert(cmd, db) {
    const ns = `${db}.${cmd.insert}`, { docs, ids } = collection(db, cmd.insert, true);
    const writeErrors = [];
    let n = 0;
    (cmd.documents || []).forEach((doc, index) => {
      if (writeErrors.length && cmd.ordered !== false) return;
      if (doc._id === undefined) doc = { _id: new ObjectId(), ...doc };
      const key = idKey(doc._id);
      if (ids.has(key)) return writeErrors.push(duplicateKeyError(index, ns, doc._id));
      ids.add(key);
      docs.push(doc);
      n++;
    });
    return writeErrors.length ? { n, writeErrors, ok: 1 } : { n, ok: 1 };
  },

  update(cmd, db) {
    const { docs } = collection(db, cmd.update, true);
    const writeErrors = [];
    let n = 0, nModified = 0;
    (cmd.updates || []).forEach((u, index) => {
      if (writeErrors.length && cmd.ordered !== false) return;
      try {
        const query = new mingo.Query(u.q || {});
        let matched = 0;
        for (let i = 0; i < docs.length; i++) {
          if (!query.test(docs[i])) continue;
          matched++;
          const updated = applyUpdate(docs[i], u);
          checkIdUnchanged(docs[i]._id, updated);
          if (!sameDoc(updated, docs[i])) { docs[i] = updated; nModified++; }
          if (!u.multi) break;
        }
        n += matched;
      } catch (e) {
        writeErrors.push({ index, code: e.code || 2, errmsg: e.message });
      }
    });
    const reply = { n, nModified, ok: 1 };
    if (writeErrors.length) reply.writeErrors = writeErrors;
    return reply;
  },

  delete(cmd, db) {
    const { docs, ids } = collection(db, cmd.delete);
    let n = 0;
    for (const d of cmd.deletes || []) {
      const query = new mingo.Query(d.q || {});
      for (let i = 0; i < docs.length;) {
        if (!query.test(docs[i])) { i++; continue; }
        ids.delete(idKey(docs.splice(i, 1)[0]._id));
        n++;
        if (d.limit) break;
      }
    }
    return { n, ok: 1 };
  },
};

function runCommand(cmd, db, conn) {
  const name = Object.keys(cmd)[0];
  const handler = Object.hasOwn(commands, name) ? commands[name] : null;
  if (!handler) {
    console.log(`mongod stand-in: unsupported command '${name}' (db ${db})`);
    return { ok: 0, errmsg: `no such command: '${name}'`, code: 59, codeName: 'CommandNotFound' };
  }
  try {
    return handler(cmd, db, conn);
  } catch (e) {
    if (!(e instanceof CommandError)) console.log(`mongod stand-in: '${name}' failed: ${e.message}`);
    return { ok: 0, errmsg: e.message, code: e.code || 8, codeName: e.codeName || 'UnknownError' };
  }
}

// ---- wire protocol ----

function readCString(buf, pos) {
  const end = buf.indexOf(0, pos);
  return [buf.toString('utf8', pos, end), end + 1];
}

function readDoc(buf, pos) {
  const len = buf.readInt32LE(pos);
  return [BSON.deserialize(buf.subarray(pos, pos + len)), pos + len];
}

function header(length, responseTo, opCode) {
  const h = Buffer.alloc(16);
  h.writeInt32LE(length, 0);
  h.writeInt32LE(nextRequestId++, 4);
  h.writeInt32LE(responseTo, 8);
  h.writeInt32LE(opCode, 12);
  return h;
}

function handleQuery(buf, requestId, conn) { // OP_QUERY: only the handshake / legacy commands
  let [ns, pos] = readCString(buf, 20);
  pos += 8; // numberToSkip, numberToReturn
  let [query] = readDoc(buf, pos);
  if (query.$query) query = query.$query;
  const body = BSON.serialize(runCommand(query, ns.split('.')[0], conn), { ignoreUndefined: true });
  const prefix = Buffer.alloc(20); // responseFlags, cursorID, startingFrom, numberReturned
  prefix.writeInt32LE(1, 16);
  return Buffer.concat([header(16 + 20 + body.length, requestId, OP_REPLY), prefix, body]);
}

function handleMsg(buf, requestId, conn) {
  const flags = buf.readUInt32LE(16);
  const end = buf.length - (flags & 1 ? 4 : 0); // checksumPresent
  let pos = 20, cmd = null;
  const sequences = {};
  while (pos < end) {
    const kind = buf[pos++];
    if (kind === 0) { [cmd, pos] = readDoc(buf, pos); continue; }
    const sectionEnd = pos + buf.readInt32LE(pos);
    let [id, p] = readCString(buf, pos + 4);
    const docs = (sequences[id] = []);
    while (p < sectionEnd) { let doc; [doc, p] = readDoc(buf, p); docs.push(doc); }
    pos = sectionEnd;
  }
  Object.assign(cmd, sequences);
  const reply = runCommand(cmd, cmd.$db || 'admin', conn);
  if (flags & 2) return null; // moreToCome: the client wants no reply
  const body = BSON.serialize(reply, { ignoreUndefined: true });
  const prefix = Buffer.alloc(5); // flagBits, section kind 0
  return Buffer.concat([header(16 + 5 + body.length, requestId, OP_MSG), prefix, body]);
}

const server = net.createServer((socket) => {
  const conn = { id: nextConnectionId++ };
  let pending = Buffer.alloc(0);
  socket.on('error', () => {});
  socket.on('data', (chunk) => {
    pending = Buffer.concat([pending, chunk]);
    while (pending.length >= 4 && pending.length >= pending.readInt32LE(0)) {
      const len = pending.readInt32LE(0);
      if (len < 16) { socket.destroy(); return; }
      const msg = pending.subarray(0, len);
      pending = pending.subarray(len);
      const requestId = msg.readInt32LE(4), opCode = msg.readInt32LE(12);
      let reply = null;
      try {
        if (opCode === OP_QUERY) reply = handleQuery(msg, requestId, conn);
        else if (opCode === OP_MSG) reply = handleMsg(msg, requestId, conn);
        else { console.log(`mongod stand-in: unsupported opCode ${opCode}, closing connection`); socket.destroy(); return; }
      } catch (e) {
        console.log(`mongod stand-in: bad message (${e.message}), closing connection`);
        socket.destroy();
        return;
      }
      if (reply) socket.write(reply);
    }
  });
});

server.listen(PORT, HOST, () => console.log(`mongod stand-in listening on ${HOST}:${PORT}`));
