#!/bin/sh
# Stand-in for the product's SettingIIS.bat (IIS setup script, started by 012's CustomAction; not in the tree):
# changes nothing, appends its name and arguments to IIS.log beside itself, so the order of the calls shows.
echo "$(basename "$0") $*" >> "$(dirname "$0")/IIS.log"
