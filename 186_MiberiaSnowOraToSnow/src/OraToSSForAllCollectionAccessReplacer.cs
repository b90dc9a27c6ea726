/*
 * Rewrites call-shaped collection references inside a FORALL, such as BULK1(indx), into Snowflake
 * forms. CustomIsApplicable matches when the called name is a fetched collection of the current
 * FORALL pattern, or when the first argument is the FORALL index name. Under the Pattern
 * transformation, NewNode turns the reference into either the bare collection name or a positional
 * column of the pattern's new query alias. Otherwise it builds a host-parameter array access.
 * EnterNode stops the visitor from descending into calls with a single-part name, so their name
 * and arguments are not rewritten on their own.
 */
#nullable enable
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Constants;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSForAllCollectionAccessReplacer : OraToSSSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraForAllToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;
    protected override bool CustomIsApplicable(SqlFunctionExpr node, OraForAllToSnowContext context)
    {
        var functionName = node.GetFunctionName();
        var forallPattern = context.ForAllPattern;
        var firstArgumentName = (node.ArgumentList.Arguments.FirstOrDefault() as SqlArgument)?.Expr as ISqlName;
        var isFetchedCollection = IsFetchedCollection(functionName, context.ForAllPattern);
        // The index test compares the first argument's simple name with IndexName using
        // string.Equals, which is case-sensitive. A missing argument, a non-name argument or a
        // null pattern all give false through the null-conditional chain.
        var isForallIndex = firstArgumentName?.GetName(NameFormat.SimpleNameCaseInSensitive).Equals(forallPattern?.IndexName) ?? false;
        return isFetchedCollection || isForallIndex;
    }

    protected override void EnterNode(SqlFunctionExpr node, OraForAllToSnowContext ctx)
    {
        //Example COUNT(:BulkCollect1(indx))
        //           COUNT, the We want to prevent these cases: Name, NameList and ArgumentList
        if (node.Name is SqlSingleNameExpr)
        {
            // Without this, the visitor would also visit the function name and argument list, and
            // other delegates could replace those pieces before the whole call is rewritten.
            ctx.Visitor.SkipChildren();
        }
        base.EnterNode(node, ctx);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, OraForAllToSnowContext ctx)
    {
        var firstArgument = node.ArgumentList.Arguments.FirstOrDefault() as SqlArgument;
        if (ctx.ForAllPattern is { ForAllTransformation: ForAllTransformation.Pattern })
        {
            return EmitForallPatternForm(node, ctx.ForAllPattern);
        }
        // Default path: BULK1(indx) becomes :BULK1[indx], a host parameter wrapping an array
        // access whose single dimension is the first argument's expression.
        return Sql.HostParameterName(
            Sql.ArrayAccess(
                node.Name,
                Sql.DimsExpr(firstArgument!.Expr)
                ));
    }

    /// <summary>
    /// Passing a collection as host parameter will only pass it by reference if it is sent as an array access.
    /// </summary>
    private bool IsFetchedCollection(string functionName, ForAllPattern? forallPattern)
    {
        if (forallPattern is null)
        {
            return false;
        }
        // A set CollectionName takes precedence and is compared case-insensitively.
        // FetchedCollections is consulted only when CollectionName is null or empty.
        if (!string.IsNullOrEmpty(forallPattern.CollectionName))
        {
            return forallPattern.CollectionName.Equals(functionName, StringComparison.OrdinalIgnoreCase);
        }
        return (forallPattern.FetchedCollections?.Any() ?? false) &&
            forallPattern.FetchedCollections.ContainsKey(functionName);
    }

    private SqlExpr EmitForallPatternForm(SqlFunctionExpr functionExpr, ForAllPattern? forallPattern)
    {
        var originalCollectionName = functionExpr.GetFunctionName();
        if (!string.IsNullOrEmpty(forallPattern.CollectionName))
        {
            // With one fetched collection, or no fetched map at all, the whole element reference
            // collapses to the collection name, for example EMPS(i) becomes EMPS.
            if(forallPattern.FetchedCollections is null ||  forallPattern.FetchedCollections.Count == 1)
            {
                return Sql.SingleNameExpr(forallPattern.CollectionName);
            }
        }
        // With several fetched collections, the stored value is the column position: if the map
        // gives 2 for EMPS, EMPS(i) becomes alias.$2, using the alias from GetNewQueryAlias.
        if(forallPattern.FetchedCollections?.TryGetValue(originalCollectionName, out var columnIndex) ?? false)
        {
            return Sql.QualifiedExpression(
                Sql.SingleNameExpr(forallPattern.GetNewQueryAlias()),
                Sql.DollarExpression(Sql.Literal(columnIndex))
                );
        }
        // A name found in neither place is returned as it was.
        return functionExpr;
    }
}
