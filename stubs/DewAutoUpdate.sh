#!/bin/sh
# Stand-in for DewAutoUpdate.exe, the updater that DBoard starts beside FennoLin.exe: the real one
# is another program that can't be had here. The start command copies this file there under that
# name. It finds no update and exits.
echo "DewAutoUpdate: no update"
