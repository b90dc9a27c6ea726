/*
 * Turns source identifier strings into Snowflake-ready names and name AST nodes, prints AST nodes
 * to text, builds SELECT statements that read the last query's result set, inspects expression
 * trees, and copies or checks directory trees. Identifier text flows through
 * ToSnowflakeIdentifier: bracket removal, then '#' replacement, then ShouldAddDoubleQuote, which
 * combines the reserved-keyword check, the placeholder checks and AlphaNumericCharactersRegex.
 * EmitSqlName splits text into dotted parts and quotes each part as needed through
 * GetSimpleNameCheckingRequiresQuotes. The only shared state is the static, read-only compiled
 * regexes, so the methods hold no mutable state between calls.
 */
namespace Miberia.Snow.Common
{
 using Zenletia.Common.AST;
 using Zenletia.Common.Tools;
 using Zenletia.Common.Tools.PrettyPrinter;
 using Miberia.AnsiSql.AST;
 using System;
 using Miberia.Snow.Assessment;
 using Miberia.Snow.Assessment.Teradata;
 using System.Collections.Generic;
 using System.Linq;
 using System.Text;
 using System.Text.RegularExpressions;
 using Microsoft.Extensions.Logging;
 using System.IO;
 using System.Collections;
 using System.Runtime.CompilerServices;
 using Miberia.Snow.Issues;
 using Miberia.AnsiSql.SymbolTable;
 using Miberia.Snow.Constants;

    public static class CommonUtils
    {
        /// <summary>
        /// Placeholder delimiters; ShouldAddDoubleQuote never quotes a name containing the opening
        /// marker, and AmpersandReplacementVariable treats it like '&amp;'.
        /// </summary>
        public const string CliVarOpen = "<%";
        public const string CliVarClose = "%>";
        /// <summary>
        /// IsVariableHolder recognizes script variables by this opening marker plus a closing
        /// brace, e.g. "${tbl}".
        /// </summary>
        public const string SourceVarOpen = "${";
        public const string SourceVarClose = "}";

        public static string PublicSchema => "PUBLIC";

        public static string DefaultSchema => string.Empty;

        /// <summary>
        /// Besides letters, digits and underscore, asterisk and backtick also count as allowed
        /// here, so "a*b" passes while "a-b" or "a b" fail.
        /// </summary>
        private static readonly Regex AlphaNumericCharactersRegex = new Regex("^[a-zA-Z0-9_*`]*$", RegexOptions.Compiled);

        /// <summary>
        /// Matches $name or ${name} unless the dollar is preceded by a backslash; group 1 holds the
        /// braced name and group 2 the bare one, so "$X ${Y} \$Z" yields X and Y only.
        /// </summary>
        public static readonly Regex TdShellVariablesRegex = new Regex(@"(?<!\\)\$(?:\{(\w+)\}|(\w+))", RegexOptions.Compiled);
        /// <summary>
        /// Matches a lone '$' or a brace span; the greedy ".*" makes "{a} and {b}" a single match.
        /// </summary>
        public static readonly Regex TdShellVariablesRegexForSQL = new Regex(@"(\$|(\{.*\}))", RegexOptions.Compiled);

