using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Update
{
    /// <summary>
    /// Alias information for a bare UPDATE target, registered with the serializer.
    /// </summary>
    public sealed class BareTargetAliasInfo
    {
        public string Alias { get; set; } = string.Empty;

        public List<string> FromAliases { get; set; } = new();

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        class BareTargetAliasInfoSerializer : SerializerDelegate<BareTargetAliasInfo>
        {
            /* Random generated 64-bit Key. */
            public override long Key => 639245678901234572L;

            protected override BareTargetAliasInfo CreateObject(SerializerContext ctx)
            {
                return new BareTargetAliasInfo();
            }

            protected override void Serialize(BareTargetAliasInfo node, SerializerContext ctx)
            {
                ctx.Write(node.Alias);
                // The count is written ahead of the items so that deserialization knows how many
                // strings to read; the read order must stay Alias, count, then each item.
                ctx.Write(node.FromAliases.Count);
                foreach (var alias in node.FromAliases)
                {
                    ctx.Write(alias);
                }
            }

            protected override void Deserialize(BareTargetAliasInfo node, SerializerContext ctx)
            {
                node.Alias = (string)ctx.Read();
                // Reads must mirror the write order exactly; any change to Serialize needs the
                // matching change here.
                var countFromAliases = (int)ctx.Read();
                for (int i = 0; i < countFromAliases; i++)
                {
                    // Items are appended to the list the new object already holds, so the list is
                    // built up from empty.
                    node.FromAliases.Add((string)ctx.Read());
                }
            }
        }
    }

    /// <summary>
    /// Converts an <c>SqlUpdateSetArgumentElement</c> whose name is <c>&lt;target&gt;.modify</c> and whose
    /// single argument is a <c>'insert attribute {(&lt;value&gt;)} as first into(&lt;path&gt;)[1]'</c> XML literal
    /// into a Snowflake SET expression:
    ///
    /// <code>
    /// TARGET = PUBLIC.XML_MODIFY_INSERT_ATTRIBUTE_FIRST_UDF(&lt;target&gt;, path, attrName, attrValue)
    /// </code>
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlUpdateSetXmlModifyInsertAttributeReplacer : TSqlSingleReplaceAstDelegate<TSqlUpdateSetArgumentElement, SqlUpdateSetElement, TSqlToSnowContext>
    {
        protected override bool IsApplicable(TSqlUpdateSetArgumentElement node, TSqlToSnowContext context)
            => TSqlXmlModifyInsertAttributeFirst.IsRecognized(node)
               && TSqlXmlModifyInsertAttributeFirst.IsUnderClaimedStatement(context.GetParents(), context);

        protected override void BeforeChildren(TSqlUpdateSetArgumentElement node, TSqlToSnowContext ctx)
        {
            // Children are still visited so that nested nodes get converted before the replacement
            // is built.
            ctx.Visitor.SkipChildren(false);
            base.BeforeChildren(node, ctx);
        }

        protected override SqlUpdateSetElement NewNode(TSqlUpdateSetArgumentElement node, TSqlToSnowContext ctx)
        {
            var replacement = TSqlXmlModifyInsertAttributeFirst.BuildAssignment(node, ctx);
            if (replacement is not null)
            {
                return replacement;
            }
            // When the builder returns null, the original node is kept, which leaves the statement
            // unchanged rather than dropping the SET item.
            return node;
        }

    }

    /// <summary>
    /// Converts a <c>&lt;target&gt;.modify</c> set argument that inserts an element into a SET expression
    /// and marks the result with an EWI.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlUpdateSetXmlModifyInsertElementReplacer : TSqlSingleReplaceAstDelegate<TSqlUpdateSetArgumentElement, SqlUpdateSetElement, TSqlToSnowContext>
    {
        protected override bool IsApplicable(TSqlUpdateSetArgumentElement node, TSqlToSnowContext context)
            => TSqlXmlModifyInsertElementLast.IsConvertible(node, context.GetParents(), context);

        protected override void BeforeChildren(TSqlUpdateSetArgumentElement node, TSqlToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
            base.BeforeChildren(node, ctx);
        }

        protected override SqlUpdateSetElement NewNode(TSqlUpdateSetArgumentElement node, TSqlToSnowContext ctx)
        {
            var assignment = TSqlXmlModifyInsertElementLast.BuildAssignment(node, ctx.GetParents(), ctx);
            // Every element insertion is marked as partially converted, even when building
            // succeeds, so the output is always flagged for manual review.
            EwiProcessor.AddEwiDecoration(assignment, ctx, IssueName.XmlModifyInsertElementPartiallyConverted);
            return assignment;
        }
    }

    /// <summary>
    /// Gives an UPDATE statement holding a recognized <c>modify</c> set argument an explicit statement termination.
    /// </summary>
    [Export(typeof(ITSqlsStatHandler))]
    public class TSqlUpdateXmlModifyInsertAttributeHelperReplacer : TSqlsStatHandler
    {
        /// <summary>
        /// High priority lets this handler act on the statement ahead of handlers with lower
        /// priority.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.High;

        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
            => TSqlXmlModifyInsertAttributeFirst.IsClaimedStatement(node);

        protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
        {
            // A statement that already has a termination is returned unchanged; only an
            // unterminated one is rebuilt with an explicit termination. The cast assumes every
            // claimed statement is a TSqlsEmptyStat.
            if (((TSqlsEmptyStat)node).Termination.HasValue) return [node];
            return [TSqls.Stat(node.Statement, TSqls.StatementTermination(StatementTerminationEnum.Semicolon))];
        }
    }

    /// <summary>
    /// Shared helpers: recognize the shape and build the assignment.
    /// </summary>
    public static class TSqlXmlModifyInsertAttributeFirst
    {
        /// <summary>UDF helper name used by the reconstruction.</summary>
        public const string HelperName = "XML_MODIFY_INSERT_ATTRIBUTE_FIRST_UDF";

        private static SqlEmit Sql => SqlEmit.Instance;

        /// <summary>
        /// True when <paramref name="element"/> is a set-arg that the replacer should materialize as a
        /// <c>target = UDF(arg, path, attrName, attrValue)</c> SET expression.
        /// </summary>
        public static bool IsRecognized(SqlUpdateSetElement element)
            => BuildAssignment(element, null) != null;

        /// <summary>
        /// True when the statement is an UPDATE whose SET clause contains a matching set-arg.
        /// </summary>
        public static bool IsClaimedStatement(TSqlsStat node)
            => node.Statement is SqlUpdateStatement upd
               && upd.SetClause.SetClauseList.Any(IsRecognized);

        /// <summary>
        /// True when the nearest enclosing UPDATE statement is the statement of the nearest enclosing script statement.
        /// </summary>
        public static bool IsUnderClaimedStatement(ArrayList<Compound>.Array parents, object context)
        {
            var containingUpdate = parents.FirstOfType<SqlUpdateStatement>(context);
            if (containingUpdate == null)
            {
                return false;
            }
            // Both lookups take the nearest ancestor, so an UPDATE nested under another script
            // statement, such as one inside a block, does not match and is left alone.
            return parents.FirstOfType<TSqlsStat>(context)?.Statement == containingUpdate;
        }

        /// <summary>
        /// Builds the SET expression <c>target = PUBLIC.helper(arg, path, attrName, attrValue)</c>, or null when not recognized/not migratable.
        /// </summary>
        public static SqlUpdateSetExprElement BuildAssignment(SqlUpdateSetElement element, TSqlToSnowContext? ctx)
        {
            if (element is not TSqlUpdateSetArgumentElement setArg)
            {
                return null;
            }
            var argName = setArg.Name;
            if (argName is not SqlDotName dotName
                || !string.Equals(dotName.Right.GetName(), "modify", System.StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            // Shape must be <baseExpr>.modify(<single literal arg that parses as an XML DML insert-as-first>).
            var setArgs = setArg.Argument.Arguments;
            // Exactly one argument is accepted, and it must be a plain literal; a variable,
            // concatenation or second argument leaves the element unconverted.
            if (setArgs.Count != 1
                || setArgs[0].ToRegularArgument()?.Expr is not SqlLiteralExpr literal
                || !TryReadXmlDml(literal.Literal.Text, out var path, out var attrName, out var attrValue))
            {
                return null;
            }

            // Ensure the helper UDF is scheduled.
            ctx?.UdfManager?.AddUDF(HelperName, ctx, null, null);

            // target = PUBLIC.helper(<left>, <path>, <attrName>, <attrValue>)
            var udf = Sql.FunctionExpr(
                Sql.SingleNameExpr("PUBLIC." + HelperName),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(dotName.Left.ToNameExpr()),
                    Sql.Argument(Sql.LiteralExpr(path)),
                    Sql.Argument(Sql.LiteralExpr(attrName)),
                    Sql.Argument(Sql.LiteralExpr(attrValue)),
                }));

            // The target is converted twice, once for the argument and once for the assignment's
            // left side, so the two occurrences are separate nodes in the tree.
            return Sql.UpdateSetExprElement(Sql.Eql(dotName.Left.ToNameExpr(), udf));
        }

        /// <summary>
        /// Parse the inner content of the XML literal. Accepts only
        /// <c>insert attribute &lt;name&gt; { ("value") } as first into(&lt;path&gt;)[1]</c>.
        /// Row numbering in the target path is required to be exactly <c>[1]</c>.
        /// </summary>
        static readonly Regex InsertAttributeFirstPattern = new Regex(
            @"^\s*insert\s+attribute\s+(?<attribute>[\p{L}_][\p{L}\p{N}_\-.]*)\s*\{\s*\(?\s*""(?<value>[^""']*)""\s*\)?\s*\}\s*as\s+first\s+into\s*\((?<path>[^']+)\)\s*\[\s*1\s*\]\s*$",
            RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// The literal text keeps the surrounding single quotes; content is matched with the quotes stripped.
        /// </summary>
        private static bool TryReadXmlDml(
            string literalText,
            out string path,
            out string attributeName,
            out string attributeValue)
        {
            path = string.Empty;
            attributeName = string.Empty;
            attributeValue = string.Empty;

            // The literal text still carries its enclosing single quotes; anything shorter than
            // two characters or not quoted at both ends is rejected before slicing, so the range
            // below never goes out of bounds.
            if (literalText.Length < 2 || literalText[0] != '\'' || literalText[^1] != '\'')
            {
                return false;
            }

            // For the text 'abc' the content is abc: the first and last characters, the quotes,
            // are dropped before matching.
            var content = literalText[1..^1];
            var match = InsertAttributeFirstPattern.Match(content);
            if (!match.Success)
            {
                return false;
            }

            // Only the path is trimmed; the attribute name and value are taken exactly as
            // captured, so spaces inside the quoted value survive.
            path = match.Groups["path"].Value.Trim();
            attributeName = match.Groups["attribute"].Value;
            attributeValue = match.Groups["value"].Value;
            return true;
        }
    }
}
