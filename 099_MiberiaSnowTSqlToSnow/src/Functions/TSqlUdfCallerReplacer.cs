/*
 * Rewrites calls to user-defined functions whose signature has defaulted parameters ahead of
 * required ones, so the required parameters' arguments come first. The MEF-exported delegate
 * checks applicability on the current node. It then rebuilds the call from the matching original
 * node's symbol, so the index list built from the original is applied to the current call's
 * arguments. The two must have the same argument count. The reordered list is positional when
 * possible, named otherwise, and a separate entry point always produces named arguments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.SymbolTable;
using AnsiTypeSolver = Miberia.AnsiSql.SymbolTable.AnsiTypeSolver;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlUdfCallerReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// Injected through the importing constructor; used only to turn parameter names into the
    /// target's naming form for named arguments.
    /// </summary>
    private readonly TSqlToSnowNameTransformer nameTransformer;

    public override PriorityLevel SCPriority => PriorityLevel.Level1;

    [ImportingConstructor]
    public TSqlUdfCallerReplacer(TSqlToSnowNameTransformer nameTransformer)
    {
        this.nameTransformer = nameTransformer;
    }

    protected override bool IsApplicable(
        SqlFunctionExpr node,
        TSqlToSnowContext context
    )
    {
        return TryGetReorderedParameterIndexes(
            node,
            context,
            out _
        );
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // Symbol lookup and DEFAULT-keyword detection use the untransformed node, because the
        // current node's arguments may already be rewritten.
        var originalNode = ctx.OriginalNode as SqlFunctionExpr;
        if (
            originalNode == null
            || !TryGetReorderedParameterIndexes(
                originalNode,
                ctx,
                out var reorderedParameters
            )
            || node.ArgumentList.Arguments.Count != originalNode.ArgumentList.Arguments.Count
        )
        {
            return node;
        }
        var reorderedArgumentList = CreateReorderedArgumentList(
            reorderedParameters,
            originalNode.ArgumentList.Arguments.ToList(),
            node.ArgumentList.Arguments.ToList(),
            nameTransformer
        );

        var resultNode = node.Copy(
            null,
            reorderedArgumentList,
            ctx
        );

        // The rebuilt call is qualified with the routine's database before fold-scope resolution.
        return TSqlUdfNotReplaced.ResolveInFoldScope(
            TSqlUdfNotReplaced.QualifyWithRoutineDatabase(resultNode, ctx),
            ctx);
    }

    internal static SqlArgumentList CreateReorderedArgumentList(
        List<(IParameterSymbol Parameter, int ArgumentIndex)> reorderedParameters,
        List<SqlArgumentBase> originalArguments,
        List<SqlArgumentBase> callArguments,
        TSqlToSnowNameTransformer nameTransformer,
        bool alwaysUseNamedArguments = false
    )
    {
        // Each entry pairs a parameter with the current argument at its index, and takes the
        // DEFAULT flag from the original argument at that same index.
        var reorderedArguments = reorderedParameters
            .Select(item =>
                (
                    Parameter: item.Parameter,
                    Argument: callArguments[item.ArgumentIndex],
                    IsDefaultKeyword: TSqlExecuteProcedureUtilities.IsDefaultKeywordArgument(
                        originalArguments[item.ArgumentIndex]
                    )
                )
            )
            .ToList();
        // Example: parameters @a = 1, @b, @c = 2 reorder to b, a, c. A call f(0, 5, 7) becomes
        // positional (5, 0, 7). A call f(DEFAULT, 5, 7) has flags false, true, false, which
        // triggers named arguments b => 5, c => 7.
        var arguments = HasDefaultBeforeSuppliedArgument(reorderedArguments) || alwaysUseNamedArguments
            ? CreateNamedArguments(reorderedArguments, nameTransformer)
            : reorderedArguments
                .Where(item => !item.IsDefaultKeyword)
                .Select(item => item.Argument)
                .ToList();

        return Sql.ArgumentList(arguments);
    }

    /// <summary>
    /// Unlike the delegate path, this skips the function-pattern check and the database
    /// qualification, and it forces named arguments.
    /// </summary>
    internal static SqlFunctionExpr UseNamedArgumentsForReorderedProcedure(
        SqlFunctionExpr originalNode,
        SqlFunctionExpr node,
        TSqlToSnowContext context,
        TSqlToSnowNameTransformer nameTransformer
    )
    {
        if (
            !TSqlTypeSolver.Instance.IsUserDefinedFunction(
                originalNode,
                key => context.SymbolResolver.GetSymbol(key),
                out _,
                out var functionSymbol
            )
            || !(functionSymbol is SignatureSymbol signatureSymbol)
            || node.ArgumentList.Arguments.Count != originalNode.ArgumentList.Arguments.Count
            || !TryGetReorderedParameterIndexes(
                signatureSymbol.Parameters.ToList(),
                originalNode.ArgumentList.Arguments.ToList(),
                out var reorderedParameters
            )
        )
        {
            return node;
        }

        var namedArgumentList = CreateReorderedArgumentList(
            reorderedParameters,
            originalNode.ArgumentList.Arguments.ToList(),
            node.ArgumentList.Arguments.ToList(),
            nameTransformer,
            alwaysUseNamedArguments: true
        );

        return node.Copy(null, namedArgumentList, context);
    }

    private static bool TryGetReorderedParameterIndexes(
        SqlFunctionExpr node,
        TSqlToSnowContext context,
        out List<(IParameterSymbol Parameter, int ArgumentIndex)> reorderedParameters
    )
    {
        reorderedParameters = new List<(IParameterSymbol, int)>();

        if (
            !TSqlTypeSolver.Instance.IsUserDefinedFunction(
                node,
                key => context.SymbolResolver.GetSymbol(key),
                out _,
                out var functionSymbol
            )
            || !(functionSymbol is SignatureSymbol signatureSymbol)
        )
        {
            return false;
        }

        // Calls that the context marks for either of these transformations are left out of this
        // rewrite.
        var functionKey = SqlSymbolKeyFactory.Instance.CreateKey(node);
        if (context.GetFunctionPattern(functionKey)
            is FunctionTargetTransformation.PrefixSchemaWithCTEs
                or FunctionTargetTransformation.RemoveDefaultParameter
        )
        {
            return false;
        }

        return TryGetReorderedParameterIndexes(
            signatureSymbol.Parameters.ToList(),
            node.ArgumentList.Arguments.ToList(),
            out reorderedParameters
        );
    }

    internal static bool TryGetReorderedParameterIndexes(
        List<IParameterSymbol> parameters,
        List<SqlArgumentBase> arguments,
        out List<(IParameterSymbol Parameter, int ArgumentIndex)> reorderedParameters
    )
    {
        reorderedParameters = new List<(IParameterSymbol, int)>();

        // Rejects the call when it has more arguments than parameters, or when any argument is not
        // a plain SqlArgument. It also rejects an unsupplied trailing parameter without a default,
        // and a signature that SymbolUtils does not report as having defaults in the middle.
        if (
            arguments.Count > parameters.Count
            || arguments.Any(argument => argument is not SqlArgument)
            || parameters.Skip(arguments.Count).Any(parameter => parameter.DefaultValue == null)
            || !SymbolUtils.HasDefaultParametersInMiddle(parameters)
        )
        {
            return false;
        }

        // Only parameters covered by an argument are kept; omitted trailing ones rely on their
        // defaults.
        var suppliedParameters = parameters
            .Take(arguments.Count)
            .Select((parameter, index) => (Parameter: parameter, ArgumentIndex: index))
            .ToList();

        // A stable two-pass split: parameters without defaults first, then defaulted ones, each
        // keeping declaration order.
        reorderedParameters.AddRange(
            suppliedParameters.Where(item => item.Parameter.DefaultValue == null)
        );
        reorderedParameters.AddRange(
            suppliedParameters.Where(item => item.Parameter.DefaultValue != null)
        );

        return true;
    }

    private static bool HasDefaultBeforeSuppliedArgument(
        IEnumerable<(IParameterSymbol Parameter, SqlArgumentBase Argument, bool IsDefaultKeyword)> arguments
    )
    {
        // Set once a DEFAULT keyword has been passed; any later non-DEFAULT argument returns true.
        // This means dropping DEFAULTs would shift that argument's position.
        var seenSuppliedArgument = false;
        foreach (var argument in arguments)
        {
            if (argument.IsDefaultKeyword)
            {
                seenSuppliedArgument = true;
            }
            else if (seenSuppliedArgument)
            {
                return true;
            }
        }

        return false;
    }

    private static List<SqlArgumentBase> CreateNamedArguments(
        IEnumerable<(IParameterSymbol Parameter, SqlArgumentBase Argument, bool IsDefaultKeyword)> arguments,
        TSqlToSnowNameTransformer nameTransformer
    )
    {
        var namedArguments = new List<SqlArgumentBase>();
        // DEFAULT keywords are omitted so the callee applies its own default for that name.
        foreach (var (parameter, argument, isDefaultKeyword) in arguments)
        {
            if (isDefaultKeyword)
            {
                continue;
            }

            var expression = FunctionArgumentUtils.GetExpression(argument);
            // Arguments without an extractable expression are dropped rather than emitted without
            // a value.
            if (expression == null)
            {
                continue;
            }

            // The leading '@' of T-SQL parameter names is removed before the name is transformed.
            var parameterName = nameTransformer.TransformNameString(parameter.Name.TrimStart('@'));
            namedArguments.Add(
                Sql.NamedArgument(Sql.SimpleName(parameterName), expression)
            );
        }

        return namedArguments;
    }
}