        /// <summary>
        /// Adjusts a name to Snowflake acceptable identifier, adding double-quotes if
        /// the string contains blank spaces,
        /// anything other than alphanumeric characters (like dots?),
        /// strange symbols like dollar signs,
        /// or if the value is a reserved keyword
        /// </summary>
        public static string ToSnowflakeIdentifier(this string ident, IAssessmentContext context = null, bool inScript = false, bool checkReservedWords = true, ToSnowContext ctx = null)
        {
            // Example trace: "[my col]" loses its brackets, has no '#', fails the
            // allowed-character check because of the space, and is returned as "\"my col\"".
            var result = ident;
            // Names that are already double-quoted are returned untouched, so bracket removal and
            // '#' replacement never alter quoted text.
            if (result.StartsAndEndsWithDoubleQuotes())
            {
                return result;
            }

            // Cleanup must come before the quoting decision: "#tmp" becomes "_H_tmp", which passes
            // the character check and stays unquoted unless it is reserved.
            RemoveBrackets(ref result);
            ReplaceInvalidNameCharacters(ref result);

            if (ShouldAddDoubleQuote(result, inScript, checkReservedWords, ctx))
            {
                return $"\"{result}\"";
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// The name is checked as given, without upper-casing, and against the combined
        /// ANSI-or-Snowflake keyword test rather than the IsReservedKeyword test used by
        /// ShouldAddDoubleQuote.
        /// </summary>
        public static string QuoteIfReservedKeyword(this string ident)
        {
            if (ident.StartsAndEndsWithDoubleQuotes() || !SnowflakeReservedKeywords.Instance.IsAnAnsiOrSnowflakeReservedKeyword(ident))
            {
                return ident;
            }

            return $"\"{ident}\"";
        }

        /// <summary>
        /// Manually split a qualified name string, respecting quoted identifiers.
        /// Splits on '.' but does NOT split '.' inside double-quoted identifiers.
        /// </summary>
        public static List<string> SplitQualifiedName(string input)
        {
            // Quote characters are kept in the parts, so db."a.b".t gives [db, "a.b", t]; a
            // trailing dot adds an empty last part, and an empty input gives one empty part.
            var parts = new List<string>();
            bool inQuotes = false;
            var current = new StringBuilder();

            foreach (char c in input)
            {
                if (c == '"')
                {
                    inQuotes = !inQuotes;
                    current.Append(c);
                }
                else if (c == '.' && !inQuotes)
                {
                    parts.Add(current.ToString());
                    current = new StringBuilder();
                }
                else
                {
                    current.Append(c);
                }
            }
            parts.Add(current.ToString());
            return parts;
        }

        /// <summary>
        /// Removes elements of the sequence that are of the element type of the sequence
        /// or of a derivative type that fulfill the optional condition
        /// </summary>
        /// <typeparam name="TReturn"></typeparam>
        /// <param name="sequence"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static Sequence<TReturn> RemoveElementsFromSequence<TReturn, TRemove>(this Sequence<TReturn> sequence, Func<TRemove, bool> condition = null)
            where TReturn : class, IAst
            where TRemove : class, IAst
        {
            // An element is dropped only when it is a TRemove and the condition is null or returns
            // true; "is not false" lets a null condition (null result) count as a match.
            var newList = new List<TReturn>();

            foreach (var el in sequence)
            {
                if (!(el is TRemove toRemove && condition?.Invoke(toRemove) is not false))
                {
                    newList.Add(el);
                }
            }

            return newList.ToSeq();
        }

        /// <summary>
        /// Example: "a-b" is quoted; a reserved word is quoted when checkReservedWords is set;
        /// "&amp;x" is left bare inside a script but quoted outside one, because '&amp;' fails the
        /// character check.
        /// </summary>
        public static bool ShouldAddDoubleQuote(string name, bool inScript = false, bool checkReservedWords = true, ToSnowContext ctx = null)
        {
            if (name == null)
            {
                return false;
            }

            var upperCaseName = name.ToUpper();
            // A lone underscore is always quoted, before any other rule is applied.
            if (name.Equals("_")) return true;
            // Names starting with '$', containing the CLI marker, or containing an unescaped
            // {word} are treated as variable references and never quoted, even if reserved.
            if (name.StartsWith("$") || name.Contains(CommonUtils.CliVarOpen) || Regex.IsMatch(name, @"(?<!\\)(?:\{(\w+)\})"))
            {
                return false;
            }
            // The keyword lookup uses the upper-cased name, so "select" and "SELECT" are treated
            // alike.
            var isReservedKeyword = checkReservedWords && SnowflakeReservedKeywords.Instance.IsReservedKeyword(upperCaseName);

            var isVariableHolderOrAmpersand = IsVariableHolder(name, inScript) || AmpersandReplacementVariable(name, inScript) || IsIdentifierFunction(name, inScript);

            // Quoting is needed for disallowed characters or a reserved word, but any script
            // placeholder form (${..}, '&', <%, IDENTIFIER(:..)) overrides it.
            return (!name.ContainsOnlyAlphaNumericCharacters() || isReservedKeyword) && !isVariableHolderOrAmpersand;
        }

        public static bool IsVariableHolder(string name, bool inScript)
        {
            // Only counts inside scripts; the same text outside a script gets no exemption here.
            return name.StartsWith(CommonUtils.SourceVarOpen) && name.EndsWith("}") && inScript;
        }

        public static bool AmpersandReplacementVariable(string name, bool inScript)
        {
            return (name.Contains("&") || name.Contains(CommonUtils.CliVarOpen)) && inScript;
        }

        public static bool ContainsOnlyAlphaNumericCharacters(this string inputString)
        {
            return AlphaNumericCharactersRegex.IsMatch(inputString);
        }

        public static bool ContainsSnowflakeUnsupportedCharacters(this string inputString)
        {
            // Flags '#' or '-' anywhere in the string.
            return inputString.IndexOfAny(['#', '-']) >= 0;
        }

        public static bool ContainsInvalidCharacters(this string inputString)
        {
            return inputString.Contains("^");
        }

        /// <summary>
        /// A null AST yields an empty string; withSpaces picks spaced over tabbed printer options,
        /// and a null locator becomes the default token.
        /// </summary>
        public static string PrettyPrint(ICompound ast, AstLocatorToken? locator, bool withSpaces = true, bool forcePrettying = false, IDecorated decorated = null)
        {
            string result = string.Empty;
            if (ast == null) return result;
            using (var writer = new StringWriter())
            {
                PrettyPrinterOptions options = withSpaces
                    ? PrettyPrinterOptions.Spaced(forcePrettying: forcePrettying)
                    : PrettyPrinterOptions.Tabbed(forcePrettying: forcePrettying);
                ast.Services.PrettyPrinter.Print(ast, writer, options, decorated, locator ?? default);
                result = writer.ToString();
                return result;
            }
        }

        /// <summary>
        /// Prints an AST/line of code prerventing patching issues with comments caused by block comments inside two line comments
        /// </summary>
        /// <param name="ast"></param>
        /// <param name="locator"></param>
        /// <returns></returns>
        public static string PrettyPrintBlockCommentAware(ICompound ast, AstLocatorToken locator)
        {
            string result = CommonUtils.PrettyPrint(ast, locator);
            if (result.Contains("/*"))
            {
                result = result.Replace("/*", @"/--*").Replace(@"*/", @"*--/");
            }
            return result;
        }

        /// <summary>
        /// Example: "db.sch.t" becomes DotName(DotName(db, sch), t), with each part quoted
        /// separately when it needs it.
        /// </summary>
        public static SqlName EmitSqlName(string value)
        {
            // Brackets are stripped only outside a double-quoted name, so a quoted identifier
            // keeps its brackets verbatim.
            if (!value.StartsAndEndsWithDoubleQuotes())
            {
                RemoveBrackets(ref value);
            }
            var emit = SqlEmit.Instance;
            var length = value.Length;
            string[] pieces;
            // A name wrapped in exactly one pair of double quotes is kept whole; "\"a.b\"" stays
            // one part, while "\"a\".\"b\"" has four quotes and is split.
            if (length > 2 && value[0] == '"' && value[length - 1] == '"' && CountOfCharInString(value, '"') == 2)
            {
                // it might contain any number of dots inside the quoted identifier, so we want to keep it as it was:
                pieces = new[] { value };
            }
            else
            {
                pieces = value.Split('.');
            }

            SqlName name = pieces.Length != 0 ? GetSimpleNameCheckingRequiresQuotes(pieces[0]) : GetSimpleNameCheckingRequiresQuotes(value);

            for (var i = 1; i < pieces.Length; i++)
            {
                // An empty part from consecutive dots is folded into the running name as a
                // trailing dot: "a..b" becomes the simple name "a." and then DotName("a.", b).
                if (pieces[i] == string.Empty)
                {
                    name = emit.SimpleName(name.GetName(NameFormat.Fullname) + @".");
                    continue;
                }
                name = emit.DotName(name, GetSimpleNameCheckingRequiresQuotes(pieces[i]));
            }

            return name;
        }

        public static bool StartsAndEndsWithDoubleQuotes(this string stringName) => stringName.StartsWith("\"") && stringName.EndsWith("\"");

        public static bool StartsAndEndsWithSingleQuotes(this string stringName) => stringName.StartsWith("'") && stringName.EndsWith("'");

        private static bool IsIdentifierFunction(string name, bool isScript)
        {
            // Only script text of the form IDENTIFIER(:var) counts, e.g. "IDENTIFIER(:tbl)".
            return isScript && name.StartsWith("IDENTIFIER(:") && name.EndsWith(")");
        }

        private static int CountOfCharInString(this string value, char characterOccurrency)
        {
            var count = 0;

            for (var c = 0; c < value.Length; c++)
            {
                if (value[c] == characterOccurrency) count++;
            }

            return count;
        }

        private static void ReplaceInvalidNameCharacters(ref string name)
        {
            var nameConverter = new StringBuilder(name);
            // Every '#' is replaced, not just a leading one: "a#b#" becomes "a_H_b_H_".
            nameConverter.Replace(@"#", @"_H_");
            name = nameConverter.ToString();
        }

        public static void RemoveBrackets(ref string name)
        {
            // Removes every '[' and ']' anywhere in the string, not only an outer pair, so
            // "[a].[b]" becomes "a.b".
            name = Regex.Replace(name, @"[\[\]]", string.Empty, RegexOptions.Compiled);
        }

        /// <summary>
        /// Strips symmetric identifier delimiters from the outside of a single-token name.
        /// Only handles the simple wrapper case (e.g. <c>"thing"</c> → <c>thing</c>) — it does not
        /// track an opening delimiter or remove an unmatched one, so do not feed it
        /// qualified or multi-token names. An extension: the T-SQL replacers (099) call it on the name.
        /// </summary>
        public static string StripIdentifierDelimiters(this string name) => name.Trim('"', '\'', '[', ']');

        /// <summary>
        /// Strips <paramref name="schema"/> as a leading qualifier from <paramref name="name"/>
        /// only when it is actually that qualifier, not merely a prefix of it.
        /// </summary>
        public static string StripLeadingSchemaQualifier(string name, string schema)
            => AppliedSchemaName.WithoutQualifier(name, schema);

        /// <summary>
        /// Names containing a carriage return or line feed are emitted through the multi-line
        /// identifier node; all others use a plain simple name.
        /// </summary>
        private static SqlSimpleName GetSimpleNameCheckingRequiresQuotes(String name)
        {
            string nameAfterQuotesCheck = RequiresQuotes(name)
                 ? "\"" + name + "\""
                 : name;

            if (nameAfterQuotesCheck.Contains("\n") || nameAfterQuotesCheck.Contains("\r"))
            {
                var identNode = SqlEmit.Instance.IdentMultipleLines(nameAfterQuotesCheck);
                return SqlEmit.Instance.SimpleName(identNode);
            }

            return SqlEmit.Instance.SimpleName(nameAfterQuotesCheck);
        }

        private static bool RequiresQuotes(string name)
        {
            // Any whitespace character counts, including tabs and newlines.
            var hasWhiteSpaces = Regex.IsMatch(name, @"\s+");

            // We must assume that if there is an invalid character in the name it was already quoted.
            var hasInvalidCharacters = !AlphaNumericCharactersRegex.IsMatch(name);

            // Example: "my col" needs quotes, while "\"my col\"" already has them and is left
            // alone.
            return (hasWhiteSpaces || hasInvalidCharacters) && !StartsAndEndsWithDoubleQuotes(name);
        }

        /// <summary>
        /// Splits on every dot with no quote awareness, so "a.b" becomes QualifiedNameExpr(a, b);
        /// the first part uses the string overload and later parts go through Ident.
        /// </summary>
        public static SqlExprName EmitSqlExprName(string value)
        {
            var emit = SqlEmit.Instance;
            var pieces = value.Split('.');
            SqlExprName result = pieces.Length != 0 ? emit.SingleNameExpr(pieces[0]) : emit.SingleNameExpr(value);
            for (var i = 1; i < pieces.Length; i++)
            {
                result = emit.QualifiedNameExpr(result, emit.SingleNameExpr(emit.Ident(pieces[i])));
            }

            return result;
        }

        public static SqlExprName NameToExprName(SqlName node)
        {
            List<IComment> comments = new List<IComment>();
            // Token-level comments on the name are collected first so they can be reattached above
            // the rebuilt expression; otherwise they would be lost when the name is re-emitted
            // from its text.
            CommentsManager.ExtractComments(node, ExtractOptions.TokenComments & ~ExtractOptions.Only, ref comments);
            return EmitSqlExprName(node.GetName(NameFormat.Fullname)).ApplyToComments(above => above.Add(comments));
        }

        /// <summary>
        /// ICompound here is a generic type parameter, not the interface, so any element type
        /// works; the given list is mutated and returned.
        /// </summary>
        public static List<ICompound> AddToList<ICompound>(ICompound element, List<ICompound> list)
        {
            list.Add(element);
            return list;
        }

        public static string GetSchemaName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            // Takes the first run of non-dot characters and returns it only when it differs from
            // the whole name: "sch.tbl" gives "sch", "tbl" gives null, and "db.sch.tbl" gives
            // "db".
            var match = Regex.Match(name, @"([^.]+)");
            return !match.Value.Equals(name, StringComparison.OrdinalIgnoreCase) ? match.Value : null;
        }

        public static bool ContainsIgnoringCase(this string text, string word)
        {
            // Null or empty text is always false; the search is ordinal and case-insensitive.
            return !string.IsNullOrEmpty(text) && text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static bool IsQuery(ICompound node)
        {
            return node is SqlSelect
                        or SqlDelete
                        or SqlUpdateStatement
                        or SqlInsertStatement
                        or SqlMergeStatement;
        }

        /// <summary>
        /// Gets the Expr as a String
        /// </summary>
        public static string GetExprName(SqlExpr right, bool member = false)
        {
            // The first matching arm wins: qualified names yield their left part, member access
            // yields the member or the owner depending on the flag, other names their full name,
            // and anything else null.
            return right switch
            {
                ISqlQualifiedName qualifiedName => qualifiedName.GetLeftPart().GetName(NameFormat.Fullname),
                SqlMemberAccessExpr memberAccessExpr => member
                    ? memberAccessExpr.Member.GetName(NameFormat.Fullname)
                    : memberAccessExpr.GetOwnerName(NameFormat.Fullname),
                ISqlName name => name.GetName(NameFormat.Fullname),
                _ => null
            };
        }

        public static SqlSingleNameExpr GetExprNameTransformed(SqlExpr right, ToSnowContext ctx)
        {
            var emit = SqlEmit.Instance;
            // The provider applies the context's custom schema and database to each name; the
            // renamed full name is then wrapped as one identifier, and member-access expressions
            // yield null here.
            SqlNameProvider qualifiedSnowNamesProvider = new SqlNameProvider(ctx.CustomSchemaName, ctx.CustomDatabaseName, string.Empty, ctx.UseExistingNameQualification);
            return right switch
            {
                ISqlQualifiedName qualifiedName => emit.SingleNameExpr(emit.Ident(qualifiedSnowNamesProvider.GetNewName(qualifiedName.GetLeftPart()).GetName(NameFormat.Fullname))),
                ISqlName name => emit.SingleNameExpr(emit.Ident(qualifiedSnowNamesProvider.GetNewName(name).GetName(NameFormat.Fullname))),
                _ => null
            };
        }

        public static void AddGlobalTemporaryEwi(this SqlName node, ToSnowContext ctx, IEwiProcessor ewiProcessor, string sourceName = null)
        {
            // The symbol is looked up by the node's current full name first.
            var name = node.GetName(NameFormat.Fullname);
            var symbol = ctx.SymbolResolver.GetSymbol<Miberia.Common.SymbolTable.Interfaces.ISymbol>(name);

            // When the node was renamed, the symbol may not be registered
            // under the new name. Fall back to the original source name.
            if (symbol is not SqlTableSymbol
                && !string.IsNullOrEmpty(sourceName)
                && !string.Equals(sourceName, name, StringComparison.OrdinalIgnoreCase))
            {
                symbol = ctx.SymbolResolver.GetSymbol<Miberia.Common.SymbolTable.Interfaces.ISymbol>(sourceName);
            }

            // Only table symbols matter; any other symbol or a failed lookup ends the method with
            // no decoration.
            if (symbol is not SqlTableSymbol tblSymbol) return;
            // Inside a CREATE TABLE parent the global temporary table is being defined, not used,
            // so no issue is added.
            if (tblSymbol.IsGlobalTemporary && ctx.Parent is not SqlCreateTable)
            {
                ewiProcessor.AddEwiDecoration(node, ctx.OriginalNode, ctx, IssueName.GlobalTempoaryTableUsed);
            }
        }

        /// <summary>
        /// The nesting is built inside-out: LAST_QUERY_ID() becomes the argument of RESULT_SCAN,
        /// which becomes the argument of the TABLE function in the FROM clause.
        /// </summary>
        public static SqlSelect CreateSelectAllFromTableResultScanLastQueryId(string columnName)
        {
            var emit = SqlEmit.Instance;

            // Create the TABLE(RESULT_SCAN(LAST_QUERY_ID()))
            var tableNameExpr = EmitSqlName("TABLE");
            var lastQueryNameExpr = EmitSqlExprName("LAST_QUERY_ID");
            var resultScanNameExpr = EmitSqlExprName("RESULT_SCAN");

            var functionExpr = emit.FunctionExpr(lastQueryNameExpr);

            var argumentsListFunctionExpr = emit.ArgumentList(
                Sequence.Create<SqlArgumentBase, SqlComma>(emit.Argument(functionExpr))
            );

            var resultScanFunctionExpr = emit.FunctionExpr(resultScanNameExpr, argumentsListFunctionExpr);

            var argumentsListResultScanExpr = emit.ArgumentList(
                Sequence.Create<SqlArgumentBase, SqlComma>(emit.Argument(resultScanFunctionExpr))
            );

            var tableValuedFunctionCallExpr = emit.TableValuedFunctionCall(tableNameExpr, argumentsListResultScanExpr);

            // Create the SELECT <column> FROM TABLE(RESULT_SCAN(LAST_QUERY_ID()))

            var projectionExpr = Sequence.Create<SqlExpr, SqlComma>(emit.SingleNameExpr(columnName));

            var fromClause = emit.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(tableValuedFunctionCallExpr));
            var selectBodyExpr = emit.SelectBody(columns: projectionExpr, selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(fromClause));

            return emit.Select(selectBodyExpr);
        }


        /// <summary>
        /// Same FROM source as the single-column version, but projects positional columns into the
        /// given variables.
        /// </summary>
        public static SqlSelect CreateSelectIntoFromTableResultScanLastQueryId(List<SqlExpr> variables)
        {
            var emit = SqlEmit.Instance;

            // Create the TABLE(RESULT_SCAN(LAST_QUERY_ID()))

            var tableNameExpr = EmitSqlName("TABLE");
            var lastQueryNameExpr = EmitSqlExprName("LAST_QUERY_ID");
            var resultScanNameExpr = EmitSqlExprName("RESULT_SCAN");

            var functionExpr = emit.FunctionExpr(lastQueryNameExpr);

            var argumentsListFunctionExpr = emit.ArgumentList(
                Sequence.Create<SqlArgumentBase, SqlComma>(emit.Argument(functionExpr))
            );

            var resultScanFunctionExpr = emit.FunctionExpr(resultScanNameExpr, argumentsListFunctionExpr);

            var argumentsListResultScanExpr = emit.ArgumentList(
                Sequence.Create<SqlArgumentBase, SqlComma>(emit.Argument(resultScanFunctionExpr))
            );

            var tableValuedFunctionCallExpr = emit.TableValuedFunctionCall(tableNameExpr, argumentsListResultScanExpr);

            // Create the SELECT $1, $2 INTO <variables> FROM TABLE(RESULT_SCAN(LAST_QUERY_ID()))

            var projectionExprList = new List<SqlExpr>();

            // One positional column per variable, numbered from 1, so two variables give SELECT
            // $1, $2 INTO v1, v2; positions pair with variables by list order.
            for (var i = 0; i < variables.Count; i++)
            {
                projectionExprList.Add(emit.SingleNameExpr($"${i + 1}"));
            }

            var projectionExpr = Sequence.Create<SqlExpr, SqlComma>(projectionExprList);

            var argumentsIntoBuilder = new SequenceBuilder<SqlArgumentBase, SqlComma>();

            foreach (var variable in variables)
            {
                argumentsIntoBuilder.Add(emit.Argument(variable));
            }

            var argumentsIntoList = argumentsIntoBuilder.Build();

            var intoExpr = emit.Into(argumentsIntoList);

            var fromClause = emit.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(tableValuedFunctionCallExpr));
            // The INTO clause is placed before FROM in the clause sequence, matching SELECT ...
            // INTO ... FROM order.
            var selectBodyExpr = emit.SelectBody(columns: projectionExpr, selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(intoExpr, fromClause));

            return emit.Select(selectBodyExpr);
        }

