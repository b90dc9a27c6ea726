/*
 * Rewrites table names in table-holding positions during T-SQL to Snowflake conversion and
 * attaches the matching issue decorations. For each name, NewNode first asks
 * GetLinkedServerAdmission whether the original name is a linked-server reference whose server
 * part may be dropped, and if so continues with the shortened name. It then hands the name to the
 * injected table name converter and adds decorations for global temporaries, linked servers and
 * session tables. The two collaborators are set once by the importing constructor and read on
 * every call.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.BindableDatabase;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replace a table name with a new target name based on <see cref="TSqlToSnowOptions"/>.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlNameReplacer : TSqlSingleReplaceAstDelegate<SqlName,SqlName,TSqlToSnowContext>
{
  private readonly ITSqlTableNameConverter tableNameConverter;
  private readonly ISystemCatalogMapper systemCatalogMapper;

  [ImportingConstructor]
  public TSqlNameReplacer(
    ITSqlTableNameConverter tableNameConverter,
    ISystemCatalogMapper systemCatalogMapper)
  {
    this.tableNameConverter = tableNameConverter;
    this.systemCatalogMapper = systemCatalogMapper;
  }

  /// <summary>
  /// Only names whose direct parent is one of the table-name positions are rewritten by this
  /// delegate; names anywhere else are left unchanged here.
  /// </summary>
  protected override bool IsApplicable(SqlName node, TSqlToSnowContext context)
  {
    return TSqlTableNamePosition.HoldsTableName(context.Parent);
  }

  protected override SqlName NewNode(SqlName node, TSqlToSnowContext ctx)
  {
    var linkedServerAdmission = GetLinkedServerAdmission(node, ctx);
    // After this line every later step works on the shortened name, including the converter and
    // the linked-server checks.
    node = linkedServerAdmission?.ServerlessName ?? node;

    // Only CREATE TABLE and CREATE VIEW targets count as DDL targets; ALTER, DROP, TRUNCATE and
    // other positions pass false.
    bool isDdlTarget = ctx.Parent is SqlCreateTable or SqlCreateView;

    var result = tableNameConverter.Convert(node, ctx, isDdlTarget);
    // When the original name refers to a lowered table-type variable, only the last part of a
    // qualified result is kept, so a converted a.b.c becomes c.
    if (TSqlTableTypeReferenceReporting.IsLoweredTableTypeVariableReference(ctx.OriginalNode as ISqlName, ctx.ItemInstance)
      && result.Names.Count() > 1)
    {
      result = Sql.SimpleName(result.Names.Last());
    }

    CommonUtils.AddGlobalTemporaryEwi(result, ctx, EwiProcessor, node.GetName());

    // Ensure we flag the object name correctly if it's a linked server name
    if (TSqlNameProvider.IsLinkedServerNameWithEmptyPart(node))
    {
      EwiProcessor.AddEwiDecoration(result, node, ctx, IssueName.LinkedServerReferenceUnsupported, args: "LINKED SERVER REFERENCE");
    }

    if (linkedServerAdmission is { } admission)
    {
      MarkLinkedServerName(result, node, admission, ctx);
    }

    // The session-table check uses the last part of the name, and the decoration is placed against
    // the original node rather than the shortened one.
    if (ctx.SessionTableScope.IsReferenceMarked(node.Names.LastOrDefault()))
    {
      EwiProcessor.AddEwiDecoration(result, ctx.OriginalNode, ctx, IssueName.SessionTableWithDifferentScope);
    }

    return result;
  }

  /// <summary>
  /// Drops the leftmost part of a left-nested dot name, returning null when there is nothing to
  /// drop. For ((srv.db).dbo).t it recurses to srv.db, returns its right side db, then rebuilds
  /// db.dbo and finally db.dbo.t. A referenced name is unwrapped, shortened and rewrapped; a simple
  /// name yields null.
  /// </summary>
  private static SqlName? WithoutServerPart(SqlName name, TSqlToSnowContext ctx)
  {
    return name switch
    {
      SqlReferencedName reference =>
        WithoutServerPart(reference.Name, ctx) is { } withoutServerPart
          ? reference.Copy(withoutServerPart, ctx)
          : null,
      SqlDotName { Left: SqlDotName leftDotName } dotName =>
        WithoutServerPart(leftDotName, ctx) is { } leftWithoutServerPart
          ? dotName.Copy(leftWithoutServerPart, right: null, ctx)
          : null,
      SqlDotName { Right: var right } => right,
      _ => null,
    };
  }

  private LinkedServerAdmission? GetLinkedServerAdmission(SqlName node, TSqlToSnowContext ctx)
  {
    // Any failed check below returns null, so the name is converted as an ordinary table name with
    // no linked-server handling.
    if (ctx.OriginalNode is not SqlName originalName)
    {
      return null;
    }

    // All four checks must pass: a recorded removal decision, the server parts, the remote object
    // name, and a remote object that does not resolve to a built-in view or table.
    if (!TSqlLinkedServerNameDecorations.TryGetLinkedServerRemovalAdmission(
        originalName, ctx.ItemInstance, out var removeServerPart) ||
      !TSqlLinkedServerObjectName.TryGetLinkedServerParts(originalName, out var nameParts) ||
      !TSqlLinkedServerObjectName.TryGetRemoteObjectName(originalName, out var remoteObjectName) ||
      systemCatalogMapper.IsBuiltinViewOrTable(ctx.SymbolResolver.GetSymbol<IDdlSymbol>(remoteObjectName)))
    {
      return null;
    }

    // The server is the first name part with its delimiters stripped; it is later shown in the
    // fallback note.
    var server = CommonUtils.StripIdentifierDelimiters(nameParts[0]);
    // When removal is allowed but WithoutServerPart returns null, the admission is still created
    // but counts as not admitted, just as when removal is not allowed.
    return removeServerPart
      ? new(originalName, WithoutServerPart(node, ctx), server, remoteObjectName)
      : new LinkedServerAdmission(originalName, null, server, remoteObjectName);
  }

  private void MarkLinkedServerName(
    SqlName result,
    SqlName node,
    LinkedServerAdmission admission,
    TSqlToSnowContext ctx)
  {
    // A reference that was not admitted is only flagged as unsupported; none of the missing-object
    // bookkeeping below runs.
    if (!admission.Admitted)
    {
      EwiProcessor.AddEwiDecoration(result, node, ctx, IssueName.LinkedServerReferenceUnsupported, args: "LINKED SERVER REFERENCE");
      return;
    }

    EwiProcessor.AddEwiDecoration(
      result,
      node,
      ctx,
      IssueName.LinkedServerObjectNameFallback,
      CommentPos.LineStart,
      admission.Server);

    // If the remote object resolves to a known DDL symbol, the qualified name is removed from the
    // missing objects; otherwise it is replaced there by the remote object name.
    if (ctx.SymbolResolver.GetSymbol<IDdlSymbol>(admission.RemoteObjectName) is not null)
    {
      TSqlMissingObjectNameRemover.RemoveQualifiedNameFromMissingObjects(
        result, ctx, admission.SourceName);
    }
    else
    {
      TSqlMissingObjectNameRemover.ReplaceQualifiedNameInMissingObjects(
        result, ctx, admission.SourceName, admission.RemoteObjectName);
    }
  }

  /// <summary>
  /// Admitted is derived solely from ServerlessName, so a null shortened name means the reference
  /// keeps its unsupported flag.
  /// </summary>
  private sealed record LinkedServerAdmission(
    SqlName SourceName,
    SqlName? ServerlessName,
    string Server,
    string RemoteObjectName)
  {
    public bool Admitted => ServerlessName is not null;
  }
}
