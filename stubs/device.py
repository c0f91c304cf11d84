#!/usr/bin/env python3
"""Stand-in for one serial M2M device, not part of the program.

It opens a pseudo-terminal, links its serial end at PATH (default /dev/ttyUSB0, which Mono's
SerialPort.GetPortNames lists) and answers there as a device would:

    python3 stubs/device.py FIRMWARE_OR_ID [BAUD] [--link PATH]

FIRMWARE_OR_ID is a firmware text, the answer to @FVER and @FWVER, or a Modbus id such as 0x021F,
the answer to the Modbus id query (function 0x04, register 0x0018, count 1). A Modbus device
also serves functions 0x03 and 0x10 over 1024 bytes of memory (register n is bytes 2n, high,
and 2n+1, low), kept while it runs; its Modbus address is memory byte 261 (1 at start). It
answers only while the program's side runs at BAUD (default 115200): at another rate a real
device hears noise. It prints each request and its answer. Ctrl+C or SIGTERM ends it.
"""
import argparse
import os
import re
import select
import signal
import sys
import termios
import tty


def crc16(data):
    crc = 0xFFFF
    for byte in data:
        crc ^= byte
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return crc


def frame(body):
    crc = crc16(body)
    return bytes(body) + bytes([crc & 0xFF, crc >> 8])


class Device:
    def __init__(self, answer):
        is_id = re.fullmatch(r"0x[0-9A-Fa-f]{4}", answer)
        self.modbus_id = int(answer, 16) if is_id else None
        self.firmware = answer
        self.memory = bytearray(1024)
        self.memory[261] = 1
        self.line = b""

    def answer(self, data):
        return self.text(data) if self.modbus_id is None else self.modbus(data)

    def text(self, data):
        """Commands end in CR; only @FVER and @FWVER get an answer, ending in LF."""
        self.line += data
        replies = b""
        while b"\r" in self.line:
            command, self.line = self.line.split(b"\r", 1)
            command = command[command.rfind(b"@"):] if b"@" in command else b""
            if command in (b"@FVER", b"@FWVER"):
                replies += b"@FVER;%d;OK;%s\n" % (self.memory[261], self.firmware.encode())
        return replies

    def modbus(self, request):
        """One RTU frame; a bad CRC, another address, a broadcast or another function: no answer."""
        if len(request) < 8 or crc16(request[:-2]) != request[-2] | request[-1] << 8:
            return b""
        address, function = request[0], request[1]
        if address == 0 or address != self.memory[261]:
            return b""
        start, count = request[2] << 8 | request[3], request[4] << 8 | request[5]
        if function == 0x04 and start == 0x0018 and count == 1:
            return frame([address, 0x04, 2, self.modbus_id >> 8, self.modbus_id & 0xFF])
        if function not in (0x03, 0x10):
            return b""
        if count == 0 or (start + count) * 2 > len(self.memory):
            return frame([address, function | 0x80, 0x02])
        if function == 0x03:
            return frame([address, 0x03, count * 2] + list(self.memory[start * 2:(start + count) * 2]))
        if request[6] != count * 2 or len(request) != 9 + count * 2:
            return frame([address, function | 0x80, 0x03])
        self.memory[start * 2:(start + count) * 2] = request[7:7 + count * 2]
        return frame(list(request[:6]))


def main():
    parser = argparse.ArgumentParser(description="Stand-in for one serial M2M device.")
    parser.add_argument("answer", help="firmware text, or a Modbus id such as 0x021F")
    parser.add_argument("baud", nargs="?", type=int, default=115200)
    parser.add_argument("--link", default="/dev/ttyUSB0")
    args = parser.parse_args()

    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(args.link):
        os.remove(args.link)
    os.symlink(os.ttyname(slave), args.link)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    speed = getattr(termios, "B%d" % args.baud)
    device = Device(args.answer)
    show = repr if device.modbus_id is None else (lambda data: data.hex(" ") or "nothing")
    print("device %s at %d baud on %s" % (args.answer, args.baud, args.link), flush=True)
    try:
        while True:
            select.select([master], [], [])
            data = os.read(master, 4096)
            # A request is one burst: it ends when the line stays quiet for 20 ms.
            while select.select([master], [], [], 0.02)[0]:
                data += os.read(master, 4096)
            if termios.tcgetattr(master)[5] != speed:
                print("heard %d bytes at another baud rate: noise" % len(data), flush=True)
                continue
            reply = device.answer(data)
            print("got %s, answered %s" % (show(data), show(reply)), flush=True)
            if reply:
                os.write(master, reply)
    except KeyboardInterrupt:
        pass
    finally:
        os.remove(args.link)


if __name__ == "__main__":
    main()
