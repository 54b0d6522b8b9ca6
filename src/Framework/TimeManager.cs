/*
 * Now returns local clock time, read anew on each access.
 */
using System;

public static class TimeManager
{
    public static DateTime Now => DateTime.Now;
}
