#!/usr/bin/env bash
# Starts the stand-ins in the background: the Twitter stand-in (HTTP proxy on 127.0.0.1:8123)
# and the analytics FTP server (port 2121, anonymous write into /tmp/tweetybackup-ftp).
mkdir -p /tmp/tweetybackup-ftp
/usr/bin/python3 "$(dirname "${BASH_SOURCE[0]}")/twitter_standin.py" >/dev/null 2>&1 &
/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 2121 -w -d /tmp/tweetybackup-ftp >/dev/null 2>&1 &
sleep 1
