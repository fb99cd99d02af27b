#!/bin/bash
# Builds every part: the four projects, the tests and the serial-port shim of the stand-in recorder.
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o stubs/serialpty/libptyserial.so stubs/serialpty/ptyserial.c -ldl
gcc -shared -fPIC -O2 -o stubs/shellopen/libshellopen.so stubs/shellopen/shellopen.c -ldl
for p in 004_CustomerClasses/CustomerClasses.csproj 002_ElneRix/ElneRix.csproj 001_DebugApp/DebugApp.csproj \
	stubs/uploadserver/UploadServer.csproj tests/Tests.csproj; do
	dotnet build -nologo -v q "$p"
done
