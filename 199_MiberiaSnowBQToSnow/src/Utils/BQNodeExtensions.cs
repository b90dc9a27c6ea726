using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;

namespace Miberia.Snow.BQToSnow.Utils;

public static class BQNodeExtensions
{
    /// <summary>
    /// Retrieves the labels configured in a DDL statement.
    /// </summary>
    /// <param name="node">The <see cref="ISqlObjectWithOptions"/> node. Example: table, view.</param>
    /// <returns>
    /// Object instance with the label information. When there is no labels configured it returns a <c>NULL</c> expression.
    /// </returns>
    public static SqlExpr GetLabels(this ISqlObjectWithOptions node)
        => node.GetConfigurationOption<BQOptions>()?.GetValue("labels");

    /// <summary>
    /// Returns the first option of type T, or null when none matches.
    /// </summary>
    public static T GetConfigurationOption<T>(this ISqlObjectWithOptions node)
        where T : class, ISqlDdlOption
        => node.GetConfigurationOptions().FirstOrDefault(x => x is T) as T;

    /// <summary>
    /// Expects a pair of the form (name, value) with at least two elements.
    /// </summary>
    public static (string name, string value) GetLabel(this SqlParenthesizedExpr node)
        => new(node.Expr[0].GetValue(), node.Expr[1].GetValue());
}
