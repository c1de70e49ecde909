/* Stand-in for the Spider controller's C library header: declares what the code that
   Generator.MakeCode writes calls, so that make.bat can check it with the host's gcc. */
#ifndef SPIDER_H
#define SPIDER_H

#include <stddef.h>

int pGetNodeVar(int device, int field);
void pSetNodeVar(int device, int field, float value);
int pGetTimer(int timer);
void pSetTimer(int timer, int value);
int pTimeCmp(int day, int month, int year, int hour, int minute, int second, int dayOfWeek, int operation);
int pReceiveSMS(const char *phone, const char *message, int *intParam, float *floatParam);
int pSendSMS(const char *phone, const char *message, int *intParam, float *floatParam);

extern int pInts[];
extern float pFloats[];
extern int pTmpInt[];
extern float pTmpFlt[];
extern int pKeyH;
extern int pKeyL;

#endif
