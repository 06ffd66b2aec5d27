#!/bin/sh
# Runs Mono's installutil on the assembly $1 on the current X display. When the installer shows its
# error dialog, prints the dialog's text (copied with Ctrl+C, read back from the clipboard) and closes it.
# Gives up after a minute.
mono /usr/lib/mono/4.5/installutil.exe "$1" &
pid=$!
tries=0
while kill -0 $pid 2>/dev/null; do
    window=$(xdotool search --name '^Error$' 2>/dev/null | head -1)
    if [ -n "$window" ]; then
        sleep 1
        xdotool windowfocus --sync "$window" key ctrl+c
        csharp -r:System.Windows.Forms -e 'print(System.Windows.Forms.Clipboard.GetText());'
        xdotool key Escape
    fi
    tries=$((tries + 1))
    [ $tries -lt 120 ] || kill $pid
    sleep 0.5
done
wait $pid
