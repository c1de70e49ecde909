#!/bin/sh
# Stand-in for the Spider controller's C toolchain (a host program that can't be had here).
# compiler.Build runs this file in the folder compiler and reads log.txt afterwards: it checks
# the generated project/src/src.c with the host's gcc against project/src/spider.h and writes
# gcc's report, then one line saying whether the build passed; a failed build exits with 1.
if gcc -fsyntax-only -include project/src/spider.h project/src/src.c > log.txt 2>&1
then
    echo "Build passed" >> log.txt
else
    echo "Build failed" >> log.txt
    exit 1
fi
