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
  public class TdTrimBothReplacer : TdSingleReplaceAstDelegate<SqlTrimFunction, SfTrim, T12ToSnowReplacerContext>
  {
    protected override bool IsApplicable(SqlTrimFunction node, T12ToSnowReplacerContext context)
    {
      // Only the explicit BOTH specification matches. A missing specification, LEADING and
      // TRAILING are left to other rules.
      return node.Operands.Specification.Value?.Specification.Value is SqlBothTrimSpecification;
    }

    protected override SfTrim NewNode(SqlTrimFunction node, T12ToSnowReplacerContext ctx)
    {
      // A trim character that is not a literal is treated as absent.
      var character = node.Operands.Specification.Value.Character.Value as SqlLiteralExpr;
      var source = node.Operands.Source;

      // Without a character the BOTH keyword is dropped, since a plain TRIM already removes
      // characters from both ends.
      if (character == null) return Sf.Trim(Sql.TrimOperands(source));

      return Sf.Trim(Sql.TrimOperands(source), comma: true, character: character);
    }
  }
}
