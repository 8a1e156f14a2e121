/* Stand-in for the native ad library: there is no ad service here, so no token is ever given.
   It returns an int, the 4-byte value that the game's [DllImport] bool reads. */
int GetToken(const char *str)
{
    (void)str;
    return 0;
}
