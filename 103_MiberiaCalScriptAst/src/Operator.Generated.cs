/*
 * Turns an Operator into its source text by using the enum's integer value as an index into a
 * static string table; CalsOperator.SetKind calls it when text is requested.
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
public static class OperatorExt
{
    private static readonly string[] Values;

    static OperatorExt()
    {
        Values = new string[0];
        if (Values.Length != 0)
            throw new InvalidOperationException("Operator enumeration is out of sync.");
    }

    public static string ToText(this Operator @operator)
    {
        // The cast makes the enum's underlying number the array position.
        return Values[(int)@operator];
    }
}
}
