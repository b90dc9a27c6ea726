/*
 * Tracks, during a tree walk, the DBMS_SQL protocol facts, fetch cursor and FROM-clause table
 * names found beneath each node, and writes them as decorations when the node's scope closes.
 * Callers call Begin when entering a node and End when leaving it. Finalizing a scope also merges
 * its results into its parent. The file also holds a rule that keeps a stack of the declaration
 * lists being walked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

public class OraDbmsSqlProtocolPreprocessState
{
    /// <summary>
    /// Sentinel stored as the fetch cursor when cursors disagree or cannot be read as a single
    /// name. It is non-empty, so once set it survives every later merge.
    /// </summary>
    private const string MixedFetchCursors = "\0";

    private readonly Stack<Scope> scopes = new();

    private readonly Stack<FromScope> fromScopes = new();

    public void Begin(
        ICompound node)
    {
        scopes.Push(new Scope(node));

        if (node is SqlFromClause fromClause)
        {
            fromScopes.Push(new FromScope(fromClause));
        }

        if (node is ISqlName sqlName)
        {
            var name = sqlName.GetName(NameFormat.SingleLine);
            var facts = OraDbmsSqlProtocolNames.Classify(name);
            // Facts are ORed into every open scope, not only the innermost one, so each ancestor
            // sees them before it is finalized.
            foreach (var scope in scopes)
            {
                scope.Facts |= facts;
            }

            // Non-empty names are added to every open FROM clause, including enclosing ones.
            foreach (var fromScope in fromScopes)
            {
                if (!string.IsNullOrEmpty(name))
                {
                    fromScope.Names.Add(name);
                }
            }
        }

        if (node is SqlFunctionExpr function &&
            function.Name is ISqlName functionName &&
            OraDbmsSqlProtocolNames.Classify(functionName.GetName(NameFormat.SingleLine)) == OraDbmsSqlProtocolFacts.FetchRows)
        {
            var cursor = GetFetchCursor(function);
            foreach (var scope in scopes)
            {
                scope.FetchCursor = MergeFetchCursor(
                    scope.FetchCursor, cursor);
            }
        }
    }

    public void End(ICompound node, IDecorable instance)
    {
        if (scopes.Count == 0)
        {
            return;
        }

        // A node that never got a scope is ignored, and the stacks stay untouched.
        if (!scopes.Any(scope => ReferenceEquals(scope.Node, node)))
        {
            return;
        }

        // Scopes opened after this node but never ended are finalized first, so their decorations
        // are written and merged upward.
        while (scopes.Count > 0 && !ReferenceEquals(scopes.Peek().Node, node))
        {
            FinalizeScope(scopes.Pop(), instance);
        }

        if (scopes.Count == 0)
        {
            return;
        }

        FinalizeScope(scopes.Pop(), instance);
    }

    private void FinalizeScope(Scope scope, IDecorable instance)
    {
        OraDecorations.SetDbmsSqlProtocolFacts(scope.Node, instance, scope.Facts);
        OraDecorations.SetDbmsSqlFetchCursor(scope.Node, instance, scope.FetchCursor);
        // The FROM stack is popped only for a FROM-clause scope, and the names are written only if
        // the popped entry belongs to this node.
        if (scope.Node is SqlFromClause && fromScopes.Count > 0)
        {
            var fromScope = fromScopes.Pop();
            if (ReferenceEquals(fromScope.Node, scope.Node))
            {
                OraDecorations.SetDbmsSqlTableNames(fromScope.Node, instance, fromScope.Names);
            }
        }

        if (scopes.Count > 0)
        {
            var parent = scopes.Peek();
            parent.Facts |= scope.Facts;
            parent.FetchCursor = MergeFetchCursor(parent.FetchCursor, scope.FetchCursor);
        }
    }

    private static string GetFetchCursor(SqlFunctionExpr function)
        => function.ArgumentList.Arguments.Count == 1
           && FunctionArgumentUtils.GetExpression(function.ArgumentList.Arguments[0])
               is ISqlName name
           ? name.GetName(NameFormat.Dot)
           : MixedFetchCursors;

    /// <summary>
    /// An empty side yields the other side, and names that are equal ignoring case keep the left
    /// side. For example, C1 with c1 stays C1, while C1 with C2 becomes the sentinel.
    /// </summary>
    private static string MergeFetchCursor(string left, string right)
        => string.IsNullOrEmpty(left)
            ? right
            : string.IsNullOrEmpty(right) || left.Equals(right, StringComparison.OrdinalIgnoreCase)
                ? left
                : MixedFetchCursors;

    private sealed class Scope(ICompound node)
    {
        public ICompound Node { get; } = node;

        public OraDbmsSqlProtocolFacts Facts { get; set; }

        public string FetchCursor { get; set; } = string.Empty;
    }

    private sealed class FromScope(SqlFromClause node)
    {
        public SqlFromClause Node { get; } = node;

        public HashSet<string> Names { get; } = new(StringComparer.OrdinalIgnoreCase);
    }
}

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraDeclareSectionPreProcess
    : BaseSearchAstDelegate<SqlDeclarationItemList, OraPreprocessContext>
{
    /// <summary>
    /// Keeps the declaration list on the context stack while its children are walked. AfterChildren
    /// pops it only when the top entry is not null.
    /// </summary>
    protected override void BeforeChildren(SqlDeclarationItemList node, OraPreprocessContext ctx)
    {
        ctx.CurrentDeclareSection.Push(node);

        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlDeclarationItemList node, OraPreprocessContext ctx)
    {
        if (ctx.CurrentDeclareSection.Peek() is not null)
        {
            ctx.CurrentDeclareSection.Pop();
        }

        base.AfterChildren(node, ctx);
    }
}
