#!/bin/sh
# Builds 汎用.exe and runs its tests.
export LANG=C.UTF-8
make || exit 1
passed=0; failed=0
check() {
  if [ "$1" = 0 ]; then passed=$((passed + 1)); echo "ok: $2"; else failed=$((failed + 1)); echo "FAIL: $2"; fi
}
out=$(xvfb-run -a mono bin/汎用.exe 甲 乙)
[ "$out" = "汎用.rdrx [utopiat.Host.dll, Produire.Core.dll, Produire.WinControl.dll] 甲 乙" ]
check $? "runs the bundled script with the runtime from the exe's resources and the arguments"
env -u DISPLAY mono bin/汎用.exe 2>&1 >/dev/null | grep -q '^実行時エラー: '
check $? "an unhandled error goes to RuntimeHelper.SetHandlerException"
echo "$passed passed, $failed failed"
[ $failed = 0 ]
