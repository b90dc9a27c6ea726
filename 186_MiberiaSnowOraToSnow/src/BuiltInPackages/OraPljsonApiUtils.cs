/*
 * Rewrites calls on PLJSON, PLJSON_LIST and PLJSON_VALUE values into Snowflake semi-structured
 * expressions, and returns false when a form is not recognized. TryTranslateFunctionCall handles
 * constructor calls such as PLJSON(text), which become PARSE_JSON, and the member calls get,
 * to_char and count. TryTranslateMemberAccess handles count used as a plain member access rather
 * than a call. Both resolve the receiver's type through the context's symbol resolver and act only
 * on PLJSON types. Whether the receiver is a list or an object then picks the shape: lists use
 * zero-based array indexing and ARRAY_SIZE, objects use key access and ARRAY_SIZE over
 * OBJECT_KEYS.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow.BuiltInPackages
{
	/// <summary>
	/// Converts calls to the community JSON library used in Oracle code.
	/// </summary>
    public static class OraPljsonApiUtils
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;

        private const string Pljson = "PLJSON";
        private const string PljsonList = "PLJSON_LIST";
        private const string PljsonValue = "PLJSON_VALUE";

        private const string Get = "GET";
        private const string ToChar = "TO_CHAR";
        private const string Count = "COUNT";

        /// <summary>
        /// Case-insensitive set of the receiver types this class acts on; membership is tested on
        /// what LastNameSegment returns for a type name, not on the full name.
        /// </summary>
        private static readonly HashSet<string> PljsonTypeNames = new(StringComparer.OrdinalIgnoreCase)
        {
            Pljson,
            PljsonList,
            PljsonValue,
        };

        /// <summary>
        /// Only PLJSON and PLJSON_LIST calls can become PARSE_JSON; PLJSON_VALUE is a known
        /// receiver type but not a parsing constructor.
        /// </summary>
        private static readonly HashSet<string> ParsingConstructorTypeNames = new(StringComparer.OrdinalIgnoreCase)
        {
            Pljson,
            PljsonList,
        };

        /// <summary>
        /// The switch in TryBuildAccessor compares method names against these same constants with
        /// exact string matching.
        /// </summary>
        private static readonly HashSet<string> MemberMethods = new(StringComparer.OrdinalIgnoreCase)
        {
            Get,
            ToChar,
            Count,
        };

        /// <summary>
        /// Joins both sets into one array holding GET, TO_CHAR, COUNT, PLJSON and PLJSON_LIST, in
        /// each set's enumeration order; PLJSON_VALUE is not among them.
        /// </summary>
        public static readonly object[] FunctionSelectionKeys =
            [.. MemberMethods, .. ParsingConstructorTypeNames];

        /// <summary>
        /// A null type name, as returned for an unresolved type, gives false rather than an
        /// exception.
        /// </summary>
        public static bool IsPljsonTypeName(string typeName) =>
            typeName is not null && PljsonTypeNames.Contains(OraJsonVariantEmit.LastNameSegment(typeName));

        public static bool IsPljsonReceiver(SqlExpr owner, OraToSnowContext context) =>
            IsPljsonTypeName(ReceiverTypeName(owner, context));

        /// <summary>
        /// Checks only the member name, never the receiver's type, so any x.to_char(...) call
        /// matches whatever x is.
        /// </summary>
        public static bool IsToCharCall(SqlFunctionExpr node) =>
            node.Name is SqlMemberAccessExpr memberAccess
            && ToChar.Equals(memberAccess.Member.GetName(NameFormat.Uppercase), StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// A plain function name goes to the constructor path; a member call goes to the accessor
        /// path only when the member is GET, TO_CHAR or COUNT and the receiver resolves to a PLJSON
        /// type.
        /// </summary>
        public static bool TryTranslateFunctionCall(
            SqlFunctionExpr node,
            OraToSnowContext context,
            out SqlExpr result)
        {
            // Callers should go by the return value: on false, result is this node on the early
            // exits but the receiver expression when an accessor build fails.
            result = node;
            // With no argument list there is nothing to translate, so both paths are skipped.
            if (node.ArgumentList is null)
            {
                return false;
            }

            var arguments = node.ArgumentList.Arguments;

            if (node.Name is not SqlMemberAccessExpr memberAccess)
            {
                return TryBuildConstructor(node, arguments, context, out result);
            }

            // Upper-cased invariantly because the switch in TryBuildAccessor matches exactly;
            // without it a member spelled get would pass the set check and then fall to the
            // default branch.
            var memberName = memberAccess.Member.GetName(NameFormat.Uppercase).ToUpperInvariant();
            if (!MemberMethods.Contains(memberName))
            {
                return false;
            }

            var ownerType = ReceiverTypeName(memberAccess.Owner, context);
            // The type test runs first, so for a non-PLJSON receiver, such as an object with its
            // own get method, result stays as the node.
            return IsPljsonTypeName(ownerType) && TryBuildAccessor(memberAccess.Owner, memberName, ownerType, arguments, out result);
        }

        /// <summary>
        /// Turns count used as a plain member access, e.g. my_list.count, into the same ARRAY_SIZE
        /// form as a count() call.
        /// </summary>
        public static bool TryTranslateMemberAccess(
            SqlMemberAccessExpr node,
            OraToSnowContext context,
            out SqlExpr result)
        {
            result = node;

            var memberName = node.Member.GetName(NameFormat.Uppercase).ToUpperInvariant();
            if (!Count.Equals(memberName, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            var ownerType = ReceiverTypeName(node.Owner, context);
            if (!IsPljsonTypeName(ownerType))
            {
                return false;
            }

            result = BuildCount(node.Owner, ownerType);
            return true;
        }

        private static bool TryBuildConstructor(
            SqlFunctionExpr node,
            Sequence<SqlArgumentBase, SqlComma> arguments,
            OraToSnowContext context,
            out SqlExpr result)
        {
            result = node;

            // A missing function name becomes an empty string, which matches no set entry, so the
            // call is skipped.
            var name = OraJsonVariantEmit.LastNameSegment(FunctionArgumentUtils.GetFunctionName(node, NameFormat.Uppercase) ?? string.Empty);
            // Exactly one argument is needed, e.g. PLJSON('{"a":1}'); any other argument count
            // stays untranslated.
            if (!ParsingConstructorTypeNames.Contains(name) || arguments.Count() != 1)
            {
                return false;
            }

            var argument = OraJsonVariantEmit.FirstArgExpr(arguments);
            // An argument that is already a PLJSON value is left as is, so only other input, such
            // as text, is wrapped in PARSE_JSON.
            if (argument is null || IsPljsonReceiver(argument, context))
            {
                return false;
            }

            result = OraJsonVariantEmit.BuildFunction("PARSE_JSON", OraJsonVariantEmit.Bind(argument));
            return true;
        }

        private static bool TryBuildAccessor(
            SqlExpr owner,
            string method,
            string ownerType,
            Sequence<SqlArgumentBase, SqlComma> arguments,
            out SqlExpr result)
        {
            result = owner;

            // The case labels match exactly, which is why callers upper-case the method name
            // first.
            switch (method)
            {
                case Get:
                    return TryBuildGet(owner, ownerType, arguments, out result);

				case ToChar:
                    // to_char renders the value back to JSON text through TO_JSON.
                    result = OraJsonVariantEmit.BuildFunction("TO_JSON", OraJsonVariantEmit.Bind(owner));
                    return true;

				case Count:
                    result = BuildCount(owner, ownerType);
                    return true;

                default:
                    return false;
            }
        }

		/// <summary>
		/// Lists count their elements directly, so ARRAY_SIZE gives 3 for [10,20,30]; any other
		/// PLJSON type, PLJSON_VALUE included, counts keys through ARRAY_SIZE(OBJECT_KEYS(o)),
		/// giving 2 for {"a":1,"b":2}.
		/// </summary>
		private static SqlExpr BuildCount(SqlExpr owner, string ownerType)
		{
			bool isList = IsPljsonListType(ownerType);
			SqlExpr source = isList
				? OraJsonVariantEmit.Bind(owner)
				: OraJsonVariantEmit.BuildFunction("OBJECT_KEYS", OraJsonVariantEmit.Bind(owner));
			return OraJsonVariantEmit.BuildFunction("ARRAY_SIZE", source);
		}

		private static bool TryBuildGet(
            SqlExpr owner,
            string ownerType,
            Sequence<SqlArgumentBase, SqlComma> arguments,
            out SqlExpr result)
        {
            result = owner;

            // Anything that is not a PLJSON_LIST, including PLJSON_VALUE, is read by key.
            if (!IsPljsonListType(ownerType))
            {
                return TryBuildPath(owner, arguments, out result);
            }

            // A list index must be a numeric literal that parses as an int of at least 1; a
            // variable, 0, a decimal like 1.5 or a value beyond int range makes the method return
            // false.
            if (OraJsonVariantEmit.FirstArgExpr(arguments) is SqlLiteralExpr position
                && position.Literal.Kind == LiteralKind.Number
                && int.TryParse(position.Literal.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var oneBased)
                && oneBased >= 1)
            {
                // Converts the 1-based position to 0-based indexing: get(1) reads element [0] and
                // get(3) reads element [2].
                result = Sql.ArrayAccess(
                    OraJsonVariantEmit.Bind(owner),
                    Sql.DimsExpr(Sql.LiteralExpr(oneBased - 1)));
                return true;
            }

            return false;
        }

        private static bool TryBuildPath(
            SqlExpr owner,
            Sequence<SqlArgumentBase, SqlComma> arguments,
            out SqlExpr result)
        {
            result = owner;

            // Object access needs a string-literal key; a key held in a variable makes the method
            // return false.
            var key = KeyName(arguments);
            if (key is null)
            {
                return false;
            }

            result = Sf.SemiStructuredAccessExpression(OraJsonVariantEmit.Bind(owner), key);
            return true;
        }

        /// <summary>
        /// Same last-segment, case-insensitive test as IsPljsonTypeName, narrowed to PLJSON_LIST;
        /// null gives false.
        /// </summary>
        private static bool IsPljsonListType(string typeName) =>
            typeName is not null && PljsonList.Equals(OraJsonVariantEmit.LastNameSegment(typeName), StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// An unresolved type yields null through the null-conditional access, and both type tests
        /// here treat null as not PLJSON.
        /// </summary>
        private static string ReceiverTypeName(SqlExpr owner, OraToSnowContext context) =>
            OraTypeSolver.Instance.GetType(owner, key => context.SymbolResolver.GetSymbol(key))?.Name;

        private static SqlSimpleName KeyName(Sequence<SqlArgumentBase, SqlComma> arguments)
        {
            // Accepts only plain, N and NL string literal kinds; numbers and other expressions
            // give null.
            if (OraJsonVariantEmit.FirstArgExpr(arguments) is not SqlLiteralExpr keyLiteral
				|| keyLiteral.Literal.Kind != LiteralKind.String && keyLiteral.Literal.Kind != LiteralKind.NString && keyLiteral.Literal.Kind != LiteralKind.NlString)
            {
                return null;
            }

            var text = keyLiteral.Literal.Text;
            // Drops a leading N or n before the quote, so N'abc' is handled as 'abc'.
            if (text.Length > 1 && (text[0] == 'N' || text[0] == 'n') && text[1] == '\'')
            {
                text = text.Substring(1);
            }

            // Strips the outer quotes and turns doubled single quotes back into one, so 'it''s'
            // becomes it's; text that lacks quotes at both ends keeps its ends.
            var key = (text.Length >= 2 && text[0] == '\'' && text[text.Length - 1] == '\''
                ? text.Substring(1, text.Length - 2)
                : text).Replace("''", "'");

            // Wraps the key in double quotes and doubles any inner double quote, so a"b becomes
            // "a""b".
            return Sql.SimpleName(Sql.Ident($"\"{key.Replace("\"", "\"\"")}\""));
        }
    }
}
