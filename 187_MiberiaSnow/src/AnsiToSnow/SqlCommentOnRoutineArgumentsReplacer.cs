/*
 * Rewrites the object name of a COMMENT ON PROCEDURE or FUNCTION statement into a routine node
 * that carries an argument list, acting only while the context reports it is inside a comment
 * statement.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// Converts the object name of a COMMENT ON PROCEDURE/FUNCTION statement into a routine name with an argument list.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class SqlCommentOnRoutineArgumentsReplacer : SingleReplaceAstDelegate<SqlObjectName, SqlCommentOnRoutineArgType, ToSnowContext>
{
    ///<inheritdoc/>
    protected override bool IsApplicable(SqlObjectName node, ToSnowContext context)
    {
        // Names with any other keyword, and names met outside a comment, are left unchanged.
        return context.IsInsideComment && node.Keyword.Kind is Keyword.Procedure or Keyword.Function;
    }

    ///<inheritdoc/>
    protected override SqlCommentOnRoutineArgType NewNode(SqlObjectName node, ToSnowContext ctx)
    {
        // Only Procedure or Function can reach here because IsApplicable filters the rest, so the
        // else branch stands for Function.
        var keyword = node.Keyword.Kind == Keyword.Procedure
                        ? RoutineKeywordEnum.Procedure
                        : RoutineKeywordEnum.Function;
        // The original name is kept and paired with a parameter list built with no arguments.
        var result = Sql.CommentOnRoutineArgType(keyword,
                                                node.ObjectName,
                                                Sql.ParameterList());
        return result;
    }
}
