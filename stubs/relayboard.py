#!/usr/bin/env python3
"""Stand-in for the relay board (ProXR, R4XPro/R8XPro, R1X/R2X), which these machines lack.

It keeps 32 relay states in 4 banks of 8 and answers the commands that CommunicationLayer sends,
on TCP at 127.0.0.1 and on a pseudo-terminal for the serial link; both links share one board.
It prints one line for each change of the relay states, naming the relays that are on.

    python3 stubs/relayboard.py [--port 2101] [--link PATH]
"""
import argparse
import os
import select
import socket
import tty

# Length of each command, by the byte after 254.
LENGTHS = {27: 2, 26: 2, 124: 3, 140: 4, 37: 2, 24: 2, 40: 3, 7: 2, 6: 3}


class Board:
    def __init__(self):
        self.banks = [0, 0, 0, 0]

    def set_bank(self, n, value):
        if self.banks[n] != value:
            self.banks[n] = value
            on = [str(8 * b + i + 1) for b in range(4) for i in range(8) if self.banks[b] >> i & 1]
            print("relays on: " + (" ".join(on) or "none"), flush=True)

    def command(self, cmd):
        """Carries out one whole command and returns the reply bytes."""
        op = cmd[1]
        if op in (27, 26, 37):
            return bytes([85])
        if op == 124:
            return bytes([self.banks[cmd[2] - 1]])
        if op == 140:
            self.set_bank(cmd[3] - 1, cmd[2])
            return bytes([85])
        if op in (24, 7):
            return bytes([self.banks[0]])
        self.set_bank(0, cmd[2])
        return bytes([85]) if op == 40 else b""


def take_commands(board, buf):
    """Carries out the whole commands at the front of buf; returns the replies and what is left."""
    out = b""
    while buf:
        if buf[0] != 254 or (len(buf) > 1 and buf[1] not in LENGTHS):
            buf = buf[1:]
            continue
        if len(buf) < 2 or len(buf) < LENGTHS[buf[1]]:
            break
        n = LENGTHS[buf[1]]
        out += board.command(buf[:n])
        buf = buf[n:]
    return out, buf


def main():
    parser = argparse.ArgumentParser(description="Relay board stand-in")
    parser.add_argument("--port", type=int, default=2101, help="TCP port on 127.0.0.1")
    parser.add_argument("--link", help="path of a symlink to the serial pseudo-terminal")
    args = parser.parse_args()

    board = Board()
    server = socket.socket()
    server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    server.bind(("127.0.0.1", args.port))
    server.listen()
    master, slave = os.openpty()
    tty.setraw(slave)
    pty_path = os.ttyname(slave)
    if args.link:
        if os.path.lexists(args.link):
            os.remove(args.link)
        os.symlink(pty_path, args.link)
    print("serial on " + pty_path)
    print("listening on 127.0.0.1:%d" % args.port, flush=True)

    # Unread bytes of each open link: the pty's master fd or a TCP socket.
    pending = {master: b""}
    while True:
        ready, _, _ = select.select([server] + list(pending), [], [])
        for link in ready:
            if link is server:
                pending[server.accept()[0]] = b""
                continue
            data = os.read(link, 256) if link == master else link.recv(256)
            if not data:
                link.close()
                del pending[link]
                continue
            reply, pending[link] = take_commands(board, pending[link] + data)
            if reply:
                os.write(link, reply) if link == master else link.sendall(reply)


if __name__ == "__main__":
    main()
