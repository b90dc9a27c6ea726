/*
 * Turns a DECLARE statement that carries the script-level decoration into a Snowflake SET
 * statement. IsApplicable reads that decoration. NewNode reads the first declaration item and
 * builds one value: the DEFAULT expression, or NULL when there is none. It assigns that value to
 * every declared name. When the symbol resolver types the first declared name as an array, JSON,
 * object or struct, the SET gets an issue marker.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQDeclareAtScriptLevelReplacer : SingleReplaceAstDelegate<SqlDeclareStatement, SfSet, BQToSnowContext>
{
    /// <summary>
    /// Types whose script-level assignment adds the complex-data-type issue; the object entry is a
    /// Snowflake type cast into the SqlType set.
    /// </summary>
    private static readonly HashSet<SqlType> ComplexDataTypes = new HashSet<SqlType>
    {
        SqlType.Array,
        SqlType.Json,
        (SqlType)Miberia.SnowFlake.Sql.Enums.SfType.Object,
        SqlType.Struct
    };

    protected override bool IsApplicable(SqlDeclareStatement node, BQToSnowContext context)
    {
        return BQDecorations.GetDecorationDeclareAtScriptLevel(node, context.ItemInstance);
    }

    protected override SfSet NewNode(SqlDeclareStatement node, BQToSnowContext ctx)
    {
        // Only the first item of the comma list is read; the casts assume the parser produced a
        // local variable declaration list.
        var declarationItemList = (SqlLocalVariableDeclare)((SqlDeclarationItemCommaList)node.Value!).List.First;
        var variables = declarationItemList.VariablesNames.Names;

        // A missing DEFAULT, or one whose value is not an expression, becomes a NULL literal.
        var value = declarationItemList.AssignExpression.Value?.Value as SqlExpr ?? Sql.LiteralExpr(SqlLiteral.Null);
        // Literals and subqueries are kept as they are; any other expression, such as a + 1, is
        // wrapped as (SELECT a + 1).
        if (value is not (SqlLiteralExpr or SqlSubQuery))
        {
            var selectBody = Sql.SelectBody(null, new List<SqlExpr> { value });
            SqlSelect selectQuery = Sql.Select(selectBody);
            value = Sql.SubQuery(selectQuery);
        }

        // For DECLARE x, y, z the same value node is repeated three times, once per name; a single
        // name uses the single-variable form.
        SfSet variableDeclaration = variables.Count != 1
            ? Sf.SetMultipleVariables(variables, Enumerable.Repeat(value, variables.Count).ToList())
            : Sf.SetSingleVariable(variables.First, value);

        // Only the symbol of the first declared name is checked.
        if (RequiresComplexDatatypeEwi(variables.First, ctx.SymbolResolver))
        {
            ctx.EwiProcessor.AddEwiDecoration(
                variableDeclaration,
                ctx,
                IssueName.ScopedVariableAssignmentWithComplexDataType);
        }

        return variableDeclaration;
    }

    private bool RequiresComplexDatatypeEwi(SqlName variableName, IAnsiSymbolResolver resolver)
    {
        // Returns false when no symbol is found or the symbol has no type.
        var variable = resolver.GetSymbol<ILocalVariableSymbol>(variableName.GetName(NameFormat.Simple));
        return variable?.Type is not null && ComplexDataTypes.Contains(variable.Type.Value);
    }
}
