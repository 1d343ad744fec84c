#!/usr/bin/env bash
# Starts VPTool under Mono with the stand-ins of stubs/ (README "Start"):
#  - the tracker on UDP 127.0.0.1:$VPTOOL_TRACKER_PORT (stubs/tracker), poses from $VPTOOL_POSES if set;
#  - the update server on http://127.0.0.1:$VPTOOL_UPDATE_PORT (stubs/update-server), announcing
#    $VPTOOL_UPDATE_VERSION if set;
#  - stubs/bin first on PATH (the installer and browser stand-ins);
#  - the camera stand-ins show the pictures of $VPTOOL_CAMERA_FRAMES (a generated board without it).
# The program runs from the working folder $VPTOOL_WORKDIR (default: run/), where it keeps sys.ini, the
# calibration data and its logs; sys.ini is pointed at the stand-ins where it has no value yet. Without
# a display it runs under xvfb-run. The stand-ins stop when the program ends.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
work=${VPTOOL_WORKDIR:-$here/run}
tracker_port=${VPTOOL_TRACKER_PORT:-6000}
update_port=${VPTOOL_UPDATE_PORT:-8080}
exe=$here/src/bin/Debug/VPTool.exe

[ -f "$exe" ] || dotnet build "$here/src"
mkdir -p "$work"

pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true' EXIT
python3 "$here/stubs/tracker/tracker.py" --port "$tracker_port" ${VPTOOL_POSES:+--poses "$VPTOOL_POSES"} &
pids+=($!)
python3 "$here/stubs/update-server/update_server.py" --port "$update_port" ${VPTOOL_UPDATE_VERSION:+--version "$VPTOOL_UPDATE_VERSION"} &
pids+=($!)

# sys.ini [CalibrationTool]: the tracker's address and the update addresses, unless already set
python3 - "$work/sys.ini" "$tracker_port" "$update_port" <<'EOF'
import configparser, sys
path, tracker_port, update_port = sys.argv[1:4]
ini = configparser.ConfigParser(interpolation=None)
ini.optionxform = str
ini.read(path)
if not ini.has_section("CalibrationTool"):
    ini.add_section("CalibrationTool")
sec = ini["CalibrationTool"]
for key, value in (("IPAddress", "127.0.0.1"), ("PortNum", tracker_port),
                   ("DownloadVersionJsonUrl", "http://127.0.0.1:%s/version.json" % update_port),
                   ("DownloadMSIUrl", "http://127.0.0.1:%s/CalibrationToolInstaller.msi" % update_port)):
    sec.setdefault(key, value)
with open(path, "w") as f:
    ini.write(f, space_around_delimiters=False)
EOF

cd "$work"
export PATH="$here/stubs/bin:$PATH" MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then
    mono "$exe"
else
    xvfb-run -a -s "-screen 0 1920x1080x24" mono "$exe"
fi
