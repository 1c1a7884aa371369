/*
 * Formats a DateTime as a compact timestamp with a two-digit year, dashes and an underscore.
 */
using System;

namespace Cool
{
    public static class CommonTypeExternsion
    {
        public static string ToStr(this DateTime now)
        {
            return now.ToString("yy-MM-dd_HH-mm-ss");
        }
    }
}
