/*
 * Rewrites a column's default when two things hold: the column has one of the listed character
 * types, and the default is the bare name CURRENT_TIMESTAMP. The new default is
 * TO_VARCHAR(CURRENT_TIMESTAMP, <date-time format>). IsApplicable checks both the type and the
 * shape of the expression, and NewNode relies on those checks when it casts without testing.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.DataTypes;
using static Miberia.Snow.Common.CommentUtils;

namespace Miberia.Snow.OraToSnow.Tables;

/// <summary>
///   For string types, Oracle can have CURRENT_TIMESTAMP as default value,
///    which is wrapped in TO_VARCHAR with a date and time format for the Snowflake equivalent.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraColumnDefaultCurrentTimestampReplacer
    : OraSingleReplaceAstDelegate<OraDefaultClause, SqlDefaultClause, OraToSnowContext>
{
    private const string CurrentTimestamp = "CURRENT_TIMESTAMP";
    private const string YearMonthDay = "YYYY-MM-DD";
    /// <summary>
    /// The format is the date part, a space, then the time part, giving "YYYY-MM-DD HH:MI:SS".
    /// </summary>
    private const string HourMinSec = "HH:MI:SS";

    private static readonly HashSet<string> stringTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "CHARACTER",
        "CHAR",
        "CHARACTER VARYING",
        "CHAR VARYING",
        "VARCHAR",
        "CHARACTER LARGE OBJECT",
        "CHAR LARGE OBJECT",
        "CLOB"
    };

    protected override bool IsApplicable(OraDefaultClause node, OraToSnowContext context)

    {
        // Check data type first
        var oraDataType = OraToSnowTableUtils.GetParentColumnDefinitionType(context);
        // The set's comparer makes "varchar" and "VARCHAR" match alike. A null type, meaning no
        // parent column type was found, skips the check.
        if (oraDataType is not null && stringTypes.Contains(oraDataType.GetName(NameFormat.Default)))
            // Check default clause value
            if (node.DefaultOption.Value is SqlDefaultOptionExpression sqlDefaultOptionExpression &&
                sqlDefaultOptionExpression.ValueExpression is SqlSingleNameExpr singleNameExpr)
                return singleNameExpr.Name.Text.Equals(CurrentTimestamp, StringComparison.OrdinalIgnoreCase);

        // Any other column type or expression shape leaves the default for other delegates.
        return false;
    }

    protected override SqlDefaultClause NewNode(OraDefaultClause node, OraToSnowContext ctx)
    {
        node.CopyNodeComments();

        // IsApplicable has already proved this is a SqlDefaultOptionExpression, so the direct cast
        // cannot fail here.
        var expressionNode = (SqlDefaultOptionExpression)node.DefaultOption.Value;

        // There are two comma-separated arguments. The original CURRENT_TIMESTAMP node is reused
        // as the first, and the combined format literal is the second.
        var newExpression = Sequence.Create<SqlArgumentBase, SqlComma>(
            new SqlArgumentBase[]
            {
                Sql.Argument(expressionNode.ValueExpression),
                Sql.Argument(Sql.LiteralExpr((SqlLiteral)$"{YearMonthDay} {HourMinSec}"))
            });

        // A fresh clause is built rather than a copy of the old one, so only the TO_VARCHAR call
        // remains as the default.
        return Ora.DefaultClause(defaultOption: Sql.DefaultOptionExpression(Sql.FunctionExpr(Sql.SingleNameExpr(
                Sql.Ident("TO_VARCHAR")), Sql.ArgumentList(newExpression))));
    }
}
