#!/bin/bash
# End-to-end tests: the market watch page over HTTP, served by start.sh, signed in through stubs/SignIn.aspx.
set -u
site=$(mktemp -d)
(cd "$(dirname "$0")/.." && git ls-files -co --exclude-standard -z | xargs -0 cp --parents -t "$site")
db() { sqlite3 "$site/App_Data/MarketWatch.db" "$1"; }
db ".read $site/App_Data/MarketWatch.sql"
db "INSERT INTO Users VALUES ('U1','G1',1,1,'1=Y|8=N','1|8','V1','C1'), ('U2','G2',2,1,'1=Y|8=Y','1','','');
INSERT INTO LBSOCDateTime VALUES ('1','2026-12-13 09:15:30');
INSERT INTO MWTemplate VALUES (1,'Equity','Symbol',1);
INSERT INTO MWTemplateColumn VALUES (1,1,'Remove','Del'), (1,2,'31','Name'), (1,3,'99','LTP');
INSERT INTO MWProfile VALUES ('1','Mine',1,1), ('100','Shared',NULL,1), ('0','Empty',2,1);
INSERT INTO MWProfileScrip VALUES ('1',1,1,1,22,'TCS'), ('1',1,2,1,11,'INFY'), ('100',NULL,1,1,33,'SBIN');
INSERT INTO TouchLine VALUES (1,22,'99','3500.5'), (1,11,'99','1500.25'), (1,11,'77','x'), (1,33,'99','800');
INSERT INTO IndexData VALUES ('NIFTY','24000','+1.2');
INSERT INTO AddendumNotice VALUES (1,'Terms','G1');"
PORT=18080 FCGI_PORT=19000 bash "$site/start.sh" > "$site/site.log" 2>&1 &
server=$!
trap 'kill $server; wait $server; rm -rf "$site"' EXIT
base=http://127.0.0.1:18080
for i in $(seq 120); do curl -sf -o /dev/null "$base/src/CSS/MarketWatch.css" && break; sleep 1; done

passed=0 failed=0 page=
desktop="Mozilla/5.0 (X11; Linux x86_64)" phone="Mozilla/5.0 (iPhone; CPU iPhone OS 17_0 like Mac OS X) Mobile/15E148" tablet="Mozilla/5.0 (iPad; CPU OS 17_0 like Mac OS X) Mobile/15E148"
open() { page=$(curl -s -L -A "$ua" -b "$jar" -c "$jar" "$@" | tr '\n' ' '); }
signin() { jar=$(mktemp -p "$site"); open "$base/stubs/SignIn.aspx?$1"; }
# check NAME PATTERN...: each extended regex must match the page; one led by ! must not.
check() {
    local name=$1 p; shift
    for p in "$@"; do
        if [[ $p == !* ]]; then grep -Eq -- "${p:1}" <<<"$page" && p="unexpected ${p:1}" || continue
        else grep -Eq -- "$p" <<<"$page" && continue || p="missing $p"; fi
        echo "FAIL: $name: $p; got: $(perl -pe 's/<script.*?<\/script>|<[^>]*>|\s+/ /g' <<<"$page" | head -c 600)"
        failed=$((failed + 1)); return
    done
    echo "pass: $name"; passed=$((passed + 1))
}
field() { grep -o "id=\"$1\" value=\"[^\"]*" <<<"$page" | sed 's/.*value="//'; }
refresh() { open --data-urlencode "__VIEWSTATE=$(field __VIEWSTATE)" --data-urlencode "__EVENTVALIDATION=$(field __EVENTVALIDATION)" -d btnRefresh=Refresh "$base/src/MarketWatch.aspx"; }

