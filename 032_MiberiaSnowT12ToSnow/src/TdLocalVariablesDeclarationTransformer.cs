/*
 * Converts a local-variable DECLARE into JavaScript variable statements. Transform reads the
 * declaration and builds one default expression, which every declared name shares.
 * GetJSExprForDataType and GetLiteralExpr choose how to convert that default from the declared SQL
 * type: numeric literals become number literals, character literals become quoted strings, and
 * other types become a `new Date(...)` expression. Without a usable default, the variable is
 * declared with no initializer. The finished statements are inserted at the context's current
 * local-declaration index.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.T12Data.SymbolTable;
using System;
using Miberia.Snow.Issues;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Runs as a JavaScript-output delegate for DECLARE statements whose value is a declaration
    /// item list.
    /// </summary>
    [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
    public class TdLocalVariablesDeclarationTransformer : TdBaseTransformAstDelegate<SqlDeclareStatement, T12ToJsTransformerContext>
    {
        /// <summary>
        /// Shared JavaScript node factory that every helper below uses to build its output.
        /// </summary>
        private readonly JSEmit js = JSEmit.Instance;
        /// <summary>
        /// Compared case-insensitively in ProcessDateTimeType to decide whether to attach the
        /// time-changed issue comment.
        /// </summary>
        private const string CurrentTime = "CURRENT_TIME";

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        /// <summary>
        /// Lookups in these four sets are case-sensitive. GetLiteralExpr uses them to choose a
        /// conversion path.
        /// </summary>
        private static readonly HashSet<string> AproxNumericTypes = new()
        {
            "DOUBLE PRECISION", "REAL", "FLOAT", "DECIMAL", "NUMERIC", "NUMBER"
        };

        private static readonly HashSet<string> ExactNumericTypes = new()
        {
            "DEC", "INTEGER", "INT", "SMALLINT",
            "BIGINT", "TINYINT", "BYTEINT"
        };

        private static readonly HashSet<string> CharacterStringTypes = new()
        {
            "VARCHAR", "CHAR", "CHARACTER", "NCHAR", "STRING",
            "NCHAR VARYING", "CHARACTER VARYING", "CHAR VARYING",
            "BINARY VARYING", "CHARACTER LARGE OBJECT",
            "CHAR LARGE OBJECT", "CLOB"
        };

        /// <summary>
        /// Defaults named by one of these words are dropped when the declared type is not a
        /// date-time type. The set is also exposed through IsDateTimeFunction.
        /// </summary>
        private static readonly HashSet<string> DateTimes = new()
        {
            "CURRENT_DATE", "CURRENT_TIME", "LOCALTIME", "CURRENT_TIMESTAMP",
            "LOCALTIMESTAMP"
        };

        /// <summary>
        /// Must agree with the type check at the start of Transform, which repeats this test and
        /// returns without output when it fails.
        /// </summary>
        protected override bool IsApplicable(SqlDeclareStatement delegator, T12ToJsTransformerContext context)
        {
            return delegator.Value.Value is SqlDeclarationItemList;
        }

        protected override void Transform(SqlDeclareStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            if (node.Value.Value is not SqlDeclarationItemList decList)
                return;

            var comments = CommentUtils.CopyNodeComments(node, EmbeddedCommentsBehavior.All);
            var varStats = new List<IJSProgramElement>();
            // Only the first item of the declaration list is read. All the variable names and the
            // single default come from it.
            var declaration = (SqlLocalVariableDeclare)decList.List.First.Item;
            // The default is converted once, before the loop, so every name receives the same
            // expression instance. A null result means the declarators get no initializer.
            var jsExprForDataType = declaration.AssignExpression.HasValue ? GetJSExprForDataType(declaration, ctx) : null;

            foreach (SqlName varName in declaration.VariablesNames.Names)
            {
                // A name is uppercased only when the symbol resolver reports it as a local
                // variable. For example, `cnt` becomes `CNT`, and any other name keeps its
                // printable form.
                var cleanVarName = SymbolUtils.IsLocalVariable(varName, ctx.SymbolResolver) ? varName.GetName(NameFormat.Printable).ToUpper() : varName.GetName(NameFormat.Printable);
                var varDeclarator = jsExprForDataType != null ? js.VarDeclarator(cleanVarName, jsExprForDataType) : this.VarDeclaratiorWithoutDefault(cleanVarName);
                // The original comments are attached to the first variable statement only.
                // Clearing the variable afterwards keeps them from being repeated on the later
                // names.
                if (comments != null)
                {
                    varStats.Add(js.VarStat(varDeclarator).AddOriginalComments(comments));
                    comments = null;
                }
                else
                {
                    varStats.Add(js.VarStat(varDeclarator));
                }
            }

            foreach (var varStat in varStats)
            {
                // Each statement is placed at the index the context reports for local
                // declarations, not appended at the end of the target.
                target.Insert(varStat, ctx.GetCurrentIndexLocalDeclaration());
            }
        }

        private JSExpr GetJSExprForDataType(SqlLocalVariableDeclare node, T12ToJsTransformerContext ctx)
        {
            var defaultOption = (SqlExpr)node.AssignExpression.Value.Value;
            var sqlDataType = ((SqlDataTypeAttribute)node.DataType.Value).DataType;

            // A default such as `CURRENT_TIME` on a non-date-time variable yields null, so the
            // variable is declared without a value.
            if (defaultOption is SqlSingleNameExpr multiWord && DateTimes.Contains(multiWord.GetName()) && !(sqlDataType is SqlDateTimeType))
            {
                return null;
            }

            if (defaultOption is SqlLiteralExpr sqlLiteral)

            {
                // A NULL literal in any letter case becomes JavaScript `null` before any
                // type-based conversion happens.
                if (sqlLiteral.Literal.Text.Equals("NULL", StringComparison.OrdinalIgnoreCase))
                {
                    return this.js.Null();
                }

                return this.GetLiteralExpr(defaultOption, sqlDataType, node, ctx);
            }

            return this.GetLiteralExpr(defaultOption, sqlDataType, node, ctx);
        }

        private JSExpr GetLiteralExpr(SqlExpr defaultLiteral, SqlDataType sqlDataType, SqlLocalVariableDeclare node, T12ToJsTransformerContext ctx)
        {
            // The literal stays null when the default is not a literal. Each Process method then
            // receives no text to work from.
            SqlLiteralExpr? literal = null;
            if (defaultLiteral is SqlLiteralExpr)
            {
                literal = defaultLiteral as SqlLiteralExpr;
            }

            if (AproxNumericTypes.Contains(sqlDataType.GetName()) || ExactNumericTypes.Contains(sqlDataType.GetName()))
            {
                return this.ProcessNumericType(sqlDataType, literal);
            }

            if (CharacterStringTypes.Contains(sqlDataType.GetName()))
            {
                return this.ProcessCharacterStringType(literal);
            }

            // Any named type that is not numeric or character-string reaches the date-time path,
            // whether or not the default is a literal.
            if (sqlDataType != null)
            {
                return this.ProcessDateTimeType(defaultLiteral, ctx, node);
            }

            return this.js.Literal(literal?.Literal.Text.Trim('\''), QuoteType.SingleQuote);
        }

        private JSExpr ProcessCharacterStringType(SqlLiteralExpr? literalExpr)
        {
            return this.js.Literal(literalExpr?.Literal.Text.Trim('\''), QuoteType.SingleQuote);
        }

        private JSExpr? ProcessNumericType(SqlDataType dataType, SqlLiteralExpr? literalExpr)
        {
            var dataTypeName = dataType.GetName(NameFormat.Printable);
            string? literalText = literalExpr?.Literal.Text;
            // The sign is read from the literal's node rather than from its text. It is applied to
            // the parsed magnitude afterwards.
            bool isNegative = literalExpr is SqlSignedNumericLiteral signedLiteral &&
                              signedLiteral.Sign.Value is SqlMinusOperator;

            // Integer-looking text is parsed as a long first. NumberStyles.None accepts digits
            // only, so text with a sign, spaces or separators falls through to the double parse
            // below. For example, "99999999999999999999" overflows a long and ends up as the
            // double 1E20.
            if ((AproxNumericTypes.Contains(dataTypeName) || ExactNumericTypes.Contains(dataTypeName)) &&
                IsIntegerLiteral(literalText) &&
                long.TryParse(
                    literalText,
                    System.Globalization.NumberStyles.None,
                    System.Globalization.CultureInfo.InvariantCulture,
                    out long integerValue))
            {
                // For example, INTEGER with the text "42" and a minus sign gives the literal -42.
                return EmitInvariantNumber(() => this.js.Literal(isNegative ? -integerValue : integerValue));
            }

            // A default that is not a literal has no text and gets no JavaScript default.
            if (literalText == null)
            {
                return null;
            }

            if (AproxNumericTypes.Contains(dataTypeName))
            {
                // Text that is not integer-looking is parsed with the invariant culture so "1.5"
                // reads the same on every machine.
                var number = double.Parse(literalText, System.Globalization.CultureInfo.InvariantCulture);
                return EmitInvariantNumber(() => this.js.Literal(isNegative ? -number : number));
            }

            if (ExactNumericTypes.Contains(dataTypeName))
            {
                // Exact types that fail the integer path are also parsed as double. For example,
                // INTEGER "1.0" gives 1.
                double number = double.Parse(literalText, System.Globalization.CultureInfo.InvariantCulture);
                return EmitInvariantNumber(() => this.js.Literal(isNegative ? -number : number));
            }

            return null;
        }

        /// <summary>
        /// Returns false for null or empty text, and for any text containing '.', 'e' or 'E'. So
        /// "12" passes, while "1.5" and "1e3" do not.
        /// </summary>
        private static bool IsIntegerLiteral(string? literalText)
        {
            return !string.IsNullOrEmpty(literalText)
                && literalText.IndexOf('.') < 0
                && literalText.IndexOf('e') < 0
                && literalText.IndexOf('E') < 0;
        }

        /// <summary>
        /// Switches the thread's CurrentCulture to the invariant culture only while the number
        /// literal is created. The finally block restores the previous culture even if emit throws.
        /// </summary>
        private static JSExpr EmitInvariantNumber(Func<JSExpr> emit)
        {
            var previousCulture = System.Globalization.CultureInfo.CurrentCulture;

            try
            {
                System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                return emit();
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = previousCulture;
            }
        }

        private JSExpr ProcessDateTimeType(SqlExpr defaultOption, T12ToJsTransformerContext ctx, SqlLocalVariableDeclare node)
        {
            var args = this.js.ArgList();
            // Both branches of the conditional yield defaultOption, so dataType is the default
            // expression itself.
            SqlExpr? dataType = defaultOption is SqlSingleNameExpr word ? (SqlSingleNameExpr)defaultOption : defaultOption;
            var literal = defaultOption as SqlLiteralExpr;
            string? functionName = null;
            if (defaultOption is SqlSingleNameExpr ssnExpr)
            {
                functionName = ssnExpr.GetName();
            }

            if (dataType != null)
            {
                // Resolves the type of the default expression through the symbol resolver. Only an
                // Integer result produces date constructor arguments; otherwise the Date is built
                // with no arguments.
                var dataTypeDef = TdTypeSolver.Instance.GetType(dataType, key => ctx.SymbolResolver.GetSymbol(key, null, default), null, false);
                if (dataTypeDef == Miberia.AnsiSql.SymbolTable.SqlPredefinedTypes.Integer)
                {
                    // Reads the literal's text as an int using the invariant culture.
                    int dateInt = int.Parse(literal?.Literal.Text, System.Globalization.CultureInfo.InvariantCulture);
                    var ast = Zenletia.Common.AST.Sequence.Create<JSExpr, JSComma>(GetDateJsArgs(dateInt), null, false);
                    args = this.js.ArgList(ast);
                }
            }


            // Results in `new Date()` when no arguments were built, or `new Date(year, month,
            // day)` when they were.
            JSExpr newExpression = this.js.NewObject(this.js.Id("Date"), args);

            // Apply Warning summary if Any
            if (functionName != null && functionName.Equals(CurrentTime, StringComparison.OrdinalIgnoreCase))
            {
                // Only a CURRENT_TIME default, in any letter case, gets the issue comment attached
                // to the right of the expression.
                var ewiMessage = EwiProcessor.ProcessEWI(node, ctx, IssueName.BlockNotConvertedTimeChanged);
                newExpression = newExpression.ApplyBlockCommentToSqlNodeRight<JSExpr>(ewiMessage);
            }

            return newExpression;
        }

        /// <summary>
        /// Decodes a date stored as (year - 1900) * 10000 + month * 100 + day. For example, 1240315
        /// + 19000000 = 20240315 gives day 15, then month 3 - 1 = 2 (JavaScript months start at 0),
        /// then year 2024. Inserting at index 0 each time leaves the list in year, month, day
        /// order.
        /// </summary>
        private List<JSExpr> GetDateJsArgs(int dateInt)
        {
            dateInt += 19000000;
            var args = new List<JSExpr>();
            args.Insert(0, this.js.Literal(dateInt % 100)); // Day
            dateInt /= 100;
            args.Insert(0, this.js.Literal((dateInt % 100) - 1)); // Month
            dateInt /= 100;
            args.Insert(0, this.js.Literal(dateInt)); // Year

            return args;
        }

        private JSVarDeclarator VarDeclaratiorWithoutDefault(string varName)
        {
            // A null initializer produces a declarator with no value, as used when no default was
            // converted.
            return this.js.VarDeclarator(varName, null!);
        }

        /// <summary>
        /// Checks membership in DateTimes by exact, case-sensitive name.
        /// </summary>
        public static bool IsDateTimeFunction(string name)
        {
            return DateTimes.Contains(name);
        }
    }

}
