using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// Default values for the Sql Nodes
/// </summary>
public static class SqlDefaults
{
    /// <summary>
    /// Default expression for a default Sql Expression value
    /// </summary>
    /// <value>A <c>NULL</c> literal expression</value>
    public static SqlExpr DefaultExpression => DefaultExpressionValue;

    /// <summary>
    /// Default condition for a default Sql condition value
    /// </summary>
    /// <value>A <c>NULL</c> literal expression</value>
    public static SqlExpr DefaultCondition => DefaultConditionValue;

    /// <summary>
    /// Default Name for a default Sql Name
    /// </summary>
    /// <value>A simple name with the identifier <c>default_name</c></value>
    public static SqlName DefaultName => DefaultNameValue;

    /// <summary>
    /// The condition and expression defaults are separate node instances, so one placed in a tree
    /// is never shared with the other.
    /// </summary>
    private readonly static SqlExpr DefaultConditionValue = Miberia.AnsiSql.AST.SqlEmit.Instance.LiteralExpr(Miberia.AnsiSql.AST.SqlEmit.Instance.Literal(LiteralValue.Null));

    private readonly static SqlExpr DefaultExpressionValue = Miberia.AnsiSql.AST.SqlEmit.Instance.LiteralExpr(Miberia.AnsiSql.AST.SqlEmit.Instance.Literal(LiteralValue.Null));

    private readonly static SqlName DefaultNameValue = Miberia.AnsiSql.AST.SqlEmit.Instance.SimpleName(Miberia.AnsiSql.AST.SqlEmit.Instance.Ident("default_name"));
}
