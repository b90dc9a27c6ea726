/*
 * Holds MEF-exported AST delegates for the "T12->SqlSnow" pass. Each one matches one node kind and
 * rewrites, decorates or comments it out. TdTableFunctionReplacer stores the AS alias of a
 * split-to-table function in the query context's StrtokSplitToTableInformation. The two STRTOK
 * column replacers pass their decorated names to that same object. Every other class works alone:
 * it flags subqueries, requalifies table names, rewrites TEMPORAL_TIMESTAMP and bare TIME,
 * comments out temporal qualifiers, splits a trigger-probe SELECT INTO into two statements, or
 * decodes Unicode-escaped names.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Rewrites a qualified name that carries a STRTOK-column-in-select decoration.
    /// StrtokSplitToTableInformation does the rewrite, using the same decoration value. The
    /// query-context check in IsApplicable lets NewNode call GetQueryContext.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdStrtokColumnQualifiedNameReplacer : TdSingleReplaceAstDelegate<SqlQualifiedNameExpr, SqlExpr, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(SqlQualifiedNameExpr node, T12ToSnowReplacerContext context)
        {
            // NewNode looks this decoration up again instead of reusing it here. Both lookups use
            // the same node and ItemInstance, so they should yield the same value.
            return TdDecorations.GetDecorationStrtokColumnInSelect(node, context.ItemInstance) != ColumnTransformations.None
                && context.IsWithinQueryWithContext();
        }

        protected override SqlExpr NewNode(SqlQualifiedNameExpr node, T12ToSnowReplacerContext ctx)
        {
            return ctx.GetQueryContext().StrtokSplitToTableInformation.TransformQualifiedName(node, TdDecorations.GetDecorationStrtokColumnInSelect(node, ctx.ItemInstance));
        }
    }

    /// <summary>
    /// Single-name twin of the qualified-name replacer above. It follows the same decoration and
    /// query-context rules and calls TransformSingleName instead.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdStrtokColumnSingleNameExprReplacer : TdSingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(SqlSingleNameExpr node, T12ToSnowReplacerContext context)
        {
            return TdDecorations.GetDecorationStrtokColumnInSelect(node, context.ItemInstance) != ColumnTransformations.None
                && context.IsWithinQueryWithContext();
        }

        protected override SqlExpr NewNode(SqlSingleNameExpr node, T12ToSnowReplacerContext ctx)
        {
            return ctx.GetQueryContext().StrtokSplitToTableInformation.TransformSingleName(node, TdDecorations.GetDecorationStrtokColumnInSelect(node, ctx.ItemInstance));
        }
    }

    /// <summary>
    /// Leaves an unsupported subquery in place and only attaches a SubqueryInjoinNotSupported EWI
    /// to it.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdSubqueryInOuterJoinReplacer : TdSingleReplaceAstDelegate<SqlSubQuery, SqlSubQuery, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(SqlSubQuery node, T12ToSnowReplacerContext context)
        {
            // The validator gets the whole parent chain, so the verdict can depend on where the
            // subquery sits, not just on its own shape.
            UnsupportedSubqueryValidator validator = new(node, context.GetParents(), context.ItemInstance);
            return validator.IsUnsupported();
        }

        protected override SqlSubQuery NewNode(SqlSubQuery node, T12ToSnowReplacerContext ctx)
        {
            // No copy is made; the EWI decoration goes onto the input node itself.
            SqlSubQuery replaceNode = node;
            EwiProcessor.AddEwiDecoration(replaceNode, ctx, IssueName.SubqueryInjoinNotSupported);
            return replaceNode;
        }
    }

    /// <summary>
    /// Acts only by its side effect. It returns the node unchanged after recording the alias name
    /// for the STRTOK column replacers.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdTableFunctionReplacer : TdSingleReplaceAstDelegate<TdTableFunction, TdTableFunction, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(TdTableFunction node, T12ToSnowReplacerContext context)
        {
            // The AsClause.HasValue check is what makes the AsClause.Value access in NewNode
            // valid.
            return (node.Function is TdSplitToTable) && node.AsClause.HasValue && context.IsWithinQueryWithContext();
        }

        protected override TdTableFunction NewNode(TdTableFunction node, T12ToSnowReplacerContext ctx)
        {
            string name = node.AsClause.Value.Name.GetName(NameFormat.KeepUnicode);
            // Assignment overwrites any alias recorded earlier, so the query context keeps only
            // the last split-to-table alias it saw.
            ctx.GetQueryContext().StrtokSplitToTableInformation.AsClauseName = name;
            return node;
        }
    }

    /// <summary>
    /// Runs at the lowest priority and replaces a known table name with one built by TdNameProvider
    /// from the context's custom schema and database settings.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdTableNameExprReplacer : TdSingleReplaceAstDelegate<SqlExprName, SqlExprName, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Lowest;

        protected override bool IsApplicable(SqlExprName node, T12ToSnowReplacerContext context)
        {
            string nodeName = node.GetName(NameFormat.KeepUnicode);
            // For "db.tbl" the first part is "db". For an unqualified "tbl" it is "tbl" itself,
            // and that table name is then tested against SystemDatabases.
            string[] splittedName = nodeName.Split('.');
            bool isNotSystemDb = !context.SystemDatabases.Contains(splittedName[0]);
            string completeName = node.GetName(NameFormat.KeepUnicode);
            // A name counts as a table if it was collected in KnownTableNames under its full text
            // or the symbol resolver reports it as one.
            bool isTable = context.KnownTableNames.Contains(nodeName) || context.SymbolResolver.IsTable(completeName);

            return isNotSystemDb && isTable;
        }

        protected override SqlExprName NewNode(SqlExprName node, T12ToSnowReplacerContext ctx)
        {
            SqlName newName = new TdNameProvider(
                ctx.CustomSchemaName,
                ctx.CustomDatabaseName,
                ctx.CustomSchemaNameFromTag,
                ctx.UseExistingNameQualification,
                ctx.DisplaceDatabaseAsSchema
            ).GetNewName(node, false);

            // The whole text of the new name becomes a single identifier inside a single-name
            // expression, not a qualified-name node.
            SqlIdent ident = Sql.Ident(newName.GetName(NameFormat.KeepUnicode));
            return Sql.SingleNameExpr(ident);
        }
    }

    /// <summary>
    /// Unlike its neighbours, it works on the plain ToSnowContext with highest priority and the
    /// AnyKey selection key.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdTemporalTimestampSingleNameExprReplacer : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        protected override object SelectionKey => AnyKey;

        protected override bool IsApplicable(SqlSingleNameExpr node, ToSnowContext context)
        {
            // TEMPORAL_TIMESTAMP becomes CURRENT_TIMESTAMP(6) (its TIMESTAMP(6) precision) only where it stands
            // alone. It is left as is when it is the name of a function call, part of a dotted
            // name, or a column in an INSERT list.
            if (node.Name.Text.Equals("TEMPORAL_TIMESTAMP", StringComparison.OrdinalIgnoreCase))
            {
                var parent = context.Parent;
                return !(parent is SqlFunctionExpr) && !(parent is SqlQualifiedNameExpr) && !(parent is SqlInsertColumnList);
            }
            return false;
        }

        protected override SqlExpr NewNode(SqlSingleNameExpr node, ToSnowContext context)
        {
            SqlEmit emit = Sql;
            // The argument list holds one signed literal 6, so the result prints as
            // CURRENT_TIMESTAMP(6).
            var args = emit.ArgumentList(
                    new List<SqlArgumentBase>
                    {
                        Sql.Argument(Sql.SignedNumericLiteral(6, null))
                    }
                );
            // The function name comes from a copy of the original name node with its identifier
            // swapped for CURRENT_TIMESTAMP.
            return Sql.FunctionExpr(node.Copy((SqlIdent)"CURRENT_TIMESTAMP", null), args);
        }
    }

    /// <summary>
    /// Attaches a TemporalSessionMode EWI to a whole temporal time-option expression and comments
    /// it out in the item's printed output.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdTimeOptionExpressionReplacer : TdSingleReplaceAstDelegate<TdTimeOptionExpression, TdTimeOptionExpression, T12ToSnowReplacerContext>
    {
        protected override void BeforeChildren(TdTimeOptionExpression node, T12ToSnowReplacerContext ctx)
        {
            // This runs before the node's children are visited. The qualifier replacer below
            // returns early for qualifiers whose parent is this expression, so the EWI and
            // comment-out happen once, here.
            ctx.Visitor.SkipChildren(false);
        }

        protected override TdTimeOptionExpression NewNode(TdTimeOptionExpression node, T12ToSnowReplacerContext ctx)
        {
            TdTimeOptionExpression replaceNode = node;
            EwiProcessor.AddEwiDecoration(replaceNode, ctx, IssueName.TemporalSessionMode);
            PrettyPrinter.CommentOut(ctx.ItemInstance, replaceNode);
            return replaceNode;
        }
    }

    /// <summary>
    /// Lowest-priority handler for a temporal qualifier standing on its own. It gets the same EWI
    /// and comment-out as a full time-option expression.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdTimeOptionQualifierReplacer : TdSingleReplaceAstDelegate<TdTimeOptionQualifier, TdTimeOptionQualifier, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Lowest;

        protected override void BeforeChildren(TdTimeOptionQualifier node, T12ToSnowReplacerContext ctx)
        {
            // SkipChildren(false) is called only for a VALID TIME qualifier that has a period
            // constructor. Other qualifiers leave the visitor's setting untouched.
            if (node is TdTimeOptionValidTime timeOption && timeOption.PeriodConstructor.HasValue)
            {
                ctx.Visitor.SkipChildren(false);
            }
        }

        protected override TdTimeOptionQualifier NewNode(TdTimeOptionQualifier node, T12ToSnowReplacerContext ctx)
        {
            TdTimeOptionQualifier replaceNode = node;
            // A qualifier inside a TdTimeOptionExpression is left to the expression replacer,
            // which already decorates and comments out the whole expression.
            if (ctx.Parent is TdTimeOptionExpression)
            {
                return replaceNode;
            }
            EwiProcessor.AddEwiDecoration(replaceNode, ctx, IssueName.TemporalSessionMode);
            PrettyPrinter.CommentOut(ctx.ItemInstance, replaceNode);
            return replaceNode;
        }
    }


    /// <summary>
    /// Turns a bare TIME name into a FLOAT cast of the formatted current time. IsTimeKeyword is
    /// public and static, so other code can reuse the same test.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdTimeReplacer : TdSingleReplaceAstDelegate<SqlSingleNameExpr, SqlExplicitCast, T12ToSnowReplacerContext>
    {
        public const string TimeKeyword = "TIME";
        private const string Format = "HH24MISS.FF";

        protected override object SelectionKey { get => AnyKey; }

        protected override bool IsApplicable(SqlSingleNameExpr node, T12ToSnowReplacerContext context)
        {
            // The rewrite is skipped when the format-cast consumer reports that a packed character
            // format keeps the value TIME-typed.
            return IsTimeKeyword(node, context)
                   && !Utilities.TdFormatCastConsumer.KeepsTimeTypedForPackedCharacterFormat(context);
        }

        public static bool IsTimeKeyword(SqlSingleNameExpr node, T12ToSnowReplacerContext context)
        {
            if (!node.GetName(NameFormat.KeepUnicode).Equals(TimeKeyword, StringComparison.OrdinalIgnoreCase))
                return false;

            // Any SqlCompositeFunction ancestor, at any depth, blocks the rewrite, not just the
            // direct parent.
            foreach (var parent in context.GetParents())
            {
                if (parent is SqlCompositeFunction)
                    return false;
            }
            return true;
        }

        protected override SqlExplicitCast NewNode(SqlSingleNameExpr node, T12ToSnowReplacerContext ctx)
        {
            SqlSingleNameExpr currentTimeNode = Sql.SingleNameExpr(Sql.Ident("CURRENT_TIME"));

            List<SqlArgumentBase> args = [
                Sql.Argument(currentTimeNode),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal(Format)))
            ];
            SqlArgumentList arguments = Sql.ArgumentList(args);

            SqlFunctionExpr toCharFunction = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("TO_CHAR")), arguments);

            // Bare TIME is Teradata's FLOAT clock value and becomes CAST(TO_CHAR(CURRENT_TIME,
            // 'HH24MISS.FF') AS FLOAT). For the time 13:05:09.25, the inner call yields '130509.25'.
            return Sql.ExplicitCast(toCharFunction, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Float)));
        }
    }

    /// <summary>
    /// Top-priority multi-replacer. It splits a trigger-enabled probe SELECT ... INTO into a probe
    /// statement and a separate assignment statement when migrating to Snow Scripting.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdTriggersVEnabledProbeTdStatReplacer : TdMultiReplaceAstDelegate<TdStat, SqlStat, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Top;

        private static readonly SfEmit Sf = SfEmit.Instance;

        protected override void BeforeChildren(TdStat node, T12ToSnowReplacerContext ctx)
        {
            // BeforeChildren runs the same applicability test, so SkipChildren(false) is called
            // only for statements this class will rewrite.
            if (this.IsApplicable(node, ctx))
            {
                ctx.Visitor.SkipChildren(false);
            }
            base.BeforeChildren(node, ctx);
        }

        protected override bool IsApplicable(TdStat node, T12ToSnowReplacerContext context)
        {
            // All of these must hold: Snow Scripting migration is on, the statement is a SELECT,
            // it has an INTO clause, it carries the probe decoration, and the decoration yields an
            // INTO name.
            if (!context.ShouldMigrateToSnowScript || node.Stat is not SqlSelect select)
                return false;
            if (select.SelectBody.IntoClause == null)
                return false;

            return TdDecorations.IsTriggersVEnabledProbe(select, context.ItemInstance)
                   && TdDecorations.GetTriggersVEnabledProbeIntoName(select, context.ItemInstance) != null;
        }

        protected override SqlStat[] NewNodes(TdStat node, T12ToSnowReplacerContext ctx)
        {
            // NewNodes repeats the checks and falls back to the original statement as a
            // one-element array. IsApplicable accepts an empty INTO name, but an empty name also
            // lands in this fallback.
            if (node.Stat is not SqlSelect select || !TdDecorations.IsTriggersVEnabledProbe(select, ctx.ItemInstance))
                return [node];

            string? intoName = TdDecorations.GetTriggersVEnabledProbeIntoName(select, ctx.ItemInstance);
            if (string.IsNullOrEmpty(intoName))
                return [node];

            // The pattern helper returns a pair. The probe part is wrapped by SfEmit.Stat and
            // placed first, and the assignment is emitted after it unchanged.
            var (probeStatement, assignmentStatement) = TdTriggersVEnabledProbePattern.CreateInProcedureCommentOutAndAssign(select, ctx, intoName);

            return [Sf.Stat(probeStatement), assignmentStatement];
        }
    }

    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdUnicodeCharacterNameReplacer : TdSingleReplaceAstDelegate<TdUnicodeCharacterName, SqlName, T12ToSnowReplacerContext>
    {
        protected override SqlName NewNode(TdUnicodeCharacterName node, T12ToSnowReplacerContext ctx)
        {
            // TrimStart removes the whole leading run of '&', 'U' and 'u' characters. The double
            // quotes are then stripped from the name, and single quotes from the UESCAPE literal,
            // before both go to ReplaceUescapeChar.
            string nodeName = node.GetName(NameFormat.KeepUnicode).TrimStart("&Uu".ToCharArray());
            string sourceText = TdToSnowTransformationUtilities.ReplaceUescapeChar(node.EscapeSpecifier.UescapeLiteral.Text.Trim('\''), nodeName.Trim('\"'));
            string processedSource = ReplaceUnicodeEscapeToChar(sourceText);

            // The fallback gets the quoted text before escape decoding; the first attempt gets the
            // quoted decoded text.
            return CreateSqlNameToReplace(AddDoubleQuotes(sourceText), AddDoubleQuotes(processedSource), ctx);
        }

        private SqlName CreateSqlNameToReplace(string originalNodeName, string newNodeName, T12ToSnowReplacerContext ctx)
        {
            // Only ArgumentException is caught, and only while the decoded identifier is being
            // built. Any other exception propagates.
            try
            {
                return CreateValidSimpleName(newNodeName, ctx);
            }
            catch (ArgumentException)
            {
                return CreateSimpleNameWithOriginalNodeName(originalNodeName, ctx);
            }
        }

        private string AddDoubleQuotes(string text)
        {
            return $"\"{text}\"";
        }

        private SqlName CreateSimpleNameWithOriginalNodeName(string originalNodeName, T12ToSnowReplacerContext ctx)
        {
            SqlIdent ident = Sql.Ident(originalNodeName);
            SqlName simpleName = Sql.SimpleName(ident);
            EwiProcessor.AddEwiDecoration(simpleName, ctx, IssueName.UnicodeCharacterNameCouldNotbeProcessed, default(CommentPos), string.Empty);

            return simpleName;
        }

        private SqlName CreateValidSimpleName(string newNodeName, T12ToSnowReplacerContext ctx)
        {
            SqlIdent ident = Sql.Ident(newNodeName);
            SqlName simpleName = Sql.SimpleName(ident);
            // The BMP-escape check runs on the decoded name, so a successful rewrite can still
            // carry an UnicodeCharacterNameHasBmpEscape EWI.
            if (TdToSnowTransformationUtilities.UnicodeTextHasBMPEscape(newNodeName))
            {
                EwiProcessor.AddEwiDecoration(simpleName, ctx, IssueName.UnicodeCharacterNameHasBmpEscape, default(CommentPos), string.Empty);
            }

            return simpleName;
        }

        private string ReplaceUnicodeEscapeToChar(string unicodeText)
        {
            // Matches a backslash, 'u' and exactly four hex digits in either case. A new Regex is
            // built on every call.
            Regex unicodeEscapeRegex = new Regex(@"\\u([0-9A-F]{4})", RegexOptions.IgnoreCase);

            return unicodeEscapeRegex.Replace(unicodeText, ConvertUnicodeEscape);
        }

        private string ConvertUnicodeEscape(Match match)
        {
            if (int.TryParse(match.Value.Substring(2), System.Globalization.NumberStyles.HexNumber,
                             System.Globalization.CultureInfo.InvariantCulture, out int unicodeCharacter))
            {
                return Convert.ToChar(unicodeCharacter).ToString();
            }

            // If parsing fails, the match text is returned as is and the escape stays undecoded in
            // the output.
            return match.Value;
        }
    }
}