        public static List<SqlExpr> GetExpressions(this SqlExpr expr)
        {
            // A parenthesized list yields its direct items, e.g. (a, b) gives [a, b]; any other
            // expression becomes a one-item list, and nesting is not unwrapped.
            return expr is not SqlParenthesizedExpr paren ? [expr] : paren.Expr.ToList();
        }

        public static SqlExpr GetSingleInnerExpr(this SqlExpr expr)
        {
            // Unwraps parentheses holding a single item recursively, so ((x)) gives x, while (a,
            // b) is returned as the parenthesized expression itself.
            return expr is SqlParenthesizedExpr paren
                ? paren.Expr.Count > 1 ? expr : GetSingleInnerExpr(paren.Expr.First)
                : expr;
        }

        public static IEnumerable<Compound> GetParentsInsideSelectScope(this SearchState ctx)
        {
            // Stops at the first SqlSelect met in GetParents order and does not yield it.
            foreach (var item in ctx.GetParents())
            {
                if (item is SqlSelect) yield break;

                yield return item;
            }
        }

        public static bool ContainsExpression(SqlExpr expr, SqlExpr target)
        {
            // Matching is by reference identity, not by equal text, so a structurally identical
            // copy is not found.
            if (ReferenceEquals(expr, target))
            {
                return true;
            }

            // Only binary, unary and parenthesized expressions are searched; casts, function calls
            // and other nodes are not entered.
            return expr switch
            {
                SqlExplicitCast => false,
                SqlBinaryOperation binOp => ContainsExpression(binOp.Left, target) || ContainsExpression(binOp.Right, target),
                SqlUnaryExpr unaryExpr => ContainsExpression(unaryExpr.Expr, target),
                SqlParenthesizedExpr parenExpr => parenExpr.Expr.Any(e => ContainsExpression(e, target)),
                _ => false
            };
        }

