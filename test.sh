#!/usr/bin/env bash
cd "$(dirname "$0")"
dotnet build src -v q || exit 1
python3 stubs/baidu_ocr.py 2>/dev/null & trap "kill $!" EXIT
for i in {1..50}; do (: >/dev/tcp/127.0.0.1/8443) && break; sleep .2; done 2>/dev/null
export HTTPS_PROXY=http://127.0.0.1:8443 SSL_CERT_FILE=stubs/cert.pem
check() { # expected output, then the arguments
  out=$(dotnet src/bin/Debug/net10.0/scanner.dll "${@:2}")
  [ "$out" == "$1" ] && ((++pass)) || { ((++fail)); echo "FAIL: ${*:2}: $out"; }
}
check $'Hello World 2026\nInvoice 4711 paid' demo-passcode 1 test/lines.png
check 参数有误 wrong 1 test/lines.png
check "解析出错，出错原因：Could not find file '$PWD/none.png'." demo-passcode 1 none.png
check "解析出错，出错原因：Value cannot be null. (Parameter 'source')" demo-passcode 1 README.md
echo "${pass:-0} passed, ${fail:-0} failed"
((!fail))
