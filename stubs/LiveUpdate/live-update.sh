#!/bin/sh
# Stand-in for the live-update program that the preferences name (LiveUpdateItem@Value, "program file ..."), which
# the toolbar's Update button starts (PrivaVioWnd.DoLiveUpdate) with each file as "<CurrentDir>\file"; no update
# server is reachable here. It updates nothing: it records that it was started, its arguments as one line, in
# Data/live-update.log of the folder it is installed in (beside the program), and exits 0.
printf '%s\n' "$*" >> "$(dirname "$0")/Data/live-update.log"
