#!/usr/bin/env bash
# Builds and starts Program through start.sh on a free loopback port, checks each page's header,
# then stops what it started.
set -u
cd "$(dirname "$0")/.."
IE8='Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0)'
IE9='Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; Trident/5.0)'
FIREFOX='Mozilla/5.0 (X11; Linux x86_64; rv:128.0) Gecko/20100101 Firefox/128.0'
passed=0
failed=0

free()
{
	! (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null
}

get()
{
	curl -s -m 120 -A "$2" "http://127.0.0.1:$port$1"
}

# Succeeds when each fixed string is found in the page, each on a later line than the one before.
inOrder()
{
	local page=$1 last=0 line
	shift
	for text in "$@"; do
		line=$(grep -n -F -m1 -- "$text" <<<"$page" | cut -d: -f1)
		if [ -z "$line" ] || [ "$line" -le "$last" ]; then echo "  out of order or missing: $text"; return 1; fi
		last=$line
	done
}

sources()
{
	grep -o 'src="[^"?]*' <<<"$1" | cut -c6-
}

testFullHeader()
{
	local page
	page=$(get /Default.aspx "$FIREFOX")
	[ "$(sources "$page" | head -n1)" = /javascript/general/jquery-1.9.1.min.js ] &&
	inOrder "$page" 'src="/javascript/general/jquery-1.9.1.min.js?v=1.0.0.0&pc=3"' moment.min.js \
		'src="../javascript/include/common.js?' constants.js renderer.js /javascript/plugins/calendar.js \
		/javascript/plugins/gallery.js /javascript/private/1001/private.js /style/skin/classic/private.css \
		'<meta name="page" content="Default" />' 'Content of the default page' &&
	! grep -q common.css <<<"$page" && ! grep -qE '<[A-Z_]+>' <<<"$page" && ! grep -q es5-shim <<<"$page"
}

testShimForOldInternetExplorer()
{
	[ "$(sources "$(get /Default.aspx "$IE8")" | head -n2)" = $'/javascript/general/es5-shim.min.js\n/javascript/general/jquery-1.9.1.min.js' ] &&
	! get /Default.aspx "$IE9" | grep -q es5-shim
}

testMinimalFormat()
{
	local page
	page=$(get '/Default.aspx?format=minimal' "$IE8")
	[ "$(sources "$page" | tr '\n' ' ')" = '/javascript/general/jquery-1.9.1.min.js /javascript/general/json2.js /javascript/general/modernizr.custom.min.js /javascript/general/jquery.debounce-1.0.5.js /javascript/general/jquery.url.js /javascript/global/constants.js /DYNAMIC_22.generated /javascript/global/util.js /DYNAMIC_20.generated ' ] &&
	[ "$(grep -o 'href="[^"?]*' <<<"$page" | tr '\n' ' ')" = 'href="/style/global/global.css href="/style/skin/classic/private.css ' ] &&
	inOrder "$page" '<meta name="page" content="Default" />' 'Content of the default page'
}

testBlankHasNoHeader()
{
	local page
	page=$(get /Blank.aspx "$FIREFOX")
	inOrder "$page" '<meta name="page" content="Blank" />' 'Content of the blank page' && ! grep -q '<script' <<<"$page"
}

for i in $(seq 50); do
	port=$((20000 + RANDOM % 20000))
	free $port && free $((port + 1)) && break
done
log=$(mktemp)
PORT=$port bash start.sh >"$log" 2>&1 &
pid=$!
for i in $(seq 180); do
	get /Blank.aspx "$FIREFOX" | grep -q 'Content of the blank page' && break
	kill -0 $pid 2>/dev/null || break
	sleep 1
done

for name in testFullHeader testShimForOldInternetExplorer testMinimalFormat testBlankHasNoHeader; do
	if $name; then
		passed=$((passed + 1))
		echo "ok   $name"
	else
		failed=$((failed + 1))
		echo "FAIL $name"
	fi
done
[ $failed -eq 0 ] || cat "$log"
kill $pid 2>/dev/null
wait $pid
rm -f "$log"
echo "$passed passed, $failed failed"
[ $failed -eq 0 ]
