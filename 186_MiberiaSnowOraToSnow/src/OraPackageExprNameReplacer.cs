/*
 * Rewrites references to Oracle package variables into Snowflake expressions. A name qualifies
 * when decorations record a parent package or when it is an unresolved package-state reference.
 * Unresolved references that are not hosted reads are kept as written; they get an EWI unless they
 * are SELECT INTO targets. Resolved references are split into package and variable parts and
 * emitted as one of four forms, tried in order: a cast scratch host variable, a JavaScript binding
 * in embedded statements, a host variable for output arguments, or a cast GETVARIABLE call. The
 * last three forms share one type lookup, with VARIANT as its fallback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using Miberia.Ora.SymbolTable.Interfaces;


namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPackageExprNameReplacer : OraSingleReplaceAstDelegate<SqlExprName, SqlExpr, OraToSnowContext>
    {
        private const string Substr = "SUBSTR";
        /// <summary>
        /// Start position passed to SUBSTR. Starting at 2 drops the first character of the stored
        /// value, e.g. SUBSTR('xabc', 2) yields 'abc'.
        /// </summary>
        private const int PositionAfterPrefix = 2;
        private readonly IdentifierConverter ProceduralIdentifierConverter;
        private readonly OraBindingTransformer oraBindingTransformer;
        /// <summary>
        /// Argument text for the PackageStateInvalidationAssumed EWI added to unresolved
        /// references.
        /// </summary>
        private const string UnresolvedPackageStateReference = "REFERENCE TO A PACKAGE VARIABLE WHOSE QUALIFIED REFERENCE DID NOT RESOLVE";

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        [ImportingConstructor]
        public OraPackageExprNameReplacer(
            [Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter,
            OraBindingTransformer oraBindingTransformer)
        {
            this.ProceduralIdentifierConverter = proceduralIdentifierConverter;
            this.oraBindingTransformer = oraBindingTransformer;
        }

        protected override bool IsApplicable(SqlExprName node, OraToSnowContext context)
            => !string.IsNullOrEmpty(OraDecorations.GetDecorationParentPackage(node, context.ItemInstance)) ||
               node.IsUnresolvedPackageStateReference(context.ItemInstance);

        protected override SqlExpr NewNode(SqlExprName node, OraToSnowContext ctx)
        {
            // This may be null or empty. It feeds both the hosted-read test and the owner override
            // in the member-access branch.
            var resolvedPackage = node.GetResolvedPackageQualifier(ctx.ItemInstance);
            // An unresolved reference is returned untouched unless it is a hosted read. SELECT
            // INTO targets skip the EWI.
            if (node.IsUnresolvedPackageStateReference(ctx.ItemInstance) && !IsHostedPackageStateRead(node, resolvedPackage, ctx))
            {
                if (!node.IsUnresolvedPackageStateSelectIntoTarget(ctx.ItemInstance))
                {
                    EwiProcessor.AddEwiDecoration(node, ctx, IssueName.PackageStateInvalidationAssumed,
                        CommentPos.Above, UnresolvedPackageStateReference);
                }
                return node;
            }
            ISqlName innerNode, packageNode;
            // A single name takes the variable from the original leaf and the package from the
            // implicit hierarchy. A member access takes the package from the original owner,
            // replaced by the resolved qualifier when one exists. Any other shape is returned
            // unchanged.
            if (node is SqlSingleNameExpr && ctx.OriginalNode is ISqlName leafNode)
            {
                innerNode = leafNode;
                packageNode = CommonUtils.EmitSqlName(ctx.GetImplicitHierarchyName());
            }
            else if (node is SqlMemberAccessExpr && ctx.OriginalNode is SqlMemberAccessExpr originalAccessExpr
                && originalAccessExpr.Owner is ISqlName originalOwner)
            {
                innerNode = originalAccessExpr.Member;
                packageNode = originalOwner;
                if (!string.IsNullOrEmpty(resolvedPackage))
                    packageNode = CommonUtils.EmitSqlName(resolvedPackage);
            }
            else
            {
                return node;
            }
            var finalPackageName = OraPackageVariablesTransformationUtils.FixPackageName(ProceduralIdentifierConverter, packageNode.GetName(NameFormat.FriendlyName));
            var finalVariableName = NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(innerNode);
            // The boolean result is ignored. The helpers below branch on the symbol's runtime
            // kind, so an unrecognized symbol gives VARIANT in casts and a null type in bindings.
            OraPackageVariablesTransformationUtils.TryGetPackageVariableSymbol(
                innerNode, packageNode, ctx.SymbolResolver, out var packageVariableSymbol);
            bool isOutputArgument = OraDecorations.GetOutputArgumentDecoration(ctx.Parent, ctx.ItemInstance);
            // This key joins the fixed package and variable names. With PKG and V it is "PKG.V",
            // which is used to look up scratch variables, as the GETVARIABLE argument, and to
            // track output arguments.
            var fixedVariableName = finalPackageName + "." + finalVariableName;
            SqlExpr newNode;
            // Scratch variables take precedence, but only inside an owner-lookup function or a
            // SnowScript procedure, and only if the key was registered there.
            if ((ctx.IsInsidePackageOwnerLookupFunction || ctx.ProceduralContext.To(ProceduralObjectKind.Procedure, TargetLanguages.SnowScript))
                && ctx.PackageVariableSelectIntoScratchVariables.TryGetValue(fixedVariableName, out var scratchVariable))
            {
                newNode = Sql.ExplicitCast(Sql.HostParameterName(Sql.SingleNameExpr(scratchVariable)),
                    GetPackageVariableType(packageVariableSymbol, ctx));
            }
            else if (ctx is OraEmbeddedStatementContext embeddedStatementContext)
            {
                JSExpr binding = Js.ExprMemberAccess(Js.SingleAccess(finalPackageName), finalVariableName);
                newNode = EmitBindedVariable(binding, packageVariableSymbol, embeddedStatementContext);
            }
            else if (isOutputArgument)
            {
                // Dots in a qualified package name become underscores, e.g. "SCH.PKG" becomes
                // "SCH_PKG".
                var variableNameUnderscored = finalPackageName.Replace(".", "_");
                newNode = EmitVariableAsOutputArgument(variableNameUnderscored, finalVariableName, fixedVariableName, packageVariableSymbol, ctx);
            }
            else
            {
                newNode = EmitGetVariableFunction(fixedVariableName, packageVariableSymbol, ctx);
            }
            return newNode;
        }

        /// <summary>
        /// Every condition must hold. Together they describe a qualified, read-only use inside a
        /// package being converted to SnowScript outside embedded statements. It must not be an
        /// assignment target, sit under an INTO clause, be a SELECT INTO target, or be an output
        /// argument.
        /// </summary>
        private static bool IsHostedPackageStateRead(SqlExprName node, string resolvedPackage, OraToSnowContext ctx)
        {
            return !string.IsNullOrEmpty(resolvedPackage)
                && node is SqlMemberAccessExpr
                && ctx is not OraEmbeddedStatementContext
                && ctx.ProceduralContext.To(ProceduralObjectKind.Package, TargetLanguages.SnowScript)
                && !node.IsUnresolvedPackageStateSelectIntoTarget(ctx.ItemInstance)
                && ctx.Parent is not OraPlExpressionTarget
                && !ctx.GetParents().HasOfType<SqlInto>(ctx)
                && !OraDecorations.GetOutputArgumentDecoration(ctx.Parent, ctx.ItemInstance);
        }

        /// <summary>
        /// Builds GETVARIABLE('PKG.V'), wraps it as SUBSTR(…, 2) when not migrating to SnowScript
        /// or when the variable has a supported hoisted domain, and then casts the result to the
        /// package variable type.
        /// </summary>
        private SqlExpr EmitGetVariableFunction(string finalName, ISymbol symbol, OraToSnowContext ctx)
        {
            var emit = SqlEmit.Instance;
            var literal = emit.LiteralExpr(finalName);
            var id_getVariable = emit.SingleNameExpr(Sql.Ident("GETVARIABLE"));
            var argumentLiteralFuncGetVariable = emit.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(
                new List<SqlArgumentBase> { emit.Argument(literal) }, null, false));
            var funcGetVariable = emit.FunctionExpr(id_getVariable, argumentLiteralFuncGetVariable);
            if (!ctx.ShouldMigrateToSnowScript || UsesPrefixedPackageVariableStorage(symbol, ctx))
            {
                var argumentFunction = emit.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(
                    new List<SqlArgumentBase>
                    {
                        emit.Argument(funcGetVariable),
                        emit.Argument(emit.LiteralExpr(PositionAfterPrefix))
                    }, null, false));
                var id_substr = emit.SingleNameExpr(Sql.Ident(Substr));
                funcGetVariable = emit.FunctionExpr(id_substr, argumentFunction);
            }
            return emit.ExplicitCast(
                        expr: funcGetVariable,
                        dataType: GetPackageVariableType(symbol, ctx));
        }

        /// <summary>
        /// Prefixed storage is identified solely by the variable having a supported hoisted subtype
        /// domain.
        /// </summary>
        private bool UsesPrefixedPackageVariableStorage(ISymbol symbol, OraToSnowContext ctx)
        {
            return TryGetHoistedPackageVariableDomain(symbol, ctx, out _);
        }

        /// <summary>
        /// Precedence runs: hoisted domain target type, then the local variable's converted Oracle
        /// type, then a transformed %ROWTYPE reference. VARIANT stays when none applies.
        /// </summary>
        private SqlDataType GetPackageVariableType(ISymbol symbol, OraToSnowContext ctx)
        {
            SqlDataType finalType = Sql.VariantType();
            if (TryGetHoistedPackageVariableDomain(symbol, ctx, out OraPackageTypeDomain packageVariableDomain))
            {
                finalType = OraPackageTypeDomainEnforcer.TargetType(packageVariableDomain);
            }
            else if (symbol is ILocalVariableSymbol packageVariableSymbol)
            {
                finalType = OraDataTypesConversionUtils.GetOraTypeCast(packageVariableSymbol.Type.Value);
            }
            else if (symbol is IOraReferenceTypeSymbol refTypeSymbol)
            {
                var refElement = refTypeSymbol.AccessKind.ReferenceElement;
                // Builds refElement%ROWTYPE and runs the Snowflake transform on it. Only a
                // resulting OraPlDataTypeAttributeRef supplies a type; otherwise VARIANT remains.
                var typeDecl = Ora.PlTypeAttributeAccess(Sql.SimpleName(refElement), Ora.RowTypeTypeKeyword(RowTypeType.RowType));
                IAst plAttributeRef = typeDecl;
                OraToSnowTransformationUtils.ApplyTransformToSnow(ref plAttributeRef, ctx, EwiProcessor, LocationService, (ICompound)ctx.OriginalNode);
                if (plAttributeRef is OraPlDataTypeAttributeRef plAttribute)
                {
                    finalType = plAttribute.DataType;
                }
            }
            return finalType;
        }

        private bool TryGetHoistedPackageVariableDomain(ISymbol symbol, OraToSnowContext ctx, out OraPackageTypeDomain domain)
        {
            // Every failure path leaves the Unsupported default in domain, so callers never
            // receive a partially resolved value.
            domain = new OraPackageTypeDomain(OraPackageTypeDomainKind.Unsupported, 0, false, 0);
            if (symbol is not ILocalVariableSymbol packageVariableSymbol)
            {
                return false;
            }
            string subtypeName = packageVariableSymbol.Type.Name;
            // Success requires a non-empty subtype name, a resolved hoisted subtype, an element
            // domain and a supported domain. The checks short-circuit in that order.
            if (string.IsNullOrEmpty(subtypeName)
                || !OraPackageScalarSubtypeAnalyzer.TryResolveHoistedSubtype(
                    subtypeName, ctx, out _, out var facts)
                || !facts.TryGetElementDomain(out domain)
                || !domain.IsSupported)
            {
                domain = new OraPackageTypeDomain(OraPackageTypeDomainKind.Unsupported, 0, false, 0);
                return false;
            }
            return true;
        }

        private SqlExpr EmitBindedVariable(JSExpr binding, ISymbol symbol, OraEmbeddedStatementContext embeddedStatementContext)
        {
            // When Bindings is null the binding is not recorded, but the bound expression is still
            // emitted.
            embeddedStatementContext.Bindings?.Add(binding);
            var opType = (symbol as ISqlTypeSymbol)?.Type;
            return oraBindingTransformer.EmitBindedExpression(opType?.Value, embeddedStatementContext);
        }

        private SqlExpr EmitVariableAsOutputArgument(string pkgNameFixed, string variableName, string fixedVariableName, ISymbol symbol, OraToSnowContext ctx)
        {
            // For package PKG and variable V this gives "PKG_V". It is registered for declaration
            // with the mapped type and mapped from "PKG.V" for the later update, then returned as
            // a host parameter.
            var newVariableName = pkgNameFixed.Replace(".", "_") + "_" + variableName;
            var variableType = (symbol as ISqlTypeSymbol)?.Type;
            Miberia.Common.SymbolTable.ThreadSafeExt.AddSafe(ctx.PackageVariablesToBeDeclared, newVariableName, Miberia.Snow.AnsiToSnow.DataTypes.SqlDataTypeMapper.AstType(variableType));
            Miberia.Common.SymbolTable.ThreadSafeExt.AddSafe(ctx.PackageVariablesToBeUpdatedAsOutputArgument, fixedVariableName, newVariableName);
            return Sql.HostParameterName(Sql.SingleNameExpr(newVariableName));
        }
    }
}
