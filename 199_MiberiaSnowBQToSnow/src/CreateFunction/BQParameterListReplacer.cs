/*
 * Rewrites the parameter list of a function decorated as JavaScript, turning each value parameter
 * declared INTEGER into a DOUBLE one and keeping every other declaration, and the order, as they
 * were.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.BQ.SymbolTable;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.BQToSnow.CreateFunction;

[System.ComponentModel.Composition.Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQParameterListReplacer : BaseReplaceAstDelegate<SqlParameterList, SqlParameterList, BQToSnowContext>
{
    protected override bool IsApplicable(SqlParameterList node, BQToSnowContext ctx)
    {
        //NOTE THAT WE ARE REPLACING THE PARAMETER LIST FOR JAVASCRIPT
        return Decorations.GetJavascriptFunction(node, ctx.ItemInstance);
    }

    protected override bool Replace(SqlParameterList node, BQToSnowContext ctx, out SqlParameterList result)
    {
        result = ReplaceInvalidParametersType(node);
        return true;
    }

    private SqlParameterList ReplaceInvalidParametersType(SqlParameterList nodeParameterList)
    {
        var parameterList = new List<SqlParameterDeclaration>();

        nodeParameterList.ParametersDeclarionList.ForEach((item, n) =>
        {
            // The type name is compared in its simple qualified form without regard to case, so
            // INTEGER and integer both match; other declaration kinds are copied unchanged.
            if (item is SqlParameterDeclarationValue bqParameter
                    && bqParameter.ColumnType.GetName(NameFormat.SimpleQualified)
                        .Equals("integer", StringComparison.OrdinalIgnoreCase))
            {
                // Only the name is carried over from the original declaration; DOUBLE replaces
                // INTEGER and the second argument is passed as null.
                parameterList.Add(Sql.ParameterDeclarationValue(Sf.DoubleType(), null, bqParameter.Name.Value));
            }
            else
            {
                parameterList.Add(item);
            }
        });
        var sfParameterDeclarationSequenceNode = Sequence.Create<SqlParameterDeclaration, SqlComma>(parameterList, null, false);
        // Parentheses are kept only where the original list had them.
        return Sql.ParameterList(nodeParameterList.Lpar.HasValue, sfParameterDeclarationSequenceNode, nodeParameterList.Rpar.HasValue);
    }
}
