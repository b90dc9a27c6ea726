/*
 * Shared machinery for rewriting JSON_EXTRACT_PATH_TEXT calls. GetPathElements validates and
 * unquotes the literal path arguments, a subclass decides which elements are array indexes,
 * CreatePath builds the bracket-and-dot path text, and CreateRead turns that path into an
 * expression. A trailing true/false argument is dropped from the path, and when it is true,
 * parsing switches to TRY_PARSE_JSON.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Miberia.Snow.RSToSnow
{
    public abstract class RSJsonExtractPathTextReplacerBase : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, RSToSnowContext>
    {
        private const int MaxIndexElements = 2;
        private const int UnquotedStartPosition = 2;
        private const int MaxIndexDigits = 9;
        private const int JsonQuoteCount = 2;
        private const string TrueFlag = "true";
        private const string FalseFlag = "false";
        private static readonly HashSet<string> Flags = new(StringComparer.OrdinalIgnoreCase)
        {
            TrueFlag,
            FalseFlag
        };

        public override PriorityLevel SCPriority => (PriorityLevel)10;

        protected override object SelectionKey => "JSON_EXTRACT_PATH_TEXT";

        protected static List<string> GetPathElements(SqlFunctionExpr node)
        {
            List<SqlArgumentBase> arguments = GetArgumentsWithoutFlag(node);

            // Needs the JSON argument plus at least one path element once the flag is removed; any
            // other shape yields null.
            if (arguments.Count < 2 || arguments[0] is not SqlArgument)
            {
                return null;
            }

            List<string> elements = [];

            foreach (SqlArgumentBase elementArgument in arguments.Skip(1))
            {
                // Only string literals are accepted, so a column or computed path element makes
                // the call unsupported.
                if (elementArgument is not SqlArgument { Expr: SqlLiteralExpr { Literal: SqlNlString literal } })
                {
                    return null;
                }

                string element = LiteralEmitterUtils.RemoveQuotes(literal.Text);

                // An element that is neither an index nor a key, such as "01" or " x", rejects the
                // whole call.
                if (!IsIndex(element) && !IsKey(element))
                {
                    return null;
                }

                elements.Add(element);
            }

            // More than two digit elements also rejects the call, which caps the index variant's
            // COALESCE at four reads.
            return elements.Count(IsIndex) <= MaxIndexElements ? elements : null;
        }

        protected static bool IsIndex(string element)
        {
            // Accepts one to nine ASCII digits with no leading zero except "0" itself: "0" and
            // "42" pass, while "007" and "1234567890" do not.
            return element.Length is > 0 and <= MaxIndexDigits
                && element.All(char.IsAsciiDigit)
                && (element.Length == 1 || element[0] != '0');
        }

        protected static SqlExpr CreateRead(SqlFunctionExpr node, string path)
        {
            IReadOnlyList<SqlArgumentBase> arguments = node.ArgumentList.Arguments;
            SqlExpr source = arguments[0].GetExpr();
            string parseFunction = "PARSE_JSON";
            // Both local functions read parseFunction when they are called, not when they are
            // declared, so the lenient switch below must happen before they are first used.
            SqlExpr Value() => CreateCall("GET_PATH", CreateCall(parseFunction, arguments[0].GetExpr()), Sql.LiteralExpr(path));
            SqlExpr Encoded() => CreateCall("TO_JSON", Value());

            if (IsLenient(node))
            {
                parseFunction = "TRY_PARSE_JSON";
                source = CreateCall("TRY_PARSE_JSON", source);
            }

            // Strips the surrounding quotes from a string value's JSON text. If TO_JSON gives
            // "abc", its length is 5, so SUBSTR from position 2 for 3 characters yields abc.
            SqlFunctionExpr stringUnquoted = CreateCall(
                "SUBSTR",
                Encoded(),
                Sql.SignedNumericLiteral(Sql.Literal((LiteralValue)UnquotedStartPosition), null),
                Sql.Minus(CreateCall("LENGTH", Encoded()), Sql.SignedNumericLiteral(Sql.Literal((LiteralValue)JsonQuoteCount), null)));

            // String values use the unquoted text; any other value falls back to
            // JSON_EXTRACT_PATH_TEXT on the source with the same path.
            return CreateCall(
                "IFF",
                CreateCall("IS_VARCHAR", Value()),
                stringUnquoted,
                CreateCall("JSON_EXTRACT_PATH_TEXT", source, Sql.LiteralExpr(path)));
        }

        /// <summary>
        /// Index positions become [n] with no separator, and keys are double-quoted and dot-joined,
        /// so ["a","0","b"] with {1} gives "a"[0]."b".
        /// </summary>
        protected static string CreatePath(IReadOnlyList<string> elements, ISet<int> indexElements)
        {
            StringBuilder path = new();

            for (int position = 0; position < elements.Count; position++)
            {
                if (indexElements.Contains(position))
                {
                    path.Append('[').Append(elements[position]).Append(']');
                    continue;
                }

                if (path.Length > 0)
                {
                    path.Append('.');
                }

                path.Append('"').Append(elements[position]).Append('"');
            }

            return path.ToString();
        }

        private static bool IsKey(string element)
        {
            // Keys may not contain quotes or backslashes, which CreatePath embeds as they are, and
            // may not start with a digit, whitespace or a sign.
            return element.Length > 0
                && !element.Contains('"')
                && !element.Contains('\'')
                && !element.Contains('\\')
                && !char.IsAsciiDigit(element[0])
                && !char.IsWhiteSpace(element[0])
                && element[0] is not ('+' or '-');
        }

        private static bool IsLenient(SqlFunctionExpr node)
        {
            // Only a case-insensitive "true" in the last argument enables lenient parsing; "false"
            // is stripped from the path but changes nothing.
            return node.ArgumentList.Arguments.LastOrDefault() is SqlArgument
            {
                Expr: SqlLiteralExpr literalExpr
            }
                && string.Equals(literalExpr.Literal.Text, TrueFlag, StringComparison.OrdinalIgnoreCase);
        }

        private static List<SqlArgumentBase> GetArgumentsWithoutFlag(SqlFunctionExpr node)
        {
            List<SqlArgumentBase> arguments = node.ArgumentList.Arguments.ToList();

            if (arguments.LastOrDefault() is SqlArgument
            {
                Expr: SqlLiteralExpr literalExpr
            }
                && Flags.Contains(literalExpr.Literal.Text))
            {
                arguments.RemoveAt(arguments.Count - 1);
            }

            return arguments;
        }

        private static SqlFunctionExpr CreateCall(string functionName, params SqlExpr[] arguments)
        {
            List<SqlArgumentBase> wrappedArguments = arguments
                .Select(argument => (SqlArgumentBase)Sql.Argument(argument))
                .ToList();

            return Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList(wrappedArguments));
        }
    }
}
