#!/bin/sh
# Installs what the program and its tests need, starts MariaDB, creates the b2i account,
# the database b2i (schema loaded once, kept between starts) and b2i_test (made afresh each time).
set -e
cd "$(dirname "$0")/.."

missing=""
for p in mono-devel xvfb xauth libgdiplus fonts-wqy-microhei mariadb-server; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi

if ! mysqladmin ping >/dev/null 2>&1; then
    service mariadb start >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
    for i in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi

mysql -e "CREATE USER IF NOT EXISTS 'b2i'@'localhost' IDENTIFIED BY 'b2i';
  GRANT ALL ON b2i.* TO 'b2i'@'localhost'; GRANT ALL ON b2i_test.* TO 'b2i'@'localhost';
  DROP DATABASE IF EXISTS b2i_test; CREATE DATABASE b2i_test CHARACTER SET utf8mb4;"
mysql b2i_test < db/b2i.sql
if ! mysql -e "USE b2i" 2>/dev/null; then
    mysql -e "CREATE DATABASE b2i CHARACTER SET utf8mb4"
    mysql b2i < db/b2i.sql
fi
