/*
 * Declares an attribute whose constructor accepts a name and keeps nothing.
 */
using System;

class ObfuscationAttribute : Attribute
{
    public ObfuscationAttribute(string name)
    {

    }
}
