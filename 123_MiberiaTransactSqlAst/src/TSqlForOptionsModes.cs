/*
 * Modifiers for a FOR clause, such as AUTO, PATH or XMLSCHEMA; each member equals its Keyword
 * value, so a parsed keyword casts straight in.
 */
using System;

namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlForOptionsModes
    {
        Auto = Keyword.Auto,
        Raw = Keyword.Raw,
        Explicit = Keyword.Explicit,
        Path = Keyword.Path,
        Root = Keyword.Root,
        Type = Keyword.Type,
        Binary = Keyword.Binary,
        Elements = Keyword.Elements,
        Xmlschema = Keyword.Xmlschema
    }
}
