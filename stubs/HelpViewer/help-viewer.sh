#!/bin/sh
# Stand-in for the help viewer that the preferences name (HelpScreenItem@Value, "program file ..."), which the
# toolbar's Help button and F1 start (PrivaVioWnd.ShowHelp) with each file as "<CurrentDir>\file"; no help viewer
# runs here. It shows nothing: it records what it was asked to show, its arguments as one line, in
# Data/help-viewer.log of the folder it is installed in (beside the program), and exits 0.
printf '%s\n' "$*" >> "$(dirname "$0")/Data/help-viewer.log"
