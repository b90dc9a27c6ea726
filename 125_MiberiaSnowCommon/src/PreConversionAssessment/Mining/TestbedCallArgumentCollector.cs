using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Captures an external call (<c>CALL db.proc(…)</c>, or a qualified function invocation <c>db.fn(…)</c>) from name
/// resolution: the host routine (or computed-column scope) is the caller and the callee's resolved qualified name is
/// the edge target. Function calls are only recorded when qualified, because a single-name call may be a built-in.
/// Forwarded leaf arguments become the edge's parameter bindings.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public sealed class TestbedCallArgumentCollector : TestbedMiningCollectorBase<ISqlNodeWithSignatureCall>
{
    private readonly IValueExpressionClassifier classifier;
    private readonly ITestbedCalleeResolver calleeResolver;

    // The conversion's own splice reader, constructed directly.
    private readonly SplicedVariableReader splices = new();

    [ImportingConstructor]
    public TestbedCallArgumentCollector(
        ITestbedMiningStore store, IMigrationDataService migrationDataService,
        IValueExpressionClassifier classifier, ITestbedCalleeResolver calleeResolver)
        : base(store, migrationDataService)
    {
        this.classifier = classifier;
        this.calleeResolver = calleeResolver;
    }

    protected sealed override void EnterNodeLogic(ISqlNodeWithSignatureCall node,
                                           PreConversionAssessmentContext ctx)
    {
        // Only procedure invocations and function expressions yield a target; any other
        // signature-call node maps to null and records nothing beyond the computed-column note
        // below.
        string? target = node switch
        {
            SqlExecuteBody or SqlRoutineInvocation => ResolveProcedureTarget(node, ctx),
            SqlFunctionExpr function => calleeResolver.ResolveFunctionTarget(function, ctx),
            _ => null
        };

        // Computed-column definitions have no host routine; report the seen target to the correlation collector.
        if (ctx.IsComputedColumnScope && node is SqlFunctionExpr qualifiedCall)
        {
            // This runs before the empty-target return, so a qualified call in a computed column
            // is reported even when its target did not resolve (target may be null).
            ISqlName? callName = qualifiedCall.GetName();
            if (callName is not null && calleeResolver.IsQualified(callName))
                ctx.RecordComputedFunctionTarget(qualifiedCall.GetNodeName(), target);
        }

        // Unresolved targets stop here: an argument without a callee cannot become an edge
        // binding.
        if (string.IsNullOrEmpty(target)) return;
        MiningObjectRecord record = GetObjectRecord(ctx);

        // Counts only unnamed arguments, so in f(a, p => b, c) a gets index 0, c gets index 1, and
        // the named p carries no index.
        int positionalIndex = 0;
        foreach (IParameterExpression param in node.GetParameterExpressions())
        {
            string? parameterName = param.GetParameterName();
            bool named = !string.IsNullOrEmpty(parameterName);
            int? index = named ? null : positionalIndex;
            if (!named) positionalIndex++;

            // An argument with no expression still consumed its positional slot above, keeping
            // later indexes aligned with the callee's positions.
            SqlExpr? value = param.GetExpr()?.GetExpr();
            if (value == null) continue;

            // Chained CALL: the caller forwards one of its own parameters to the nested CALL.
            string? forwarded = ForwardedName(value, ctx);
            // A forwarded parameter is recorded instead of, never alongside, a described argument
            // for the same position.
            if (forwarded != null)
            {
                record.ForwardedParameters.Add(new ForwardedParameterRef(
                    target, named ? parameterName : null, index, forwarded));
            }
            else if (DescribeArgument(value, ctx) is { } described)
            {
                // DescribeArgument leaves target, name and index blank; they are filled from this
                // call site by copying the record.
                record.CallArguments.Add(described with
                {
                    TargetProcedure = target,
                    ParameterName = named ? parameterName : null,
                    PositionalIndex = index
                });
            }
        }
    }

    // The bare name of a still-unbound routine parameter forwarded into a nested CALL. Resolved references are
    // excluded: a leaf that resolves to a column/variable symbol is a lateral reference, not a forwarded parameter.
    private static string? ForwardedName(SqlExpr value, PreConversionAssessmentContext ctx)
    {
        // Qualified names are never forwarded parameters; only a bare single name can refer to the
        // caller's own parameter.
        if (value is not ISqlName name || name is ISqlQualifiedName) return null;
        IAnsiSymbolResolver? resolver = ctx.SymbolResolver;
        if (resolver != null && MiningResolution.ResolveNamedColumnOperand(value, resolver) != null) return null;
        // Key format is used so the forwarded name matches the caller's parameter key rather than
        // its display spelling.
        string invariant = name.GetName(NameFormat.SimpleQualified);
        return string.IsNullOrEmpty(invariant) ? null : invariant;
    }

    private static string? ResolveProcedureTarget(ISqlNodeWithSignatureCall node, PreConversionAssessmentContext ctx)
    {
        IAnsiSymbolResolver? resolver = ctx.SymbolResolver;

        // Prefer the resolved symbol identity; fall back to the parsed name when the routine was not indexed.
        IProcedureSymbol? symbol = node.GetName() is { } callName ? resolver?.GetSymbol<IProcedureSymbol>(callName) : null;
        // The symbol identity wins so the same routine reached through different spellings yields
        // one target.
        string? symbolTarget = symbol?.GetQualifiedName();
        if (symbolTarget != null)
            return symbolTarget;

        // Not indexed and no parsed name: no target, and the caller records nothing.
        if (node.GetName() is not { } name) return null;
        return name.GetQualifiedName();
    }

    // One argument expression, rendered with the shared value renderer and classified by shape.
    private CallArgumentRef? DescribeArgument(SqlExpr value, PreConversionAssessmentContext ctx)
    {
        // A splice is machinery, not a domain operand.
        if (splices.ReadLiteral(value) != null) return null;

        // Rendered once up front because every non-null result below carries the same rendering.
        string? rendered = MiningResolution.RenderValue(value, ctx);

        if (value is ISqlLiteral)
        {
            // Target, parameter name and index are blank here; the caller fills them with a
            // with-expression.
            return new CallArgumentRef(string.Empty, null, null, rendered) { ArgumentKind = "literal" };
        }

        IAnsiSymbolResolver? resolver = ctx.SymbolResolver;
        // The null check on resolver above guarantees it is non-null inside this branch, which
        // justifies the null-forgiving use below.
        IColumnSymbol? column = resolver is null ? null : MiningResolution.ResolveNamedColumnOperand(value, resolver);
        if (column != null)
        {
            return new CallArgumentRef(
                string.Empty, null, null, rendered)
            {
                ArgumentKind = "column", Table = MiningResolution.GetQualifiedDeclaringTableName(column),
                Column = MiningResolution.GetDeclaringColumnName(column, resolver!)
            };
        }

        // A routine-local variable or parameter renders as opaque.
        string? kind = classifier.Classify([value], ctx)?.Kind;
        // An argument the classifier cannot place is dropped rather than recorded as an unknown
        // kind.
        if (kind == null) return null;

        return new CallArgumentRef(
            string.Empty, null, null, rendered) { ArgumentKind = "opaque", ValueKind = kind };
    }
}
