/*
 * Declares the Cool.Common.Math class, which holds no members.
 */
using System;

namespace Cool.Common
{
    public class Math
    {
    }
}
