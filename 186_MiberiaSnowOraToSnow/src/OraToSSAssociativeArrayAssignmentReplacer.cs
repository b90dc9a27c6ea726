using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using Miberia.Snow.OraToSnow.Utilities;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Assignment-shape rewrite (SCPriority 10) for Oracle associative arrays.
    /// Translates the <c>OraAssignmentRewrite</c> decoration of an assignment into
    /// the matching Snow <c>OBJECT_INSERT</c> assignment of the whole collection.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSAssociativeArrayAssignmentReplacer
        : OraToSSSingleReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext>
    {
        /// <summary>
        /// Runs at the same priority as the collection DELETE replacer, so both are offered whole
        /// assignment statements in the same pass.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.High;
        protected override bool CustomIsApplicable(OraPlAssignmentStatement node, OraToSnowContext context)
        {
            // Applicability rests only on the decoration recorded for this node; an assignment
            // with no rewrite decoration is never touched.
            var rewrite = OraDecorations.GetAssignmentRewrite(node, context.ItemInstance);
            return rewrite != null && rewrite.IsAssociativeWrite;
        }

        /// <summary>
        /// Builds the specialized Snow replacement for an
        /// <see cref="OraAssignmentRewriteKind.IndexByRecordField"/> assignment
        /// (<c>emps_(k).ename := 'X'</c>).  Returns <c>true</c> with
        /// <paramref name="result"/> set when the rewrite succeeds, and <c>false</c>
        /// when the node is not the indexed-field shape or the rewrite cannot be built.
        /// </summary>
        internal static bool TryBuildIndexByRecordFieldAssign(
            OraPlAssignmentStatement node,
            OraToSnowContext ctx,
            out SqlStat result)
        {
            // Cleared first so every false return leaves the caller with a null result.
            result = null;

            var rewrite = OraDecorations.GetAssignmentRewrite(node, ctx.ItemInstance);
            // Only the indexed record-field shape is handled here; any other rewrite kind returns
            // false even if it is an associative write.
            if (rewrite == null || rewrite.Kind != OraAssignmentRewriteKind.IndexByRecordField)
            {
                return false;
            }

            result = BuildAssign(node, ctx, rewrite);
            // BuildAssign returns null when keys or value cannot be resolved, so that failure also
            // reports false.
            return result != null;
        }

        protected override SqlStat NewNode(OraPlAssignmentStatement node, OraToSnowContext ctx)
        {
            var rewrite = OraDecorations.GetAssignmentRewrite(node, ctx.ItemInstance);

            // Rechecked here because the decoration is looked up again and may not match what the
            // applicability check saw; returning the node unchanged leaves the assignment as
            // written.
            if (rewrite == null || !rewrite.IsAssociativeWrite)
            {
                return node;
            }

            var result = BuildAssign(node, ctx, rewrite);

            // A failed build keeps the original Oracle assignment rather than emitting a partial
            // rewrite.
            if (result == null)
            {
                return node;
            }

            // The nested map rewrite only approximates the source semantics, so the output is
            // flagged with an approximation issue.
            if (rewrite.Kind == OraAssignmentRewriteKind.NestedRecordMap)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.APPROXIMATION);
            }

            return result;
        }

        /// <summary>
        /// Resolves the value expression for a write, running it through the hoisted
        /// collection's storage-domain enforcer when a store domain is recorded.
        /// Returns <c>false</c> when the original node is not a compound or the store
        /// domains do not resolve to exactly one.  Nodes with no recorded store domain
        /// keep the original expression unchanged.
        /// </summary>
        private static bool TryEnforceStoreDomain(OraPlAssignmentStatement node, OraToSnowContext ctx, out SqlExpr value)
        {
            // Defaults to the untouched expression so the "no store domain" path can return true
            // with a usable value.
            value = node.Expression;

            // Domain lookup is keyed on the original compound node; without one the write cannot
            // be checked and the whole rewrite is abandoned.
            if (ctx.OriginalNode is not ICompound compound)
            {
                return false;
            }

            if (!OraPackageTypeDomainEnforcer.HasStoreDomains(compound, ctx.ItemInstance))
            {
                // No recorded store domain means nothing to enforce, which counts as success.
                return true;
            }

            // Zero or several domains are treated alike: an ambiguous domain cannot be enforced,
            // so the rewrite is refused.
            if (!OraPackageTypeDomainEnforcer.TryGetStoreDomains(compound, ctx.ItemInstance, out var domains)
                || domains.Count != 1)
            {
                return false;
            }

            value = OraPackageTypeDomainEnforcer.Enforce(node.Expression, domains[0]);
            return true;
        }

        /// <summary>
        /// Builds the replacement Snow expression for an assignment shape that
        /// matched an <see cref="OraAssignmentRewrite"/>.  Returns <c>null</c>
        /// when the keys or the value cannot be resolved.
        /// </summary>
        private static SqlStat BuildAssign(
            OraPlAssignmentStatement node,
            OraToSnowContext ctx,
            OraAssignmentRewrite rewrite)
        {
            // Keys are resolved before the value, and either failing returns null so the caller
            // keeps the original node.
            if (!TryBuildKeyArgs(rewrite, node, ctx, out var keyArg, out var insertKeyArg)
                || !TryEnforceStoreDomain(node, ctx, out var value))
            {
                return null;
            }

            SqlExpr rhs;

            switch (rewrite.Kind)
            {
                case OraAssignmentRewriteKind.IndexByRecordField:
                    // emps_(k).ename := 'X' →
                    //   emps_ = OBJECT_INSERT(
                    //             emps_,
                    //             k,
                    //             OBJECT_INSERT(COALESCE(emps_(k), <defaults>), 'ENAME', 'X'));
                    // When the element record's fields are known, the missing row starts
                    // from an object of their defaults and the value is typed to the field.
                    SqlExpr elementFallback = null;
                    // Stays null when the field is unknown, in which case the value is built
                    // without a field type.
                    SqlDataType fieldType = null;

                    if (OraBuiltInDescribeTypeCatalog.TryGetCollectionElementFields(
                        ctx.SymbolResolver,
                        rewrite.CollectionName,
                        out var elementFields))
                    {
                        // Defaults are built from all element fields, so a row created by this
                        // write carries every field, not just the one assigned.
                        elementFallback = OraBuiltInDescribeTypeCatalog.BuildDefaultsObjectConstruct(elementFields);

                        if (OraBuiltInDescribeTypeCatalog.TryGetCollectionElementField(
                            ctx.SymbolResolver,
                            rewrite.CollectionName,
                            rewrite.ElementRecordFieldName,
                            out var elementField))
                        {
                            fieldType = elementField.BuildDataType();
                        }
                    }

                    rhs = BuildIndexByRecordFieldInsert(
                        rewrite.CollectionName,
                        keyArg,
                        insertKeyArg,
                        rewrite.ElementRecordFieldName,
                        OraCollectionExpressionBuilder.BuildTypedSemiStructuredValue(value, fieldType),
                        elementFallback,
                        ctx.CurrentItem.SourceBuilder);
                    break;

                case OraAssignmentRewriteKind.NestedRecordMap:
                    // emps_(k)(m) := 1 →
                    //   emps_ = OBJECT_INSERT(emps_, 'FIELD', OBJECT_INSERT(<field map>, k, 1))
                    // The inner map is updated first, then written back into the collection.
                    SqlExpr rowPath = OraCollectionHelper.BuildRecordFieldMapAccess(
                        rewrite.CollectionName,
                        rewrite.RecordFieldName);

                    // The inner map is rebuilt first and then used as the value of the outer
                    // insert under the record field name.
                    SqlExpr mapWritePath = OraCollectionExpressionBuilder.BuildCoalescedObjectInsert(
                        rowPath,
                        keyArg,
                        OraCollectionExpressionBuilder.BuildProtectedSemiStructuredValue(value));
                    SqlExpr typedMapWritePath =
                        OraCollectionExpressionBuilder.BuildCoalescedObjectInsert(
                            BaseReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext>.Sql.SingleNameExpr(rewrite.CollectionName),
                            BaseReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext>.Sql.LiteralExpr(
                                BaseReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext>.Sql.Literal(rewrite.RecordFieldName)),
                            mapWritePath);
                    // Both the outer and inner expressions are passed so the nested rebuild can be
                    // laid out across lines.
                    OraCollectionExpressionBuilder.FormatNestedRebuild(
                        ctx.CurrentItem.SourceBuilder,
                        typedMapWritePath,
                        mapWritePath);
                    rhs = typedMapWritePath;
                    break;

                default:
                    //   emps_ = OBJECT_INSERT(emps_, k, 100)
                    rhs = OraCollectionExpressionBuilder.BuildCoalescedObjectInsert(
                        BaseReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext>.Sql.SingleNameExpr(rewrite.CollectionName),
                        keyArg,
                        OraCollectionExpressionBuilder.BuildProtectedSemiStructuredValue(value));
                    break;
            }

            var result = BaseReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext>.Sf.AssignStat(
                BaseReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext>.Sql.SimpleName(rewrite.CollectionName),
                rhs);

            // Decorations from the Oracle target move onto the new statement so later passes and
            // issue markers still see them.
            if (node.AssigmentTarget is OraPlExpressionTarget exprTarget && exprTarget.Expr != null)
            {
                ctx.CurrentItem.SourceBuilder.CopyDecorations(result, exprTarget.Expr);
            }

            return result;
        }

        /// <summary>
        /// Specialized TYPE-3 emit: <c>emps_(k).ENAME := 'X'</c> becomes
        /// <c>OBJECT_INSERT(emps_, k, OBJECT_INSERT(COALESCE(emps_(k), {}), 'ENAME', 'X'))</c>.
        /// When no element fallback is given, an empty <c>OBJECT_CONSTRUCT()</c> is used.
        /// </summary>
        private static SqlExpr BuildIndexByRecordFieldInsert(
            string collectionName,
            SqlExpr getKeyArg,
            SqlExpr insertKeyArg,
            string elementRecordFieldName,
            SqlExpr valueExpr,
            SqlExpr elementFallback,
            IDecorable decorable)
        {
            // Inner GET reads the current row object from the Oracle subscript:
            //   GET(emps_, k)
            SqlExpr currentElement = OraCollectionExpressionBuilder.CastToObject(
                OraCollectionExpressionBuilder.BuildAssociativeGet(
                    collectionName,
                    getKeyArg));

            // Inner insert writes the named record field:
            //   OBJECT_INSERT(GET(emps_, k), 'ENAME', 'X')
            var fieldLit = BaseReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext>.Sql.LiteralExpr(
                BaseReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext>.Sql.Literal(elementRecordFieldName));

            // With no known element fields, a missing row starts as an empty object, so only the
            // assigned field exists afterwards.
            SqlExpr fallback = elementFallback
                ?? BaseReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext>.Sql.FunctionExpr(
                    BaseReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext>.Sql.SingleNameExpr("OBJECT_CONSTRUCT"));

            SqlExpr putExpr = OraCollectionExpressionBuilder.BuildCoalescedObjectInsert(
                currentElement,
                fieldLit,
                valueExpr,
                fallback);

            // Outer insert writes the row object back into the collection -- emitted as
            //   OBJECT_INSERT(emps_, k, OBJECT_INSERT(GET(...), 'ENAME', 'X'))
            // so setting emps_(k).ename on a previously absent key creates the row object.
            SqlExpr rebuiltCollection = OraCollectionExpressionBuilder.BuildCoalescedObjectInsert(
                BaseReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext>.Sql.SingleNameExpr(collectionName),
                insertKeyArg,
                putExpr);
            // Formatting needs both levels so the inner put and the outer rebuild are laid out
            // together.
            OraCollectionExpressionBuilder.FormatNestedRebuild(
                decorable,
                rebuiltCollection,
                putExpr);

            return rebuiltCollection;
        }

        private static bool TryBuildKeyArgs(
            OraAssignmentRewrite rewrite,
            OraPlAssignmentStatement node,
            OraToSnowContext ctx,
            out SqlExpr keyArg,
            out SqlExpr insertKeyArg)
        {
            keyArg = null;
            insertKeyArg = null;

            // A literal or bind key is rebuilt from the stored rewrite data, and each use gets its
            // own fresh node rather than sharing one instance.
            if (rewrite.HasLiteralKey || rewrite.HasBindKey)
            {
                keyArg = BuildStoredKeyArg(rewrite);
                insertKeyArg = BuildStoredKeyArg(rewrite);
                return true;
            }

            // Otherwise the key has to be recovered from the assignment target itself.
            if (!TryGetCurrentKeyExpr(node, ctx, out SqlExpr keyExpr))
            {
                return false;
            }

            keyArg = OraCollectionHelper.BuildAssociativeKeyArg(
                AssociativeObjectKey.Expression(keyExpr, rewrite.IntegerIndexKind));

            // The record-field write uses the key twice (GET and OBJECT_INSERT), so the
            // insert gets its own copy of a function-shaped key.
            if (rewrite.Kind == OraAssignmentRewriteKind.IndexByRecordField)
            {
                // Only function-shaped keys are copied; other key nodes are shared between the GET
                // and the insert.
                if (keyArg is SqlFunctionExpr keyFunction)
                {
                    insertKeyArg = keyFunction.Copy(null, null, ctx);
                }
                else
                {
                    insertKeyArg = keyArg;
                }
            }
            else
            {
                // Non record-field kinds use the key once, so no copy is needed.
                insertKeyArg = keyArg;
            }

            return true;
        }

        private static SqlExpr BuildStoredKeyArg(OraAssignmentRewrite rewrite)
        {
            if (rewrite.HasLiteralKey)
            {
                // Literal keys never carry an integer index kind, unlike expression and bind keys.
                return OraCollectionHelper.BuildAssociativeKeyArg(
                    AssociativeObjectKey.Literal(rewrite.KeyLiteral, AssociativeIntegerIndexKind.None));
            }

            return OraCollectionHelper.BuildAssociativeKeyArg(
                AssociativeObjectKey.Expression(
                BaseReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext>.Sql.HostParameterName(
                    BaseReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext>.Sql.SingleNameExpr(rewrite.KeyBindName)),
                    rewrite.IntegerIndexKind));
        }

        private static bool TryGetCurrentKeyExpr(
            OraPlAssignmentStatement node,
            OraToSnowContext ctx,
            out SqlExpr keyExpr)
        {
            keyExpr = null;

            SqlExpr target = node.AssigmentTarget is OraPlExpressionTarget exprTarget
                ? exprTarget.Expr
                : null;

            if (target == null)
            {
                return false;
            }

            SqlExpr getExpr = target;
            // For a record-field write the key sits on the owning element access, so the search
            // moves from the field access to its owner.
            if (OraCollectionHelper.TryGetElementRecordFieldOwner(target, out var owner, out _)
                && owner != null)
            {
                getExpr = owner;
            }

            if (getExpr is not SqlFunctionExpr getFn)
            {
                return false;
            }

            // The symbol-aware element access is tried first; the plain two-argument GET shape
            // below is the fallback.
            if (OraCollectionHelper.TryGetAssociativeElementAccess(
                getFn,
                ctx.SymbolResolver,
                out _,
                out AssociativeObjectKey elementKey,
                out _)
                && elementKey.KeyExpression != null)
            {
                keyExpr = elementKey.KeyExpression;
                return true;
            }

            // Associative arrays -- GET(target, key)
            if (getFn.ArgumentList.Arguments.Count == 2 && IsGet(getFn))
            {
                // The second GET argument is the key; a missing expression there means the key
                // cannot be recovered.
                SqlExpr keyArg = FunctionArgumentUtils.GetExpression(getFn.ArgumentList.Arguments[1]);

                if (keyArg == null)
                {
                    return false;
                }

                // A TO_VARCHAR wrapper is removed so the key is not wrapped a second time when the
                // key argument is rebuilt.
                keyExpr = UnwrapToVarchar(keyArg);
                return true;
            }

            return false;
        }

        private static bool IsGet(SqlFunctionExpr node)
        {
            string name = FunctionArgumentUtils.GetFunctionName(node, NameFormat.NotFormated);

            // A name taken from the node's own SQL name wins over the helper's result.
            if (node.Name is ISqlName sqlName)
            {
                name = sqlName.GetName(NameFormat.NotFormated);
            }

            return string.Equals(name, "GET", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Peels a single-argument <c>TO_VARCHAR</c> wrapper off a <c>GET</c> key so the
        /// rebuilt <c>OBJECT_INSERT</c> uses the bare key expression.
        /// </summary>
        private static SqlExpr UnwrapToVarchar(SqlExpr keyExpr)
        {
            // Only a single-argument call is unwrapped; any other shape keeps the key as is.
            if (keyExpr is SqlFunctionExpr fn
                && fn.ArgumentList.Arguments.Count == 1)
            {
                var inner = Miberia.Snow.Common.FunctionArgumentUtils.GetExpression(fn.ArgumentList.Arguments[0]);

                if (inner != null)
                {
                    string name = Miberia.Snow.Common.FunctionArgumentUtils.GetFunctionName(fn, NameFormat.NotFormated);

                    if (fn.Name is ISqlName sqlName)
                    {
                        name = sqlName.GetName(NameFormat.NotFormated);
                    }

                    if (string.Equals(name, "TO_VARCHAR", StringComparison.OrdinalIgnoreCase))
                    {
                        return inner;
                    }
                }
            }

            return keyExpr;
        }
    }
}
