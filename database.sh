#!/usr/bin/env bash
# Installs Debian's Firebird 3 server, starts it, and creates the database from src/schema.sql
# when it is missing, owned by the user that src/WebProcessor.ini connects as (an admin of the
# server's users, so that it may create the database).
set -e
cd "$(dirname "$0")"
if ! command -v isql-fb >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y firebird3.0-server
fi
if ! pgrep -x fbguard >/dev/null; then
  mkdir -p /run/firebird3.0
  chown firebird:firebird /run/firebird3.0
  runuser -u firebird -- /usr/sbin/fbguard -daemon -forever
fi
for i in $(seq 30); do (echo > /dev/tcp/localhost/3050) 2>/dev/null && break; sleep 1; done
if [ ! -f /var/lib/firebird/3.0/data/webprocessor.fdb ]; then
  . /etc/firebird/3.0/SYSDBA.password
  ISC_USER=$ISC_USER ISC_PASSWORD=$ISC_PASSWORD gsec -add WEBPROCESSOR -pw webprocessor -admin yes || true
  isql-fb -q -b -i src/schema.sql
fi
