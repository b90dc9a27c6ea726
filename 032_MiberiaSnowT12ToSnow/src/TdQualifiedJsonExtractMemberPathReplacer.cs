/*
 * Turns a T12 call shaped like alias.column.JSONEXTRACT(...) into a Snowflake CASE built on
 * GET_PATH, but only when the alias.column receiver is shown to be a JSON column of a real table.
 * IsApplicable extracts the two-part receiver and the member path and asks IsVariantReceiver,
 * which walks the enclosing select bodies through TryGetBindingTable. For each FROM clause it
 * visits, TryGetBindingFactor and BindsName find the table factor the qualifier names. NewNode
 * reads the receiver again from the node, but gets the member path only through the local context
 * that IsApplicable filled.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Rewrites qualified JSON member-path functions reached through an inferred JSON receiver.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdQualifiedJsonExtractMemberPathReplacer : TdSingleReplaceAstDelegate<
        SqlFunctionExpr, SqlExpr,
        T12ToSnowReplacerContext,
        TdQualifiedJsonExtractMemberPathLocalContext>
{
    protected override object SelectionKey => "JSONEXTRACT";

    protected override bool IsApplicable(
        SqlFunctionExpr node,
        T12ToSnowReplacerContext context,
        out TdQualifiedJsonExtractMemberPathLocalContext localCtx)
    {
        // localCtx stays default on every false path, so no member path is carried unless all
        // three checks pass.
        localCtx = default;
        // The syntactic shape checks run before IsVariantReceiver, which does the scope walk and
        // the symbol lookups.
        if (!TryGetReceiver(node, out var receiver) ||
            !TdJsonMemberPathUtils.TryGetMemberPath(node, out var memberPath) ||
            !IsVariantReceiver(receiver, context))
        {
            return false;
        }

        localCtx = new TdQualifiedJsonExtractMemberPathLocalContext(memberPath);
        return true;
    }

    protected override SqlExpr NewNode(
        SqlFunctionExpr node,
        T12ToSnowReplacerContext ctx,
        ref TdQualifiedJsonExtractMemberPathLocalContext localCtx)
    {
        // The receiver is parsed again from the node rather than kept in the local context; if the
        // shape does not match, the node is returned unchanged.
        if (!TryGetReceiver(node, out var receiver))
        {
            return node;
        }

        // The status is set on ctx.OriginalNode, not on node, and only when that original is a
        // function call.
        if (ctx.OriginalNode is SqlFunctionExpr originalFunction)
        {
            AssessmentDecorations.SetMigrationStatus(
                originalFunction,
                ctx.ItemInstance,
                FunctionMigrationStatus.Pending);
        }

        // For d.payload.JSONEXTRACT(...) with member path p, this builds the arguments of
        // GET_PATH(d.payload, 'p'), where the receiver is the whole two-part name d.payload.
        var args = new[]
        {
            Sql.Argument(receiver),
            Sql.Argument(Sql.LiteralExpr(localCtx.MemberPath))
        };

        var getPathCall = Sql.FunctionExpr(
            Sql.SingleNameExpr("GET_PATH"),
            Sql.ArgumentList(args));

        var probeArgs = new[] { Sql.Argument(getPathCall) };
        // The single GET_PATH result is wrapped in a one-element array, which the CASE below
        // returns only when the path value is not null.
        var objectProbe = Sql.FunctionExpr(
            Sql.SingleNameExpr("ARRAY_CONSTRUCT"),
            Sql.ArgumentList(probeArgs));

        // Snowflake's GET_PATH lowers object member misses differently than T12's JSONEXTRACT_Member_*.
        // Keep only path deciding input on the object shape; nested values still use the original get_path.
        return Sql.CaseExpr(
            caseOption: Sequence.Create<SqlCaseOption>(Sql.CaseWhen(Sql.NullPredicate(
                rowValuePredicand: getPathCall,
                nullPredicateOption: Sql.NullPredicateIsNotNull(Sql.NotKeyword())), objectProbe)));
    }

    /// <summary>
    /// Accepts only names of the exact form X.Y.JSONEXTRACT, where X and Y are single names and the
    /// last part matches case-insensitively; the receiver is X.Y. A deeper prefix such as
    /// s.t.c.JSONEXTRACT fails because the receiver's Left must be a single name.
    /// </summary>
    private static bool TryGetReceiver(
        SqlFunctionExpr node,
        [NotNullWhen(true)] out SqlQualifiedNameExpr? receiver)
    {
        receiver = null;
        if (node.Name is not SqlQualifiedNameExpr receiverMemberPath ||
            receiverMemberPath.Left is not SqlQualifiedNameExpr qualifiedReceiver ||
            qualifiedReceiver.Left is not SqlSingleNameExpr ||
            qualifiedReceiver.Right is not SqlSingleNameExpr ||
            receiverMemberPath.Right is not SqlSingleNameExpr functionName ||
            !functionName.GetName(NameFormat.Normal).Equals("JSONEXTRACT", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        receiver = qualifiedReceiver;
        return true;
    }

    /// <summary>
    /// Applies the qualified shape only when context identifies a FromTable column receiver.
    /// Returning false preserves the existing dotted JSONEXTRACT_MEMBER path.
    /// </summary>
    private static bool IsVariantReceiver(SqlQualifiedNameExpr receiver, T12ToSnowReplacerContext context)
    {
        // Without a symbol resolver nothing can be proven about the receiver, so the rewrite is
        // declined.
        if (context.SymbolResolver is null)
        {
            return false;
        }

        // The same key factory builds every key compared below, so the CTE and binding comparisons
        // follow one set of equality rules.
        var keyFactory = context.SymbolResolver.KeyFactory ?? SqlSymbolKeyFactory.Instance;
        if (!TryGetBindingTable(receiver, context, keyFactory, out var table))
        {
            return false;
        }

        // The fully qualified table name serves both the CTE check and the DDL lookup below.
        var tableName = table.TableOrQuery.GetName(NameFormat.FullyQualified);

        // Ignore bindings to CTEs; t12data.JSONEXTRACT_MEMBER handles the CTE scenario.
        var tableKey = keyFactory.CreateKey(tableName);
        // Names are compared as keys from one factory, not as raw strings.
        if (context.CtesNames.Any(cteName => tableKey.Equals(keyFactory.CreateKey(cteName))))
        {
            return false;
        }

        // Relations without a registered table or view apply only when the receiver type is unresolved.
        if (context.SymbolResolver.GetSymbol<IDdlSymbol>(tableName) is null)
        {
            // The relation has no DDL symbol here, so the rewrite proceeds only if the type solver
            // also finds no type for the receiver; a resolved type of any kind blocks it.
            return TdTypeSolver.Instance.GetType(receiver, key => context.SymbolResolver.GetSymbol(key)) is null;
        }

        // Table and view columns must resolve to a JSON column. Lazy columns have no reliable column origin shape.
        return context.SymbolResolver.GetSymbol(
                TdTypeSolver.Instance.KeyFactory.CreateKey(receiver.GetName(NameFormat.FullyQualified))) is IColumnSymbol column &&
            column.Type is TdJsonSymbolType &&
            column is not ILazyColumn;
    }

    /// <summary>
    /// Scans context.GetParents() in the order it yields and returns the first select body whose
    /// FROM binds the qualifier. A derived table factor sets a flag so the next select body is
    /// skipped, and the flag clears after that body. For parents [body A, derived factor, body B,
    /// body C], A is searched, B skipped and C searched.
    /// </summary>
    private static bool TryGetBindingTable(
        SqlQualifiedNameExpr receiver,
        T12ToSnowReplacerContext context,
        SqlSymbolKeyFactory keyFactory,
        [NotNullWhen(true)] out SqlTableOrQueryFactor? table)
    {
        table = null;
        // The qualifier is the left part of the receiver, for example d in d.payload.
        var qualifier = keyFactory.CreateKey(receiver.Left.GetName(NameFormat.FullyQualified))!;
        var encounteredDerivation = false;
        foreach (var parent in context.GetParents())
        {
            if (parent is SqlDerivedTableFactor)
            {
                encounteredDerivation = true;
                continue;
            }

            if (parent is not SqlSelectBody body)
            {
                continue;
            }

            if (!encounteredDerivation &&
                TryGetBindingFactor(body.FromClause, qualifier, keyFactory, out var binding))
            {
                // The first binding found wins even when it is not a table or query factor; the
                // search then ends with false instead of looking further out.
                if (binding is not SqlTableOrQueryFactor bindingTable)
                {
                    return false;
                }

                table = bindingTable;
                return true;
            }

            encounteredDerivation = false;
        }

        return false;
    }

    /// <summary>
    /// Searches the FROM tree depth-first with an explicit stack, starting from each
    /// SqlTableReference element. Because the stack pops last-in first, later roots and a join's
    /// second reference are examined before earlier ones, and the first table factor that binds the
    /// qualifier is returned.
    /// </summary>
    private static bool TryGetBindingFactor(
        SqlFromClause fromClause,
        ISymbolKey qualifier,
        SqlSymbolKeyFactory keyFactory,
        [NotNullWhen(true)] out SqlTableFactor? factor)
    {
        factor = null;
        // A missing FROM clause or a missing table list yields false.
        if (fromClause?.Tables is null)
        {
            return false;
        }

        var pending = new Stack<SqlTableReference>();
        foreach (var element in fromClause.Tables)
        {
            if (element is SqlTableReference root)
            {
                pending.Push(root);
            }
        }

        while (pending.TryPop(out var current))
        {
            switch (current)
            {
                case SqlJoinedTable joinedTable:
                    // Both sides of a join are pushed; the second side is optional.
                    pending.Push(joinedTable.TableReference);
                    if (joinedTable.Join.TableReference2.HasValue)
                    {
                        pending.Push(joinedTable.Join.TableReference2.Value);
                    }

                    break;
                case SqlParenthesizedJoinedTable parenthesized:
                    pending.Push(parenthesized.Element);
                    break;
                // Table factors that do not bind the qualifier, and reference kinds not listed
                // here, are dropped without further descent.
                case SqlTableFactor tableFactor when BindsName(tableFactor, qualifier, keyFactory):
                    factor = tableFactor;
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The binding name is the AS correlation name when present, otherwise the table or query name,
    /// so FROM docs AS d binds d but not docs. Both names become keys from the same factory before
    /// being compared.
    /// </summary>
    private static bool BindsName(SqlTableFactor tableFactor, ISymbolKey qualifier, SqlSymbolKeyFactory keyFactory)
    {
        var bindingName = tableFactor.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value?.GetName(NameFormat.Normal)
            ?? (tableFactor as SqlTableOrQueryFactor)?.TableOrQuery.GetName(NameFormat.Normal);

        return bindingName is not null && qualifier.Equals(keyFactory.CreateKey(bindingName));
    }
}
