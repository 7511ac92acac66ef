/* Stand-in for the driver library of a serial interface switch (mxsp.dll), for machines without
 * the device. Four ports, 0 to 3, each starting in mode 2 (RS-232) and keeping its mode for the
 * life of the process; 0 is RS-485 2-wire and 1 is RS-422/RS-485 4-wire. */
#include <fcntl.h>
#include <unistd.h>

#define PORTS 4

static int device = -1;
static int modes[PORTS] = { 2, 2, 2, 2 };

int mxsp_open(void)
{
    device = open("/dev/null", O_RDWR);
    return device;
}

void mxsp_close(void)
{
    close(device);
    device = -1;
}

int mxsp_get_interface(int fd, int port)
{
    if (port < 0 || port >= PORTS)
        return -1;
    return modes[port];
}

int mxsp_set_interface(int fd, int port, int mode)
{
    if (port < 0 || port >= PORTS || mode < 0 || mode > 2)
        return -1;
    modes[port] = mode;
    return 0;
}
