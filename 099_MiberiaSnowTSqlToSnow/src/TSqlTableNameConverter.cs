/*
 * Converts a table name into its qualified target form, leaving common table expression names
 * unchanged. Names that do not resolve to a CTE symbol are transformed if simple, then renamed for
 * double-dot forms. The name provider then builds the final name from the data source, the
 * database and an optional bindable database. Three-part names register their first part with an
 * enabled bindable database, unless they are column method callees, and a recorded rename decision
 * can strip the schema at the end.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.BindableDatabase;
using Miberia.Snow.Common.Interfaces;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Converter to handle table names.
/// </summary>
[Export(typeof(ITSqlTableNameConverter))]
public class TSqlTableNameConverter : ITSqlTableNameConverter
{
  private readonly TSqlToSnowNameTransformer nameTransformer;
  private readonly IBindableDatabaseRegistry bindableDatabaseRegistry;

  [ImportingConstructor]
  public TSqlTableNameConverter(TSqlToSnowNameTransformer nameTransformer,
    IBindableDatabaseRegistry bindableDatabaseRegistry)
  {
    this.nameTransformer = nameTransformer;
    this.bindableDatabaseRegistry = bindableDatabaseRegistry;
  }

  public SqlName Convert(SqlName node, TSqlToSnowContext ctx, bool isCreateTarget)
  {
    // The CTE lookup uses the name as written, before any transformation below.
    var isCommonTableExpression = ctx.SymbolResolver
      .GetSymbol(TSqlSymbolKeyFactory.Instance.CreateKey(node.GetName())) is ICommonTableExpressionSymbol;
    SqlName result;
    // The schema decision is read from the unmodified node, because the node is reassigned below.
    var removeSourceSchema = TSqlRenameTableDefaultSchemaDecorations.TryGetAlignTableRenameDefaultSchema(
      node,
      ctx.ItemInstance);

    // Alter the node name to support both SimpleName and DotName
    if (node is SqlSimpleName simpleNameNode)
    {
      node = nameTransformer.Transform(simpleNameNode);
    }

    // Renaming runs after the simple-name transform, so it sees both simple and dotted names.
    node = TSqlDoubleDotObjectRenamer.ApplyRenaming(node, ctx);

    if (!isCommonTableExpression)
    {
      TSqlNameProvider.GetProcessedNameResultForTables(
        ctx,
        node,
        out var datasourceName,
        out var databaseName,
        false,
        isCreateTarget,
        isCommonTableExpression: IsNameOfEnclosingCte(node, ctx));
      var bindableDatabase = bindableDatabaseRegistry
        .ForSqlConversionOnly(ctx.CurrentItem.Source);
      // Only three-part names reach the bindable database; for db.dbo.t the part db is registered.
      if (bindableDatabase is { IsEnabled: true } &&
        node.Names.Count() == 3)
      {
        if (TableSourceScope.IsColumnMethodCallee(
          node,
          ctx.Parent,
          ctx.GetParents(),
          bindableDatabase.NameComparer))
        {
          // For a column method callee the bindable database is dropped for this name only, so the
          // provider builds the name without it.
          bindableDatabase = null;
        }
        else
        {
          bindableDatabase.Register(node.Names.FirstOrDefault());
        }
      }

      result = TSqlNameProvider.ForContext(
          ctx,
          datasourceName,
          databaseName,
          ctx.UseExistingNameQualification,
          bindableDatabase)
        .GetNewName(node);

      if (removeSourceSchema)
      {
        // Stripping runs on the already qualified result, removing the schema that the provider
        // applied.
        result = TSqlDatabasePrincipalIds.StripAppliedSchemaQualifierAsName(
          result,
          TSqlNameProvider.SchemaDroppedAfterRename(ctx));
      }
    }
    else
    {
      // Keep the name of the CTE unchanged.
      result = node;
    }

    return result;
  }

  /// <summary>
  /// Whether the node, as written in a reference, matches the name of a CTE defined by
  /// an enclosing WITH statement.
  /// </summary>
  private static bool IsNameOfEnclosingCte(SqlName node, TSqlToSnowContext ctx)
  {
    // Only single-part names can match. Quotes are trimmed, and the name is first checked against
    // the source CTE names, then compared without regard to case against each CTE of every
    // enclosing WITH clause.
    if (node.Names.Count() != 1)
    {
      return false;
    }

    var name = node.GetName(NameFormat.Unqualified).Trim('"');
    if (ctx.SourceCteNames.Contains(name))
    {
      return true;
    }

    foreach (var ancestor in ctx.GetParents())
    {
      if (ancestor is not SqlWithCte withCte)
      {
        continue;
      }

      foreach (var withElement in withCte.CTEs)
      {
        if (withElement is SqlCommonTableExpression cte
          && cte.QueryName.GetName(NameFormat.Unqualified).Trim('"').Equals(name, StringComparison.OrdinalIgnoreCase))
        {
          return true;
        }
      }
    }

    return false;
  }
}