        public static void CopyDirectoryTree(string sourceDir, string destDir)
        {
            CopyDirectoryTree(sourceDir, destDir, new HashSet<string>(), string.Empty);
        }

        public static void CopyDirectoryTree(string sourceDir, string destDir, IReadOnlySet<string> excludedRelativePaths)
        {
            CopyDirectoryTree(sourceDir, destDir, excludedRelativePaths, string.Empty);
        }

        /// <summary>
        /// The destination folder is created before copying, so empty source folders are reproduced
        /// and existing files are overwritten.
        /// </summary>
        private static void CopyDirectoryTree(string sourceDir, string destDir, IReadOnlySet<string> excludedRelativePaths, string relativePrefix)
        {
            Directory.CreateDirectory(destDir);

            foreach (var file in Directory.GetFiles(sourceDir))
            {
                var fileName = Path.GetFileName(file);
                // Relative paths use '/' as separator on every OS, so exclusions must be written
                // like "sub/file.sql"; an excluded folder skips its whole subtree.
                var relativePath = relativePrefix + fileName;
                if (IsExcluded(excludedRelativePaths, relativePath)) continue;
                File.Copy(file, Path.Combine(destDir, fileName), overwrite: true);
            }

            foreach (var subDir in Directory.GetDirectories(sourceDir))
            {
                var dirName = Path.GetFileName(subDir);
                var relativePath = relativePrefix + dirName;
                if (IsExcluded(excludedRelativePaths, relativePath)) continue;
                CopyDirectoryTree(subDir, Path.Combine(destDir, dirName), excludedRelativePaths, relativePath + "/");
            }
        }

