/*
 * Rewrites procedure calls to the DBMS_SESSION built-in package in one of two ways. A SET_NLS call
 * whose two string-literal arguments name a mapped NLS parameter becomes a decorated ALTER SESSION
 * SET statement carrying the translated format. A member reported as a removed no-op is kept,
 * decorated with its issue and commented out. CustomIsApplicable and NewNode apply the same two
 * checks, and BeforeChildren stops the visitor from descending into the call, so only the
 * replacement built here is produced.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Functions.To_Char;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDbmsSessionProcedureCallReplacer : OraToSSSingleReplaceAstDelegate<OraPlProcedureCall, SqlStat, OraToSnowContext>
    {
        private const string NlsDateFormat = "NLS_DATE_FORMAT";
        private const string NlsTimestampFormat = "NLS_TIMESTAMP_FORMAT";
        private const string NlsTimestampTzFormat = "NLS_TIMESTAMP_TZ_FORMAT";
        private const string DateInputFormat = "DATE_INPUT_FORMAT";
        private const string TimestampInputFormat = "TIMESTAMP_INPUT_FORMAT";

        /// <summary>
        /// Both names come from splitting fixed qualified names once at type load, so
        /// "DBMS_SESSION.FREE_UNUSED_USER_MEMORY" yields Package "DBMS_SESSION".
        /// </summary>
        private static readonly string DbmsSessionPackage = ParseBuiltInPackageName("DBMS_SESSION.FREE_UNUSED_USER_MEMORY").Package;
        private static readonly string SetNls = ParseBuiltInPackageName("DBMS_SESSION.SET_NLS").Member;

        /// <summary>
        /// Both timestamp parameters map to the same target, and lookups ignore case, so
        /// "nls_timestamp_tz_format" also resolves to TIMESTAMP_INPUT_FORMAT.
        /// </summary>
        private static readonly Dictionary<string, string> NlsParameterMappings = new(StringComparer.OrdinalIgnoreCase)
        {
            [NlsDateFormat] = DateInputFormat,
            [NlsTimestampFormat] = TimestampInputFormat,
            [NlsTimestampTzFormat] = TimestampInputFormat
        };

        private readonly IOraBuiltInPackageUtils oraBuiltInPackageUtils;
        /// <summary>
        /// One static instance is shared by every format translation this class performs.
        /// </summary>
        private static readonly OraToCharDateFormatInformation FormatInformation = new();

        [ImportingConstructor]
        public OraDbmsSessionProcedureCallReplacer(IOraBuiltInPackageUtils oraBuiltInPackageUtils)
        {
            this.oraBuiltInPackageUtils = oraBuiltInPackageUtils;
        }

        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override bool CustomIsApplicable(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            // Calls are rejected unless the resolved package equals DBMS_SESSION (ignoring case)
            // and is also recognized as built-in in the current context.
            var packageName = this.oraBuiltInPackageUtils.GetBuiltInPackageName(this.oraBuiltInPackageUtils.GetPackageName(node.Name));
            if (!packageName.Equals(DbmsSessionPackage, StringComparison.OrdinalIgnoreCase) ||
                !this.oraBuiltInPackageUtils.IsBuiltInPkg(packageName, ctx))
            {
                return false;
            }

            // The member is the last dot-separated segment, so "SYS.DBMS_SESSION.SET_NLS" gives
            // "SET_NLS", which is then requalified as "DBMS_SESSION.SET_NLS" whatever prefix was
            // written.
            var methodName = node.Name.GetName(NameFormat.Default).Split('.')[^1];
            var qualifiedMemberName = DbmsSessionPackage + "." + methodName;
            // The delegate applies only when one of the two rewrites in NewNode would succeed, so
            // other DBMS_SESSION members are not claimed here.
            return this.oraBuiltInPackageUtils.TryGetRemovedNoOpBuiltInPackageIssue(qualifiedMemberName, out _) ||
                   TryGetNlsMapping(node, methodName, out _, out _);
        }

        protected override void BeforeChildren(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            base.BeforeChildren(node, ctx);
            // Children are skipped so the arguments are not translated on their own, because
            // NewNode reads their raw literal text.
            ctx.Visitor.SkipChildren();
        }

        protected override SqlStat NewNode(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            var methodName = node.Name.GetName(NameFormat.Default).Split('.')[^1];
            // The SET_NLS mapping is tried before the no-op lookup, so a call that satisfies both
            // becomes an ALTER SESSION and is not commented out.
            if (TryGetNlsMapping(node, methodName, out var parameterName, out var translatedFormat))
            {
                return BuildNlsStatement(parameterName, translatedFormat, ctx);
            }

            var qualifiedMemberName = DbmsSessionPackage + "." + methodName;
            if (!this.oraBuiltInPackageUtils.TryGetRemovedNoOpBuiltInPackageIssue(qualifiedMemberName, out var issueName))
            {
                // Neither rewrite applies here, so the call is returned unchanged.
                return node;
            }

            // The node stays in the output, but it carries the issue decoration and is printed as
            // a comment.
            this.EwiProcessor.AddEwiDecoration(node, ctx, issueName);
            Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, node);
            Decorations.SetHasCommentOutMarker(node, ctx.ItemInstance);
            return node;
        }

        private static (string Package, string Member) ParseBuiltInPackageName(string qualifiedName)
        {
            var separatorIndex = qualifiedName.IndexOf('.');
            // Anything other than exactly one dot with text on both sides yields an empty pair:
            // "A.B.C", ".B" and "A." all fail.
            if (separatorIndex <= 0 || separatorIndex == qualifiedName.Length - 1 || qualifiedName.IndexOf('.', separatorIndex + 1) >= 0)
            {
                return (string.Empty, string.Empty);
            }

            return (qualifiedName.Substring(0, separatorIndex), qualifiedName.Substring(separatorIndex + 1));
        }

        private static bool TryGetNlsMapping(OraPlProcedureCall call, string member, out string parameterName, out string translatedFormat)
        {
            parameterName = string.Empty;
            translatedFormat = string.Empty;

            if (!member.Equals(SetNls, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // SET_NLS takes its value as a quoted literal, so the unescaped second argument must
            // itself be wrapped in quotes. For example, '''DD-MON-YYYY''' unescapes to
            // 'DD-MON-YYYY' and passes, while 'DD-MON-YYYY' unescapes to DD-MON-YYYY and is
            // rejected.
            var parameters = call.ParameterList.Value?.Arguments;
            if (parameters is null ||
                parameters.Count != 2 ||
                !TryGetStringLiteral(parameters[0], out var nlsParameter) ||
                !TryGetStringLiteral(parameters[1], out var quotedFormat) ||
                quotedFormat is null ||
                quotedFormat.Length < 2 ||
                quotedFormat[0] != '\'' ||
                quotedFormat[^1] != '\'' ||
                !NlsParameterMappings.TryGetValue(nlsParameter, out var mappedParameter))
            {
                return false;
            }

            parameterName = mappedParameter;
            // The inner quotes are stripped and the text uppercased, so 'yyyy-mm-dd' becomes
            // YYYY-MM-DD before the format transformation.
            var sourceFormat = quotedFormat[1..^1].ToUpperInvariant();
            translatedFormat = FormatTransformer.TransformFormat(sourceFormat, FormatInformation, false);
            return true;
        }

        private static bool TryGetStringLiteral(SqlArgumentBase argument, out string text)
        {
            text = string.Empty;
            if (FunctionArgumentUtils.GetExpression(argument) is not SqlLiteralExpr literalExpression ||
                literalExpression.Literal is not { Kind: LiteralKind.String or LiteralKind.NString or LiteralKind.NlString })
            {
                return false;
            }

            var rawText = literalExpression.Literal.Text;
            // An N'...' literal has a one-character prefix, so the opening quote is looked for at
            // index 1 instead of 0.
            var prefixLength = rawText.StartsWith("N'", StringComparison.OrdinalIgnoreCase) ? 1 : 0;
            // At least an opening and a closing quote must follow the prefix, so "''" passes and
            // yields empty text, while "'" fails.
            if (rawText.Length <= prefixLength + 1 || rawText[prefixLength] != '\'' || rawText[^1] != '\'')
            {
                return false;
            }

            // Doubled quotes are collapsed after the outer pair is removed, so "'''DD'''" becomes
            // "'DD'".
            text = rawText[(prefixLength + 1)..^1].Replace("''", "'", StringComparison.Ordinal);
            return true;
        }

        private SqlStat BuildNlsStatement(string parameterName, string translatedFormat, OraToSnowContext ctx)
        {
            // The result is a single-parameter ALTER SESSION SET name = 'format', decorated with
            // PROC_NLS so the output carries a notice about the converted NLS setting.
            var alterSessionSetParameter = Sf.AlterSessionSetParameter(
                Sql.SimpleName(parameterName),
                Sql.LiteralExpr(translatedFormat));
            var alterSessionSet = Sf.AlterSessionSet(new List<SfAlterSessionSetParameter> { alterSessionSetParameter });
            var alterSession = Sf.AlterSession(alterSessionSet);
            this.EwiProcessor.AddEwiDecoration(alterSession, ctx, IssueName.PROC_NLS);
            return alterSession;
        }
    }
}
