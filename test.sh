#!/bin/sh
dotnet build || exit 1
d=$(mktemp -d) pass=0 fail=0
check() { if "$@"; then pass=$((pass+1)); else fail=$((fail+1)); echo "failed: $*"; fi; }
run() { timeout 30 mono bin/Debug/net48/Updater.exe "$@"; }
job() {
	echo old > $d/target
	printf '#!/bin/sh\ntouch %s/marker.%s\n' $d $1 > $d/source
	chmod +x $d/source
	run "$(printf '%s|%s|%s' $1 $d/target $d/source | base64 -w0)" && sleep 1 && cmp $d/source $d/target && [ -e $d/marker.$1 ]
}
sleep 1 &
check job $!
true & wait $!
check job $!
run & u=$!
timeout 30 xdotool search --sync --name '^Updater$' key Return
wait $u
check [ $? = 255 ]
echo "$pass passed, $fail failed"
[ $fail = 0 ]
