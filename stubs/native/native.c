/* Stand-in for the native ad library: there is no ad service here, so no token is ever given. */
#include <stdbool.h>

bool GetToken(const char *str)
{
    (void)str;
    return false;
}
