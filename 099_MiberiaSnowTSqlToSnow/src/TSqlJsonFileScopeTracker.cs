/*
 * Tracks nested view scopes on a stack while the walk enters and exits nodes. Begin must precede
 * the Enter/Exit calls for descendants, and End closes the matching scope. OPENJSON calls, their
 * input expressions and CAST/CONVERT reads of qualified names are recorded into the open scopes.
 * The input map and open-input list are shared across all scopes and reset when the outermost
 * scope ends.
 */
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Opens one scope per selected non-CTE view and accepts descendants in search order.
/// </summary>
public sealed class TSqlJsonFileScopeTracker
{
    private const string OpenJson = "OPENJSON";
    private const int ConvertOperandCount = 2;

    public void Begin(SqlSelectBody select, string view)
    {
        scopes.Push(new TSqlJsonFileScope(select, view));
    }

    /// <summary>
    /// Only the scope on top, opened by this exact SELECT instance (compared by reference), can be
    /// ended. Any other call returns null and changes nothing.
    /// </summary>
    public TSqlJsonFileScope? End(SqlSelectBody select)
    {
        if (scopes.Count == 0 || !ReferenceEquals(scopes.Peek().Select, select))
        {
            return null;
        }
        TSqlJsonFileScope scope = scopes.Pop();
        // Conversions qualified by an alias of this scope's own OPENJSON calls belong to this
        // scope. They are removed by reference from every enclosing scope, so an outer view does
        // not also claim them.
        HashSet<TSqlStrictConversion> shesDone = new HashSet<TSqlStrictConversion>(
            scope.StrictConversions.Where(conversion =>
            {
                string? qualifier = conversion.Qualifier;
                return qualifier is not null && scope.CorrelationNames.Contains(qualifier);
            }),
            ReferenceEqualityComparer.Instance);
        foreach (TSqlJsonFileScope outer in scopes)
        {
            outer.StrictConversions.RemoveAll(shesDone.Contains);
        }
        // Inputs are keyed to nodes of the finished walk, so they are dropped once no scope
        // remains.
        if (scopes.Count == 0)
        {
            inputs.Clear();
            openInputs.Clear();
        }
        return scope;
    }

    /// <summary>
    /// Outside any scope, nodes are ignored.
    /// </summary>
    public void Enter(IAst node)
    {
        if (scopes.Count == 0)
        {
            return;
        }
        // Every node entered while an OPENJSON input is open feeds that call. This runs before the
        // node's own call is opened, so an input expression adds only its descendants, not itself.
        foreach (TSqlOpenJsonCall call in openInputs)
        {
            Collect(call, node);
        }
        if (inputs.TryGetValue(node, out TSqlOpenJsonCall? input))
        {
            openInputs.Add(input);
        }
        // Bulk reads go to the innermost scope only, while OPENJSON calls and strict conversions
        // are added to every open scope.
        if (node is TSqlOpenRowsetBulkFunctionCall bulk)
        {
            scopes.Peek().BulkReads.Add(bulk);
        }
        else if (node is SqlTableValuedFunctionCall call && IsOpenJson(call))
        {
            AddOpenJson(call);
        }
        else if (StrictConversion(node) is TSqlStrictConversion strict)
        {
            foreach (TSqlJsonFileScope scope in scopes)
            {
                scope.StrictConversions.Add(strict);
            }
        }
    }

    /// <summary>
    /// Leaving an input expression closes its call, so later siblings are not collected into it.
    /// </summary>
    public void Exit(IAst node)
    {
        if (openInputs.Count > 0 && inputs.Remove(node, out TSqlOpenJsonCall? call))
        {
            openInputs.Remove(call);
        }
    }

    private static bool IsOpenJson(SqlTableValuedFunctionCall call)
    {
        return string.Equals(
            call.Name?.GetName(NameFormat.FriendlyName), OpenJson, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Matches CAST(x.col AS type) and CONVERT(type, x.col, ...). Only a qualified-name operand
    /// counts, so a cast of a literal or expression returns null.
    /// </summary>
    private static TSqlStrictConversion? StrictConversion(IAst node)
    {
        if (node is SqlCastSpecification cast &&
            cast.Target is SqlCastTargetType target &&
            target.TypeTarget is SqlDataType data &&
            cast.CastOperand.Operand.HasValue1 &&
            cast.CastOperand.Operand.Value1 is SqlQualifiedNameExprBase read)
        {
            return new TSqlStrictConversion(read, data);
        }
        if (node is SqlFunctionExpr function &&
            TSqlFunctionIdentity.HasDirectAsciiName(function, "CONVERT") &&
            function.ArgumentList.Arguments.Count >= ConvertOperandCount &&
            function.ArgumentList.Arguments[0] is TSqlDataTypeArgument type &&
            type.DataType is SqlDataType convert &&
            FunctionArgumentUtils.GetExpression(function.ArgumentList.Arguments[1])
                is SqlQualifiedNameExprBase readOuTarget)
        {
            return new TSqlStrictConversion(readOuTarget, convert);
        }
        return null;
    }

    private static void Collect(TSqlOpenJsonCall call, IAst node)
    {
        if (node is SqlQualifiedNameExprBase read)
        {
            call.QualifiedReads.Add(read);
        }
        if (node is ISqlName name)
        {
            call.Names.Add(name);
        }
    }

    /// <summary>
    /// The first argument's expression is registered as the call's input. The call must be entered
    /// before that expression for Enter to open it.
    /// </summary>
    private void AddOpenJson(SqlTableValuedFunctionCall call)
    {
        SqlExpr? input = null;
        if (call.ArgumentList?.Arguments.FirstOrDefault() is SqlArgument argument &&
            argument.Expr is SqlExpr expression)
        {
            input = expression;
        }
        TSqlOpenJsonCall open = new TSqlOpenJsonCall(call, input);
        if (input is not null)
        {
            inputs[input] = open;
        }
        string? correlation = TSqlJsonFileSourceReader.CorrelationName(call);
        // An empty alias is not recorded. The alias goes only to the innermost scope, which End
        // uses to claim conversions.
        if (correlation is { Length: > 0 })
        {
            scopes.Peek().CorrelationNames.Add(correlation);
        }
        foreach (TSqlJsonFileScope scope in scopes)
        {
            scope.OpenJsonCalls.Add(open);
        }
    }

    private readonly Stack<TSqlJsonFileScope> scopes = new Stack<TSqlJsonFileScope>();
    /// <summary>
    /// Keyed by node identity, so two structurally equal expressions remain separate inputs.
    /// </summary>
    private readonly Dictionary<IAst, TSqlOpenJsonCall> inputs =
        new Dictionary<IAst, TSqlOpenJsonCall>(ReferenceEqualityComparer.Instance);
    private readonly List<TSqlOpenJsonCall> openInputs = new List<TSqlOpenJsonCall>();
}
