// Stand-in for Azure Cosmos DB and its managed-identity sign-in, for the tests and the example.
// The served package @vercel/cosmosdb-server does the storage and queries in memory; this wrapper
// serves plain HTTP on 127.0.0.1, answers GET /msi/token, creates the database and the containers
// of src/CosmosDB/containers.json at start, and rewrites the few query forms the package lacks.
const http = require("http");
const fs = require("fs");
const path = require("path");
const { Readable } = require("stream");
const { createHttpServer } = require("@vercel/cosmosdb-server");

const port = Number(process.env.COSMOS_PORT || 8081);
const database = process.env.COSMOS_DATABASE || "Zaldetor";
const containers = JSON.parse(fs.readFileSync(path.join(__dirname, "../../src/CosmosDB/containers.json"), "utf8"));
const log = process.env.COSMOS_LOG ? (...a) => console.error(...a) : () => {};

const cosmos = createHttpServer();
const [handle] = cosmos.listeners("request");
const server = http.createServer();

const readBody = req => new Promise((resolve, reject) => {
  const chunks = [];
  req.on("data", c => chunks.push(c)).on("end", () => resolve(Buffer.concat(chunks))).on("error", reject);
});

// Hands the request on with another body.
const withBody = (req, body) => Object.assign(Readable.from([Buffer.from(body)]), {
  headers: { ...req.headers, "content-length": String(Buffer.byteLength(body)) },
  method: req.method,
  url: req.url
});

// Captures what the package answers, so it can be reshaped before it is sent.
const reshape = (res, fn) => {
  const end = res.end.bind(res);
  res.end = body => {
    const text = fn(body ? body.toString() : "");
    if (!res.headersSent) res.setHeader("content-length", Buffer.byteLength(text));
    end(text);
  };
};

// The engine's parser takes exponential time on nested parentheses, and the SDK wraps every
// AND and OR of a planned query in them: drop the ones that change nothing. A group is dropped
// when it is a whole operand (between WHERE, AND, OR or the group's ends) and its own top level
// holds no OR, or its neighbours are OR too.
function flattenParens(query) {
  const tokens = query.match(/'(?:[^'\\]|\\.)*'|"(?:[^"\\]|\\.)*"|[()]|[\w@.$]+|\s+|[^\s\w()'"]/g) || [];
  let i = 0;
  const group = () => {
    const items = [];
    while (i < tokens.length) {
      const t = tokens[i++];
      if (t === "(") items.push(group());
      else if (t === ")") break;
      else items.push(t);
    }
    return items;
  };
  const word = t => (typeof t === "string" && /^\w+$/.test(t) ? t.toUpperCase() : null);
  const ops = items => new Set(items.map(word).filter(w => w === "AND" || w === "OR" || w === "BETWEEN" || w === "SELECT"));
  const neighbour = (items, at, step) => {
    for (let k = at + step; k >= 0 && k < items.length; k += step) {
      if (typeof items[k] === "string" && !items[k].trim()) continue;
      return word(items[k]) || "other";
    }
    return "edge";
  };
  const simplify = items => {
    let out = [];
    items.forEach((item, at) => {
      if (typeof item === "string") return out.push(item);
      const inner = simplify(item);
      const inside = ops(inner);
      const [before, after] = [neighbour(items, at, -1), neighbour(items, at, 1)];
      const operand = ["edge", "WHERE", "AND", "OR"].includes(before) && ["edge", "AND", "OR", "ORDER", "GROUP"].includes(after);
      const loose = inside.has("OR") && (before === "AND" || after === "AND");
      if (operand && !loose && !inside.has("BETWEEN") && !inside.has("SELECT")) out = out.concat(inner);
      else out.push(["(", ...inner, ")"].join(""));
    });
    return out;
  };
  return simplify(group()).join("");
}

