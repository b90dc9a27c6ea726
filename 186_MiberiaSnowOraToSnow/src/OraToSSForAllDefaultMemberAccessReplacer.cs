/*
 * Rewrites member accesses on FORALL collections into Snowflake Scripting expressions. This covers
 * field reads such as coll(i).FIELD, coll.COUNT, and fields read inside a FORALL error-logging
 * handler. CustomIsApplicable admits error-logging field reads whatever the transformation kind.
 * Under the Default transformation it also admits accesses owned by a function call when an index
 * name is set, and collection property calls. NewNode tries four forms in a fixed order and
 * returns the first that applies: an error-logging reject field, a marker-free record element
 * field, ARRAY_SIZE for COUNT on a collection within the FORALL limits, and a generic element
 * field access. The marker-free and COUNT checks inspect ctx.OriginalNode rather than the node
 * passed in.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSForAllDefaultMemberAccessReplacer : OraToSSSingleReplaceAstDelegate<SqlMemberAccessExpr, SqlExpr, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool CustomIsApplicable(SqlMemberAccessExpr node, OraToSnowContext context)
        {
            if (IsErrorLoggingCollectionField(node, context))
            {
                return true;
            }

            var forallPattern = context.ForAllPattern;
            // The owner counts as a function call when either the visit's parent node or the
            // member's own owner is a SqlFunctionExpr.
            var isOwnerAFunction = context.Parent is SqlFunctionExpr || node.Owner is SqlFunctionExpr;
            var isForallFunction = !string.IsNullOrEmpty(forallPattern?.IndexName) && isOwnerAFunction;
            // Both branches require the Default transformation, so a null pattern or any other
            // transformation kind yields false here.
            return (forallPattern?.ForAllTransformation == ForAllTransformation.Default) &&
            (isForallFunction || (node.Owner is ISqlName isqlName && forallPattern != null
                && forallPattern.IsCallingCollectionProperty(isqlName, node.Member)));
        }

        protected override SqlExpr? NewNode(SqlMemberAccessExpr node, OraToSnowContext ctx)
        {
            if (IsErrorLoggingCollectionField(node, ctx))
            {
                // Children are skipped so the member's parts are not rewritten separately once the
                // whole access is replaced by a reject-field reference built from the member's
                // full name.
                ctx.Visitor.SkipChildren();
                return ForAllRejectFields.Reference(node.Member.GetName(NameFormat.FullNameWithBracketsOnDemandFixed));
            }

            var memberNode = ctx.OriginalNode as SqlMemberAccessExpr;
            // If the original node is not a member access, this step is bypassed and the COUNT and
            // generic paths are tried.
            if (memberNode != null && TryGetMarkerFreeRowTypeForAllField(memberNode, ctx, out var collectionName, out var indexName))
            {
                return ElementField(collectionName, indexName, memberNode.Member.GetName(NameFormat.SimpleNameCaseInSensitive));
            }

            var withinLimits = ctx.ForAllPattern?.ForAllLimits;
            var collectionCount = CollectionCount(ctx.OriginalNode, withinLimits);
            // A null result means the original node is not a COUNT on a limit collection, so
            // control falls through to the element-field form.
            if (collectionCount is not null)
            {
                return collectionCount;
            }

            return CollectionElementField(node, withinLimits);
        }

        private static bool TryGetMarkerFreeRowTypeForAllField(
            SqlMemberAccessExpr node,
            OraToSnowContext context,
            out string collectionName,
            out string indexName)
        {
            collectionName = string.Empty;
            indexName = string.Empty;
            // Every condition must hold: an anonymous block, migration to Snowflake Scripting, a
            // Default pattern with a collection name, the bulk-collect target marked as a
            // marker-free object array, an owner of the form coll(index), and resolvable record
            // field names. Any failure returns false with both outputs left empty.
            if (!context.IsAnonymousBlock() ||
                !context.ShouldMigrateToSnowScript ||
                context.ForAllPattern is not { ForAllTransformation: ForAllTransformation.Default } pattern ||
                string.IsNullOrEmpty(pattern.CollectionName) ||
                context.BulkCollectIntoTargets?.IsMarkerFreeObjectArrayTarget(pattern.CollectionName) != true ||
                !IsIndexedElement(node.Owner, pattern) ||
                !OraCollectionHelper.TryGetRecordCollectionFieldNames(context.SymbolResolver, pattern.CollectionName, out var recordFieldNames))
            {
                return false;
            }

            // Both the member and each declared record field are normalized with
            // RecordObjectKeyLiteral and compared ordinally, so only fields actually declared on
            // the record qualify.
            var sourceKey = OraCollectionHelper.RecordObjectKeyLiteral(
                node.Member.GetName(NameFormat.SimpleNameCaseInSensitive));
            if (!recordFieldNames.Any(field => OraCollectionHelper.RecordObjectKeyLiteral(field)
                .Equals(sourceKey, StringComparison.Ordinal)))
            {
                return false;
            }

            collectionName = pattern.CollectionName;
            indexName = pattern.IndexName;
            return true;
        }

        /// <summary>Whether <paramref name="expr"/> is coll(index): the FORALL's collection with exactly one argument, the FORALL index.</summary>
        internal static bool IsIndexedElement(SqlExpr expr, ForAllPattern pattern) =>
            expr is SqlFunctionExpr collectionFunction &&
            pattern.CollectionName.Equals(collectionFunction.GetFunctionName(), StringComparison.OrdinalIgnoreCase) &&
            collectionFunction.ArgumentList.Arguments.Count == 1 &&
            FunctionArgumentUtils.GetExpression(collectionFunction.ArgumentList.Arguments.First) is ISqlName indexExpression &&
            pattern.IndexName.Equals(indexExpression.GetName(NameFormat.SimpleNameCaseInSensitive), StringComparison.OrdinalIgnoreCase);

        /// <summary>A record field of the FORALL's current element, :coll[index]:FIELD.</summary>
        internal static SqlExpr ElementField(string collectionName, string indexName, string field) =>
            Sf.SemiStructuredAccessExpression(
                Sql.HostParameterName(Sql.ArrayAccess(Sql.SingleNameExpr(collectionName), Sql.DimsExpr(Sql.SingleNameExpr(indexName)))),
                Sql.SimpleName(OraCollectionHelper.RecordObjectAccessor(field)));

        private static SqlExpr? CollectionCount(IAst originalNode, ISet<string>? limits)
        {
            // With limits {EMPS}, EMPS.COUNT becomes ARRAY_SIZE(:EMPS). A different member, a
            // non-name owner, a name outside the limits, or null limits all return null.
            if (limits is null ||
                originalNode is not SqlMemberAccessExpr { Owner: ISqlName ownerName } countAccess ||
                !string.Equals(
                    countAccess.Member.GetName(NameFormat.SimpleNameCaseInSensitive),
                    "COUNT",
                    StringComparison.OrdinalIgnoreCase) ||
                !limits.Contains(ownerName.GetName(NameFormat.SimpleNameCaseInSensitive)))
            {
                return null;
            }

            var target = CollectionCountTarget(ownerName);
            if (target is null)
            {
                return null;
            }

            var arguments = Sequence.Create<SqlArgumentBase, SqlComma>(
                Sql.Argument(Sql.HostParameterName(target)));
            return Sql.FunctionExpr(Sql.SingleNameExpr("ARRAY_SIZE"), Sql.ArgumentList(arguments));
        }

        private static SqlExpr? CollectionCountTarget(ISqlName name)
        {
            // A qualified owner a.b becomes the semi-structured access a:b, and any other
            // expression is used as is. A name that is not a SqlExpr yields null, which makes
            // CollectionCount return null as well.
            return name switch
            {
                SqlMemberAccessExpr member => Sf.SemiStructuredAccessExpression(member.Owner, member.Member),
                SqlExpr expression => expression,
                _ => null
            };
        }

        private SqlExpr CollectionElementField(SqlMemberAccessExpr node, ISet<string>? limits)
        {
            // A call-shaped owner such as coll(i).FIELD is routed to BuildGet, with the field's
            // record key passed as a literal.
            if (node.Owner is SqlFunctionExpr collection)
            {
                return OraCollectionExpressionBuilder.BuildGet(
                    collection,
                    Sql.LiteralExpr(OraCollectionHelper.RecordObjectKeyLiteral(
                        node.Member.GetName(NameFormat.SimpleNameCaseInSensitive))));
            }

            return Sf.SemiStructuredAccessExpression(node.Owner, MemberKey(node, limits));
        }

        private SqlSimpleName MemberKey(SqlMemberAccessExpr node, ISet<string>? limits) =>
            limits is not null && node.Owner is SqlHostParameterName {
                Identifier: SqlArrayAccess {
                    Expr: ISqlName indexName
                }
            } && limits.Contains(indexName.GetName(NameFormat.SimpleNameCaseInSensitive))
                ? Sql.SimpleName(OraCollectionHelper.RecordObjectAccessor(
                    node.Member.GetName(NameFormat.SimpleNameCaseInSensitive)))
                : node.Member;

        private static bool IsErrorLoggingCollectionField(SqlMemberAccessExpr node, OraToSnowContext context)
        {
            // The active pattern's collection name wins, with a fall back to the collection
            // recorded for the error-logging handler.
            var collectionName = context.ForAllPattern?.CollectionName
                ?? context.ForAllErrorLoggingCollectionName;
            return context.InForAllErrorLoggingHandler &&
                !string.IsNullOrEmpty(collectionName) &&
                ReadsCollectionElement(node.Owner, collectionName);
        }

        private static bool ReadsCollectionElement(SqlExpr owner, string collectionName)
        {
            // Two owner shapes count as reading an element: coll(...) matched by function name, or
            // :X[...] whose array-access expression name equals the collection name. Both
            // comparisons ignore case.
            if (owner is SqlFunctionExpr collectionFunction)
            {
                return string.Equals(
                    collectionFunction.GetFunctionName(),
                    collectionName,
                    StringComparison.OrdinalIgnoreCase);
            }

            return owner is SqlHostParameterName {
                Identifier: SqlArrayAccess {
                    Expr: ISqlName indexExpression
                }
            } && string.Equals(
                indexExpression.GetName(NameFormat.SimpleNameCaseInSensitive),
                collectionName,
                StringComparison.OrdinalIgnoreCase);
        }
    }
}
