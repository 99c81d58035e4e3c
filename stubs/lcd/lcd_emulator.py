#!/usr/bin/env python3
"""Stand-in for the USB serial LCD: an emulator on a pseudo-terminal.

It links the terminal into a folder (the serial-device folder that the WMI stand-in lists) under a
name holding the device id and its process id (the link is removed when it ends), answers the
connection query, applies every image frame to a frame buffer of the device's size and orientation,
writes that buffer to a PNG after changes, and logs the other commands (brightness, on/off, black,
reset, LED value...). Frames are those of src/LCD.cs: 0xA5, command, four 16-bit big-endian
numbers, then pixel data for image commands (RGB565 low byte first, or 1 bit a pixel, most
significant bit first, for the two-colour screens).

usage: lcd_emulator.py FOLDER [--id USB35INCH] [--png lcd.png] [--log lcd.log]
"""
import argparse, os, select, signal, struct, sys, time, tty, zlib

HEAD, QUERY, ROTATION, MIRROR, IMAGE, IMAGE_2COLOR = 0xA5, 120, 121, 122, 197, 198
NAMES = {101: 'reset', 103: 'black', 108: 'off', 109: 'on', 110: 'brightness', 130: 'led value',
         242: 'led start', 201: 'sleep', 212: 'test', ROTATION: 'rotation', MIRROR: 'mirror',
         IMAGE: 'image', IMAGE_2COLOR: 'image 2 colour'}
SIZES = {'USB24INCH': (240, 320), 'USB35INCH': (320, 480)}


class Screen:
    def __init__(self, w, h):
        self.size(w, h)
        self.rotation = self.mirror = 0

    def size(self, w, h):
        self.w, self.h = w, h
        self.px = bytearray(w * h * 3)

    def put(self, x, y, w, h, pixel):
        """pixel(i) gives the (r, g, b) of the i-th pixel of the w x h block, rows top to bottom."""
        for j in range(h):
            if 0 <= y + j < self.h:
                for i in range(w):
                    if 0 <= x + i < self.w:
                        o = ((y + j) * self.w + x + i) * 3
                        self.px[o:o + 3] = pixel(j * w + i)

    def png(self, path):
        rows = [self.px[r * self.w * 3:(r + 1) * self.w * 3] for r in range(self.h)]
        if self.mirror:
            rows = [b''.join(row[i:i + 3] for i in range(len(row) - 3, -1, -3)) for row in rows]
        if self.rotation % 2:
            rows = [b''.join(row[i:i + 3] for i in range(len(row) - 3, -1, -3)) for row in reversed(rows)]
        raw = b''.join(b'\0' + bytes(row) for row in rows)

        def chunk(kind, data):
            return struct.pack('>I', len(data)) + kind + data + struct.pack('>I', zlib.crc32(kind + data))
        data = (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', self.w, self.h, 8, 2, 0, 0, 0))
                + chunk(b'IDAT', zlib.compress(raw)) + chunk(b'IEND', b''))
        with open(path + '.tmp', 'wb') as f:
            f.write(data)
        os.replace(path + '.tmp', path)


def rgb565(data):
    def pixel(i):
        v = data[2 * i] | data[2 * i + 1] << 8
        return bytes(((v >> 8) & 0xF8, (v >> 3) & 0xFC, (v << 3) & 0xF8))
    return pixel


def bits(data):
    return lambda i: b'\xff\xff\xff' if data[i // 8] >> (7 - i % 8) & 1 else b'\0\0\0'


def main():
    ap = argparse.ArgumentParser()
    ap.add_argument('folder')
    ap.add_argument('--id', default='USB35INCH')
    ap.add_argument('--png', default='lcd.png')
    ap.add_argument('--log', default='lcd.log')
    args = ap.parse_args()
    screen = Screen(*SIZES.get(args.id, (320, 480)))
    master, slave = os.openpty()     # the slave stays open here, so closing the port ends nothing
    tty.setraw(slave)
    os.makedirs(args.folder, exist_ok=True)
    link = os.path.join(args.folder, 'usb-1a86_%s_%d-if00' % (args.id, os.getpid()))
    if os.path.lexists(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)
    log = open(args.log, 'a', buffering=1)
    log.write('ready %s %s\n' % (link, os.ttyname(slave)))
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    try:
        serve(args, screen, master, log)
    finally:
        os.remove(link)


def serve(args, screen, master, log):
    buf, dirty = bytearray(), False
    while True:
        if not select.select([master], [], [], 0.1)[0]:
            if dirty:
                screen.png(args.png)
                dirty = False
            continue
        buf += os.read(master, 65536)
        while len(buf) >= 10:
            if buf[0] != HEAD:
                del buf[0]
                continue
            cmd = buf[1]
            a, b, c, d = struct.unpack('>HHHH', bytes(buf[2:10]))
            need = c * d * 2 if cmd == IMAGE else c * d // 8 if cmd == IMAGE_2COLOR else 0
            if len(buf) < 10 + need:
                break
            data = bytes(buf[10:10 + need])
            del buf[:10 + need]
            if cmd == QUERY:
                os.write(master, struct.pack('>BBHHHH', HEAD, QUERY, a, b, c, d))
                continue
            if cmd in (IMAGE, IMAGE_2COLOR):
                screen.put(a, b, c, d, rgb565(data) if cmd == IMAGE else bits(data))
            elif cmd == ROTATION:
                screen.rotation = a
                screen.size(b, c)
            elif cmd == MIRROR:
                screen.mirror = a
            elif cmd == 103:
                screen.px = bytearray(len(screen.px))
            if cmd != IMAGE or a + b == 0 and c * d > 1000:
                log.write('%s %s %d %d %d %d\n' % (time.strftime('%H:%M:%S'), NAMES.get(cmd, 'command %d' % cmd), a, b, c, d))
            dirty = True


if __name__ == '__main__':
    sys.exit(main())
