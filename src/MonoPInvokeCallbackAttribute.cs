/*
 * Attribute taking a type argument but storing nothing; applying it only tags the target.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
