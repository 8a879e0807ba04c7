#!/bin/sh
# The start command (README.md, "Start"): builds the program, installs it with its data folder into
# /usr/share/<Name>/ (Name = data.dat's OutputFileName@Name; Mono's CommonApplicationData is /usr/share) and runs
# it from there under Mono (shared/DESIGN.md, "Running under Mono"). An argument, a project or part file, is
# opened at start. A reinstall rewrites the shipped files (stage-data.sh); what the user saved stays.
set -e
top="$(cd "$(dirname "$0")" && pwd)"
name=$(sed -n 's/.*<OutputFileName Name="\([^"]*\)".*/\1/p' "$top/data/data.dat")
dest="/usr/share/$name"

dotnet build -c Release "$top/PrivaVio.csproj"
mkdir -p "$dest"
cp -R "$top/bin/Release/net48/." "$dest/"
"$top/stage-data.sh" "$dest"
# The programs that the preferences name for Help and Update (HelpScreenItem, LiveUpdateItem), beside the program.
cp "$top/stubs/HelpViewer/help-viewer.sh" "$top/stubs/LiveUpdate/live-update.sh" "$dest/"
# The folders the program keeps files in: projects, photos in and out, the user's parts and styles
# (MyPartsPath, Styles) and the parts catalogue (HMFilePart.GetDefaultPath).
for d in Projects ImageIn ImageOut "My Parts/Styles" Styles Parts/HairsFemale Parts/HairsMale Parts/HairsChild \
	Parts/Beards Parts/EarRings Parts/Glasses Parts/Eyebrow Parts/Hats Parts/EyeLash Parts/Lips Parts/Eyeshade \
	Parts/Lens Parts/Rouge Parts/NeckLaces Parts/Access; do
	mkdir -p "$dest/Data/$d"
done

# The program runs in its folder: a file named on the command line is made absolute first.
n=$#
while [ "$n" -gt 0 ]; do
	a=$1
	shift
	[ -e "$a" ] && a=$(realpath "$a")
	set -- "$@" "$a"
	n=$((n - 1))
done
cd "$dest"
MONO_IOMAP=all exec mono PrivaVio.exe "$@"
