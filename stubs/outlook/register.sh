#!/bin/sh
# Stand-in for the registry entries of an Outlook install, which the checks whether Outlook is installed
# and of which bitness read (Galleto frmStartupNew, Galleto.Outlook.Client OutlookHelper, Galleto.Installer):
#   HKEY_CLASSES_ROOT\Outlook.Application\CurVer (default) = Outlook.Application.16
#   HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Office\16.0\Outlook  Bitness = x64 or x86
# They are written into Mono's registry through its own API: both keys live in Mono's machine store
# (/etc/mono/registry, or the folder MONO_REGISTRY_PATH names). The store behind Outlook is the
# stand-in in stubs/Redemption.
# Usage: stubs/outlook/register.sh [x64|x86]   (default x64)
set -e
BITNESS="${1:-x64}"
case "$BITNESS" in x64|x86) ;; *) echo "usage: $0 [x64|x86]" >&2; exit 2 ;; esac
csharp -e "
var curVer = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(@\"Outlook.Application\CurVer\");
curVer.SetValue(\"\", \"Outlook.Application.16\");
curVer.Close();
var outlook = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"SOFTWARE\Microsoft\Office\16.0\Outlook\");
outlook.SetValue(\"Bitness\", \"$BITNESS\");
outlook.Close();"