// Rewrites the query forms the served engine lacks; returns the query to run and how to shape
// each result row.
function rewrite(query) {
  let shape = null;
  let q = flattenParens(query)
    // CONTAINS(a, b, true): case-insensitive.
    .replace(/CONTAINS\(([^,()]+(?:\([^()]*\))?),\s*([^,()]+),\s*true\s*\)/gi, "CONTAINS(LOWER($1), LOWER($2))");
  // (SELECT a.x, a.y FROM a) AS n: a projection of the document it runs on.
  q = q.replace(/\(\s*SELECT\s+(\w+\.\w+(?:\s*,\s*\w+\.\w+)*)\s+FROM\s+(\w+)\s*\)/gi, (all, fields) =>
    `{${fields.split(",").map(f => `"${f.trim().split(".")[1]}": ${f.trim()}`).join(", ")}}`);
  // OFFSET n LIMIT m: run without it, then take the slice.
  let slice = null;
  q = q.replace(/\s+OFFSET\s+(\d+)\s+LIMIT\s+(\d+)\s*$/i, (all, offset, limit) => {
    slice = [Number(offset), Number(offset) + Number(limit)];
    return "";
  });
  // SELECT VALUE [{"item": AGG(...)}] FROM ...: the SDK's aggregate form.
  const agg = /^\s*SELECT\s+VALUE\s+\[\{\s*"item"\s*:\s*(.+?)\s*\}\]\s+FROM\s/is.exec(q);
  if (agg) {
    q = q.replace(agg[0], `SELECT VALUE ${agg[1]} FROM `);
    shape = r => [{ item: r }];
  }
  return { query: q, shape, slice };
}

async function handleQuery(req, res) {
  const body = JSON.parse((await readBody(req)).toString());
  const { query, shape, slice } = rewrite(body.query);
  log("query", body.query, query !== body.query ? `=> ${query}` : "");
  if (slice) delete req.headers["x-ms-max-item-count"];
  if (shape || slice) {
    reshape(res, text => {
      const out = JSON.parse(text);
      if (Array.isArray(out.Documents)) {
        if (slice) out.Documents = out.Documents.slice(...slice);
        if (shape) out.Documents = out.Documents.map(shape);
        out._count = out.Documents.length;
      }
      return JSON.stringify(out);
    });
  }
  handle(withBody(req, JSON.stringify({ ...body, query })), res);
}

let ready = false;

server.on("request", (req, res) => {
  const url = req.url.split("?")[0];
  if (req.method === "GET" && url === "/msi/token") {
    // Answers only once the database and containers exist, so a caller can wait on it.
    if (!ready) {
      res.statusCode = 503;
      res.end();
      return;
    }
    const resource = new URL(req.url, "http://localhost").searchParams.get("resource") || "";
    res.setHeader("content-type", "application/json");
    res.end(JSON.stringify({
      access_token: "stand-in-token",
      expires_on: String(Math.floor(Date.now() / 1000) + 3600),
      resource,
      token_type: "Bearer"
    }));
    return;
  }
  // Point reads: the package checks the partition key by a flat field name before reading, which
  // answers 500 for a missing document and 404 for nested key paths (/operator/id); the read it
  // then does looks the document up by id and partition key value, so that check is skipped.
  if (req.method === "GET" && /\/docs\/[^/]+$/.test(url)) req.headers["x-ms-documentdb-query-enablecrosspartition"] = "true";
  if (req.method === "GET" && url === "/") {
    // The account document advertises https endpoints; the SDK stays on plain HTTP here.
    reshape(res, text => text.replace(/https:\/\//g, "http://"));
  } else if (req.method === "POST" && /\/docs\/?$/.test(url) && /query/i.test(req.headers["content-type"] || "")) {
    handleQuery(req, res).catch(err => {
      res.statusCode = 500;
      res.end(JSON.stringify({ message: err.message }));
    });
    return;
  }
  handle(req, res);
});

server.on("listening", () => cosmos.emit("listening"));
cosmos.address = () => server.address();

server.listen(port, "127.0.0.1", async () => {
  const base = `http://127.0.0.1:${port}`;
  const post = (p, body) => fetch(base + p, { method: "POST", headers: { "content-type": "application/json" }, body: JSON.stringify(body) });
  await post("/dbs", { id: database });
  for (const [id, key] of Object.entries(containers)) {
    await post(`/dbs/${database}/colls`, { id, partitionKey: { paths: [key], kind: "Hash" } });
  }
  ready = true;
  console.log(`cosmos stand-in on ${base}/ (database ${database}, ${Object.keys(containers).length} containers)`);
});
