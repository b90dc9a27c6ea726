/*
 * Recognises DBMS_UTILITY.FORMAT_ERROR_STACK, FORMAT_ERROR_BACKTRACE and FORMAT_CALL_STACK and
 * rewrites them to SQLERRM. IsFormatErrorCall splits a callee into owner and member, accepting a
 * member-access or semi-structured-access form. It then checks the member against the three names
 * and the owner against the built-in DBMS_UTILITY package, and reports the matched member. Build
 * turns that member into a bare SQLERRM name with an inline issue marker chosen by MarkerFor.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow.BuiltInPackages
{
    internal static class OraDbmsUtilityFormatErrorBuilder
    {
        /// <summary>
        /// Package and member names come from splitting one literal each; Package is taken from the
        /// first array because all three share the same owner.
        /// </summary>
        private static readonly string[] ErrorStackPackageMember = "DBMS_UTILITY.FORMAT_ERROR_STACK".Split('.');
        private static readonly string[] BacktracePackageMember = "DBMS_UTILITY.FORMAT_ERROR_BACKTRACE".Split('.');
        private static readonly string[] CallStackPackageMember = "DBMS_UTILITY.FORMAT_CALL_STACK".Split('.');
        internal static readonly string ErrorStackMember = ErrorStackPackageMember[1];
        internal static readonly string BacktraceMember = BacktracePackageMember[1];
        internal static readonly string CallStackMember = CallStackPackageMember[1];
        private static readonly string Package = ErrorStackPackageMember[0];

        internal static bool IsFormatErrorMember(string member)
        {
            // Null returns false instead of throwing, and case is ignored, so "format_call_stack"
            // matches.
            return member != null
                   && (member.Equals(ErrorStackMember, StringComparison.OrdinalIgnoreCase)
                       || member.Equals(BacktraceMember, StringComparison.OrdinalIgnoreCase)
                       || member.Equals(CallStackMember, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Same as IsFormatErrorMember but excludes FORMAT_ERROR_STACK.
        /// </summary>
        internal static bool IsBacktraceOrCallStackMember(string member)
        {
            return member != null
                   && (member.Equals(BacktraceMember, StringComparison.OrdinalIgnoreCase)
                       || member.Equals(CallStackMember, StringComparison.OrdinalIgnoreCase));
        }

        internal static bool IsDbmsUtility(IOraBuiltInPackageUtils utils, string ownerFullName, OraToSnowContext ctx)
        {
            var builtInOwner = utils.GetBuiltInPackageName(ownerFullName);
            // Both the name match and the built-in check must hold for this context.
            return builtInOwner.Equals(Package, StringComparison.OrdinalIgnoreCase)
                   && utils.IsBuiltInPkg(builtInOwner, ctx);
        }

        internal static bool IsFormatErrorCall(SqlExpr callee, IOraBuiltInPackageUtils utils,
            OraToSnowContext ctx, out string memberName)
        {
            // Set before any early return so every false result leaves an empty, non-null name.
            memberName = string.Empty;
            // The checks short-circuit in order, so owner resolution runs only after the member
            // name matched.
            if (!TryGetQualifiedParts(callee, out var ownerName, out var member)
                || !IsFormatErrorMember(member)
                || !IsDbmsUtility(utils, ownerName, ctx))
            {
                return false;
            }

            memberName = member;
            return true;
        }

        internal static SqlExpr Build(string memberName, IEwiProcessor ewi, OraToSnowContext ctx)
        {
            var sqlerrm = SqlEmit.Instance.SingleNameExpr((SqlIdent)"SQLERRM");
            // Every member yields the same SQLERRM expression; only the marker and its argument
            // record which function was replaced.
            ewi.AddEwiDecoration(sqlerrm, ctx, MarkerFor(memberName), CommentPos.Inline, memberName);
            return sqlerrm;
        }

        private static bool TryGetQualifiedParts(SqlExpr callee, out string ownerName, out string memberName)
        {
            switch (callee)
            {
                case SqlMemberAccessExpr memberAccess:
                    // For DBMS_UTILITY.FORMAT_CALL_STACK the owner is DBMS_UTILITY and the member
                    // FORMAT_CALL_STACK.
                    ownerName = memberAccess.GetOwnerName(NameFormat.FullNameWithoutQuotes);
                    memberName = memberAccess.Member.GetName(NameFormat.FullNameWithoutQuotes);
                    return true;
                case SfSemiStructuredAccessExpression semiStructured:
                {
                    memberName = semiStructured.MemberName.GetName(NameFormat.FullNameWithoutQuotes);
                    // The member name is always filled here; success depends on whether the base
                    // expression yields a name.
                    return semiStructured.Expression.TryGetName(NameFormat.FullNameWithoutQuotes, out ownerName);
                }
                default:
                    ownerName = string.Empty;
                    memberName = string.Empty;
                    return false;
            }
        }

        private static IssueName MarkerFor(string memberName)
        {
            // FORMAT_ERROR_STACK gets its own marker; any other member, in practice backtrace or
            // call stack, gets the shared one.
            return memberName.Equals(ErrorStackMember, StringComparison.OrdinalIgnoreCase)
                ? IssueName.MSCEWI_DbmsUtilityFormatErrorStackToSqlerrm
                : IssueName.MSCEWI_DbmsUtilityFormatErrorBacktraceCallStackToCurrentStackTrace;
        }
    }
}
