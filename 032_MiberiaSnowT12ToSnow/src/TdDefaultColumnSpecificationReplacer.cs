/*
 * Adds warning decorations to DEFAULT clauses of column definitions without rewriting them,
 * skipping session defaults. NewNode reads the enclosing column's type: binary and large-object
 * types get an unsupported-binary-default EWI carrying the printed clause. Float types get an
 * unsupported-current-function EWI when the default is a current function that
 * TdDefaultOptionFloatTimeReplacer does not accept as a float default time.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Add consideration for <c>DefaultDataValues</c>.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDefaultColumnSpecificationReplacer : TdSingleReplaceAstDelegate<TdDefaultClauseAttribute, ISqlColumnDefinitionOption, T12ToSnowReplacerContext>
{
    protected override bool IsApplicable(TdDefaultClauseAttribute node, T12ToSnowReplacerContext context)
    {
        // The asserts and the cast of ctx.Parent in NewNode depend on this filter having passed.
        return context.Parent is SqlColumnDefinition && node.DefaultClause.DefaultOption.Value is not TdDefaultOptionSession;
    }

    //Teradata(TD) uses binary style hex representation, for that reason
    //    it cannot be transformed, you should clean the expression to let an default without the TD casting.
    //    e.g.E'\xA'(> value of A in hex),
    //            x'A'   (> value of A in hex),
    //          to one equal to
    //            'A'::varbinary
    private static readonly HashSet<string> binaryTypes = [
                                                         "BLOB", "BINARY LARGE OBJECT", "CHAR LARGE OBJECT", "CLOB", "BOOLEAN", "BYTE", "BINARY", "VARBYTE"
                                                          ];

    protected override ISqlColumnDefinitionOption NewNode(TdDefaultClauseAttribute node, T12ToSnowReplacerContext ctx)
    {
        var transformedAssn = node;
        Debug.Assert(ctx.Parent is SqlColumnDefinition);
        Debug.Assert(node.DefaultClause.DefaultOption.Value is not TdDefaultOptionSession);

        var typeName = ((SqlColumnDefinition)ctx.Parent).ColumnType.Value;
        // HashSet uses its default, case-sensitive comparer, so a simple type name in a different
        // case from the entries finds no match.
        if (binaryTypes.Contains(typeName.GetName(NameFormat.Simple)))
        {
            EwiProcessor.AddEwiDecoration(transformedAssn, ctx, IssueName.UnsupportedDefaultBinaryValues, CommentPos.Leading,
                transformedAssn.PrettyPrint());
        }
        else if (ColumnDefinitionUtils.IsFloatType(typeName))
        {
            // Float-time defaults are excluded first. Of the rest, only current-function defaults
            // get the EWI, with ewiParam as its parameter.
            if (!TdDefaultOptionFloatTimeReplacer.IsFloatDefaultTime(node.DefaultClause.DefaultOption.Value, ctx) &&
                ColumnDefinitionUtils.DefaultOptionIsCurrentFunction(node.DefaultClause.DefaultOption.Value, out var ewiParam))
            {
                EwiProcessor.AddEwiDecoration(transformedAssn, ctx, IssueName.UnsupportedDefaultCurrentOutFloat, CommentPos.Leading, ewiParam);
            }
        }

        // The node always comes back unchanged; types matching neither branch get no decoration.
        return transformedAssn;
    }
}
