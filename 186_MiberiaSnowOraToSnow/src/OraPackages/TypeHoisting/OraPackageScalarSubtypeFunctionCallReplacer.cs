/*
 * Wraps arguments of calls to user-defined package functions in an explicit cast to the hoisted
 * UDT type of the matching parameter. IsApplicable skips SnowScript targets and requires a
 * user-defined function. It then does a full dry run of TryBuildEnforcedArguments, and NewNode
 * rebuilds the same list and copies the call with it. Data flows from the call name to a lookup
 * key, which may go through a synonym. That key finds the function definition among the package
 * functions indexed for the enclosing compound. The definition's parameter types are then mapped
 * to hoisted UDT data types by OraPackageScalarSubtypeAnalyzer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPackageScalarSubtypeFunctionCallReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
    {
        /// <summary>
        /// Injected under the import name "ProceduralIdentifierConverter" and passed to the
        /// analyzer when building hoisted UDT data types.
        /// </summary>
        private readonly IdentifierConverter proceduralIdentifierConverter;

        [ImportingConstructor]
        public OraPackageScalarSubtypeFunctionCallReplacer(
            [Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            this.proceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        /// <summary>
        /// AnyKey is used as the selection key instead of a specific one, so the narrowing is left
        /// to IsApplicable.
        /// </summary>
        protected override object? SelectionKey => ExtensibleAstDelegate<SqlFunctionExpr, OraToSnowContext>.AnyKey;

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            if (context.ProceduralContext.To(TargetLanguages.SnowScript))
            {
                return false;
            }

            return OraUdfTransformationService.IsUserDefinedFunction(node, context)
                   && TryBuildEnforcedArguments(node, context, out _);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // The argument list is rebuilt from scratch here rather than reused from IsApplicable,
            // which discarded its result.
            if (!TryBuildEnforcedArguments(node, ctx, out var enforcedArgumentList))
            {
                return node;
            }

            return node.Copy(name: null, argumentList: enforcedArgumentList, ctx);
        }

        private bool TryBuildEnforcedArguments(
            SqlFunctionExpr call,
            OraToSnowContext ctx,
            out SqlArgumentList? argumentList)
        {
            argumentList = null;

            var arguments = call.ArgumentList?.Arguments;
            // A call without arguments has nothing to cast and is never rewritten.
            if (arguments is null || arguments.Count == 0)
            {
                return false;
            }

            if (!TryResolveFunctionDefinition(
                    call.Name,
                    ctx,
                    out var functionDefinition,
                    out var packageName))
            {
                return false;
            }

            // ParametersList is nullable. A definition without parameters, or with an empty list,
            // yields false below.
            var parameters = functionDefinition.Heading.ParametersList.HasValue
                ? functionDefinition.Heading.ParametersList.Value.ParametersDeclarionList
                : null;

            if (parameters is null || parameters.Count == 0)
            {
                return false;
            }

            var changed = false;
            var newArguments = new List<SqlArgumentBase>();

            // Arguments are paired with parameters by position, up to the shorter list. With 3
            // arguments and 2 parameters, only indices 0 and 1 are visited.
            for (var index = 0; index < arguments.Count && index < parameters.Count; index++)
            {
                var argumentElement = arguments[index];
                // Elements that are not plain SqlArgument instances are kept exactly as they are.
                if (argumentElement is not SqlArgument argument)
                {
                    newArguments.Add(argumentElement);
                    continue;
                }

                var parameter = parameters[index];
                if (!TryGetHoistedParameterUdt(parameter, packageName, ctx, out var domain, out var udtType))
                {
                    newArguments.Add(argumentElement);
                    continue;
                }

                var enforcedExpr = Sql.ExplicitCast(argument.Expr, udtType);
                // The reference check tells whether ExplicitCast produced a new expression. Only
                // then is the argument copied and the call marked as changed.
                if (!ReferenceEquals(enforcedExpr, argument.Expr))
                {
                    changed = true;
                    newArguments.Add(argument.Copy(null, enforcedExpr, ctx));
                }
                else
                {
                    newArguments.Add(argumentElement);
                }
            }

            // Returning false when nothing was cast makes IsApplicable reject the node, so
            // unchanged calls are not rewritten.
            if (!changed)
            {
                return false;
            }

            // The kept and new arguments are joined into a comma-separated sequence. ArgumentList
            // is non-null here because its Arguments were read above.
            argumentList = call.ArgumentList!.Copy(Sequence.Create<SqlArgumentBase, SqlComma>(newArguments.ToArray()), ctx);
            return true;
        }

        private bool TryGetHoistedParameterUdt(
            SqlParameterDeclaration parameter,
            string packageName,
            OraToSnowContext ctx,
            out OraPackageTypeDomain domain,
            [NotNullWhen(true)] out SqlDataType udtType)
        {
            domain = new OraPackageTypeDomain(OraPackageTypeDomainKind.Unsupported, 0, false, 0);
            udtType = null!;

            // Only parameters declared with a user-defined type can map to a hoisted UDT.
            if (parameter.GetParameterType() is not SqlUserDefinedType userDefinedType)
            {
                return false;
            }

            return OraPackageScalarSubtypeAnalyzer.TryGetHoistedUdtSqlDataType(
                userDefinedType,
                packageName,
                ctx,
                proceduralIdentifierConverter,
                out udtType,
                out domain);
        }

        private static bool TryResolveFunctionDefinition(
            SqlExpr callName,
            OraToSnowContext ctx,
            out OraPlFunctionDefinition functionDefinition,
            out string packageName)
        {
            functionDefinition = null!;
            packageName = null!;

            var callFunctionKey = ResolveCallFunctionKey(callName, ctx);
            if (string.IsNullOrEmpty(callFunctionKey))
            {
                return false;
            }

            // After the loop, enclosingCompound holds the last compound yielded by GetParents,
            // which is the one whose package functions are searched.
            Compound? enclosingCompound = null;
            foreach (var compound in ctx.GetParents())
            {
                enclosingCompound = compound;
            }

            if (enclosingCompound is null)
            {
                return false;
            }

            // Candidates that are not function definitions, or that lack a package name, are
            // skipped. The first candidate matching the key case-insensitively wins. It may match
            // as its package-qualified definition key, its heading key name or its heading target
            // name.
            foreach (var candidate in OraPackageTypeItemIndex.GetFunctions(ctx.ItemInstance, enclosingCompound))
            {
                if (candidate.Node is not OraPlFunctionDefinition candidateFunction || candidate.PackageName is null)
                {
                    continue;
                }

                if (string.Equals(
                        OraUdfTransformationService.GetFunctionDefinitionKey(candidateFunction, candidate.PackageName),
                        callFunctionKey,
                        StringComparison.OrdinalIgnoreCase)
                    || string.Equals(
                        candidateFunction.Heading.Name.GetName(NameFormat.Key),
                        callFunctionKey,
                        StringComparison.OrdinalIgnoreCase)
                    || string.Equals(
                        candidateFunction.Heading.Name.GetName(NameFormat.Target),
                        callFunctionKey,
                        StringComparison.OrdinalIgnoreCase))
                {
                    functionDefinition = candidateFunction;
                    packageName = candidate.PackageName;
                    return true;
                }
            }

            return false;
        }

        private static string ResolveCallFunctionKey(SqlExpr callName, OraToSnowContext ctx)
        {
            if (callName is SqlMemberAccessExpr memberAccessExpr)
            {
                var memberName = memberAccessExpr.Member.GetName(NameFormat.Target);
                // The qualifier is taken only from a named owner; any other owner gives an empty
                // string and the call resolves to no key.
                var qualifier = memberAccessExpr.Owner is ISqlName ownerName ? ownerName.GetName(NameFormat.Key) : string.Empty;
                if (string.IsNullOrEmpty(qualifier) || string.IsNullOrEmpty(memberName))
                {
                    return string.Empty;
                }

                // The qualifier is first tried as a direct symbol key, then as a unique
                // cross-schema target. For a synonym, the key becomes the real object name, a dot,
                // and the member name.
                var synonymSymbol = ctx.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(qualifier))
                    as SqlSynonymSymbol
                    ?? ctx.SymbolResolver.ResolveUniqueCrossSchemaTarget(qualifier) as SqlSynonymSymbol;
                if (synonymSymbol is not null)
                {
                    return $"{synonymSymbol.GetRealObjectName()}.{memberName}";
                }

                // Without a synonym, the whole member access key is used.
                return memberAccessExpr.GetName(NameFormat.Key);
            }

            // Unqualified names give their own key. Any other expression gives an empty string,
            // which makes TryResolveFunctionDefinition return false.
            return callName is ISqlName sqlName ? sqlName.GetName(NameFormat.Key) : string.Empty;
        }
    }
}
