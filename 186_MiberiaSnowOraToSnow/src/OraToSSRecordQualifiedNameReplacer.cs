/*
 * Rewrites Oracle member accesses of the form owner.member on records, objects and collection
 * elements into target expressions, as an extensible AST delegate exported under "Ora->Snow".
 * CustomIsApplicable decides which accesses to take, and NewNode builds the replacement from the
 * same kinds of owner. Nodes tagged as ambiguous function-scalar record members are left unchanged
 * and get an issue decoration. Collection-element fields become a GET-style lookup by field key,
 * which may be null-decoded and cast. Other accesses become member or semi-structured accesses.
 * The private helpers all match field names by comparing RecordObjectKeyLiteral forms ordinally.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using Miberia.Snow.OraToSnow.Utilities;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSRecordQualifiedNameReplacer : OraToSSSingleReplaceAstDelegate<SqlMemberAccessExpr, SqlExpr, OraToSnowContext>
    {
        /// <summary>
        /// Same priority value as the record type definition replacer.
        /// </summary>
        public override PriorityLevel SCPriority => (PriorityLevel)(-10);

        protected override bool CustomIsApplicable(SqlMemberAccessExpr node, OraToSnowContext context)
        {
            // Assignment targets are never rewritten here. IsAssignmentLhs looks at the nearest
            // ancestor that is either an expression target or an assignment statement, and only a
            // target found first counts.
            if (IsAssignmentLhs(context))
            {
                return false;
            }

            // OraAmbiguousFunctionScalarRecordMember marks the first [word] of
            // "get_P(args)[WORD]" as the field name of a function-call result.
            // Snowflake's bracket-index operator cannot apply to a function-call
            // expression, so short-circuit before the symbol-resolver-based check
            // (which can otherwise mistakenly classify [WORD] as a structured-type
            // member column when the type-name index also contains WORD).
            if (OraDecorations.IsAmbiguousFunctionScalarRecordMember(node, context.ItemInstance))
            {
                return true;
            }

            // This check comes after the ambiguous-member check, so the ambiguous tag wins even
            // when an avoid-transformation decoration is also present.
            if (OraDecorations.GetDecorationAvoidMemberAccessTransformation(node, context.ItemInstance))
            {
                return false;
            }

            // Collection-element field access is taken only outside SQL DML. Inside DML the node
            // falls through to the object-like test below.
            if (!IsInsideSqlDml(context) && (IsCollectionElementFieldOwner(node.Owner) || IsRecordCollectionElementField(node, context)))
            {
                return true;
            }

            // Object-like access is rejected when any ancestor function call names a collection
            // variable or a record or row-typed expression.
            return OraRecordsUtils.IsObjectLikeMemberAccess(node, context.SymbolResolver, out _) &&
                !IsInsideCustomTypeAccess(node, context);
        }

        protected override SqlExpr NewNode(SqlMemberAccessExpr node, OraToSnowContext ctx)
        {
            // The node comes back unchanged. The OraRecordFieldAccessInSqlDml issue is added
            // unless an enclosing declare section already carries the ambiguous assignment
            // diagnostic.
            if (OraDecorations.IsAmbiguousFunctionScalarRecordMember(node, ctx.ItemInstance))
            {
                var enclosingAssignmentDeclare = ctx.GetParents()
                    .FirstOfType<OraPlProcedureDeclareSectionBody>(ctx);

                if (enclosingAssignmentDeclare is null ||
                    !OraDecorations.HasAmbiguousFunctionScalarRecordAssignmentDiagnostic(
                        enclosingAssignmentDeclare, ctx.ItemInstance))
                {
                    EwiProcessor.AddEwiDecoration(
                        node,
                        ctx,
                        Issues.IssueName.OraRecordFieldAccessInSqlDml,
                        args: new[] { node.GetName(NameFormat.Original) });
                }
                return node;
            }

            // The original spelling keeps any quotes, which StructuredObjectMemberName checks for.
            var memberName = node.Member.GetName(NameFormat.Original);
            SqlExpr built;

            // This branch is wider than IsCollectionElementFieldOwner: any function-call owner
            // takes it, not only GET calls and array-access host parameters.
            if (IsCollectionElementFieldOwner(node.Owner) || node.Owner is SqlFunctionExpr)
            {
                built = OraCollectionExpressionBuilder.BuildGet(node.Owner, Sql.LiteralExpr(ElementFieldKey(node, ctx, memberName)));

                // The null decode applies only when the collection is an aggregate bulk-collect
                // target.
                if (ShouldDecodeJsonNull(ctx))
                {
                    built = OraCollectionExpressionBuilder.DecodeJsonNullToSqlNull(built);
                }

                // When the DESCRIBE catalog knows the element field, the lookup is cast to that
                // field's data type.
                if (TryGetDescribeElementField(node, ctx, memberName, out var field))
                {
                    built = Sql.ExplicitCast(built, field.BuildDataType());
                }
            }
            else
            {
                var memberNode = StructuredObjectMemberName(node, ctx, memberName);

                // Inside a cursor FOR loop, a field of the loop iterator keeps a plain member
                // access on the owner. Every other owner is wrapped with Sql.HostParameterName and
                // passed to Sf.SemiStructuredAccessExpression.
                if (IsCursorForLoopRecordField(node, ctx))
                {
                    built = Sql.MemberAccessExpr(node.Owner, memberNode);
                }
                else
                {
                    built = Sf.SemiStructuredAccessExpression(Sql.HostParameterName(node.Owner), memberNode);
                }
            }

            // Every non-ambiguous result goes through TypedSlotRead when the original node is an
            // ICompound.
            if (ctx.OriginalNode is ICompound original)
            {
                built = OraPackageTypeDomainEnforcer.TypedSlotRead(built, original, ctx.ItemInstance);
            }

            return built;
        }

        /// <summary>
        /// This inspects ctx.OriginalNode rather than the node argument, so it depends on the shape
        /// of the access before transformation.
        /// </summary>
        private static bool ShouldDecodeJsonNull(OraToSnowContext ctx)
        {
            if (ctx.OriginalNode is not SqlMemberAccessExpr { Owner: SqlFunctionExpr call })
            {
                return false;
            }

            if (!OraCollectionHelper.TryGetCollectionVariableCategory(
                    OraCollectionHelper.UnwrapHostName(call.Name), ctx, out var collectionName,
                    out _))
            {
                return false;
            }

            // A null BulkCollectIntoTargets makes this false.
            return ctx.BulkCollectIntoTargets?.IsAggregateTarget(collectionName) == true;
        }

        /// <summary>
        /// Prefers the structured type's declared element name whose key literal matches the
        /// source's key literal, so the declared spelling is used.
        /// </summary>
        private static SqlSimpleName StructuredObjectMemberName(SqlMemberAccessExpr memberAccess, OraToSnowContext ctx, string rawName)
        {
            if (OraRecordsUtils.IsObjectLikeMemberAccess(memberAccess, ctx.SymbolResolver, out var exprType)
                && exprType is SqlStructuredCustomSymbolType structuredType)
            {
                var sourceKey = OraCollectionHelper.RecordObjectKeyLiteral(rawName);

                var canonicalMemberName = structuredType.TypeElementNameList
                    .FirstOrDefault(name => string.Equals(
                        OraCollectionHelper.RecordObjectKeyLiteral(name),
                        sourceKey,
                        System.StringComparison.Ordinal));

                if (canonicalMemberName is not null)
                {
                    return Sql.SimpleName(canonicalMemberName);
                }
            }

            // Fallback for unstructured types or no match. For example, raw emp_id becomes EMP_ID,
            // while a name starting with a double quote goes through RecordObjectAccessor instead.
            var targetName = rawName.ToUpperInvariant();

            if (rawName.StartsWith('\"'))
            {
                targetName = OraCollectionHelper.RecordObjectAccessor(rawName);
            }

            return Sql.SimpleName(targetName);
        }

        /// <summary>
        /// When the owning call names a record collection with a field whose key literal matches,
        /// that declared field's structured key is used. Otherwise the raw name's key literal is
        /// used.
        /// </summary>
        private static string ElementFieldKey(SqlMemberAccessExpr member, OraToSnowContext ctx, string rawName)
        {
            if (member.Owner is SqlFunctionExpr ownerCall &&
                OraCollectionHelper.TryGetCollectionVariableCategory(
                    OraCollectionHelper.UnwrapHostName(ownerCall.Name), ctx, out var collectionName, out _) &&
                OraCollectionHelper.TryGetRecordCollectionFieldNames(ctx.SymbolResolver, collectionName, out var fieldNames))
            {
                var sourceKey = OraCollectionHelper.RecordObjectKeyLiteral(rawName);
                var matched = fieldNames.FirstOrDefault(
                    name => string.Equals(
                        OraCollectionHelper.RecordObjectKeyLiteral(name), sourceKey, System.StringComparison.Ordinal));

                if (matched is not null)
                {
                    return OraRecordsUtils.GetStructuredObjectFieldKey(matched);
                }
            }

            return OraCollectionHelper.RecordObjectKeyLiteral(rawName);
        }

        private static bool TryGetDescribeElementField(
            SqlMemberAccessExpr member,
            OraToSnowContext ctx,
            string rawName,
            [NotNullWhen(true)] out OraBuiltInDescribeField? field)
        {
            field = null;

            if (member.Owner is not SqlFunctionExpr ownerCall)
            {
                return false;
            }

            // Candidate names are tried in order, call name first and then first argument, and the
            // first catalog hit wins.
            foreach (var collectionName in ElementOwnerCollectionNames(ownerCall))
            {
                if (OraBuiltInDescribeTypeCatalog.TryGetCollectionElementField(ctx.SymbolResolver, collectionName, rawName, out field))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Yields zero, one or two names. For owner f(x) it yields "f" and then "x", provided each
        /// unwraps to an ISqlName.
        /// </summary>
        private static IEnumerable<string> ElementOwnerCollectionNames(SqlFunctionExpr ownerCall)
        {
            if (OraCollectionHelper.UnwrapHostName(ownerCall.Name) is ISqlName callName)
            {
                yield return callName.GetName(NameFormat.Original);
            }

            if (ownerCall.ArgumentList.Arguments.Count > 0 &&
                ownerCall.ArgumentList.Arguments[0] is SqlArgument { Expr: var firstArg } &&
                OraCollectionHelper.UnwrapHostName(firstArg) is ISqlName firstArgName)
            {
                yield return firstArgName.GetName(NameFormat.Original);
            }
        }

        /// <summary>
        /// Uses the same ordinal key-literal comparison as ElementFieldKey but only reports whether
        /// a match exists.
        /// </summary>
        private static bool IsRecordCollectionElementField(SqlMemberAccessExpr member, OraToSnowContext ctx)
        {
            if (member.Owner is not SqlFunctionExpr call)
            {
                return false;
            }

            var ownerName = OraCollectionHelper.UnwrapHostName(call.Name);

            if (!OraCollectionHelper.TryGetCollectionVariableCategory(
                    ownerName, ctx, out var collectionName, out _)
                || !OraCollectionHelper.TryGetRecordCollectionFieldNames(
                    ctx.SymbolResolver, collectionName, out var fieldNames))
            {
                return false;
            }

            return fieldNames.Any(name => string.Equals(
                OraCollectionHelper.RecordObjectKeyLiteral(name),
                OraCollectionHelper.RecordObjectKeyLiteral(member.Member.GetName(NameFormat.Original)),
                System.StringComparison.Ordinal));
        }

        private static bool IsInsideCustomTypeAccess(SqlMemberAccessExpr node, OraToSnowContext ctx)
        {
            foreach (var ancestor in ctx.GetParents())
            {
                // The ReferenceEquals guard skips the node itself. Any other function-call
                // ancestor over a collection variable or a record or row-typed name counts.
                if (ancestor is SqlFunctionExpr sqlFunction && !ReferenceEquals(sqlFunction, node) &&
                    (OraCollectionHelper.TryGetCollectionVariableCategory(
                         sqlFunction.Name, ctx, out _, out _) ||
                     OraRecordsUtils.IsExprRecordOrRowType(sqlFunction.Name, ctx.SymbolResolver, out _)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Whichever of DML or assignment statement is nearer wins, so an assignment nested inside
        /// DML is not treated as being inside DML.
        /// </summary>
        private static bool IsInsideSqlDml(OraToSnowContext ctx) =>
            ctx.GetParents().FirstOrDefault(ctx, (_, ancestor) =>
                ancestor is ISqlDml || ancestor is OraPlAssignmentStatement) is ISqlDml;

        private static bool IsAssignmentLhs(OraToSnowContext ctx) =>
            ctx.GetParents().FirstOrDefault(ctx, (_, ancestor) =>
                ancestor is OraPlExpressionTarget || ancestor is OraPlAssignmentStatement) is OraPlExpressionTarget;

        /// <summary>
        /// The GET comparison uses the routine-format name and ignores case.
        /// </summary>
        private static bool IsCollectionElementFieldOwner(SqlExpr owner) =>
            (owner is SqlFunctionExpr { Name: ISqlName ownerName } &&
             string.Equals(ownerName.GetName(NameFormat.AsRoutine), "GET", System.StringComparison.OrdinalIgnoreCase)) ||
            (owner is SqlHostParameterName { Identifier: SqlArrayAccess });

        private static bool IsCursorForLoopRecordField(SqlMemberAccessExpr node, OraToSnowContext ctx)
        {
            // All of the following are required: an owner name, a non-empty iterator name in the
            // context, a cursor FOR loop ancestor, and a case-insensitive match between the owner
            // name and the iterator name.
            if (node.Owner is ISqlName ownerName &&
                !string.IsNullOrEmpty(ctx.ForLoopIteratorName))
            {
                var ancestors = ctx.GetParents();
                var isCursorLoopContext = ancestors
                    .Any(ctx, (_, ancestor) => ancestor is OraPlCursorForLoop);

                return isCursorLoopContext &&
                       ownerName.GetName(NameFormat.Original)
                           .Equals(ctx.ForLoopIteratorName, System.StringComparison.OrdinalIgnoreCase);
            }

            return false;
        }
    }
}
