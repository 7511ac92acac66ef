/* Stand-in for the driver library of a digital I/O device (mxdgio.dll), for machines without
 * the device. Four ports, 0 to 3; each output latch keeps its value for the life of the process,
 * and each input is wired to the output of the same number. */
#include <stdlib.h>

#define PORTS 4

static int latch[PORTS];

void *mxdgio_open(void)
{
    return malloc(1);
}

void mxdgio_close(void *fd)
{
    free(fd);
}

int mxdgio_get_output_signal(void *fd, int port)
{
    if (port < 0 || port >= PORTS)
        return -1;
    return latch[port];
}

int mxdgio_get_input_signal(void *fd, int port)
{
    return mxdgio_get_output_signal(fd, port);
}

static int set_output(unsigned int port, int value)
{
    if (port >= PORTS)
        return -1;
    latch[port] = value;
    return 0;
}

int mxdgio_set_output_signal_high(void *fd, unsigned int port)
{
    return set_output(port, 1);
}

int mxdgio_set_output_signal_low(void *fd, unsigned int port)
{
    return set_output(port, 0);
}
