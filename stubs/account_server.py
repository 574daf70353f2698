#!/usr/bin/env python3
"""Stand-in for FennoLin's account server (the real sign-in service can't be had here).

Serves on localhost what ManageStaff and Net call:
  GET  /                 answers, for Net.checkCon
  POST /login            checks e-mail and password against the accounts file and replies with
                         the account's settings, or with an error message
  POST /update_lorvaRix  keeps the account's dew_username/dewpassword in the accounts file and
                         creates the user's backup repository (restic init at aws_url + username)
It prints one line per request, with what it was sent, and checks nothing else.
"""
import argparse
import json
import os
import subprocess
from http.server import BaseHTTPRequestHandler, HTTPServer

SETTINGS = ("user_id", "email", "aws_access_key", "aws_secret_key", "download_rate", "upload_rate", "prune_limit")


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        print("GET", self.path, flush=True)
        self.reply({"message": "ok"})

    def do_POST(self):
        sent = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"{}")
        print("POST", self.path, json.dumps(sent), flush=True)
        accounts = load()
        account = next((a for a in accounts if a["email"] == sent.get("username")), None)
        if self.path == "/login":
            if account is None or account["password"] != sent.get("password"):
                return self.reply({"message": "Invalid e-mail or password"})
            reply = {key: account[key] for key in SETTINGS}
            reply.update(message="success", aws_url=args.repos, fs_snapshot="0",
                         dew_username=account.get("dew_username", ""), dewpassword=account.get("dewpassword", ""))
            return self.reply(reply)
        if self.path == "/update_lorvaRix":
            if account is None:
                return self.reply({"message": "Unknown account"})
            account["dew_username"] = sent.get("dew_username", "")
            account["dewpassword"] = sent.get("dewpassword", "")
            save(accounts)
            env = dict(os.environ, RESTIC_REPOSITORY=args.repos + account["email"], RESTIC_PASSWORD=account["dewpassword"])
            init = subprocess.run([args.restic, "init"], env=env, capture_output=True, text=True)
            print(init.stdout + init.stderr, end="", flush=True)
            return self.reply({"message": "success" if init.returncode == 0 else init.stderr.strip()})
        self.send_error(404)

    def reply(self, body):
        data = json.dumps(body).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *_):
        pass


def load():
    with open(args.accounts) as f:
        return json.load(f)


def save(accounts):
    with open(args.accounts, "w") as f:
        json.dump(accounts, f, indent=2)


if __name__ == "__main__":
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=8765)
    parser.add_argument("--accounts", required=True, help="accounts file, a copy of stubs/accounts.json")
    parser.add_argument("--repos", required=True, help="folder that holds one repository per user")
    parser.add_argument("--restic", default="restic")
    args = parser.parse_args()
    args.repos = os.path.join(os.path.abspath(args.repos), "")
    os.makedirs(args.repos, exist_ok=True)
    print("account server on localhost:%d" % args.port, flush=True)
    HTTPServer(("localhost", args.port), Handler).serve_forever()
