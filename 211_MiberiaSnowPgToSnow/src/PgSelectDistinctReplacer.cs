/*
 * Rewrites a SELECT whose start options hold a DISTINCT quantifier. Every DISTINCT ON quantifier
 * is removed and the select is rebuilt from its body, ORDER BY, offset and fetch. The last
 * DISTINCT ON found becomes a QUALIFY row_number() filter, which keeps one row per key. A plain
 * DISTINCT stays in the start options. A select with no DISTINCT ON comes back wrapped unchanged
 * in Sf.QuerySyntax, with no qualify.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.PgToSnow;

[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgSelectDistinctReplacer : PgTopLevelQueryReplaceAstDelegate<ISqlSelect, SfQuerySyntax>
{
   private const string DISTINCT = "DISTINCT";
   private const string ROWNUMBER = "row_number";

   public override PriorityLevel SCPriority => PriorityLevel.Medium;

   protected override void InitTopLevelDependencies(
      ISqlSelect node,
      PgToSnowContext ctx)
   {
      ctx.Visitor.SkipChildren(false);
   }

   protected override bool IsApplicable(ISqlSelect node, PgToSnowContext context)
   {
      // Admits plain DISTINCT as well as DISTINCT ON. A plain DISTINCT only reaches the no-qualify
      // path in ReplaceTopLevel.
      return node is SqlSelect select &&
         select.SelectBody.StartOptions is not null &&
         select.SelectBody.StartOptions.OfType<PgSetQuantifierDistinct>().Any();
   }

   protected override bool ReplaceTopLevel(ISqlSelect node, PgToSnowContext ctx, out SfQuerySyntax result)
   {
      SqlSelect select = (SqlSelect)node;

      // Plain DISTINCT entries and all other start options keep their order. Only quantifiers with
      // an ON expression are pulled out and reported through setQuantifier.
      var orderedDistincts = FindRemoveQuantifierFromStartOptionsList(
         select.SelectBody.StartOptions, out PgSetQuantifierDistinct setQuantifier);

      var selectBody = Sql.SelectBody(
         startOptions: new Sequence<ISqlSelectBodyStartOption>(orderedDistincts),
         columns: select.SelectBody.Columns,
         selectBodyClauses: select.SelectBody.SelectBodyClauses);

      // The select-level ORDER BY, offset and fetch are carried across with casts to their
      // concrete AnsiSql types.
      select = Sql.Select(
         selectBody: selectBody,
         orderBy: (SqlOrderBy)select.OrderBy,
         resultOffset: (SqlResultOffsetClause)select.ResultOffset,
         fetchFirstClause: (SqlFetchFirstClause)select.FetchFirstClause);

      // With DISTINCT ON (a, b), the output is the select followed by QUALIFY row_number() OVER
      // (PARTITION BY a, b ORDER BY <select order>) = 1, keeping one row per key.
      if (setQuantifier is not null)
      {
         // The partition keys are exactly the DISTINCT ON expressions. For DISTINCT ON (a, b) this
         // gives PARTITION BY a, b.
         SqlWindowPartitionClause partition = Sql.WindowPartitionClause(
            null, setQuantifier.OnExpression.Value.Expr, null);

         // The window follows the original ORDER BY, at select level or among the body clauses, so
         // the first row by that order survives in each group. Without an ORDER BY it is ordered by
         // the partition keys.
         SqlOrderBy orderBy = (SqlOrderBy)select.OrderBy
            ?? select.SelectBody.SelectBodyClauses.OfType<SqlOrderBy>().FirstOrDefault()
            ?? Sql.OrderBy(CreateOrderByValuesFromColumns(setQuantifier.OnExpression.Value.Expr));

         SqlWindowSpecification window = Sql.WindowSpecification(
            existingWindowName: null,
            partitionClause: partition,
            orderByClause: orderBy,
            frameClause: null);

         Sequence<ISqlPostFunction> pflist = Sequence.Create<ISqlPostFunction>(Sql.OverExpression(window));

         SqlCompositeFunction rnFunction = Sql.CompositeFunction(
            name: Sql.SingleNameExpr(ROWNUMBER),
            argumentList: null,
            postFunctions: pflist);

         SqlEql eql = Sql.Eql(
            rnFunction,
            Sql.SignedNumericLiteral(1, null));

         SqlQualify qualify = Sql.Qualify(eql);

         // Snowflake reads QUALIFY before ORDER BY, LIMIT, OFFSET, FETCH and FOR UPDATE, so where
         // the body holds one of them the QUALIFY goes in just before it.
         var clauses = select.SelectBody.SelectBodyClauses.ToList();
         // For body clauses [WHERE, ORDER BY, LIMIT], tail is 1. QUALIFY then lands at index 1,
         // giving [WHERE, QUALIFY, ORDER BY, LIMIT].
         int tail = clauses.FindIndex(clause => clause is SqlOrderBy or SqlLimitClause or SqlResultOffsetClause
            or SqlFetchFirstClause or SqlForUpdate);
         if (tail >= 0)
         {
            clauses.Insert(tail, qualify);
            select = select.Copy(selectBody: select.SelectBody.Copy(selectBodyClauses: new Sequence<SqlSelectBodyClause>(clauses)));
            // The QUALIFY now sits in the body clauses, so it is cleared here to keep
            // Sf.QuerySyntax from emitting it a second time.
            qualify = null;
         }

         // When no ordering or limiting clause is in the body, the QUALIFY is handed to the query
         // syntax node instead.
         result = Sf.QuerySyntax(
            query: select,
            qualify: qualify,
            orderBy: null,
            resultOffset: null,
            fetchFirstClause: null);

         return true;
      }
      // Without DISTINCT ON, the original node is wrapped rather than the rebuilt copy; both have
      // the same start options.
      result = Sf.QuerySyntax(
         query: (SqlSelect)node,
         qualify: null,
         orderBy: null,
         resultOffset: null,
         fetchFirstClause: null);

      return true;
   }

   private static List<ISqlSelectBodyStartOption> FindRemoveQuantifierFromStartOptionsList(
      Sequence<ISqlSelectBodyStartOption> startOptions,
      out PgSetQuantifierDistinct setQuantifier)
   {
      List<ISqlSelectBodyStartOption> result = new List<ISqlSelectBodyStartOption>();
      setQuantifier = null;
      foreach (ISqlSelectBodyStartOption startOption in startOptions)
      {
         if (startOption is PgSetQuantifierDistinct asPgDistinct &&
             asPgDistinct.OnExpression.HasValue)
         {
            // With several DISTINCT ON quantifiers, each one is dropped from the list and the last
            // one seen is the one returned.
            setQuantifier = asPgDistinct;
            continue;
         }
         result.Add(startOption);
      }
      return result;
   }

   /// <summary>
   /// Builds the fallback window ORDER BY from the DISTINCT ON expressions, in their order, with no
   /// direction given. An aliased expression contributes only its underlying expression, so (a AS
   /// x, b) orders by a, b.
   /// </summary>
   private Sequence<SqlOrderByValue, SqlComma> CreateOrderByValuesFromColumns(
      Sequence<SqlExpr, SqlComma> columns)
   {
      List<SqlOrderByValue> orderColumns = new List<SqlOrderByValue>();
      foreach (SqlExpr column in columns)
      {
         SqlOrderByValue orderColumn;
         if (column is SqlExprAlias columnAlias)
         {
            orderColumn = Sql.OrderDirection(columnAlias.Expr, null, null);
         }
         else
         {
            orderColumn = Sql.OrderDirection(column, null, null);
         }
         orderColumns.Add(orderColumn);
      }
      return Sequence.Create<SqlOrderByValue, SqlComma>(orderColumns, null, false);
   }
}
