#!/bin/bash
# Starts the site as start.sh does on a fresh database, runs the tests against it, stops what it started
# and exits with the tests' result.
cd "$(dirname "$0")"
pg_isready -q && pg_was_up=1
FRESH=1 setsid ./start.sh > /tmp/clinic-start.log 2>&1 &
site=$!
for i in $(seq 1800); do
    curl -sf -o /dev/null http://127.0.0.1:8080/ && break
    if ! kill -0 $site 2> /dev/null; then
        cat /tmp/clinic-start.log
        exit 1
    fi
    sleep 1
done
dotnet test tests
result=$?
kill -- -$site
[ -n "$pg_was_up" ] || pg_ctlcluster 15 main stop
exit $result
