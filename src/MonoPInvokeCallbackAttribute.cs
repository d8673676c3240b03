/*
 * An attribute that accepts a Type but keeps nothing, so only its presence on a method counts.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
