#!/usr/bin/env python3
"""Stand-in for the camera tracker (its base unit) that VPTool connects to over UDP.

It listens on 127.0.0.1 at the port VPTool is given. Any datagram it receives there (VPTool's connect
probe, or the older tracker's probe) makes it stream pose messages back to the sender, in the form
pnlEnterIP.splitPose and Control.getPoseAndSave read: a compact JSON array with one object per
tracker port, e.g.
  [{"function":"pose","ts":12,"PortId":0,"Tx":..,"Ty":..,"Tz":..,"Rx":..,"Ry":..,"Rz":..,"Rw":..,
    "bFocus":true,"Focus":0.5,"bZoom":true,"Zoom":0.25,"timing":"10:20:30.456"},
   {"PortId":2,"Tx":..,...,"Rw":..,"timing":"10:20:30.456"}]
Port 0 is the camera's tracker (with the lens encoder values), port 2 the board's tracker.

The poses come from a file given with --poses: one line a message, 14 to 16 comma separated numbers
(camera Tx Ty Tz Rx Ry Rz Rw, board Tx Ty Tz Rx Ry Rz Rw, optional focus and zoom), lines starting
with # skipped; each line is held for --hold seconds, looping. Without a file it sends one still pose.
A tracker that is not plugged in is a block of 7 empty fields (its object is left out of the message);
an encoder that is not plugged in is an empty focus or zoom field (bFocus or bZoom false).

  python3 stubs/tracker/tracker.py [--port 6000] [--poses FILE] [--hold 0.5] [--rate 30]
"""
import argparse
import socket
import time

STILL = [0.0, 1.5, 0.0, 0.0, 0.0, 0.0, 1.0, 0.0, 1.2, 2.0, 0.0, 0.0, 0.0, 1.0, 0.5, 0.25]


def read_poses(path):
    poses = []
    with open(path) as f:
        for line in f:
            line = line.strip()
            if not line or line.startswith("#"):
                continue
            vals = [float(v) if v.strip() else None for v in line.split(",")]
            if len(vals) < 14:
                raise ValueError("a pose line needs 14 numbers at least: " + line)
            poses.append(vals + STILL[len(vals):])
    if not poses:
        raise ValueError("no pose in " + path)
    return poses



def message(n, pose):
    """The message for one pose line, None when neither tracker is plugged in."""
    now = time.time()
    timing = time.strftime("%H:%M:%S", time.localtime(now)) + ".%03d" % int((now % 1) * 1000)
    objs = []
    if any(v is not None for v in pose[0:7]):
        objs.append('"PortId":0,%s,"bFocus":%s,"Focus":%.6f,"bZoom":%s,"Zoom":%.6f,"timing":"%s"' % (
            ",".join('"%s":%.6f' % (k, v or 0.0) for k, v in zip(("Tx", "Ty", "Tz", "Rx", "Ry", "Rz", "Rw"), pose[0:7])),
            "false" if pose[14] is None else "true", pose[14] or 0.0,
            "false" if pose[15] is None else "true", pose[15] or 0.0, timing))
    if any(v is not None for v in pose[7:14]):
        objs.append('"PortId":2,%s,"timing":"%s"' % (
            ",".join('"%s":%.6f' % (k, v or 0.0) for k, v in zip(("Tx", "Ty", "Tz", "Rx", "Ry", "Rz", "Rw"), pose[7:14])), timing))
    if not objs:
        return None
    # the first object carries the message's function and count
    objs[0] = '"function":"pose","ts":%d,' % n + objs[0]
    return "[" + ",".join("{" + o + "}" for o in objs) + "]"


def main():
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument("--port", type=int, default=6000)
    ap.add_argument("--poses")
    ap.add_argument("--hold", type=float, default=0.5, help="seconds each pose line is held")
    ap.add_argument("--rate", type=float, default=30.0, help="messages a second")
    args = ap.parse_args()

    poses = read_poses(args.poses) if args.poses else [STILL]
    sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    sock.bind(("127.0.0.1", args.port))
    sock.settimeout(1.0 / args.rate)
    print("tracker stand-in on 127.0.0.1:%d, %d pose(s)" % (args.port, len(poses)), flush=True)

    peers = set()
    start = time.time()
    n = 0
    while True:
        try:
            _, addr = sock.recvfrom(2048)
            if addr not in peers:
                print("streaming to %s:%d" % addr, flush=True)
            peers.add(addr)
        except socket.timeout:
            pass
        if not peers:
            continue
        pose = poses[int((time.time() - start) / args.hold) % len(poses)]
        data = message(n, pose)
        n += 1
        if data is None:
            continue
        data = data.encode("ascii")
        for peer in list(peers):
            try:
                sock.sendto(data, peer)
            except OSError:
                peers.discard(peer)


if __name__ == "__main__":
    main()
