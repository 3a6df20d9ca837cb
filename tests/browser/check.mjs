// Headless browser check of the web player: starts the built LordeVoServer on 127.0.0.1 with a
// fresh data folder holding a filesystem storage with two ffmpeg-made recordings, signs in as a
// user in Debian's Chromium, and finds both recordings in the Recordings list. Any console error
// fails the check. Builds nothing: run it after `dotnet build`.
// Usage: node check.mjs [path/to/LordeVoServer]   (also $LORDEVO_SERVER; $CHROMIUM for the browser)
import { spawn, execFileSync } from 'node:child_process';
import fs from 'node:fs';
import net from 'node:net';
import os from 'node:os';
import path from 'node:path';
import { fileURLToPath } from 'node:url';
import { chromium } from 'playwright-core';

const here = path.dirname(fileURLToPath(import.meta.url));
const serverPath = path.resolve(process.argv[2] ?? process.env.LORDEVO_SERVER ?? path.join(here, '../../LordeVoServer/bin/Debug/net10.0/LordeVoServer'));
const root = fs.mkdtempSync(path.join(os.tmpdir(), 'lordevo-browser-'));
const password = 'browser-check';
const errors = [];
let server;
let browser;

const freePort = () => new Promise((resolve, reject) => {
  const probe = net.createServer().once('error', reject).listen(0, '127.0.0.1', () => {
    const { port } = probe.address();
    probe.close(() => resolve(port));
  });
});

// Two recordings of today, named with their start times as the recorder names them, so the
// Recordings tab (which opens on today's date) lists both.
function makeRecordings(folder) {
  const now = new Date();
  const day = `${now.getFullYear()}-${String(now.getMonth() + 1).padStart(2, '0')}-${String(now.getDate()).padStart(2, '0')}`;
  const names = [`front_${day}_00-00-01.mp4`, `front_${day}_00-00-02.mp4`];
  fs.mkdirSync(folder);
  for (const name of names) {
    execFileSync('ffmpeg', ['-hide_banner', '-loglevel', 'error', '-y', '-f', 'lavfi', '-i', 'testsrc=duration=2:size=160x120:rate=10',
      '-c:v', 'mpeg4', '-g', '1', path.join(folder, name)]);
  }
  return names;
}

async function main() {
  const folder = path.join(root, 'recordings');
  const names = makeRecordings(folder);
  const base = `http://127.0.0.1:${await freePort()}`;
  // The folder must exist: .NET gives no application data folder for a missing one.
  fs.mkdirSync(path.join(root, 'config'));
  const log = fs.openSync(path.join(root, 'server.log'), 'w');
  server = spawn(serverPath, ['--urls', base], {
    cwd: root, stdio: ['ignore', log, log],
    env: { ...process.env, XDG_CONFIG_HOME: path.join(root, 'config'), WebPlayer__Password: password },
  });
  server.on('exit', code => errors.push(`server exited (${code})`));
  server.on('error', error => errors.push(`server: ${error.message}`));

  for (let attempt = 0; ; attempt++) {
    try { if ((await fetch(base)).ok) break; } catch { }
    if (attempt > 60 || errors.length > 0) throw new Error(`server did not answer at ${base}`);
    await new Promise(resolve => setTimeout(resolve, 500));
  }

  // The storage, as the server tests add it: through the player's API.
  const login = await fetch(`${base}/api/auth/login`, { method: 'POST', headers: { 'Content-Type': 'application/json' }, body: JSON.stringify({ password }) });
  if (!login.ok) throw new Error(`sign-in through the API: ${login.status}`);
  const api = (route, body) => fetch(`${base}/api/${route}`, {
    method: body === undefined ? 'GET' : 'POST',
    headers: { Cookie: login.headers.getSetCookie().map(cookie => cookie.split(';')[0]).join('; '), 'Content-Type': 'application/json' },
    body: body === undefined || body === null ? undefined : JSON.stringify(body),
  });
  const added = await api('storages', { storageName: 'Recordings', deviceName: 'Front door', isEnabled: true, handlerTypeId: 'filesystempath', settings: { BasePath: folder } });
  if (!added.ok) throw new Error(`adding the storage: ${added.status} ${await added.text()}`);
  const storage = await added.json();
  if (!(await api(`storages/${storage.id}/refresh?force=true`, null)).ok) throw new Error('refreshing the storage failed');

  browser = await chromium.launch({
    executablePath: process.env.CHROMIUM ?? '/usr/bin/chromium', headless: true,
    args: ['--no-sandbox', '--disable-gpu', '--disable-quic', '--no-first-run', '--disable-background-networking', '--disable-component-update', '--disable-sync'],
  });
  const page = await browser.newPage();
  page.setDefaultTimeout(30000);
  page.on('console', message => { if (message.type() === 'error') errors.push(`console: ${message.text()}`); });
  page.on('pageerror', error => errors.push(`page: ${error.message}`));

  await page.goto(base);
  await page.getByLabel('Admin Password').fill(password);
  await page.getByRole('button', { name: /authorize device/i }).click();
  const rows = page.locator('.mud-table-body tr');
  await page.getByRole('tab', { name: /recordings/i }).waitFor();
  await rows.nth(1).waitFor();
  const listed = await rows.allInnerTexts();
  for (const name of names) {
    if (!listed.some(row => row.includes(name))) throw new Error(`${name} is not listed: ${JSON.stringify(listed)}`);
  }
  if (listed.length !== names.length) throw new Error(`expected ${names.length} rows: ${JSON.stringify(listed)}`);
  await page.waitForTimeout(500);
  console.log(`browser check: signed in, Recordings lists ${names.join(', ')}`);
}

let failed = false;
try {
  await main();
} catch (error) {
  failed = true;
  console.error(`browser check failed: ${error.message}`);
}
await browser?.close().catch(() => { });
if (server && server.exitCode === null) {
  server.removeAllListeners('exit');
  server.kill('SIGTERM');
  await new Promise(resolve => { server.once('exit', resolve); setTimeout(() => { server.kill('SIGKILL'); resolve(); }, 10000); });
}
if (errors.length > 0) {
  failed = true;
  console.error(errors.join('\n'));
}
if (failed && fs.existsSync(path.join(root, 'server.log'))) {
  console.error('--- server log (tail) ---\n' + fs.readFileSync(path.join(root, 'server.log'), 'utf8').split('\n').slice(-40).join('\n'));
}
fs.rmSync(root, { recursive: true, force: true });
process.exit(failed ? 1 : 0);
