using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using LiteralValue = Miberia.AnsiSql.AST.LiteralValue;
using static Miberia.Snow.Common.NodeCommentsUtils;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Rewrites Oracle package/type constructor calls to Snowflake object_construct or array_construct calls
    /// for nested table, associative array, varray, and record constructors, and rewrites collection element accesses.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSCustomTypeConstructorReplacer
        : OraToSSSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        private readonly OraObjectElementAccessResolver objectElementAccessResolver;

        /// <summary>
        /// Initializes a new instance of the <see cref="OraToSSCustomTypeConstructorReplacer"/> class.
        /// </summary>
        [ImportingConstructor]
        public OraToSSCustomTypeConstructorReplacer(OraObjectElementAccessResolver objectElementAccessResolver)
        {
            this.objectElementAccessResolver = objectElementAccessResolver;
        }

        /// <summary>
        /// Determines whether the current node should undergo self-contained custom type replacement.
        /// </summary>
        protected override bool CustomIsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            if (node.Name is not ISqlName)
                return false;

            // Custom type constructor calls (e.g. pkg.my_record(...) or pkg.arr_type(...))
            if (OraRecordsUtils.IsExprRecordOrRowType(node.Name, context.SymbolResolver, out _))
                return true;

            // Collection variable access (e.g. team_members(1))
            if (OraCollectionHelper.TryGetCollectionVariableCategory(
                    node.Name, context, out _, out _))
                return true;

            // Collection constructor calls
            return OraCollectionHelper.IsCollection(context.SymbolResolver, ((ISqlName)node.Name).GetName(NameFormat.SIMPLE_OBJECT));
        }

        /// <summary>
        /// Transforms the custom type constructor or collection element access to Snowflake.
        /// </summary>
        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // This runs first because a record-typed member-access call must not reach the
            // constructor or element-access rewrites. It is commented out and returned unchanged.
            if (IsRecordCollectionInvocation(node, ctx))
            {
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UNSUPPORTED_COLLECTIONS, args: new[] { "COLLECTIONS" });
                PrettyPrinter.CommentOut(ctx.ItemInstance, node);
                return node;
            }

            // Element access is checked before the record test, so a single-argument call on a
            // collection variable is read as an index, not as a constructor.
            if (IsCollectionVariableAccess(node, ctx, out var category))
                return TransformCollectionElementAccess(node, ctx, category);

            if (OraRecordsUtils.IsExprRecordOrRowType(node.Name, ctx.SymbolResolver, out _))
                return TransformRecordConstructor(node, ctx);
            else
                return TransformCollectionConstructor(node, ctx);
        }

        /// <summary>
        /// Transforms a record constructor to an object_construct call with positional key-value pairs.
        /// </summary>
        private SqlExpr TransformRecordConstructor(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var recordCustomType = ctx.SymbolResolver
                .GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(
                    (node.Name as ISqlName)?.GetName(NameFormat.SIMPLE_OBJECT)))
                    as ISqlCustomTypeSymbol;
            // This is null when the name does not resolve to a record custom type symbol. The loop
            // below indexes it for every argument, so the argument count must not exceed the field
            // count.
            var fieldList = (recordCustomType?.Kind as IOraRecordCustomTypeSymbol)?.TypeElementNameList;

            var originalArgumentList = node.ArgumentList.Arguments;
            if (fieldList == null || fieldList.Count() < originalArgumentList.Count)
                return node; // preserved: avoid a malformed/incomplete node

            // Coerce each positional field value to the domain tracked for the
            // store target, when such domains are tracked.
            bool hasStoreDomains = OraPackageTypeDomainEnforcer.TryGetStoreDomains(
                ctx.OriginalNode as ICompound, ctx.ItemInstance, out var fieldDomains);

            var objectConstructArguments = new List<SqlArgumentBase>();
            // Argument i is paired with field i, so the output keeps the record's declaration
            // order.
            for (int i = 0; i < originalArgumentList.Count; i++)
            {
                var namedLiteralExpr = Sql.LiteralExpr(
                    Sql.Literal(OraCollectionHelper.RecordObjectKeyLiteral(fieldList[i])));

                var valueExpr = (originalArgumentList[i] as SqlArgument)?.Expr;
                // Coercion applies only to positions that have a tracked domain. Extra arguments
                // beyond the domain list, and arguments that are not plain expressions, pass
                // through unchanged.
                if (hasStoreDomains && i < fieldDomains.Count && valueExpr != null)
                    valueExpr = OraPackageTypeDomainEnforcer.Enforce(valueExpr, fieldDomains[i]);

                objectConstructArguments.Add(Sql.Argument(namedLiteralExpr));
                // A non-expression argument is copied as the original node, so the key-value
                // pairing stays aligned.
                objectConstructArguments.Add(valueExpr != null
                    ? Sql.Argument(valueExpr) : originalArgumentList[i]);
            }

            var newArgs = Sequence.Create<SqlArgumentBase, SqlComma>(objectConstructArguments);
            var newArgumentList = SqlEmit.Instance.ArgumentList(newArgs);
            return Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("OBJECT_CONSTRUCT")), newArgumentList);
        }

        /// <summary>
        /// Transforms a collection constructor to a Snowflake array_construct or object_construct call.
        /// </summary>
        private SqlExpr TransformCollectionConstructor(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var typeName = (node.Name as ISqlName)?.GetName(NameFormat.SIMPLE_OBJECT);
            // Collections that are not dense become an empty object_construct, and the constructor
            // arguments are dropped. Only dense kinds keep their elements as an array.
            if (typeName != null && !OraCollectionHelper.IsDenseCollection(ctx.SymbolResolver, typeName))
            {
                // A null argument list is passed here, so the call carries no arguments.
                return Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("OBJECT_CONSTRUCT")), null);
            }
            return Sql.FunctionExpr(
                Sql.SingleNameExpr(Sql.Ident("ARRAY_CONSTRUCT")),
                // Constructor arguments are coerced to the tracked element domain, when any.
                EnforceElementDomain(node, ctx));
        }

        /// <summary>
        /// Coerces a dense collection constructor's arguments to the single
        /// domain tracked for the store target. The untouched argument list is
        /// returned when no single domain is tracked.
        /// </summary>
        private SqlArgumentList EnforceElementDomain(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // Coercion needs exactly one domain, because every element shares it. Zero domains, or
            // several (a field list), leave the arguments untouched.
            if (!OraPackageTypeDomainEnforcer.TryGetStoreDomains(
                    ctx.OriginalNode as ICompound, ctx.ItemInstance, out var elementDomains)
                || elementDomains.Count != 1)
                return node.ArgumentList;

            var arguments = new List<SqlArgumentBase>();
            foreach (var item in node.ArgumentList.Arguments)
            {
                var valueExpr = (item as SqlArgument)?.Expr;
                // Arguments that are not plain expressions are kept as they are, so positions stay
                // intact.
                if (valueExpr == null)
                {
                    arguments.Add(item);
                    continue;
                }

                arguments.Add(Sql.Argument(
                    OraPackageTypeDomainEnforcer.Enforce(valueExpr, elementDomains[0])));
            }

            return SqlEmit.Instance.ArgumentList(
                Sequence.Create<SqlArgumentBase, SqlComma>(arguments));
        }

        /// <summary>
        /// Transforms a single-argument collection access to either a map lookup
        /// (for associative arrays) or a guarded array subscript.
        /// </summary>
        private SqlExpr TransformCollectionElementAccess(
            SqlFunctionExpr node,
            OraToSnowContext ctx,
            OraCustomTypeUsageTransformationUtils.CustomTypeCategory category)
        {
            if (category == OraCustomTypeUsageTransformationUtils.CustomTypeCategory.ASSOCIATIVEARRAY)
            {
                // The left-hand side of an element assignment is left untouched here.
                if (OraDecorations.IsAssociativeWriteLhs(node, ctx.ItemInstance))
                    return node;

                // If the associative key or path cannot be resolved, the node is replaced by a
                // NULL placeholder.
                if (OraCollectionHelper.TryGetAssociativeElementAccess(
                        node,
                        ctx,
                        out var collectionMemberPath,
                        out var indexReference,
                        out var subfieldName))
                {
                    var transformedIndexArg = OraCollectionHelper.BuildAssociativeKeyArg(indexReference);
                    // Scalar element value (e.g. department_registry('finance')):
                    // read the map slot directly.
                    SqlExpr legacyValue = subfieldName == null
                        ? Sql.HostParameterName(OraCollectionHelper.UnwrapHostName(node.Name))
                        : OraCollectionHelper.BuildRecordFieldMapAccess(collectionMemberPath, subfieldName);
                    SqlExpr mapGetCall = OraCollectionExpressionBuilder.BuildGet(
                        legacyValue,
                        transformedIndexArg);
                    // A JSON null element value decodes to SQL NULL when the
                    // element type has no record fields.
                    if (subfieldName == null
                        && !OraCollectionHelper.TryGetRecordCollectionFieldNames(
                            ctx.SymbolResolver, collectionMemberPath, out _))
                        mapGetCall = OraCollectionExpressionBuilder.DecodeJsonNullToSqlNull(mapGetCall);
                    // A field read from a record element has no declared result type, so it is
                    // flagged.
                    if (subfieldName != null)
                        EwiProcessor.AddEwiDecoration(mapGetCall, ctx,
                            IssueName.VALUE_LEVEL_FUNCTION_RESULT_TYPE_UNDECLARED);
                    // A store-tracked element access reads as the coerced slot value.
                    if (ctx.OriginalNode is ICompound originalAssoc)
                        mapGetCall = OraPackageTypeDomainEnforcer.TypedSlotRead(
                            mapGetCall, originalAssoc, ctx.ItemInstance);
                    return mapGetCall;
                }

                return MarkUnsupportedElementAccess(
                    node,
                    ctx,
                    IssueName.UNSUPPORTED_ASSOCIATIVE_ARRAY_ELEMENT_ACCESS);
            }

            var parent = ctx.Parent as SqlFunctionExpr;
            // True when this node is the callee of an enclosing call, such as coll(i)(j). That
            // shape is never treated as a field or attribute read.
            bool parentIsCall = parent != null && parent.Name == node;
            var hostName = OraCollectionHelper.UnwrapHostName(node.Name);

            // record(i).field member access on a record collection.
            bool isNestedRecordFieldAccess = ctx.Parent is SqlMemberAccessExpr
                && hostName is SqlSingleNameExpr singleHostName
                && !parentIsCall
                && OraCollectionHelper.TryGetRecordCollectionFieldNames(
                    ctx.SymbolResolver, singleHostName.GetName(NameFormat.SIMPLE_OBJECT), out _);
            bool isAttributeReadOwner = !parentIsCall
                && objectElementAccessResolver.IsAdmittedAttributeReadOwner(ctx.Parent, ctx);

            if (!isNestedRecordFieldAccess && !isAttributeReadOwner)
            {
                bool parentIsMemberAccess = ctx.Parent is SqlMemberAccessExpr || parentIsCall;
                bool isHostNameReceiver = node.Name is SqlSingleNameExpr;
                // Only a bare variable name used directly can be subscripted. Member or call
                // parents, and qualified receivers, fall through to the NULL placeholder.
                if (parentIsMemberAccess || !isHostNameReceiver)
                {
                    // Non-hoistable shapes are replaced by a NULL carrier that
                    // keeps the original text in a comment.
                    return MarkUnsupportedElementAccess(
                        node,
                        ctx,
                        IssueName.UNSUPPORTED_COLLECTION_ELEMENT_MEMBER_ACCESS,
                        "COLLECTION ELEMENT MEMBER ACCESS");
                }
            }

            var argumentList = node.ArgumentList.Arguments;
            // Anything other than exactly one plain-expression index is returned as is, not
            // half-rewritten.
            if (argumentList == null || argumentList.Count != 1
                || (argumentList[0] as SqlArgument)?.Expr == null)
                return node; // preserved: avoid a malformed/incomplete node

            var indexExpr = (argumentList[0] as SqlArgument).Expr;
            // Oracle indexes start at 1 and Snowflake arrays start at 0, so for example coll(3)
            // reads element [2].
            var zeroBased = OraCollectionExpressionBuilder.ToZeroBasedIndex(indexExpr, bindBareIdentifier: true);

            if (isAttributeReadOwner)
            {
                // A collection size method used as the index is translated
                // in its aggregate form.
                if (indexExpr is SqlMemberAccessExpr methodAccess
                    && OraCollectionSizeMethodUtils.IsCollectionSizeMethodName(
                        methodAccess.Member.GetName(NameFormat.SIMPLE_NAME))
                    && OraCollectionSizeMethodUtils.TryTranslateDenseCollectionMethod(
                        methodAccess, ctx, EwiProcessor, guardEmpty: true,
                        out var methodAsAggregate))
                {
                    zeroBased = OraCollectionExpressionBuilder.ToZeroBasedIndex(methodAsAggregate, bindBareIdentifier: false);
                }
                else
                {
                    if (indexExpr is SqlMemberAccessExpr)
                        return MarkUnsupportedElementAccess(
                            node,
                            ctx,
                            IssueName.UNSUPPORTED_COLLECTION_ELEMENT_MEMBER_ACCESS,
                            "COLLECTION ELEMENT MEMBER ACCESS");

                    // Attribute-read indexes are rounded before the shift, so a fractional index
                    // still selects a single slot.
                    zeroBased = OraCollectionExpressionBuilder.ToRoundedZeroBasedIndex(indexExpr, true);
                }

                // The guard admits the subscript only when the zero-based index is inside the
                // bound collection.
                return OraCollectionExpressionBuilder.BuildSubscriptAdmissionGuard(
                    Sql.HostParameterName(Sql.ArrayAccess(hostName, Sql.DimsExpr(zeroBased))),
                    OraCollectionHelper.BindCollectionOperand(hostName),
                    zeroBased);
            }

            SqlExpr tableGetCall = Sql.HostParameterName(Sql.ArrayAccess(hostName, Sql.DimsExpr(zeroBased)));

            // BULK COLLECT INTO aggregate targets without record fields are
            // read through a guard that yields a default on a missing index.
            var directName = hostName as ISqlName;
            if (directName != null
                && (ctx.BulkCollectIntoTargets?.IsAggregateTarget(
                        directName.GetName(NameFormat.SIMPLE_OBJECT)) ?? false)
                && !OraCollectionHelper.TryGetRecordCollectionFieldNames(
                    ctx.SymbolResolver, directName.GetName(NameFormat.SIMPLE_OBJECT), out _))
            {
                // An absent IS NULL test is true; the standard comparison would
                // never be true for the NULL miss sentinel.
                SqlExpr missDefault = OraCollectionExpressionBuilder.NullLiteral();
                // With a missing index the guard returns the default. Under IS NULL it returns 0
                // instead of NULL, so the test on an absent element is not made true by the
                // sentinel.
                if (ctx.Parent is SqlNullPredicate nullPredicate && !nullPredicate.IsNegated())
                    missDefault = Sql.LiteralExpr(Sql.Literal(0));

                return OraCollectionExpressionBuilder.BuildAggregateSubscriptGuard(
                    tableGetCall,
                    OraCollectionHelper.BindCollectionOperand(hostName),
                    zeroBased,
                    missDefault);
            }

            // A store-tracked element reads as the coerced slot value.
            if (ctx.OriginalNode is ICompound originalNode)
                tableGetCall = OraPackageTypeDomainEnforcer.TypedSlotRead(tableGetCall, originalNode, ctx.ItemInstance);
            return tableGetCall;
        }

        /// <summary>
        /// Marks an unsupported collection node while preserving its original source text.
        /// </summary>
        private SqlExpr MarkUnsupportedElementAccess(SqlFunctionExpr node, OraToSnowContext ctx, IssueName issue, params string[] args)
        {
            // A NULL literal keeps the surrounding expression well-formed. The original source
            // text follows it as a block comment.
            SqlExpr errorPlaceholder = Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
            errorPlaceholder = errorPlaceholder.ApplyBlockCommentToSqlNodeRight(
                                        CommonUtils.PrettyPrint(node,
                                        locator: ctx.CurrentFileLocator));
            EwiProcessor.AddEwiDecoration(errorPlaceholder, ctx, issue, CommentPos.After, args);
            return errorPlaceholder;
        }

        /// <summary>
        /// Determines whether the function expression is a collection element access (var(index)).
        /// </summary>
        private bool IsCollectionVariableAccess(SqlFunctionExpr node, OraToSnowContext ctx,
            out OraCustomTypeUsageTransformationUtils.CustomTypeCategory category)
        {
            category = OraCustomTypeUsageTransformationUtils.CustomTypeCategory.UNDEFINED;
            // Only single-argument calls count as element access. Calls with zero or several
            // arguments go to the constructor paths.
            if (node.ArgumentList.Arguments.Count != 1) return false;

            // Decided by the collection kind of the callee expression alone.
            return OraCollectionHelper.TryGetCollectionVariableCategory(node.Name, ctx, out _, out category);
        }

        /// <summary>
        /// Detects a record-typed invocation through a member access that is not
        /// a collection element access.
        /// </summary>
        private bool IsRecordCollectionInvocation(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // Only member-access callees qualify. Plain names are handled by the constructor
            // branches.
            if (node.Name is not SqlMemberAccessExpr)
                return false;

            if (OraCollectionHelper.TryGetCollectionVariableCategory(node.Name, ctx, out _, out _))
                return false;

            return OraRecordsUtils.IsExprRecordOrRowType(node.Name, ctx.SymbolResolver, out _);
        }
    }
}
