namespace Miberia.Snow.T12ToSnow
{
  using Zenletia.Common.Tools.Composition;
  using Miberia.AnsiSql.AST;
  using Miberia.SnowFlake.Sql.Ast;
  using System.ComponentModel.Composition;

  /// <summary>
  /// Emits a Snowflake TRIM call for the Teradata BOTH TRIM form. The trim
  /// specification is kept only when a trim character is given.
  /// </summary>
  [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
  public class TdTrimBothReplacer : TdSingleReplaceAstDelegate<SqlTrimFunction, SqlExpr, T12ToSnowReplacerContext>
  {
    protected override bool IsApplicable(SqlTrimFunction node, T12ToSnowReplacerContext context)
    {
      // Only the explicit BOTH specification matches. A missing specification, LEADING and
      // TRAILING are left to other rules.
      return node.Operands.Specification.Value?.Specification.Value is SqlBothTrimSpecification;
    }

    protected override SqlExpr NewNode(SqlTrimFunction node, T12ToSnowReplacerContext ctx)
    {
      // Any trim character expression is kept, literal or not.
      var character = node.Operands.Specification.Value.Character.Value;
      var source = node.Operands.Source;

      // Without a character the BOTH keyword is dropped, since a plain TRIM already removes
      // characters from both ends.
      if (character == null) return Sf.Trim(Sql.TrimOperands(source));

      // Snowflake's TRIM node holds only a literal character, so any other one is passed as the
      // second argument of a plain TRIM call.
      if (character is not SqlLiteralExpr literal) return Sql.FunctionExpr(Sql.SingleNameExpr("TRIM"), Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(source), Sql.Argument(character) }));

      return Sf.Trim(Sql.TrimOperands(source), comma: true, character: literal);
    }
  }
}
