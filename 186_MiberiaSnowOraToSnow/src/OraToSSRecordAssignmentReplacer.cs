/*
 * Turns a PL assignment to a record member, such as rec.field := value, into an assignment of the
 * whole record variable from an object-insert call that sets the member key to the new value.
 * CustomIsApplicable accepts three kinds of expression target: a typed package-store target with a
 * single domain, a described built-in record field, or an object-like member access. It rejects
 * built-in package custom types unless the target is a described field. NewNode fits the right
 * side to the store domain or the field type, then derives the variable name and member key from
 * the target and builds the statement.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSRecordAssignmentReplacer
        : OraToSSSingleReplaceAstDelegate<OraPlAssignmentStatement, SqlStat, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Default;

        protected override bool CustomIsApplicable(
            OraPlAssignmentStatement node,
            OraToSnowContext context)
        {
            // Only expression targets carry a member expression to rewrite, so any other kind of
            // target is rejected.
            OraPlExpressionTarget assignmentTarget = node.AssigmentTarget as OraPlExpressionTarget;
            if (assignmentTarget == null)
                return false;

            if (OraDecorations.IsAmbiguousFunctionScalarRecordMember(
                    assignmentTarget.Expr,
                    context.ItemInstance))
                return false;

            // The target's type name feeds the built-in package check, and a null type is tested
            // as an empty name.
            SqlSymbolType exprType = OraTypeSolver.Instance.GetType(
                assignmentTarget.Expr,
                key => context.SymbolResolver.GetSymbol(key),
                null,
                false);
            bool isBuiltInPackageValue =
                OraBuiltInPackageUtils.IsBuiltInPackageCustomType(
                    exprType != null ? exprType.Name : string.Empty,
                    context.SymbolResolver);

            // A typed store target needs exactly one store domain and a member access whose owner
            // is a plain name; zero or several domains leave only the other two checks.
            bool isTypedObjectStoreTarget =
                OraPackageTypeDomainEnforcer.TryGetStoreDomains(
                    node,
                    context.ItemInstance,
                    out List<OraPackageTypeDomain> storeDomains)
                && storeDomains.Count == 1
                && assignmentTarget.Expr is SqlMemberAccessExpr typedMemberAccess
                && typedMemberAccess.Owner is ISqlName;

            bool isDescribeStoreTarget = TryGetDescribeStoreField(
                assignmentTarget.Expr,
                context,
                out _);

            // A described built-in field is accepted even when its type is a built-in package
            // custom type, while the other two target kinds are refused in that case.
            return (isTypedObjectStoreTarget
                || isDescribeStoreTarget
                || IsRecordVariable(assignmentTarget.Expr, context))
                && (isDescribeStoreTarget || !isBuiltInPackageValue);
        }

        protected override SqlStat NewNode(OraPlAssignmentStatement node, OraToSnowContext ctx)
        {
            SqlExpr leftSide = (node.AssigmentTarget as OraPlExpressionTarget)!.Expr;
            string leftExprName = GetRecordVariableName(leftSide);
            string accessElementName = GetRecordVariableMemberName(leftSide, ctx);
            SqlExpr rightSide = node.Expression;
            // Domain enforcement takes precedence over the describe cast, so at most one of them
            // adapts the right side, and with neither the right side stays as written.
            if (OraPackageTypeDomainEnforcer.TryGetStoreDomains(
                    ctx.OriginalNode as ICompound,
                    ctx.ItemInstance,
                    out List<OraPackageTypeDomain> storeDomains)
                && storeDomains.Count == 1)
            {
                rightSide = OraPackageTypeDomainEnforcer.Enforce(
                    rightSide,
                    storeDomains[0]);
            }
            else if (TryGetDescribeStoreField(leftSide, ctx, out OraBuiltInDescribeField describeField))
            {
                rightSide = Sql.ExplicitCast(
                    rightSide,
                    describeField.BuildDataType());
            }

            SqlExpr insertedObjValue = HandleRightSide(rightSide, leftExprName, accessElementName);

            var assignStat = Sf.AssignStat(
                Sql.SimpleName((SqlIdent)leftExprName),
                insertedObjValue);
            // Decorations on the original target are copied so that they stay attached to the
            // rewritten statement.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(assignStat, leftSide);
            return assignStat;
        }

        private static bool TryGetDescribeStoreField(
            SqlExpr? target,
            OraToSnowContext context,
            [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out OraBuiltInDescribeField? field)
        {
            field = null;
            // Only owner.member accesses whose owner is a name can be looked up in the describe
            // catalog.
            if (target is not SqlMemberAccessExpr memberAccess
                || memberAccess.Owner is not ISqlName recordName)
            {
                return false;
            }

            return OraBuiltInDescribeTypeCatalog.TryGetRecordField(
                context.SymbolResolver,
                recordName.GetName(NameFormat.Npgsql),
                memberAccess.Member.GetName(NameFormat.DbDescription),
                out field);
        }

        private static SqlExpr HandleRightSide(
            SqlExpr rightSide,
            string leftExprName,
            string accessElementName)
        {
            // With no variable name the value is passed through, as is a bare name on the right
            // when there is no member key. Otherwise, for example, rec.a := 5 becomes an insert of
            // key 'a' with value 5 into rec.
            if (string.IsNullOrEmpty(leftExprName)
                || (rightSide is SqlSingleNameExpr && string.IsNullOrEmpty(accessElementName)))
                return rightSide;

            return OraCollectionExpressionBuilder.BuildObjectInsert(
                Sql.SingleNameExpr((SqlIdent)leftExprName),
                Sql.LiteralExpr(Sql.Literal(accessElementName)),
                rightSide);
        }

        private bool IsRecordVariable(SqlExpr node, OraToSnowContext ctx)
        {
            return node is SqlMemberAccessExpr memberAccess
                   && OraRecordsUtils.IsObjectLikeMemberAccess(
                       memberAccess,
                       ctx.SymbolResolver,
                       out _);
        }

        private string GetRecordVariableName(SqlExpr node)
        {
            // Semi-structured accesses and host parameters are unwrapped recursively until a name
            // expression gives its first part, and any other shape yields an empty string.
            return node switch
            {
                SfSemiStructuredAccessExpression structuredAccess =>
                    GetRecordVariableName(structuredAccess.Expression),
                SqlHostParameterName hostParam => GetRecordVariableName(hostParam.Identifier),
                SqlExprName recordName => recordName.Names.FirstOrDefault(),
                _ => string.Empty
            };
        }

        private string GetRecordVariableMemberName(SqlExpr node, OraToSnowContext ctx)
        {
            // Member access and semi-structured access each produce a key, and any other shape
            // gives an empty key.
            return node switch
            {
                SqlMemberAccessExpr memberAccess => GetMemberKey(memberAccess, ctx),
                SfSemiStructuredAccessExpression structuredAccess =>
                    OraPackageTypeIdentifier.CanonicalLastSegment(
                        structuredAccess.MemberName.GetName(NameFormat.DbDescription)),
                _ => string.Empty
            };
        }

        private string GetMemberKey(SqlMemberAccessExpr memberAccess, OraToSnowContext ctx)
        {
            string memberName = memberAccess.Member.GetName(NameFormat.DbDescription);
            // For a structured owner, the member is matched against the declared element names by
            // comparing key literals ordinally, so a spelling that maps to the same key resolves
            // to the declared field.
            if (OraRecordsUtils.IsObjectLikeMemberAccess(
                    memberAccess,
                    ctx.SymbolResolver,
                    out ISqlSymbolType ownerType)
                && ownerType is SqlStructuredCustomSymbolType structuredOwner)
            {
                string sourceKey = OraCollectionHelper.RecordObjectKeyLiteral(memberName);
                string? field = structuredOwner.TypeElementNameList.FirstOrDefault(name =>
                    string.Equals(
                        OraCollectionHelper.RecordObjectKeyLiteral(name),
                        sourceKey,
                        StringComparison.Ordinal));

                // A matched field uses its structured object key, while no match, or an owner that
                // is not structured, falls back to the canonical last segment of the written
                // member name.
                return field is null
                    ? OraPackageTypeIdentifier.CanonicalLastSegment(memberName)
                    : OraRecordsUtils.GetStructuredObjectFieldKey(field);
            }

            return OraPackageTypeIdentifier.CanonicalLastSegment(memberName);
        }
    }
}