        private static bool IsExcluded(IReadOnlySet<string> excludedRelativePaths, string relativePath)
        {
            // Linear scan with case-insensitive comparison, independent of whatever comparer the
            // given set uses.
            foreach (var excluded in excludedRelativePaths)
            {
                if (string.Equals(excluded, relativePath, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if the destination directory is a valid promotion target.
        /// Rejects when destination is the same as or inside source (infinite loop).
        /// </summary>
        public static bool IsValidPromotionDestination(string sourceDir, string destinationDir)
        {
            var normSource = NormalizePath(sourceDir);
            var normDest = NormalizePath(destinationDir);

            if (normSource.Equals(normDest, PathComparison)) return false;
            // Appending the separator keeps a sibling such as "C:\src2" from counting as inside
            // "C:\src", while "C:\src\out" is rejected.
            if (normDest.StartsWith(normSource + Path.DirectorySeparatorChar, PathComparison)) return false;

            return true;
        }

        public static string GetArtifactsPromotionPath(string artifactsPath, string folderName, string sessionTimestamp)
        {
            // Returns null when the artifacts path or timestamp is null or empty; folderName is
            // not checked, and the result is artifacts/folder/timestamp.
            if (string.IsNullOrEmpty(artifactsPath) || string.IsNullOrEmpty(sessionTimestamp)) return null;
            return Path.Combine(artifactsPath, folderName, sessionTimestamp);
        }

        /// <summary>
        /// Normalizes a directory path for comparison: resolves to absolute, trims trailing separators.
        /// </summary>
        public static string NormalizePath(string path)
        {
            // GetFullPath resolves relative paths against the current directory and collapses "."
            // and ".." segments, so "a/../b/" and "b" normalize to the same string.
            return Path.TrimEndingDirectorySeparator(Path.GetFullPath(path));
        }

        /// <summary>
        /// Paths compare case-insensitively on Windows and case-sensitively elsewhere, matching the
        /// usual file-system behavior of each.
        /// </summary>
        public static StringComparison PathComparison =>
            OperatingSystem.IsWindows() ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

    }
}
