/* Stand-in for the licence library (slss.dll), which always refuses: it loads (zv gives 27), no
   key is ever activated or read, no trial run or day is left, and the code prompt takes no code. */

short zv(void) { return 27; }
char zh(int id, short position, short *status) { (void)id; (void)position; *status = 0; return '0'; }
short zw(int id, short trials) { (void)id; (void)trials; return 0; }
short zy(int id, short sec, int bypass) { (void)id; (void)sec; (void)bypass; return 0; }
short zc(int id) { (void)id; return 1; }
short zu(int id, const void *text) { (void)id; (void)text; return 0; }
