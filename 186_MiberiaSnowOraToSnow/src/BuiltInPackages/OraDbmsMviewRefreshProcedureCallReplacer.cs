/*
 * Rewrites an Oracle DBMS_MVIEW.REFRESH procedure call as a Snowflake dynamic table refresh.
 * CustomIsApplicable accepts only the two-part name of the built-in package, and only when the
 * list argument is either a string literal of object names or an expression typed as character
 * data. NewNode turns a literal that parses into one ALTER DYNAMIC TABLE ... REFRESH statement
 * over those names. Any other list becomes a scripting block that stores the name in a declared
 * VARCHAR and runs ALTER DYNAMIC TABLE IDENTIFIER(?) REFRESH through EXECUTE IMMEDIATE with that
 * variable bound. Both forms get a not-supported issue marker for the missing refresh task.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.BuiltInPackages;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;

namespace Miberia.Snow.OraToSnow.BuiltInPackages
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDbmsMviewRefreshProcedureCallReplacer
        : OraToSSSingleReplaceAstDelegate<OraPlProcedureCall, SqlStat, OraToSnowContext>
    {
        /// <summary>
        /// Named parameter whose value is taken as the object list; it is matched ignoring case in
        /// ResolveListArgument.
        /// </summary>
        private const string ListParameter = "LIST";
        /// <summary>
        /// Prefix handed to the declaration helper for the variable that holds a dynamic object
        /// name.
        /// </summary>
        private const string DynamicNamePrefix = "sc_dbms_mview_name_";
        /// <summary>
        /// Evaluates to DBMS_MVIEW, the text before the first dot.
        /// </summary>
        private static readonly string DbmsMviewPackage =
            GetPackageName("DBMS_MVIEW.REFRESH");
        /// <summary>
        /// Evaluates to REFRESH, the text after the first dot.
        /// </summary>
        private static readonly string RefreshMember =
            GetMemberName("DBMS_MVIEW.REFRESH");
        /// <summary>
        /// Used only by CustomIsApplicable, to normalize the call name and to confirm that the
        /// package counts as built-in for the context.
        /// </summary>
        private readonly IOraBuiltInPackageUtils oraBuiltInPackageUtils;

        [ImportingConstructor]
        public OraDbmsMviewRefreshProcedureCallReplacer(IOraBuiltInPackageUtils oraBuiltInPackageUtils)
        {
            this.oraBuiltInPackageUtils = oraBuiltInPackageUtils;
        }

        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override bool CustomIsApplicable(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            // Exactly two name parts are required, so three-part qualified forms are rejected, as
            // are calls with nested calls.
            if (node.Name.Names.Count() != 2 || node.NestedCall.Count > 0)
            {
                return false;
            }

            var names = node.Name.Names.ToList();
            // Each part must equal the expected name ignoring case, or be that name quoted in
            // exact upper case: dbms_mview and "DBMS_MVIEW" pass, "dbms_mview" does not.
            if (!IsCanonicalBuiltInIdentifier(names[0], DbmsMviewPackage)
                || !IsCanonicalBuiltInIdentifier(names[1], RefreshMember))
            {
                return false;
            }

            // A second check runs on the full original name after the package utilities normalize
            // it, and the package must count as built-in for this context.
            var normalizedName = oraBuiltInPackageUtils.FormatBuiltInPackageName(
                node.Name.GetName(NameFormat.Original));
            if (!normalizedName.Equals(
                "DBMS_MVIEW.REFRESH",
                System.StringComparison.OrdinalIgnoreCase)
                || !oraBuiltInPackageUtils.IsBuiltInPkg(GetPackageName(normalizedName), ctx))
            {
                return false;
            }

            var listArgument = ResolveListArgument(node);
            if (listArgument is null)
            {
                return false;
            }

            // A literal is accepted only when every name in it parses, so a literal that cannot
            // become static names never reaches the dynamic path.
            if (listArgument is SqlLiteralExpr literal)
            {
                return TryParseObjectNames(literal, out _);
            }

            // Any other expression must resolve to a character type through the symbol resolver;
            // an unresolved type gives false.
            return IsCharacterScalar(OraTypeSolver.Instance.GetType(
                listArgument,
                key => ctx.SymbolResolver.GetSymbol(key)));
        }

        private static bool IsCanonicalBuiltInIdentifier(string identifier, string expected)
        {
            return identifier.Equals(expected, System.StringComparison.OrdinalIgnoreCase)
                || identifier.Equals($"\"{expected}\"", System.StringComparison.Ordinal);
        }

        protected override SqlStat NewNode(OraPlProcedureCall node, OraToSnowContext ctx)
        {
            // The list is read from the original node because the node passed in may already hold
            // rewritten arguments, and the literal test must see the source form.
            var original = ctx.OriginalNode as OraPlProcedureCall ?? node;
            var listArgument = ResolveListArgument(original);
            if (listArgument is null)
            {
                // With no list argument the call is returned unchanged.
                return node;
            }

            SqlStat replacement;
            SqlStat markerTarget;
            if (listArgument is SqlLiteralExpr literal
                && TryParseObjectNames(literal, out var staticNames)
                && staticNames is not null)
            {
                // In the static case all names go into one statement; for example 'sales.mv1,mv2'
                // yields the names "SALES"."MV1" and "MV2".
                replacement = Sf.AlterDynamicTableRefresh(
                    new Sequence<SqlName, SqlComma>(staticNames));
                markerTarget = replacement;
            }
            else
            {
                // The rewritten list is preferred, with the original as a fallback; name operands
                // of the original are then restored so they are used directly.
                var transformedListArgument = ResolveListArgument(node) ?? listArgument;
                var dynamicObjectName = RestoreDirectNameOperands(listArgument, transformedListArgument, ctx);
                replacement = BuildDynamicRefresh(dynamicObjectName, ctx, out markerTarget);
            }

            // The marker goes on the ALTER statement in the static case, and on the EXECUTE
            // IMMEDIATE statement rather than its surrounding block in the dynamic case.
            EwiProcessor.AddEwiDecoration(
                markerTarget,
                ctx,
                IssueName.NotSupportedMissingRefreshTask);
            return replacement;
        }

        private static SqlStat BuildDynamicRefresh(
            SqlExpr dynamicObjectName,
            OraToSnowContext ctx,
            out SqlStat markerTarget)
        {
            // Declares a VARCHAR variable named from DynamicNamePrefix and set to the object name
            // expression; the helper returns the parameter that refers to it.
            var declaration = OraUsingClauseBindHoistHelper.BuildCounterNamedDeclaration(
                DynamicNamePrefix,
                Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar)),
                dynamicObjectName,
                ctx,
                out var objectNameParameter);
            // Binds that variable as the only USING item, which fills the single ? placeholder in
            // the statement text.
            var usingClause = Sql.Using(
                true,
                new Sequence<ISqlUsingItem, SqlComma>(
                    Sql.UsingItem(objectNameParameter)),
                true);
            var execute = Sql.Execute(
                Sql.ExecuteImmediate(),
                Sql.ExecuteBodyExpr(Sql.LiteralExpr(@"ALTER DYNAMIC TABLE IDENTIFIER(?) REFRESH"),
                new(Sql.ExecuteBodyUsing(usingClause))));

            // Handed back separately because the caller attaches the issue marker to the EXECUTE,
            // not to the block.
            markerTarget = execute;

            // The declaration precedes the EXECUTE, so the bound variable holds the name when the
            // statement runs.
            var body = Sf.ScriptingBlock(new Sequence<ISqlStatement>(
                Sf.Stat(declaration, true),
                execute));
            return body;
        }


        /// <summary>
        /// Returns the text before the first dot, or an empty string when there is no dot or the
        /// dot is the first character.
        /// </summary>
        private static string GetPackageName(string normalizedName)
        {
            var dot = normalizedName.IndexOf('.', System.StringComparison.Ordinal);
            return dot > 0 ? normalizedName[..dot] : string.Empty;
        }

        /// <summary>
        /// Same split as GetPackageName but keeps everything after the first dot, so A.B.C gives
        /// B.C.
        /// </summary>
        private static string GetMemberName(string normalizedName)
        {
            var dot = normalizedName.IndexOf('.', System.StringComparison.Ordinal);
            return dot > 0 ? normalizedName[(dot + 1)..] : string.Empty;
        }

        private static SqlExpr? ResolveListArgument(OraPlProcedureCall node)
        {
            // A call with no parameter list yields null.
            var arguments = node.ParameterList.Value?.Arguments;
            if (arguments is null)
            {
                return null;
            }

            // A named LIST argument wins wherever it appears.
            foreach (var argument in arguments)
            {
                if (argument is SqlNamedArgument namedArgument
                    && namedArgument.ParameterName.GetName(NameFormat.Canonical)
                        .Equals(ListParameter, System.StringComparison.OrdinalIgnoreCase))
                {
                    return namedArgument.Expr;
                }
            }

            // Otherwise the first argument is used if it is positional; a first argument named
            // anything else yields null, as does a missing one.
            var listArgument = arguments.GetArgumentAt(0);
            if (listArgument is SqlNamedArgument)
            {
                return null;
            }
            return listArgument?.GetExpr();
        }

        private static bool IsCharacterScalar(ISqlSymbolType? type)
        {
            if (type is null)
            {
                return false;
            }

            // Oracle CLOB and NCLOB are checked apart from the other character types.
            return type.Value switch
            {
                SqlType.Char or SqlType.NChar or SqlType.Varchar or SqlType.NVarchar or SqlType.LongVarchar
                    or SqlType.Varchar2 or SqlType.NVarChar2
                    or SqlType.String or SqlType.NString or SqlType.CharVarying or SqlType.CharacterVarying
                    or SqlType.Character or SqlType.NCharVarying
                    or SqlType.NationalCharacter or SqlType.NationalCharacterVarying
                    or SqlType.Json or SqlType.Xml => true,
                _ => type.Value is SqlType.Clob or SqlType.NClob,
            };
        }

        private static bool TryParseObjectNames(SqlLiteralExpr literal, out List<SqlName>? names)
        {
            names = null;
            // Only plain and national string literals are parsed; every other kind fails.
            switch (literal.Literal.Kind)
            {
                case LiteralKind.String:
                case LiteralKind.NlString:
                    break;
                default:
                    return false;
            }

            // The literal is unquoted, then split on commas outside double quotes; each piece must
            // become a name of one to three parts, or the whole list is rejected with no partial
            // result.
            if (!TryDecodeStringLiteral(literal.Literal.Text, out var text)
                || !TrySplitOutsideQuotes(text, ',', out var objectTexts))
            {
                return false;
            }

            var parsed = new List<SqlName>();
            foreach (var objectText in objectTexts)
            {
                if (!TryCreateObjectName(objectText, out var objectName) || objectName is null)
                {
                    return false;
                }

                parsed.Add(objectName);
            }

            names = parsed;
            // On success the splitter always returns at least one part, so this is true whenever
            // the loop completes.
            return names.Count > 0;
        }

        private static bool TryDecodeStringLiteral(string literalText, out string text)
        {
            text = string.Empty;
            var start = 0;
            // The N' prefix check ignores case, so n'...' is also accepted; it moves the opening
            // quote to index 1.
            if (literalText.StartsWith("N'", System.StringComparison.OrdinalIgnoreCase))
            {
                start = 1;
            }
            // At least the two quotes must follow any prefix, so a lone ' or a lone N' fails.
            if (literalText.Length <= start + 1
                || literalText[start] != '\''
                || literalText[^1] != '\'')
            {
                return false;
            }

            // Strips the outer quotes and collapses doubled quotes, so 'O''Brien' gives O'Brien;
            // an empty body such as '' fails.
            text = literalText[(start + 1)..^1].Replace("''", "'", System.StringComparison.Ordinal);
            return text.Length > 0;
        }

        private static bool TryCreateObjectName(string text, out SqlName? name)
        {
            name = null;
            // Dots inside double quotes do not split, so "a.b".c has two parts; more than three
            // parts fails.
            if (!TrySplitOutsideQuotes(text, '.', out var parts)
                || parts.Count is < 1 or > 3)
            {
                return false;
            }

            var identifiers = new List<SqlSimpleName>();
            foreach (var part in parts)
            {
                if (!TryCreateIdentifier(part, out var identifier) || identifier is null)
                {
                    return false;
                }

                identifiers.Add(identifier);
            }

            // Parts are chained from the left: a.b.c becomes DotName(DotName(a, b), c).
            name = identifiers[0];
            for (var index = 1; index < identifiers.Count; index++)
            {
                name = Sql.DotName(name, identifiers[index]);
            }
            return true;
        }

        private static bool TryCreateIdentifier(string text, out SqlSimpleName? identifier)
        {
            identifier = null;
            // Whitespace around each part is dropped, so ' sales . mv1' is accepted, while a
            // whitespace-only part fails.
            var trimmed = text.Trim();
            if (trimmed.Length == 0)
            {
                return false;
            }

            if (trimmed[0] == '"')
            {
                if (!IsValidQuotedIdentifier(trimmed))
                {
                    return false;
                }

                // Quoted identifiers keep their exact text, including quotes and case.
                identifier = Sql.SimpleName(Sql.Ident(trimmed));
                return true;
            }

            // Unquoted identifiers must start with a letter or underscore and contain only
            // letters, digits, #, $ and _, so an inner space fails.
            if (!IsRegularIdentifierStart(trimmed[0])
                || trimmed.Any(character => !IsRegularIdentifierPart(character)))
            {
                return false;
            }

            // Unquoted names are upper-cased and then quoted, e.g. mv1 becomes "MV1".
            var canonical = trimmed.ToUpperInvariant();
            identifier = Sql.SimpleName(Sql.Ident($"\"{canonical}\""));
            return true;
        }

        private static bool IsValidQuotedIdentifier(string text)
        {
            // The shortest valid form is one character between quotes, e.g. "a".
            if (text.Length < 3 || text[^1] != '"')
            {
                return false;
            }

            for (var index = 1; index < text.Length - 1; index++)
            {
                if (text[index] is not '"')
                {
                    continue;
                }

                // Each inner quote must be followed by another quote that is still inside: "a""b"
                // passes, "a"b" fails, and "a"" fails because its second quote is the closing one.
                if (index + 1 >= text.Length - 1 || text[index + 1] is not '"')
                {
                    return false;
                }

                // An escaped quote is skipped as a whole.
                index++;
            }

            return true;
        }

        private static bool IsRegularIdentifierStart(char character)
        {
            return character is '_' || char.IsLetter(character);
        }

        private static bool IsRegularIdentifierPart(char character)
        {
            // # and $ are allowed only after the first character, since the start test admits only
            // letters and _.
            return character is '#' or '$' or '_' || char.IsLetterOrDigit(character);
        }

        private static bool TrySplitOutsideQuotes(
            string text,
            char separator,
            out List<string> parts)
        {
            // Quote characters are kept in the parts, so quoted identifiers reach
            // TryCreateIdentifier intact.
            parts = new List<string>();
            var current = new StringBuilder();
            var inQuotedIdentifier = false;
            for (var index = 0; index < text.Length; index++)
            {
                var character = text[index];
                if (character is '"')
                {
                    current.Append(character);
                    // Inside a quoted run a doubled quote is an escaped quote: both characters are
                    // copied and the run stays open.
                    if (inQuotedIdentifier
                        && index + 1 < text.Length
                        && text[index + 1] is '"')
                    {
                        current.Append(text[++index]);
                        continue;
                    }

                    // Any other quote opens or closes a quoted run.
                    inQuotedIdentifier = !inQuotedIdentifier;
                    continue;
                }

                if (character == separator && !inQuotedIdentifier)
                {
                    // An empty part from a leading separator or two in a row fails, as in 'a,,b'.
                    if (current.Length == 0)
                    {
                        return false;
                    }
                    parts.Add(current.ToString());
                    current.Clear();
                    continue;
                }

                current.Append(character);
            }

            // An unclosed quote or a trailing separator, as in 'a,', fails; otherwise the last
            // part is added.
            if (inQuotedIdentifier || current.Length == 0)
            {
                return false;
            }
            parts.Add(current.ToString());
            return true;
        }

        private static SqlExpr RestoreDirectNameOperands(
            SqlExpr original,
            SqlExpr transformed,
            OraToSnowContext ctx)
        {
            // Walks the original and rewritten lists together through matching concatenations and
            // copies each rewritten concatenation with rebuilt operands.
            if (original is SqlConcatenation concatenation
                && transformed is SqlConcatenation transformedConcatenation)
            {
                return transformedConcatenation.Copy(
                    RestoreDirectNameOperands(concatenation.Left, transformedConcatenation.Left, ctx),
                    RestoreDirectNameOperands(concatenation.Right, transformedConcatenation.Right, ctx),
                    ctx);
            }

            // Where the original operand is a name, the rewritten operand is unwrapped back toward
            // that name; other operands keep their rewritten form.
            return original is ISqlName
                ? UnwrapDirectName(transformed)
                : transformed;
        }

        private static SqlExpr UnwrapDirectName(SqlExpr expression)
        {
            // An NVL call whose first argument is an explicit cast is peeled to the cast's
            // operand, and a host parameter then gives its identifier, so a cast host parameter
            // inside NVL reduces to that identifier.
            if (expression is SqlFunctionExpr functionExpr
                && functionExpr.GetNodeName().Equals(
                    "NVL",
                    System.StringComparison.OrdinalIgnoreCase)
                && functionExpr.ArgumentList.Arguments.GetArgumentAt(0)?.GetExpr()
                    is SqlExplicitCast cast)
            {
                expression = cast.Expr;
            }

            return expression is SqlHostParameterName hostParameter
                ? hostParameter.Identifier
                : expression;
        }
    }
}
