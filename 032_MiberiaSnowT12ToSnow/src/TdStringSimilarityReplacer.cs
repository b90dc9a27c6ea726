/*
 * Replaces a StringSimilarity table operator with a derived table whose subquery selects any
 * Accumulate columns followed by one similarity call per ComparisonColumnPairs literal. NewNode
 * checks that every pair literal is a jaro_winkler comparison. It parses each literal's text back
 * into a select expression. Transform then rebuilds the select of the operator's first ON clause
 * with those expressions, renamed to the registered UDF. If any pair is unsupported, the operator
 * is returned unchanged and decorated with an issue instead.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Parsers.Coco.Buffers;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Parser;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdStringSimilarityReplacer : TdSingleReplaceAstDelegate<TdTableOperator, SqlFromElement, T12ToSnowReplacerContext>
{
    /// <summary>
    /// UDF name handed to the manager for registration and qualification; it is also the only
    /// function name IsFunctionSupported reports.
    /// </summary>
    private static readonly string JAROWINKER_UDP = "JAROWINKLER_UDF";

    /// <summary>
    /// May be null because the import allows a default; registration is then skipped, and the null
    /// manager is still passed to QualifyOrDefault.
    /// </summary>
    private readonly UdfManager UdfManager;

    [ImportingConstructor]
    public TdStringSimilarityReplacer([Import(AllowDefault = true)] UdfManager udfManager)
    {
        this.UdfManager = udfManager;
    }

    /// <summary>
    /// The operator name is matched case-insensitively, so stringsimilarity also qualifies.
    /// </summary>
    protected override bool IsApplicable(TdTableOperator node, T12ToSnowReplacerContext ctx)
        => node.Name.GetName().Equals("StringSimilarity", StringComparison.OrdinalIgnoreCase);

    protected override void BeforeChildren(TdTableOperator node, T12ToSnowReplacerContext ctx)
    {
        ctx.Visitor.SkipChildren(false);
    }


    protected override SqlFromElement  NewNode(TdTableOperator node, T12ToSnowReplacerContext ctx)
    {

        // Assumes a ComparisonColumnPairs spec exists and that its expressions are literals;
        // otherwise First or the cast throws.
        var usingspec = node.UsingNameValues.Value.UsingSpecs
        .First(spec => spec.Name.GetName().Equals("ComparisonColumnPairs", StringComparison.OrdinalIgnoreCase));
        var literalExprs = usingspec.ExpressionList.Select(expr => (SqlLiteralExpr)expr.GetExpr()).ToList();

        SqlFromElement resultExpression;

        // Every pair must be supported, so no similarity column is dropped from the result.
        string snowFunction = null;
        // All stops at the first unsupported pair. On success snowFunction holds the name set by
        // the last check, which is the same UDF name for every pair.
        if (literalExprs.All(literalExpr => IsFunctionSupported(literalExpr, out snowFunction)))
        {
            // Each literal's text is parsed into a full expression, alias included, which
            // Transform later renames.
            var expressions = literalExprs.Select(GetExpressionFromLiteral).ToList();
            resultExpression = Transform(node, expressions, ctx, snowFunction);

            EwiProcessor.AddEwiDecoration(resultExpression, ctx, IssueName.NotStandarFunctionReplaced);
        }
        else
        {
            // An unsupported comparison in any pair leaves the operator unchanged, flagged with a
            // UsingRowSet issue.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UsingRowSet);
            resultExpression = node;

        }
        return resultExpression;
    }

    private bool IsFunctionSupported(SqlExpr expression, out string snowFunctionName)
    {
        
        // Remove(0,1) drops the opening quote before the prefix test. For example,
        // 'Jaro_Winkler(a.n, b.n) AS s' becomes jaro_winkler(a.n, b.n) as s, which matches.
        if (((SqlLiteralExpr)expression).Literal.Text.ToLower().Remove(0,1).StartsWith("jaro_winkler"))
        {
            snowFunctionName = JAROWINKER_UDP;
            return true;
        }

        snowFunctionName = null;
        return false;
    }

    private SqlDerivedTableFactor Transform(TdTableOperator node, List<SqlExpr> sqlExprs, T12ToSnowReplacerContext ctx, string snowFunction)
    {
       
        
       // Only the first ON clause is read; its expression is cast to a subquery holding a plain
       // SELECT, and other shapes throw.
       var subQuery = (SqlSubQuery)node.TableOperatorOnClauseSequence[0].OnExpression.Expression;
        var query = (SqlSelect)subQuery.QueryExpression;

        var selectionValues = new List<SqlExpr>();

        var accumulate = node.UsingNameValues.Value.UsingSpecs
            .FirstOrDefault(spec => spec.Name.GetName().Equals("Accumulate", StringComparison.OrdinalIgnoreCase));

        if (accumulate != null)
        {
            // The quotes are stripped so a literal like 'id' becomes the column name id; each
            // accumulated column is selected, in order, ahead of the similarity columns.
            foreach (SqlLiteralExpr accumulateColumn in accumulate.ExpressionList)
            {
                selectionValues.Add(Sql.SingleNameExpr(accumulateColumn.Literal.Text.Replace("'", string.Empty)));
            }
        }
        // The UDF is registered with the context only when a manager was imported.
        UdfManager?.AddUDF(snowFunction, ctx);

        // The name placed in every similarity call comes from here, so the emitted calls and the
        // registered UDF use the same resolution.
        var qualifiedFunction = UdfHelperCatalog.QualifyOrDefault(UdfManager, snowFunction, false);
        selectionValues.AddRange(sqlExprs.Select(sqlExpr => TransformExprToSnow(sqlExpr, qualifiedFunction)));

        // The original select list is replaced entirely: the select holds only the accumulate
        // columns, if any, plus the similarity expressions.
        var newSelectBody = query.SelectBody.Copy(null, Sequence.Create<SqlExpr, SqlComma>(selectionValues), null, ctx);
        var newQuery = query.Copy(newSelectBody, trackerTokenSource: ctx);
        var newSubQuery = subQuery.Copy(null, newQuery, null, ctx);
        // The operator's correlation name is reused as the derived table's alias, so outer
        // references to it keep resolving.
        var sqlAsClause = Sql.AsCorrelationName(null, node.AsCorrelationName.Name);
        
        return Sql.DerivedTableFactor(newSubQuery, TableFactorOptionEmitter.CreateSequence(sqlAsClause));
    }

    private SqlExpr GetExpressionFromLiteral(SqlLiteralExpr literalExpr)
    {
        // All single quotes are removed and SELECT is prepended. For example, 'jaro_winkler(a, b)
        // AS s' is parsed as SELECT jaro_winkler(a, b) AS s, and the first column of the first
        // statement is returned.
        var query = new TdParser(null, false).Parse("fileName.sql", new StringBuffer("SELECT " + literalExpr.Literal.Text.Replace("'", string.Empty)));
        return ((SqlSelect)query.Root.Children(false).First()).SelectBody.Columns.First;
    }

    private SqlExpr TransformExprToSnow(SqlExpr expr, string snowFunction)
    {
        // Expects an aliased function call; only the function name is swapped, so the arguments
        // and alias are kept.
        var exprAlias = (SqlExprAlias)expr;
        var funcExpr = (SqlFunctionExpr)exprAlias.Expr;
        return exprAlias.Copy(funcExpr.Copy(Sql.SingleNameExpr(snowFunction), trackerTokenSource: null));
    }

}
