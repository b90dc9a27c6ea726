/*
 * Rewrites each simple name during T-SQL to Snowflake conversion and flags column names that
 * collide with SQL bound names. String-literal aliases are transformed with canonical case,
 * identifiers that need it go through the shared name transformer, and all others are kept. The
 * result is then wrapped for column definition and column list positions. Finally
 * FlagReservedColumnName checks the final spelling and adds a decoration whose issue depends on
 * whether Snowflake rejects the definition.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.Constants;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools;
using Miberia.Common.Collections;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replaces simple names as dictated by the <see cref="TSqlToSnowNameTransformer"/>.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSimpleNameReplacer : TSqlSingleReplaceAstDelegate<SqlSimpleName, SqlName,TSqlToSnowContext>
{
  private readonly TSqlToSnowNameTransformer nameTransformer;

  [ImportingConstructor]
  public TSqlSimpleNameReplacer(TSqlToSnowNameTransformer nameTransformer)
  {
    this.nameTransformer = nameTransformer;
  }

  protected override SqlName NewNode(SqlSimpleName node, TSqlToSnowContext ctx)
  {
    SqlName result;

    if (node.Name is TSqlStringLiteralAliasIdent unicodeStrLiteral)
    {
      // The literal alias is turned into a plain identifier, and CarryLeafTrivia keeps the
      // original node's surrounding trivia on the new name.
      var newValue = nameTransformer.TransformNameStringWithCanonicalCase(unicodeStrLiteral.GetIdentifierText());
      result = SqlNameProvider.CarryLeafTrivia(
        node,
        SqlEmit.Instance.SimpleName(TSqlEmit.Instance.Ident(newValue)));
    }
    else if (IsNameTransformationRequired(node))
    {
      // For regular identifiers, delegate to the name transformer.
      result = nameTransformer.Transform(node);
    }
    else
    {
      // Otherwise keep the same name.
      result = node;
    }

    // Wrapping runs after transformation, so it sees the transformed spelling.
    if (ctx.Parent is SqlColumnDefinition or SqlColumnNameList)
    {
      result = TSqlToSnowNameTransformer.WrapReservedNameForColumnDefinition(result);
    }

    // Flagging runs last, so the bound-name check sees the spelling that will actually be emitted.
    FlagReservedColumnName(result, ctx);

    return result;
  }

  private void FlagReservedColumnName(SqlName name, TSqlToSnowContext ctx)
  {
    // Nothing is flagged outside column identifier positions or when the final name is not a bound
    // name.
    if (!IsColumnIdentifierPosition(ctx) ||
      !TSqlReservedColumnNames.TryGetBuiltinBoundName(
        name.GetName(), out var builtinName))
    {
      return;
    }

    var issueName = IssueName.ReservedColumnNameQueryBehaviorChanges;
    // The behaviour-change issue is the default; the definition issue replaces it only where
    // IsDefinitionSnowflakeRejects holds.
    if (IsDefinitionSnowflakeRejects(ctx))
    {
      issueName = IssueName.ReservedColumnNameInDefinition;
    }

    EwiProcessor.AddEwiDecoration(name, ctx, issueName, args: builtinName);
  }

  private static bool IsDefinitionSnowflakeRejects(TSqlToSnowContext ctx)
  {
    var parents = ctx.GetParents();
    // A column definition counts unless it lies inside an ALTER TABLE statement.
    if (ctx.Parent is SqlColumnDefinition)
    {
      return !parents.HasOfType<SqlAlterTableStatement>(ctx);
    }

    // A column name list counts only when it is the very list object of the enclosing CREATE VIEW;
    // ReferenceEquals ensures that other column lists inside the view do not match.
    return ctx.Parent is SqlColumnNameList columnNameList &&
      ReferenceEquals(
        parents.FirstOfType<SqlCreateView>(ctx)?.ColumnNameListClause,
        columnNameList);
  }

  private static bool IsColumnIdentifierPosition(TSqlToSnowContext ctx)
  {
    // An AS clause alias counts as a column name except inside a privilege clause.
    if (ctx.Parent is SqlAsClause)
    {
      return !ctx.GetParents().HasOfType<SqlDataControlPrivileges>(ctx);
    }

    return ctx.Parent is SqlColumnDefinition or SqlColumnNameList or ISqlColumnAlias ||
      IsPivotOrUnpivotColumnPosition(ctx);
  }

  /// <summary>
  /// Detects PIVOT/UNPIVOT column references.
  /// </summary>
  private static bool IsPivotOrUnpivotColumnPosition(TSqlToSnowContext ctx) =>
    ctx.Parent is SqlUnpivotOperation or SqlPivotSingleColumn;

  private static bool IsNameTransformationRequired(SqlSimpleName node)
  {
    // Multi-line identifiers are never transformed, and bracketed ones only when their text is not
    // empty.
    return node.Name switch
    {
      SqlIdentMultipleLines => false,
      TSqlBracketedIdent bracketedIdent => bracketedIdent.GetText().Length > 0,
      // A double-quoted identifier is transformed only when it folds to a reserved name.
      SqlIdent ident => !ident.Text.StartsWith('"') || IsQuotedNameToFold(ident.Text),
    };
  }

  private static bool IsQuotedNameToFold(string text)
  {
    // Names of two characters or fewer, or without a closing quote, are never folded;
    // "current_date", for example, folds because current_date matches a bound name regardless of
    // case.
    if (text.Length <= 2 || !text.EndsWith('"'))
    {
      return false;
    }

    var nameWithoutQuotes = text[1..^1];
    return SnowflakeReservedKeywords.Instance.IsAnAnsiOrSnowflakeReservedKeyword(nameWithoutQuotes) ||
      TSqlReservedColumnNames.IsBuiltinBoundName(nameWithoutQuotes);
  }
}
