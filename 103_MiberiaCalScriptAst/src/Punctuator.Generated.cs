/*
 * Maps each Punctuator value to its one-character source text; CalsPunctuator uses it when built
 * from a kind with new metadata and when SetKind is asked for text.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Visitor;

namespace Miberia.Cal.Script.Ast
{
public static class PunctuatorExt
{
    public static string ToText(this Punctuator punctuator)
    {
        // Matching by case, unlike the indexed tables for keywords and operators, does not depend
        // on the enum's numeric values.
        switch (punctuator)
        {
            case Punctuator.Comma: return ",";
            case Punctuator.Lpar: return "(";
            case Punctuator.Rpar: return ")";
            case Punctuator.Semicolon: return ";";
            case Punctuator.Slash: return "/";
            case Punctuator.Dollar: return "$";
            case Punctuator.Lbrack: return "[";
            case Punctuator.Rbrack: return "]";
            case Punctuator.Apostrophe: return "'";

            // A value with no case, such as an arbitrary integer cast to Punctuator, throws
            // instead of returning null.
            default: throw new InvalidOperationException("Missing case for " + punctuator.ToString() + ".");
        }
    }
}
}
