/*
 * Rewrites STANDARD_HASH calls as MD5, SHA1 or SHA2 calls, choosing the target from the literal
 * algorithm name in the second argument and using SHA1 when there is none. Replace first rejects a
 * non-literal algorithm, then reads the method and adds a type warning. It then asks
 * GenerateFunctionName for the new name, which for SHA2 also appends the digest size to the
 * argument list. A call with an algorithm it cannot map is decorated with an issue and returned
 * unchanged.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.OraToSnow.Functions
{
    public static class OraStandardHashFunctionReplacer
    {
        private const string StandardHash = "STANDARD_HASH";
        /// <summary>
        /// These constants serve both as accepted algorithm names and as output function names;
        /// SHA256, SHA384 and SHA512 are only inputs, because all three become SHA2.
        /// </summary>
        private const string MD5 = "MD5";
        private const string SHA1 = "SHA1";
        private const string SHA2 = "SHA2";
        private const string SHA256 = "SHA256";
        private const string SHA384 = "SHA384";
        private const string SHA512 = "SHA512";

        public static bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            return FunctionArgumentUtils
                .GetFunctionName(node)
                .Equals(StandardHash, StringComparison.OrdinalIgnoreCase);
        }

        public static SqlFunctionExpr Replace(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // With exactly two arguments and a non-literal second one, the algorithm is unknown,
            // so the call is kept and flagged. With three or more arguments this check is skipped,
            // and the method stays SHA1 unless the second argument is a literal.
            if (node.ArgumentList.Arguments.Count == 2 && node.ArgumentList.Arguments[1] is SqlArgument param && param.Expr is not SqlLiteralExpr)
            {
                ctx.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.HashTypeAlgorithmUnsupported);
                return node;
            }

            SqlEmit sqlEmit = SqlEmit.Instance;
            // Only the hashed expression is carried over; the algorithm argument is dropped and,
            // for SHA2, replaced by a digest size.
            List<SqlArgumentBase> argList = node.ArgumentList.Arguments.Take(1).ToList();
            var cryptoMethod = SHA1;

            if (node.ArgumentList.Arguments.Count > 1)
            {
                if (node.ArgumentList.Arguments[1] is SqlArgument cryptoMethodArg &&
                    cryptoMethodArg.Expr is SqlLiteralExpr literalExpr)
                {
                    cryptoMethod = literalExpr.Literal.Text;
                }
            }

            // Runs before the name check, so an unmappable algorithm on a non-VARCHAR2 input gets
            // both issues.
            ApplyWarnings(node, ctx);

            // An unlisted method such as SHA224 is flagged and the call is left as it is.
            // Matching ignores case, so 'sha256' maps like 'SHA256'.
            SqlIdent? name = GenerateFunctionName(cryptoMethod, ref argList);
            if (name is null)
            {
                ctx.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.HashTypeAlgorithmUnsupported);
                return node;
            }
            var arguments = Sequence.Create<SqlArgumentBase, SqlComma>(argList);
            return node.Copy(sqlEmit.SingleNameExpr(name), sqlEmit.ArgumentList(arguments), ctx);
        }

        private static SqlIdent GenerateFunctionName(string crytoMethod, ref List<SqlArgumentBase> argumentList)
        {
            // Quotes are stripped and the text is upper-cased before matching. For example, the
            // literal 'sha384' becomes SHA384, which appends 384 and gives SHA2(expr, 384).
            SqlIdent function = CleanLiteral(crytoMethod).ToUpperInvariant() switch
            {
                MD5 => CreateIdent(MD5),
                SHA256 => CreateIdent(SHA2, 256, ref argumentList),
                SHA384 => CreateIdent(SHA2, 384, ref argumentList),
                SHA512 => CreateIdent(SHA2, 512, ref argumentList),
                SHA1 => CreateIdent(SHA1),
                _ => null!,
            };

            return function;
        }

        private static SqlIdent CreateIdent(string name)
        {
            return SqlEmit.Instance.Ident(name);
        }

        /// <summary>
        /// Appends the digest size to the caller's list as a numeric literal argument, then returns
        /// the plain identifier.
        /// </summary>
        private static SqlIdent CreateIdent(string name, int sizeDigest, ref List<SqlArgumentBase> argumentList)
        {
            SqlEmit sqlEmit = SqlEmit.Instance;
            argumentList.Add(
                sqlEmit.Argument(
                    sqlEmit.SignedNumericLiteral(sqlEmit.Literal(sizeDigest))
                )
            );
            return CreateIdent(name);
        }

        private static string CleanLiteral(string literal)
        {
            return literal.Replace("'", string.Empty).Trim();
        }

        private static void ApplyWarnings(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // Assumes at least one argument is present. Any inferred type of the first argument
            // other than VARCHAR2 adds the unsupported-arguments issue, though the rewrite still
            // goes ahead.
            if (OraTypeSolver.Instance.GetType(node.ArgumentList.Arguments[0], key => ctx.SymbolResolver.GetSymbol(key)) != SqlType.Varchar2)
            {
                ctx.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnsupportedArgumentsForHash);
            }
        }
    }
}
