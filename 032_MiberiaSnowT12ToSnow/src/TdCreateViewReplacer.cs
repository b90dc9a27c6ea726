/*
 * Rewrites a view-creation node as CREATE OR REPLACE VIEW, adding RECURSIVE when the source view
 * is recursive. BeforeChildren opens a collation scope and sets view-specific context fields so
 * that child replacers can read them. ReplaceTopLevel clears those fields, rebuilds the view and
 * re-attaches the comments that sat on AS. If anything throws, the result is null, a warning is
 * logged, and the collation warning is still applied.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using System.Linq;
using System.Collections.Generic;
using Miberia.Snow.Common;
using System;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.T12ToSnow
{
  [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
  public class TdCreateViewReplacer : TdBaseTopLevelReplaceAstDelegate<SqlCreateView, SqlCreateView>
  {
    protected override void BeforeChildren(SqlCreateView node, T12ToSnowReplacerContext ctx)
    {
      // The scope is opened before the children are visited, so collations found in the view's
      // query are collected for AddQueryLevelCollationWarning at the end of ReplaceTopLevel.
      ctx.BeginQueryLevelCollationScope();
      ctx.CustomSchemaNameFromTag = GetCustomSchemaFromSpecialTag(node);
      ctx.NestedQueryCount = 0;

      // Get all column aliases defined in the view's column list
      var viewColumnList = node.ColumnNameListClause;
      // Without a column list, ViewColumnNameList keeps its current value, which ReplaceTopLevel
      // normally leaves as null. Names that failed to parse are skipped.
      if (viewColumnList is not null)
      {
        ctx.ViewColumnNameList = new List<string>(
            viewColumnList.ColumnNames
                .Where(name => !name.IsError)
                .Select(x => x.GetName()));
      }
      base.BeforeChildren(node, ctx);
    }

    protected override bool ReplaceTopLevel(SqlCreateView node, T12ToSnowReplacerContext ctx, out SqlCreateView result)
    {
      // Views created inside a procedural block are counted as dynamic views.
      if (ctx.IsEmbeddedInProceduralBlock)
      {
        SourceCalculator.Add("DynamicTotalViews", 1, false);
      }

      // The children have been processed by now, so the view-specific context fields set in
      // BeforeChildren are cleared.
      ctx.CustomSchemaNameFromTag = null;
      ctx.ViewColumnNameList = null;
      try
      {
        var recursive = IsRecursive(node.ViewStart);
        SqlViewQuery viewQuery = node.QueryExpression.Value;
        // For a recursive view whose query is a parenthesised select, the parentheses are dropped.
        // For example, AS (SELECT …) becomes AS SELECT ….
        if (recursive && (viewQuery is SqlViewQueryExpression queryExpression) && queryExpression.QueryExpression is SqlNestedQuery nestedQuery)
        {
          viewQuery = Sql.ViewQueryExpression(nestedQuery.Select);
        }
        // The rebuilt view gets a fresh AS token, so comments on the old one are saved here and
        // re-attached a few lines below.
        var aasComments = CommentUtils.ExtractAtomComments(node.Aas.Value);
        var viewStartOptions = new List<SqlStartOption>() { Sql.OrReplace() };
        if (recursive)
        {
          viewStartOptions.Add(Sql.Recursive());
        }

        var viewDefinitionOptions = node.ViewSpecification.ToList();
        ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(viewDefinitionOptions, ctx);

        result = Sql.CreateView(
          viewStart: Sql.CreateViewStart(optionalStart: viewStartOptions),
          viewName: node.ViewName,
          viewSpecification: viewDefinitionOptions,
          aas: true,
          queryExpression: viewQuery,
          viewOptions: node.ViewOptions);

        result = result.AddOriginalComments(aasComments, ctx);

        if (!ctx.DisableTopologicalLevelReorder)
        {
          PreserveTopologicalLevelDecoration(result, ctx);
        }
      }
      catch (Exception ex)
      {
        // true is still returned, so the caller receives the null result.
        result = null;
        ctx.Logger?.LogWarning(ex, "({View}) Error occurred in View", node.ViewName.GetName());
      }
      AddQueryLevelCollationWarning(result, ctx);
      return true;
    }

    /// <summary>
    /// Two start shapes can mark recursion: a create start with a RECURSIVE option, or a replace
    /// start with its recursive part present. Any other start counts as non-recursive.
    /// </summary>
    private bool IsRecursive(SqlViewStart vs)
    {
      if (vs is SqlCreateViewStart createViewStart)
      {
        return createViewStart.OptionalStart.Any(x => x is SqlRecursive);
      }
      if (vs is TdReplaceViewStart replaceViewStart)
      {
        return replaceViewStart.Recursive.HasValue;
      }
      return false;
    }
  }
}
