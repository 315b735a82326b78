/*
 * Lets any instance be used directly as a bool, true when it is not null.
 */
using System;

public class Nullable
{
    public static implicit operator bool(Nullable o)
    {
        return o != null;
    }
}
