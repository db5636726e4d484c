#!/bin/sh
# Stand-in installer for the game launcher, a Windows host program this machine lacks.
# Installs it for the current user where the program looks for it under Mono:
#   $HOME/.config/zalvilin/gamebox/config/config.ini  [download] def_save_dir=DOWNLOAD_DIR
#   DOWNLOAD_DIR/YYGameBox/download                    the launcher's download folder
#   Mono's registry HKCU\Software\zalvilin\gamebox      InstallDir = this folder (gameboxrun.exe)
# Usage: install.sh [DOWNLOAD_DIR]   (default: $HOME/gamebox)
set -e
here=$(cd "$(dirname "$0")" && pwd)
dir=${1:-$HOME/gamebox}
mkdir -p "$dir/YYGameBox/download"
dir=$(cd "$dir" && pwd)
conf="$HOME/.config/zalvilin/gamebox/config"
mkdir -p "$conf"
printf '[download]\ndef_save_dir=%s\n' "$dir" > "$conf/config.ini"
reg="$HOME/.mono/registry/CurrentUser/software/zalvilin/gamebox"
mkdir -p "$reg"
printf '<values><value name="InstallDir" type="string">%s</value></values>\n' "$here" > "$reg/values.xml"
chmod +x "$here/gameboxrun.exe"
echo "launcher stand-in installed: config $conf/config.ini, downloads $dir/YYGameBox/download, run program $here/gameboxrun.exe"
