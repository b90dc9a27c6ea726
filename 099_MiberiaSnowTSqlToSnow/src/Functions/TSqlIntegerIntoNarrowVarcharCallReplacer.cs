using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
///     Detects and decorates calls where a non-constant integer expression is passed
///     into a narrow <c>varchar</c> parameter, which would raise overflow errors in Snowflake.
/// </summary>
/// <remarks>
///     <para>
///         The check only fires when:
///     </para>
///     <list type="bullet">
///         <item><description>The callee is a user-defined function in the schema (built-in functions are excluded).</description></item>
///         <item><description>The corresponding actual argument is a non-constant <c>int</c> or <c>bigint</c> expression.</description></item>
///         <item><description>The callee's corresponding formal parameter is a <c>varchar(n)</c> where <c>n</c> is less than 11 — the longest possible text of an <c>int</c> (10 digits + sign).</description></item>
///     </list>
///     <para>
///         Such calls are left unchanged in the migrated code (no workarounds are emitted) and
///         decorated with <see cref="IssueName.OverflowRiskNarrowVarcharParameter"/> so users
///         can review and fix manually.
///     </para>
/// </remarks>
[System.ComponentModel.Composition.Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlIntegerIntoNarrowVarcharCallReplacer : SingleReplaceAstDelegate<
    SqlFunctionExpr,
    Compound,
    ToSnowContext,
    TSqlIntegerIntoNarrowVarcharCallReplacer.LocalContext>
{
    // Longest decimal representation of an int: 10 digits + 1 for sign.
    private const long LongestIntegerTextLength = 11;
    /// <summary>
    /// Used in NewNode to record dependencies that cannot be resolved for the decorated call.
    /// </summary>
    private readonly MissingDependenciesHelper missingDependenciesHelper;

    [ImportingConstructor]
    public TSqlIntegerIntoNarrowVarcharCallReplacer(MissingDependenciesHelper missingDependenciesHelper )
    {
        this.missingDependenciesHelper = missingDependenciesHelper;
    }
    /// <summary>
    /// Lowest priority so other function replacers run first; the node is returned unchanged
    /// anyway.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    /// <summary>
    /// Comments are not preserved automatically because the node is returned as is with a comment
    /// decoration attached to its right.
    /// </summary>
    public override bool AutoPreserveComments(LocalContext localCtx) => false;

    protected override bool IsApplicable(
        SqlFunctionExpr node,
        ToSnowContext context,
        out LocalContext localCtx)
    {
        localCtx = default;
        // Checks use the source call when present, since earlier rewrites may have changed the
        // current node.
        var sourceCall = (context.OriginalNode as SqlFunctionExpr) ?? node;

        // Skip nodes that are already Snowflake constructs.
        if (node is ISfCompound)
        {
            return false;
        }
        // Look up the callee's user-defined signature and find a narrow varchar parameter.
        var narrowVarcharParameter = FindNarrowVarcharParameter(sourceCall, context);
        if (narrowVarcharParameter is null)
        {
            return false;
        }

        // Null when the parameter has no size, which NewNode shows as the placeholder "n".
        var narrowVarcharAttributes = narrowVarcharParameter.Type.Size?.Precision.ToString();

        localCtx.ParameterLength = narrowVarcharAttributes;
        return true;
    }

    protected override Compound NewNode(SqlFunctionExpr node, ToSnowContext ctx,ref LocalContext localCtx)
    {
        var sourceCall = (ctx.OriginalNode as SqlFunctionExpr) ?? node;

        missingDependenciesHelper.CheckForMissingDependencies(node, ctx);

        Miberia.Snow.Assessment.Decorations.AssessmentDecorations.SetMigrationStatus(sourceCall, ctx.ItemInstance, FunctionMigrationStatus.Transformation);

        this.EwiProcessor.AddEwiDecoration(
            node,
            ctx,
            IssueName.OverflowRiskNarrowVarcharParameter,
            CommentPos.Right,
            sourceCall.GetNodeName(),
            localCtx.ParameterLength ?? "n");

        // The decoration is rendered as a difference note, not as an error marker.
        Decorations.SetEwiRenderedAsDifferenceNote(node, ctx.ItemInstance);
        return node;
    }

    /// <summary>
    ///     Returns the user-defined parameter (if any) that receives a non-constant integer argument but is declared as <c>varchar(n)</c> with <c>n &lt; 11</c>.
    /// </summary>
    private static IParameterSymbol? FindNarrowVarcharParameter(SqlFunctionExpr sourceCall, ToSnowContext ctx)
    {
        // Only user-defined signatures resolved from the symbol table qualify; unresolved or
        // built-in callees give null.
        var signature = ctx.SymbolResolver?.GetSymbol<IFunctionSymbol>(sourceCall.GetName()) as SignatureSymbol;
        if (signature is null || signature.IsBuiltInElement)
        {
            return null;
        }

        var parameters = signature.Parameters.ToList();
        var args = sourceCall.ArgumentList.Arguments;
        // Calls with defaulted or extra arguments are skipped rather than matched by guesswork.
        if (parameters.Count != args.Count)
        {
            return null;
        }

        var comparer = new SqlTypesComparer(ctx.Mappings);
        IParameterSymbol? firstOffenderParam = null;
        for (var i = 0; i < parameters.Count; i++)
        {
            var formalType = parameters[i].Type;
            var argument = args[i].ToRegularArgument()?.Expr;
            // Any argument whose type cannot be established aborts the whole check, so a warning
            // is raised only when every argument was typed.
            if (formalType is null || argument is null)
            {
                return null;
            }

            var actualType = ctx.TypeSolver.GetType(argument, key => ctx.SymbolResolver!.GetSymbol(key));
            if (actualType is null)
            {
                return null;
            }

            if (IsNonConstantInteger(argument, actualType) && IsNarrowVarchar(formalType))
            {
                // Only the first offending parameter is reported, but the loop continues so a
                // later type mismatch can still reject the call.
                firstOffenderParam ??= parameters[i];
                continue;
            }

            // Any other argument that does not match its parameter type means the call may target
            // a different overload, so no warning is raised.
            if (!comparer.Equals(formalType.Value, actualType.Value))
            {
                return null;
            }
        }

        return firstOffenderParam;
    }

    private static bool IsNonConstantInteger(SqlExpr argument, SqlSymbolType argumentType)
    {
        // A literal has a known text length, so only computed values are treated as risky.
        if (argument is SqlLiteralExpr)
        {
            return false;
        }

        return argumentType.Value is SqlType.Int or SqlType.Bigint;
    }

    private static bool IsNarrowVarchar(SqlSymbolType parameterType)
    {
        if (parameterType.Value != SqlType.Varchar)
        {
            return false;
        }

        var size = parameterType.Size;
        if (size is null || !size.HasPrecision)
        {
            return false;
        }

        var precision = size.Precision;
        // Sizes 1 to 10 count as narrow; for example varchar(10) cannot hold -2147483648, which
        // has 11 characters.
        return precision > 0 && precision < LongestIntegerTextLength;
    }

    public struct LocalContext
    {
        public string? ParameterLength;
    }
}
