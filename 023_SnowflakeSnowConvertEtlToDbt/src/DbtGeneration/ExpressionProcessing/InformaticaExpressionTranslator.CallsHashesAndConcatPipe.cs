using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Tools.PrettyPrinter;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.InfExpr.AST;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing
{
    /// <summary>
    /// Translates Informatica expressions to Snowflake SQL.
    /// </summary>
    public partial class InformaticaExpressionTranslator
    {
        protected virtual SqlExpr TranslateLookupCall(TranslationContext ctx, InfExprLookupCall infExprLookupCall)
        {
            var lookupNameWithoutPrefix = infExprLookupCall.Name.Text;

            // When no package prefix is known, the lookup name is used unqualified.
            var packagePrefix = ctx.GetLookupPackagePrefix(lookupNameWithoutPrefix);
            var lookupName = packagePrefix != null ? $"{packagePrefix}.{lookupNameWithoutPrefix}" : lookupNameWithoutPrefix;

            // Build lookup parameters: CONNECTION_REF first
            var lookupParams = new List<SqlArgument>
            {
                SqlEmit.Instance.Argument(SqlEmit.Instance.SingleNameExpr(lookupName))
            };

            // Collect resolved port expression prefixes for $PortName$ replacement on INSIDE context
            var resolvedPortPrefixes = new List<(string portName, string printedExpr)>();

            // Each argument becomes one entry after the connection reference, so argument order in
            // the output matches the source call order.
            for (var index = 0; index < infExprLookupCall.Args.Count; index++)
            {
                var arg = infExprLookupCall.Args[index];
                string localVariableName = null;
                // A plain identifier naming an inlinable local port is replaced by that port's
                // expression, and the port name is kept so a warning can report the substitution.
                if (arg is InfExprIdAccess idAccess
                    && ctx.TryGetInlinableLocalPortExpression(idAccess.Id.Text, out var inlineExpr, out _)
                    && inlineExpr != null)
                {
                    localVariableName = idAccess.Id.Text;
                    arg = inlineExpr;
                }

                // Mark that we're translating lookup call arguments
                var convertedArg = Translate(arg, ctx.WithInsideLookupArgument());

                // Outside control-flow contexts, bare column references of the current
                // transformation resolve to the outer query row via the struct reference.
                if (!ctx.IsControlFlowContext
                    && arg is InfExprIdAccess bareIdCheck
                    && convertedArg is SqlSingleNameExpr
                    && ctx.IsCurrentTransformationColumn(bareIdCheck.Id.Text))
                {
                    // The rewrite applies only when the translated argument is still a bare name;
                    // an argument that was inlined from a local port or translated into a larger
                    // expression keeps its own form.
                    convertedArg = SqlEmit.Instance.MemberAccessExpr(
                        SqlEmit.Instance.SingleNameExpr("__sc_lookup_outer_row__"),
                        SqlEmit.Instance.SimpleName(bareIdCheck.Id.Text));
                }

                // Extract comments before printing to prevent them from appearing inside string literals
                CommentUtils.ExtractAndPruneComments(ref convertedArg);

                // Printing happens after comments are pruned, so the text stored for the port
                // warning and the text wrapped in __LOOKUP_ARG__ are both free of comments.
                var exprWithoutComments = PrintSqlExpr(convertedArg);

                if (localVariableName != null)
                {
                    // The recorded text is taken before escaping, so the warning shows the
                    // expression as readable SQL rather than its string-literal form.
                    resolvedPortPrefixes.Add((localVariableName, exprWithoutComments));
                }

                // The printed argument is embedded in a single-quoted string literal, so
                // backslashes are doubled before quotes are escaped; reversing the order would
                // double the backslash added in front of each quote.
                exprWithoutComments = exprWithoutComments.Replace("\\", "\\\\").Replace("'", "\\'");
                // CRLF is replaced before lone CR and LF so a Windows line break becomes one \n
                // rather than \r followed by \n.
                exprWithoutComments = exprWithoutComments.Replace("\r\n", "\\n").Replace("\r", "\\r").Replace("\n", "\\n");

                var argumentNameWrapper = SqlEmit.Instance.FunctionExpr(
                    SqlEmit.Instance.SingleNameExpr("__LOOKUP_ARG__"),
                    SqlEmit.Instance.ArgumentList(SqlEmit.Instance.Argument(
                    SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal(exprWithoutComments)))));

                lookupParams.Add(SqlEmit.Instance.Argument(argumentNameWrapper));
            }

            var args = SqlEmit.Instance.ArgumentList(lookupParams.ToArray());
            var expr = SqlEmit.Instance.FunctionExpr(SqlEmit.Instance.SingleNameExpr("__lookup__"), args);

            // Block-comment marker distinguishes nested lookups from top-level ones.
            var markerText = ctx.IsInsideLookupArgument ? "nestedlookup" : "endlookup";
            // Only the third comment slot receives the marker; the other slots are left untouched.
            expr = expr.ApplyToComments(
                null,
                null,
                b => b.Add(SqlEmit.Instance.BlockComment(markerText)),
                null);

            // EWI injection for each resolved $PortName$ expression — must run after the marker
            // block comment so the marker stays first in the comment list.
            foreach (var (portName, printedExpr) in resolvedPortPrefixes)
            {
                // One warning is added per inlined port, in argument order, so two inlined ports
                // produce two warnings.
                expr = ctx.AddEwiToExpression(expr, IssueName.LookupDollarPortReplaced, portName, printedExpr);
            }

            return expr;
        }

        protected virtual SqlExpr TranslateSpCall(TranslationContext ctx, InfExprSpCall spCall)
        {
            var spName = spCall.Name.Text;

            var convertedArgs = spCall.Args.Select(arg => SqlEmit.Instance.Argument(Translate(arg, ctx))).ToArray();
            var result = SqlEmit.Instance.FunctionExpr(
                SqlEmit.Instance.SingleNameExpr(spName),
                SqlEmit.Instance.ArgumentList(convertedArgs));

            // The call is emitted with its original name and translated arguments, then flagged
            // because stored-procedure calls cannot be converted.
            return ctx.AddEwiToExpression(result, IssueName.StoredProcedureNotSupported, spName);
        }

        private SqlExpr TranslateUdfCall(TranslationContext ctx, InfExprUdfCall udfCall)
        {
            var udfName = udfCall.Name.Text;

            // Known UDFs are renamed to their mapped function without a warning; UDF_CONCAT
            // additionally needs null-safe handling of its arguments.
            if (KnownUdfMappings.TryGetValue(udfName, out var snowflakeFuncName))
            {
                // The name comparison ignores case, so udf_concat also takes the concatenation
                // path.
                if (string.Equals(udfName, "UDF_CONCAT", StringComparison.OrdinalIgnoreCase))
                {
                    return TranslateUdfConcatCall(udfCall, snowflakeFuncName, ctx);
                }

                var convertedArgs = udfCall.Args.Select(arg => SqlEmit.Instance.Argument(Translate(arg, ctx))).ToArray();
                return SqlEmit.Instance.FunctionExpr(
                    SqlEmit.Instance.SingleNameExpr(snowflakeFuncName),
                    SqlEmit.Instance.ArgumentList(convertedArgs));
            }

            // An unmapped UDF keeps its source name and is flagged for manual review.
            var udfArgs = udfCall.Args.Select(arg => SqlEmit.Instance.Argument(Translate(arg, ctx))).ToArray();
            var udfCallExpr = SqlEmit.Instance.FunctionExpr(
                SqlEmit.Instance.SingleNameExpr(udfName),
                SqlEmit.Instance.ArgumentList(udfArgs));

            return ctx.AddEwiToExpression(udfCallExpr, IssueName.ScriptUdfInvocation, udfName);
        }

        /// <summary>
        /// Translates UDF_CONCAT to a CONCAT() call over the raw leaves, each wrapped for
        /// null safety, guarded for the case where all leaves are NULL.
        /// </summary>
        private SqlExpr TranslateUdfConcatCall(InfExprUdfCall udfCall, string snowflakeFuncName, TranslationContext ctx)
        {
            // Raw leaves are kept separately because the all-NULL guard inspects them before the
            // null-safety wrapping is applied.
            var rawLeaves = udfCall.Args.Select(arg => TranslateConcatLeafRaw(arg, ctx)).ToList();

            var convertedArgs = rawLeaves
                .Select(raw => SqlEmit.Instance.Argument(WrapForConcatNullSafety(raw)))
                .ToArray();

            var concatFunc = SqlEmit.Instance.FunctionExpr(
                SqlEmit.Instance.SingleNameExpr(snowflakeFuncName),
                SqlEmit.Instance.ArgumentList(convertedArgs));

            return BuildAllNullGuard(udfCall.Args, rawLeaves, concatFunc, ctx);
        }

        /// <summary>
        /// Prints a SqlExpr to SQL string using the SQL pretty printer.
        /// </summary>
        private string PrintSqlExpr(SqlExpr convertedArg)
        {
            var sw = new System.IO.StringWriter();
            // Printing uses fixed spacing options, so the same expression always prints to the
            // same text.
            var options = PrettyPrinterOptions.Spaced(3, 3);
            SqlPrettyPrinter.Instance.Print(convertedArg, sw, options);
            return sw.ToString();
        }

        /// <summary>
        /// Generates a call to the CRC32_UDF helper function as an inline expression.
        /// </summary>
        private SqlExpr TranslateCrc32Function(InfExprCall call, TranslationContext ctx)
        {
            // Returning null for any argument count other than one signals that this translation
            // does not apply.
            if (call.Args.Count != 1)
            {
                return null;
            }

            var convertedArgs = call.Args.Select(arg => SqlEmit.Instance.Argument(Translate(arg, ctx))).ToArray();

            // Register the helper UDF so that it gets generated.
            if (ctx != null && ctx.UdfManager != null && ctx.UdfProcessorContext != null)
            {
                ctx.UdfManager.AddUDF("CRC32_UDF", ctx.UdfProcessorContext, null, Miberia.Snow.Common.SourceLanguage.InformaticaPowerCenter);
            }

            // The helper name is qualified through the UDF manager when possible, otherwise a
            // default name is used.
            var resolvedCall = Miberia.Snow.Common.UdfHelperCatalog.QualifyOrDefault(ctx.UdfManager, "CRC32_UDF");
            var functionName = SqlEmit.Instance.SingleNameExpr(resolvedCall);
            var args = SqlEmit.Instance.ArgumentList(convertedArgs);
            var expr = SqlEmit.Instance.FunctionExpr(functionName, args);

            return ctx.AddEwiToExpression(expr, IssueName.Crc32FunctionUsed);
        }

        /// <summary>
        /// Translates MD5 to UPPER(MD5(arg)) as an inline expression.
        /// </summary>
        private SqlExpr TranslateMd5Function(InfExprCall call, TranslationContext ctx)
        {
            // Returning null for any argument count other than one signals that this translation
            // does not apply.
            if (call.Args.Count != 1)
            {
                return null;
            }

            var arg = SqlEmit.Instance.Argument(Translate(call.Args[0], ctx));

            var md5Call = SqlEmit.Instance.FunctionExpr(
                SqlEmit.Instance.SingleNameExpr("MD5"),
                SqlEmit.Instance.ArgumentList(arg));

            // MD5 is wrapped in UPPER so the hex digest is returned in upper case.
            var expr = SqlEmit.Instance.FunctionExpr(
                SqlEmit.Instance.SingleNameExpr("UPPER"),
                SqlEmit.Instance.ArgumentList(SqlEmit.Instance.Argument(md5Call)));

            return ctx.AddEwiToExpression(expr, IssueName.Md5HashFunctionUsed);
        }

        /// <summary>
        /// Translates CONCAT_PIPE to a concatenation expression by flattening all leaves of
        /// the InfExprConcatPipe chain. Each raw leaf is wrapped for null safety.
        /// </summary>
        private SqlExpr TranslateConcatPipe(InfExprConcatPipe concatPipe, TranslationContext ctx)
        {
            var leaves = new List<InfExprExpression>();
            // Flattening produces leaves in left-to-right order, so a chain a || b || c yields [a,
            // b, c] regardless of how it is nested.
            FlattenConcatPipeChain(concatPipe, leaves);

            var rawLeaves = leaves.Select(leaf => TranslateConcatLeafRaw(leaf, ctx)).ToList();

            // Aggregate with no seed requires at least one leaf, which a concat pipe always
            // supplies since every chain ends in leaves.
            var concatExpr = rawLeaves
                .Select(WrapForConcatNullSafety)
                .Aggregate((left, right) => SqlEmit.Instance.Concatenation(left, right));

            // The guard receives the untranslated leaves along with the raw translations so it can
            // check both.
            return BuildAllNullGuard(leaves, rawLeaves, concatExpr, ctx);
        }

        /// <summary>
        /// Walks the InfExprConcatPipe chain, collecting leaf nodes in left-to-right order.
        /// </summary>
        private static void FlattenConcatPipeChain(InfExprExpression expr, List<InfExprExpression> leaves)
        {
            if (expr is InfExprConcatPipe concatPipe)
            {
                FlattenConcatPipeChain(concatPipe.Left, leaves);
                FlattenConcatPipeChain(concatPipe.Right, leaves);
                return;
            }
            leaves.Add(expr);
        }

        /// <summary>
        /// Translates a concat leaf raw. NULL identifiers in concat positions are emitted
        /// as '' to match Informatica's NULL-treated-as-empty convention.
        /// </summary>
        private SqlExpr TranslateConcatLeafRaw(InfExprExpression leaf, TranslationContext ctx)
        {
            // The NULL identifier is matched ignoring case, so null and NULL both become an empty
            // string literal.
            if (leaf is InfExprIdAccess leafIdAccess
                && leafIdAccess.Id.Text.Equals(InformaticaNullIdentifier, StringComparison.OrdinalIgnoreCase))
            {
                return BuildStringLiteralExpr("''");
            }
            return Translate(leaf, ctx);
        }
    }
}
