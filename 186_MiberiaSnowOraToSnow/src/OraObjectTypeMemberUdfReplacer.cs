/*
 * Turns an object-type statement whose type is in the registry into the original statement
 * followed by one placeholder SQL function per constructor and per method. IsApplicable and
 * NewNodes both call TryResolveMembers, which accepts only a SqlCreateType with no attribute
 * snapshot, a non-empty name, a registered create-type and a successful member classification.
 * Each generated function returns NULL cast to its return type and carries an EWI saying typed
 * members are lost. One SignatureResolution is shared by all functions of a type. It collects the
 * first unresolvable user-defined signature type, which discards every function and reports once.
 * It also collects inlined types that have members, which are reported once per nested type.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.SnowFlake.Script.Ast;
using SnowFlake.Common.Script.Ast;
using LanguageName = Miberia.SnowFlake.Sql.Ast.LanguageName;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Exported under the same "Ora-&gt;Snow" contract name that the imported data-type mapper
    /// uses.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraObjectTypeMemberUdfReplacer : MultiReplaceAstDelegate<IScriptStatWithTermination, IScriptStatWithTermination, OraToSnowContext>
    {
        /// <summary>
        /// Maps signature types that are not user-defined; user-defined ones go through
        /// nestedAttributeResolver instead.
        /// </summary>
        private readonly ISqlDataTypeMapper dataTypeMapper;
        /// <summary>
        /// Supplies the create-type definition, looked up by name, whose constructors and methods
        /// are turned into functions.
        /// </summary>
        private readonly OraTypeEvolutionRegistry registry;
        private readonly OraNestedAttributeResolver nestedAttributeResolver;

        [ImportingConstructor]
        public OraObjectTypeMemberUdfReplacer(
            [Import("Ora->Snow")] ISqlDataTypeMapper dataTypeMapper,
            OraTypeEvolutionRegistry registry,
            OraNestedAttributeResolver nestedAttributeResolver)
        {
            this.dataTypeMapper = dataTypeMapper;
            this.registry = registry;
            this.nestedAttributeResolver = nestedAttributeResolver;
        }

        /// <summary>
        /// The resolved members are discarded here, so NewNodes resolves them again from the same
        /// node and context.
        /// </summary>
        protected override bool IsApplicable(IScriptStatWithTermination node, OraToSnowContext context)
        {
            return TryResolveMembers(node, context, out _);
        }

        protected override IScriptStatWithTermination[] NewNodes(IScriptStatWithTermination node, OraToSnowContext ctx)
        {
            // Returning the node alone leaves the statement unchanged when resolution fails at
            // this point.
            if (!TryResolveMembers(node, ctx, out var resolved))
            {
                return new[] { node };
            }

            var (typeName, typeSyntax, members) = resolved;
            // The source node stays first, so the generated functions follow it in the output.
            var statements = new List<IScriptStatWithTermination> { node };

            // Track an unresolvable inlined attribute for the whole type, so a single EWI reports it.
            var signature = new SignatureResolution(typeName);
            // Constructors are built before methods, and every signature type is recorded into the
            // shared state while they are built.
            foreach (var constructor in members.Constructors)
            {
                statements.Add(BuildConstructorUdf(typeName, constructor, ctx, signature));
            }
            foreach (var method in members.Methods)
            {
                statements.Add(BuildMethodUdf(typeName, method, ctx, signature));
            }

            // This is checked only after every function is built, so any functions already built
            // are dropped, along with their own EWI decorations.
            if (signature.UnresolvableTypeName != null)
            {
                // An unresolvable signature type keeps only the source node and reports it once.
                EwiProcessor.AddEwiDecoration(typeSyntax, ctx, IssueName.EWI_II97_AlterTypeSignatureRetyped, CommentPos.Before);
                return new[] { node };
            }

            // Inlined attributes whose nested type has members lose those members; reported once per nested type.
            foreach (var inlinedType in signature.InlinedTypesWithMembers)
            {
                // Checks the EWIs already on the type syntax, so a nested type that already has
                // this EWI is not decorated a second time.
                if (IsNestedMemberLossAlreadyReported(typeSyntax, ctx, inlinedType))
                {
                    continue;
                }
                EwiProcessor.AddEwiDecoration(typeSyntax, ctx, IssueName.EWI_II107_AlterTypeNestedMembersOnInlinedVariant, CommentPos.Before, inlinedType);
            }

            return statements.ToArray();
        }

        private bool TryResolveMembers(
            IScriptStatWithTermination node,
            OraToSnowContext context,
            out (string TypeName, SqlCreateType AlterSyntax, OraObjectTypeMembers Members) resolved)
        {
            // Assigned up front so the out value is defined on every false return.
            resolved = default;

            if (node.GetStat() is not SqlCreateType alterType)
            {
                return false;
            }

            // A type attribute-evolution statement keeps its UDFs untouched.
            if (OraDecorations.GetAlterTypeAttributeSnapshot(alterType, context.ItemInstance) != null)
            {
                return false;
            }

            // A null or empty formatted name cannot be looked up in the registry, so the node is
            // skipped.
            var typeName = alterType.TypeName.GetName(NameFormat.FormattedSensitive);
            if (string.IsNullOrEmpty(typeName))
            {
                return false;
            }

            if (registry.TryGetCreateType(typeName) is not { } createType)
            {
                return false;
            }

            // A registered type that cannot be classified yields no members and so no functions.
            if (!OraObjectTypeMemberClassifier.TryClassify(createType, out var members))
            {
                return false;
            }

            resolved = (typeName, alterType, members);
            return true;
        }

        private IScriptStatWithTermination BuildConstructorUdf(string typeName, OraConstructorSpec constructor, OraToSnowContext ctx, SignatureResolution signature)
        {
            var parameters = new List<SqlParameterDeclaration>();
            // A constructor with no out definition gets an empty parameter list. The function
            // takes the type's own name and returns the type.
            if (constructor.OutDefinition.HasValue)
            {
                parameters.AddRange(MapParameters(constructor.OutDefinition.Value.ParameterList, ctx, signature));
            }

            return BuildUdf(Sql.SimpleName(typeName), parameters, () => Sql.UserDefinedType(Sql.SimpleName(typeName)), ctx);
        }

        private IScriptStatWithTermination BuildMethodUdf(string typeName, OraSubProgramSpec method, OraToSnowContext ctx, SignatureResolution signature)
        {
            var methodName = OraObjectTypeMemberClassifier.GetMethodName(method);
            // For example, type POINT with method DIST produces a function named POINT_DIST.
            var functionName = Sql.SimpleName($"{typeName}_{methodName}");

            // The first parameter is always SELF, typed as the owning object type, ahead of any
            // mapped source parameters.
            var parameters = new List<SqlParameterDeclaration>
            {
                Sql.ParameterDeclarationValue(Sql.UserDefinedType(Sql.SimpleName(typeName)), null, Sql.SimpleName("SELF"))
            };

            // Source parameters are mapped only when the definition is an OraPlRoutineHeading;
            // otherwise SELF is the only parameter.
            if (method.Definition is OraPlRoutineHeading procedure)
            {
                parameters.AddRange(MapParameters(procedure.ParametersList, ctx, signature));
            }

            // A factory is used because BuildUdf calls it twice, once for the cast and once for
            // the returns clause. Each site gets its own node, and the recording into signature
            // runs twice without harm, since Record keeps the first value and the inlined list
            // removes duplicates.
            Func<SqlDataType> returnTypeFactory;
            if (method.Definition is OraPlFunctionHeading function
                && function.ReturnClause.ReturnsType is SqlReturnsDataType returnType)
            {
                returnTypeFactory = () => MapSignatureType(returnType.DataType, ctx, signature);
            }
            else
            {
                // Used when the method has no data-type return clause; the function then returns
                // the object type.
                returnTypeFactory = () => Sql.UserDefinedType(Sql.SimpleName(typeName));
            }

            return BuildUdf(functionName, parameters, returnTypeFactory, ctx);
        }

        private IScriptStatWithTermination BuildUdf(SqlName functionName, List<SqlParameterDeclaration> parameters, Func<SqlDataType> returnTypeFactory, OraToSnowContext ctx)
        {
            // The body is a bare select of NULL cast to the return type, so the function compiles
            // but computes nothing.
            var selectBody = Sql.Select(
                Sql.SelectBody(
                    startOptions: null,
                    columns:
                    new SqlExpr[]
                    {
                        Sql.ExplicitCast(Sql.LiteralExpr(SqlLiteral.Null), returnTypeFactory())
                    },
                    Array.Empty<SqlSelectBodyClause>()));

            // Builds CREATE OR REPLACE FUNCTION with the mapped parameters, a returns clause,
            // LANGUAGE SQL, and the select wrapped in a double-dollar body.
            var statement = Sf.CreateFunction(
                functionStart: Sql.CreateFunctionStart(new[] { Sql.OrReplace() }),
                schemaQualifiedRoutineName: functionName,
                parameterList: Sql.ParameterList(lpar: true, parametersDeclarionList: parameters, rpar: true),
                returnsClause: Sql.ReturnsClause(Sql.ReturnsDataType(returnTypeFactory(), null)),
                specs:
                new[]
                {
                    Sql.LanguageClause(Sf.SpecificLanguague(Sf.LanguagueNameKeyword(LanguageName.SQL)))
                },
                body:
                    Sf.RoutineBody(Sf.DoubleDollarSignBody(new[] { Sf.QuerySyntax(selectBody, null, null, null, null) })));
            // Every generated function is decorated with this EWI, whether or not it is kept in
            // the end.
            EwiProcessor.AddEwiDecoration(statement, ctx, IssueName.EWI_II106_AlterTypeMemberUdfTypedMembersLost, CommentPos.Before);

            return Sfs.StatWithTermination(statement, true);
        }

        private List<SqlParameterDeclaration> MapParameters(Option<SqlParameterList> parameterList, OraToSnowContext ctx, SignatureResolution signature)
        {
            var parameters = new List<SqlParameterDeclaration>();
            // An absent parameter list yields an empty list rather than null.
            if (!parameterList.HasValue)
            {
                return parameters;
            }

            foreach (var parameter in parameterList.Value.ParametersDeclarionList)
            {
                var parameterName = parameter.GetParameterName();
                // Parameters with no name are dropped, so the function can have fewer parameters
                // than the source routine.
                if (string.IsNullOrEmpty(parameterName))
                {
                    continue;
                }

                // Parameters whose type is not a SqlDataType are also dropped silently.
                if (parameter.GetParameterType() is not SqlDataType parameterType)
                {
                    continue;
                }

                parameters.Add(Sql.ParameterDeclarationValue(
                    MapSignatureType(parameterType, ctx, signature),
                    null,
                    Sql.SimpleName(parameterName)));
            }

            return parameters;
        }

        private SqlDataType MapSignatureType(SqlDataType type, OraToSnowContext ctx, SignatureResolution signature)
        {
            // User-defined types resolve through their nested attributes; the outcome is recorded per type.
            if (type is SqlUserDefinedType userDefinedType)
            {
                // Each call gets a fresh visited set seeded with the owning type's name. Both out
                // values may be null, and the two recording methods ignore null.
                var resolved = nestedAttributeResolver.Resolve(userDefinedType, ctx, EwiProcessor, signature.NewVisitedSet(), out var unresolvableName, out var inlinedTypeWithMembers);
                signature.Record(unresolvableName);
                signature.RecordInlinedTypeWithMembers(inlinedTypeWithMembers);
                return resolved;
            }

            return MapType(type, ctx);
        }

        // Skip the inlined-type member-loss EWI when this type already carries it.
        private static bool IsNestedMemberLossAlreadyReported(SqlCreateType convertedType, OraToSnowContext ctx, string nestedTypeName)
        {
            // Scans only EWI decorations already attached to the converted type syntax for this
            // item instance.
            foreach (Ewi ewi in AssessmentDecorations.GetDecorationEwis(convertedType, ctx.ItemInstance))
            {
                if (ewi.IssueName != IssueName.EWI_II107_AlterTypeNestedMembersOnInlinedVariant
                    || ewi.EwiDescriptionArguments == null)
                {
                    continue;
                }
                foreach (var argument in ewi.EwiDescriptionArguments)
                {
                    // Arguments that are not strings become null and never match, because recorded
                    // nested names are never null. The comparison ignores case.
                    if (string.Equals(argument as string, nestedTypeName, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private SqlDataType MapType(SqlDataType type, OraToSnowContext ctx)
        {
            // Only types the mapper flags are transformed; all others pass through unchanged.
            if (dataTypeMapper.ShouldBeTransformed(type))
            {
                return dataTypeMapper.Transform(type, ctx, false);
            }

            return type;
        }

        // Per-type signature-resolution state: the first unresolvable inlined attribute type and the
        // inlined attribute types that resolved to a type with members.
        private sealed class SignatureResolution
        {
            /// <summary>
            /// Seeds every visited set, so resolution starts with the owning type already counted
            /// as visited.
            /// </summary>
            private readonly string ownTypeName;
            /// <summary>
            /// Keeps first-recorded order, which is the order in which NewNodes emits the
            /// member-loss EWIs.
            /// </summary>
            private readonly List<string> inlinedTypesWithMembers = new();

            public SignatureResolution(string ownTypeName) => this.ownTypeName = ownTypeName;

            public string UnresolvableTypeName { get; private set; }

            public IReadOnlyList<string> InlinedTypesWithMembers => inlinedTypesWithMembers;

            public HashSet<string> NewVisitedSet() => OraNestedAttributeResolver.NewVisitedSet(ownTypeName);

            public void Record(string unresolvableName)
            {
                // First value wins: if A and then B are reported as unresolvable,
                // UnresolvableTypeName stays A.
                if (unresolvableName != null && UnresolvableTypeName == null)
                {
                    UnresolvableTypeName = unresolvableName;
                }
            }

            public void RecordInlinedTypeWithMembers(string inlinedTypeWithMembers)
            {
                if (inlinedTypeWithMembers == null)
                {
                    return;
                }
                // Duplicates are ignored regardless of case, so "ADDR" and "addr" are recorded
                // once.
                if (inlinedTypesWithMembers.Contains(inlinedTypeWithMembers, StringComparer.OrdinalIgnoreCase))
                {
                    return;
                }
                inlinedTypesWithMembers.Add(inlinedTypeWithMembers);
            }
        }
    }
}
