/*
 * Exception whose message is always the same decoded resource string.
 */
using System;

sealed class ConfigurationException2 : Exception
{
    public ConfigurationException2() : base(ResourceStrings.DecodeString(-1506132562))
    {
    }
}
