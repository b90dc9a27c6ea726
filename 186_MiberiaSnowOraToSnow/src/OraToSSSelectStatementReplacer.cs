/*
 * Marks SELECT statements whose INTO targets are records or collections that cannot be translated,
 * so the base replacer comments them out with an issue. IsApplicable decides whether the node
 * qualifies. IssueToApply and EwiArguments then inspect the same INTO clause through shared
 * helpers. These helpers resolve target names, and the user-defined types behind them, in the
 * context's symbol resolver. Selects whose INTO clause the package lookup reports as a collection
 * are excluded, because the package-collection replacer rewrites those instead.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;

using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSSelectStatementReplacer : BaseCommentOutEwiReplacer<SqlSelect, OraToSnowContext>
    {
        private readonly IPackageForAllCollectionReferences PackageForAllCollectionReferences;
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        [ImportingConstructor]
        public OraToSSSelectStatementReplacer([Import(AllowDefault = true)] IPackageForAllCollectionReferences packageForAllCollectionReferences)
        {
            PackageForAllCollectionReferences = packageForAllCollectionReferences;
        }

        protected override bool IsApplicable(SqlSelect node, OraToSnowContext context)
        {
            // A select with no INTO arguments never qualifies, because ShouldBeCommented returns
            // false for a null or empty argument list.
            return !PackageForAllCollectionReferences.IsCollection(node.SelectBody.IntoClause, out _) &&
                ShouldBeCommented(node, context);
        }

        protected override IssueName IssueToApply(SqlSelect node, OraToSnowContext ctx)
        {
            // PLS_00204 is chosen in two cases: any INTO target has a missing user-defined type,
            // or a BULK COLLECT's first target is neither a collection nor a type declared in the
            // enclosing PL/SQL. Every other applicable select gets PLS_00597.
            if (TryGetMissingIntoTargetTypeName(node, ctx, out _) ||
                HasUnresolvedBulkCollectTarget(node, ctx))
            {
                return IssueName.PLS_00204;
            }

            return IssueName.PLS_00597;
        }

        private static bool HasUnresolvedBulkCollectTarget(SqlSelect node, OraToSnowContext ctx)
        {
            // The checks stop at the first false, so the symbol lookups run only for BULK COLLECT
            // clauses whose first target yields a name.
            return node.SelectBody.IntoClause is OraPlBulkCollectIntoClause &&
                TryGetFirstBulkCollectTargetName(node, out var targetName) &&
                !OraCollectionHelper.IsCollection(ctx.SymbolResolver, targetName) &&
                !HasDefinedUnsupportedTargetType(node, ctx);
        }

        private static bool HasDefinedUnsupportedTargetType(SqlSelect node, OraToSnowContext ctx)
        {
            var intoClause = node.SelectBody.IntoClause;
            // Only the first BULK COLLECT target is examined. The result is false for other INTO
            // forms, for targets without a name and for targets that resolve to a collection.
            if (intoClause is not OraPlBulkCollectIntoClause || intoClause.Arguments?.First is not SqlArgumentBase firstArg ||
                !TryGetIntoTargetName(firstArg, out var targetName) ||
                OraCollectionHelper.IsCollection(ctx.SymbolResolver, targetName))
            {
                return false;
            }

            return OraCustomTypeUsageTransformationUtils.IsDeclaredInEnclosingPlSql(targetName, ctx);
        }

        protected override string[] EwiArguments(SqlSelect node, OraToSnowContext ctx)
        {
            // The argument follows the same precedence as IssueToApply: a missing type name wins,
            // then the first bulk target, then a fixed label.
            if (TryGetMissingIntoTargetTypeName(node, ctx, out var missingTypeName))
            {
                return [missingTypeName];
            }

            // The first bulk target is named only when the select has no row-id projection and the
            // target is not a type declared in the enclosing PL/SQL; otherwise the generic label
            // is used.
            if (TryGetFirstBulkCollectTargetName(node, out var targetName) &&
                !OraDecorations.BulkCollectHasRowIdProjection(node, ctx.ItemInstance) &&
                !HasDefinedUnsupportedTargetType(node, ctx))
            {
                return [targetName];
            }

            return ["RECORDS AND COLLECTIONS"];
        }

        private static bool TryGetFirstBulkCollectTargetName(SqlSelect node, out string targetName)
        {
            targetName = string.Empty;
            if (node.SelectBody.IntoClause is OraPlBulkCollectIntoClause &&
                node.SelectBody.IntoClause.Arguments?.First is SqlArgumentBase firstArg)
            {
                return TryGetIntoTargetName(firstArg, out targetName);
            }

            return false;
        }

        private static bool TryGetMissingIntoTargetTypeName(SqlSelect node, OraToSnowContext ctx, out string missingTypeName)
        {
            missingTypeName = string.Empty;
            var arguments = node.SelectBody.IntoClause?.Arguments;
            if (arguments is null || arguments.Count == 0)
            {
                return false;
            }

            // Arguments are scanned in order and the first one with a missing user-defined type is
            // returned, so with two missing types only the earlier one is reported.
            foreach (var arg in arguments)
            {
                if (TryGetIntoTargetTypeName(arg, ctx, out var typeName) &&
                    OraCustomTypeUsageTransformationUtils.IsMissingUserDefinedTypeName(typeName, ctx))
                {
                    missingTypeName = typeName;
                    return true;
                }
            }

            return false;
        }

        private static bool TryGetIntoTargetTypeName(SqlArgumentBase arg, OraToSnowContext ctx, out string typeName)
        {
            typeName = string.Empty;
            if (!TryGetIntoTargetName(arg, out var targetName))
            {
                return false;
            }

            // The target is looked up as a type symbol; an absent symbol, a type that is not
            // user-defined, or an empty type name all yield false.
            var symbol = ctx.SymbolResolver.GetSymbol<ISqlTypeSymbol>(targetName);
            if (symbol?.Type is not SqlUserDefinedSymbolType symbolType)
            {
                return false;
            }

            typeName = symbolType.Name;
            return !string.IsNullOrEmpty(typeName);
        }

        private static bool TryGetIntoTargetName(SqlArgumentBase arg, out string targetName)
        {
            targetName = string.Empty;
            // Unwraps the argument: a bulk-collection item yields its inner item value, a plain
            // argument yields its expression when present, and anything else is used as is.
            IAst? targetAst = arg switch
            {
                OraPlBulkCollectionItem bulkItem => (IAst)bulkItem.Item.Value,
                SqlArgument sqlArg when sqlArg.Expr is not null => sqlArg.Expr,
                _ => arg
            };

            // Picks the name node: a host parameter's identifier, a function call's name, or the
            // node itself when it is already a name; any other shape gives no target name.
            var nameAst = targetAst switch
            {
                SqlHostParameterName hostParameter when hostParameter.Identifier is ISqlName hostParameterName => hostParameterName,
                SqlFunctionExpr functionExpr when functionExpr.Name is ISqlName functionName => functionName,
                ISqlName sqlName => sqlName,
                _ => null
            };

            if (nameAst is null)
            {
                return false;
            }

            // The name keeps its namespaces for symbol search, so a qualified target is passed to
            // the resolver and the collection helper with its qualifier.
            targetName = nameAst.GetName(NameFormat.NamespacesAndIdentifierForSearch);
            return !string.IsNullOrEmpty(targetName);
        }

        private bool ShouldBeCommented(SqlSelect node, OraToSnowContext ctx)
        {
            var arguments = node.SelectBody.IntoClause?.Arguments;
            if (arguments is null || arguments.Count == 0)
            {
                return false;
            }

            // One flagged argument is enough to comment out the whole select.
            return arguments.Any(arg => OraCollectionHelper.ShouldBeCommented(arg, ctx.SymbolResolver));
        }
    }
}
