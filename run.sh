#!/bin/bash
# 安装并启动常用联系人服务：./run.sh 在前台运行，./run.sh test 启动后运行测试
set -e
cd "$(dirname "$0")"
root=$(pwd)
missing=""
for p in mono-complete mono-fastcgi-server4 nginx mariadb-server; do
    dpkg -s $p >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
service mariadb start
mysql < src/Source/Org.CommonlyUsedUser/Dac/CommonlyUsedUser.sql
dotnet build src/CommonlyUsedUserSrv
mkdir -p obj
fastcgi-mono-server4 /applications=/:$root/src/CommonlyUsedUserSrv /socket=tcp:127.0.0.1:9000 &
fastcgi=$!
nginx -p "$root/" -c "$root/nginx.conf" &
web=$!
trap 'kill $fastcgi $web' EXIT
url=http://127.0.0.1:8080/Web/wscuu.asmx
echo "常用联系人服务：$url"
if [ "$1" != test ]; then
    wait
    exit
fi
for i in $(seq 120); do
    curl -sf -o /dev/null $url && break
    sleep 1
done
dotnet test test/CommonlyUsedUser.Tests
