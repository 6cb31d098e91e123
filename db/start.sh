#!/bin/sh
# Starts the teacher database: MariaDB on 127.0.0.1, port 5166, with its data folder in $1
# (default /tmp/zxrdtser-data), root's password pass, and the zxrdtser schema loaded.
set -e
data=${1:-/tmp/zxrdtser-data}
sock=$data/mariadb.sock
[ -d "$data/mysql" ] || mariadb-install-db --no-defaults --datadir="$data" --user=root >"$data.install.log" 2>&1
mariadbd --no-defaults --datadir="$data" --user=root --port=5166 --bind-address=127.0.0.1 \
    --socket="$sock" --pid-file="$data/mariadb.pid" --character-set-server=utf8mb4 >"$data/mariadb.log" 2>&1 &
for i in $(seq 60); do mariadb-admin --socket="$sock" ping >/dev/null 2>&1 && break; sleep 0.5; done
mariadb --socket="$sock" -uroot <<SQL
ALTER USER root@localhost IDENTIFIED VIA unix_socket OR mysql_native_password USING PASSWORD('pass');
CREATE USER IF NOT EXISTS root@'127.0.0.1' IDENTIFIED BY 'pass';
GRANT ALL ON *.* TO root@'127.0.0.1' WITH GRANT OPTION;
SQL
mariadb --socket="$sock" -uroot < "$(dirname "$0")/zxrdtser.sql"
echo "teacher database on 127.0.0.1:5166 (socket $sock)"