ua=$desktop
signin "UserId=U1&Culture=en-GB"
check "desktop: last update time from LBSOCDateTime" 'lblLastUTime">09:15:[23][0-9] AM<'
check "desktop: the user's and the shared profiles" 'name="1">Mine</a> <a id="aProf2" name="100">Shared</a>' '<option value="1">Mine</option>\s*<option value="100">Shared</option>'
check "desktop: first profile's scrips under the template's captions, sorted by Symbol" 'mwTitle">Mine' '>Del</th>.*>Name</th>.*>LTP</th>' 'INFY.*TCS'
check "desktop: en-GB column widths" 'style="width:130px;">Name</th>'
check "desktop: news shown for a user with a news vendor" 'id="divMktWatchNews"' 'iconNewsBigR.gif'
check "addendum: an unaccepted notice opens" 'name="hidAddendum" value="Y"' 'name="hidURL" value="/LBS/AddendumNotice.aspx\?data='
key='<QUERYSTRING_ENCRYPTION_KEY>'
data=$(grep -o 'name="hidURL" value="[^"]*' <<<"$page" | sed 's/.*data=//')
page=$(printf '%b' "${data//%/\\x}" | openssl enc -d -aes-256-cbc -a -A 2>&1 \
    -K "$(printf %s "$key" | sha256sum | cut -c1-64)" -iv "$(printf %s "$key" | md5sum | cut -c1-32)")
check "addendum: the notice URL's data decrypts" '^UserId=U1&GroupId=G1$'
db "INSERT INTO AddendumNoticeAccepted VALUES (1,'U1')"
signin "UserId=U1"
check "addendum: an accepted notice stays closed" '!name="hidAddendum" value="Y"'
refresh
check "desktop refresh: each profile listed once" '<select[^>]*>\s*<option value="1">Mine</option>\s*<option value="100">Shared</option>\s*</select>'
signin "UserId=U2"
check "desktop: no news without a news vendor" '!id="divMktWatchNews"'
check "desktop: without an LBSOCDateTime row the server's time shows" 'lblLastUTime">[0-9]{2}:[0-9]{2}:[0-9]{2} [AP]M<'
check "addendum: another group's notice stays closed" '!name="hidAddendum" value="Y"'
check "error: a profile without scrips shows MW5" 'This profile holds no scrips'
jar=$(mktemp -p "$site")
open "$base/src/MarketWatch.aspx"
page+=$(cat "$site/App_Data/ErrorLog.txt" 2>/dev/null)
check "error: without sign-in MW6 shows and is logged" 'The market watch could not be loaded' 'MarketWatch.Page_Load'

ua=$phone
signin "UserId=U1"
check "phone: page menu" '<span>MarketWatch</span>' '>Profiles</a>'
check "phone: index rows" '<td>NIFTY</td><td>24000</td><td>\+1.2</td>'
check "phone: refresh links and meta refresh" 'RefreshTime=5">5<.*RefreshTime=10">10<.*RefreshTime=30">30<.*RefreshTime=60">60<' 'http-equiv="refresh" content="5"'
check "phone: touchline values, no Remove column" '<td>INFY</td>.*>1500.25<' '!>Del</th>'
db "UPDATE TouchLine SET Value = '3600' WHERE Token = 22"
refresh
check "refresh: the postback shows the new touchline value" '<td>TCS</td>.*>3600<' '!3500.5' '!Symbol</th>.*Symbol</th>'

open "$base/src/MarketWatch.aspx?RefreshTime=10;url=MarketWatch.aspx"
check "phone: a RefreshTime that is not a number sets no refresh" 'http-equiv="refresh" ?/>'

ua=$tablet
signin "UserId=U1"
open "$base/src/MarketWatch.aspx?PId=100&PName=Shared&RefreshTime=30&LOGINALLOWEDERROR=a%26%22b%22"
check "tablet: PId/PName open that profile, RefreshTime, encoded error text" 'mwTitle">Shared' '<td>SBIN</td>.*>800<' 'content="30"' 'class="error">a&amp;&quot;b&quot;<'
open "$base/src/MarketWatch.aspx"
check "tablet: the next load reopens that profile" 'mwTitle">Shared'

echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
