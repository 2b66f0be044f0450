/*
 * JSON node kinds and the compact or indented text modes for serialising nodes.
 */
using System;

// ReSharper disable once CheckNamespace
namespace SimpleJSON
{
    public enum JSONNodeType
    {
        /// <summary>
        /// Numbering starts at 1, so a default zero value matches no member.
        /// </summary>
        Array = 1,
        Object = 2,
        String = 3,
        Number = 4,
        NullValue = 5,
        Boolean = 6,
        None = 7
    }

    public enum JSONTextMode
    {
        Compact,
        Indent
    }
}
