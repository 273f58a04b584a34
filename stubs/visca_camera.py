#!/usr/bin/env python3
"""Stand-in for a VISCA over IP camera. Usage: visca_camera.py PORT
Listens on 127.0.0.1, UDP and TCP; prints each command (the header apart); answers ACK and completion."""
import socket, sys, threading

port = int(sys.argv[1])

def answer(data, send):
    while data:
        header = b""
        if data[0] == 0x01:
            header, data = data[:8], data[8:]
        end = data.find(b"\xff") + 1 or len(data)
        command, data = data[:end], data[end:]
        print(f"header {header.hex(' ')}  " * bool(header) + f"command {command.hex(' ')}", flush=True)
        for reply in (b"\x90\x41\xff", b"\x90\x51\xff"):
            send(b"\x01\x11\x00\x03" + header[4:8] + reply if header else reply)

def serve_tcp(conn):
    with conn:
        while data := conn.recv(1024):
            answer(data, conn.sendall)

udp = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
udp.bind(("127.0.0.1", port))
tcp = socket.create_server(("127.0.0.1", port))

def accept():
    while True:
        threading.Thread(target=serve_tcp, args=(tcp.accept()[0],), daemon=True).start()

threading.Thread(target=accept, daemon=True).start()
while True:
    data, sender = udp.recvfrom(1024)
    answer(data, lambda reply: udp.sendto(reply, sender))
