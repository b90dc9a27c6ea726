using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

// Decides whether a column/expression is geometry-typed.
public interface ITSqlGeometryReceiverClassifier
{
    /// <summary>
    /// receiver is the expression a method is called on.
    /// </summary>
    bool IsGeometry(SqlExpr receiver, TSqlToSnowContext ctx);
}
