/*
 * Shared, read-only placeholder Scala nodes that replacers can put in place of real syntax. The
 * tail call, path and import selector all use the identifier "NullNode". The simple expression
 * instead has a null path and an empty tail.
 */
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;

internal static class SclNullNodeUtils
{
    private static readonly SclEmit Scl = SclEmit.Instance;

    public static readonly SclTailCallFunction TailCallFunctionNullNode = Scl.TailCallFunction(
        id: Scl.Path1Id("NullNode"),
        dot: null,
        newLines: null,
        typeArgs: null,
        arguments: null);

    public static readonly SclPath1Id Path1IdNullNode = Scl.Path1Id(Scl.Ident("NullNode"));

    /// <summary>
    /// Unlike the other placeholders, this one has no name: its single-expression path is null and
    /// its tail sequence is empty.
    /// </summary>
    public static readonly SclSimpleExpr SimpleExprNode =
        Scl.SimpleExpr(Scl.SingleExprPath(null), Zenletia.Common.AST.Sequence<SclTailExpr>.Empty);

    public static readonly SclImportSelectorId ImportSelectorIdNullNode = Scl.ImportSelectorId("NullNode");
}
