using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.DynamicSql;

/// <summary>
/// Collects variable references whose values no tracked construct reads, so those
/// variables can still be parameterized.
///
/// <para>A variable is tracked when it is declared, assigned, printed, executed or
/// read inside a dynamic SQL block. A copy from one variable into another (a bare
/// variable read as the assigned value) is followed transitively from a reported
/// source.</para>
///
/// <para>The scan is deliberately conservative: a control-flow jump makes every
/// collected reference count.</para>
/// </summary>
public sealed class TSqlUntrackedVariableWriteCollector
{
    /// <summary>
    /// Marks a local or parameter reference; a variable name begins with this sigil.
    /// </summary>
    private const char VariableSigil = '@';
    /// <summary>
    /// Names starting with this prefix are system globals, never user variables, so they are left
    /// out of the collection.
    /// </summary>
    private const string GlobalVariablePrefix = "@@";

    /// <summary>
    /// Compared by reference, so each reference node is tracked on its own.
    /// </summary>
    private readonly HashSet<SqlIdent> tracked = new(ReferenceEqualityComparer.Instance);

    /// <summary>
    /// Every local-variable reference seen, kept in order; each one is checked against the tracked
    /// set in Finish.
    /// </summary>
    private readonly List<SqlIdent> idents = [];
    /// <summary>
    /// Maps a source variable key (sigil removed, case-insensitive) to the keys of every variable
    /// its value was copied into. A source may list the same target more than once; Finish ignores
    /// the repeats.
    /// </summary>
    private readonly Dictionary<string, List<string>> copiesBySource = new(StringComparer.OrdinalIgnoreCase);
    private bool hasJump;

    /// <summary>
    /// Fed one node at a time. Decisions are deferred to Finish, so the order of Observe calls does
    /// not change the result except through the jump flag.
    /// </summary>
    public void Observe(IAst node)
    {
        switch (node)
        {
            case SqlIdent ident when ident.Text.StartsWith(VariableSigil)
                                     && !ident.Text.StartsWith(GlobalVariablePrefix, StringComparison.Ordinal):
                idents.Add(ident);
                break;
            case SqlLocalVariableDeclare { VariablesNames.Names: { } names } declaration:
                // OfType skips names that are not variables.
                var declared = names.OfType<TSqlAtName>().Select(variable => variable.Name).ToList();
                // Adds the declared name nodes themselves, so the declaration's own references
                // count as tracked.
                tracked.UnionWith(declared);
                // Declarations still initialize, so a source on the initializer's
                // right-hand side counts as a copy read and kept alive.
                foreach (var value in declaration.GetAssignedValues())
                {
                    TrackReads(value);
                    RecordCopy(value, declared);
                }

                break;
            case SqlParameterDeclaration { Name: { HasValue: true, Value: TSqlAtName parameter } }:
                // Parameters are tracked but record no copy.
                tracked.Add(parameter.Name);
                break;
            // Only a plain single-part target with no operator or a plain assign operator matches.
            // Compound assignments fall through, so their references stay untracked.
            case TSqlSetLocalVariableStatement { VariableName: TSqlAtName { RightName.HasValue: false } target } assignment
                when assignment.Operator is { HasValue: false } or { Value.Kind: Operator.Assignment }:
                // A compound assignment reads its target, so its RHS-only
                // references must not count as holding the value.
                tracked.Add(target.Name);
                if (assignment.Expr is { HasValue: true, Value: var assignedValue })
                {
                    TrackReads(assignedValue);
                    RecordCopy(assignedValue, new[] { target.Name });
                }

                break;
            case TSqlPrint { StringExpression: var text }:
                TrackReads(text);
                break;
            // Only an EXEC of exactly one argument that is a bare variable matches; an EXEC of a
            // concatenation or a literal is not handled here.
            case TSqlExecuteStringBody { Argument: { } arguments } when arguments.Count == 1
                                                                       && BareVariable(arguments[0].GetExpr()) is
                                                                           { } capturedVariable:
                // A captured string keeps the variable it is read from alive.
                tracked.Add(capturedVariable.Name);
                break;
            // Only the first argument is inspected, and only when it is a bare variable.
            case TSqlExecuteSpExecSqlBody { Parameters: { Count: > 0 } } execCall
                when BareVariable(execCall.Parameters[0].GetExpr()) is { } moduleVariable:
                // Same as a captured string: the variable holding the module name
                // stays alive.
                tracked.Add(moduleVariable.Name);
                break;
            case SqlDynamicSqlBlockExpr dynamic:
                TrackReads(dynamic);
                break;
            case SqlGoto:
                // A jump breaks the forward straight-line assumption, so any
                // exclusion decision would be based on an execution order that
                // the branch no longer follows.
                hasJump = true;
                break;
        }
    }

    public HashSet<string> Finish()
    {
        // An untracked reference (every reference once a jump was seen) is
        // reported, together with every variable its value was copied into,
        // reached transitively through RecordCopy.
        var result = new HashSet<string>(from ident in idents
                                         where hasJump || !tracked.Contains(ident)
                                         select VariableKey(ident.Text),
            StringComparer.OrdinalIgnoreCase);
        // Worklist walk over copy edges. result.Add returning false stops revisiting, so cyclic
        // copies such as @a into @b and @b into @a still terminate.
        var pending = new Stack<string>(result);

        while (pending.Count > 0)
        {
            if (copiesBySource.TryGetValue(pending.Pop(), out var copiedTargets))
            {
                foreach (var target in copiedTargets.Where(target => result.Add(target)))
                {
                    pending.Push(target);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns null for anything other than a variable read, for example an expression or a
    /// literal.
    /// </summary>
    private static TSqlAtNameExpr? BareVariable(SqlExpr argument)
    {
        // Only a bare (possibly parenthesized) variable read counts.
        while (argument is SqlParenthesizedExpr { Expr.Count: 1 } group)
        {
            argument = group.Expr.First;
        }

        return argument as TSqlAtNameExpr;
    }

    private static string VariableKey(string variable)
    {
        // Removes every leading sigil, so "@v" becomes "v". Global names were already filtered out
        // in Observe.
        return variable.TrimStart(VariableSigil);
    }

    /// <summary>
    /// Marks every variable referenced inside the node as tracked.
    /// </summary>
    private void TrackReads(ICompound node)
    {
        // Covers every identifier under the node, including nested ones, not only the top-level
        // variable.
        tracked.UnionWith(node.Descendants(false).OfType<SqlIdent>());
    }

    private void RecordCopy(SqlExpr value, IEnumerable<SqlIdent> targets)
    {
        if (BareVariable(value) is not { } source)
        {
            return;
        }

        var key = VariableKey(source.Name.Text);
        if (!copiesBySource.TryGetValue(key, out var copiedTargets))
        {
            copiedTargets = [];
            copiesBySource[key] = copiedTargets;
        }

        copiedTargets.AddRange(targets.Select(target => VariableKey(target.Text)));
    }
}
