/*
 * Shared helpers for top-level replacers that produce Snowflake nodes. One helper closes the
 * query-level collation scope and may flag the result with a warning. Another copies the
 * assessment topological level from the original node to its replacement.
 * GetCustomSchemaFromSpecialTag reads a schema override for a view from an "sc-view" tag in the
 * comments above the view's first keyword. It first locates those comments and the view name, then
 * scans the comment text line by line with the string overload of GetSchemaPairTag.
 */
namespace Miberia.Snow.T12ToSnow
{
    using System;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.SymbolTable.Extensions;
    using Miberia.Snow.Assessment.Decorations;
    using Miberia.Snow.Common;
    using Miberia.Snow.Common.Replacers;
    using Miberia.Snow.Issues;
    using Miberia.T12Data.Sql.Ast;

    /// <summary>
    /// Define a base class to simplify a one-step replace operation.
    /// </summary>
    /// <typeparam name="TDelegator">The type of node being converted.</typeparam>
    /// <typeparam name="TResult">The type of the new node being created.</typeparam>
    public abstract class TdBaseTopLevelReplaceAstDelegate<TDelegator, TResult> : BaseTopLevelReplaceAstDelegate<TDelegator, TResult, T12ToSnowReplacerContext>
        where TDelegator : class, ICompound
        where TResult : class, ICompound
    {
        protected void AddQueryLevelCollationWarning(TResult result, T12ToSnowReplacerContext context)
        {
            // EndQueryLevelCollationScope runs first, so the scope is closed even when result is
            // null. The warning is added only if that call returns true.
            if (context.EndQueryLevelCollationScope() && result != null)
            {
                EwiProcessor.AddEwiDecoration(result, context, IssueName.AnsiQueryLevelCollationCaseSensitivity);
            }
        }

        protected void PreserveTopologicalLevelDecoration(ICompound resultNode, T12ToSnowReplacerContext context)
        {
            // Runs only when the context holds an original compound node; otherwise the result
            // gets no level decoration.
            if (context.OriginalNode is ICompound sourceNode)
            {
                var topologicalLevelDecoration = AssessmentDecorations.GetDecorationTopologicalLevel(sourceNode, context.ItemInstance);
                AssessmentDecorations.SetDecorationTopologicalLevel(resultNode, context.ItemInstance, topologicalLevelDecoration);
            }
        }

        /// <summary>
        /// Method that allows to get the custom schema from tag.
        /// </summary>
        protected string GetCustomSchemaFromSpecialTag(ICompound node)
        {
            if (node == null)
            {
                return null;
            }

            // Example: a view named SALES with the comment "<sc-view>stage.SALES</sc-view>" above
            // it yields "stage". The part after the dot must equal the view's qualified name,
            // ignoring case, so "stage.ORDERS" yields null.
            this.GetViewNameAndCommentsAboveFromNode(node, out var aboveComm, out var viewName);
            // Only simple view names are handled; any other name form returns null.
            if (viewName is not SqlSimpleName)
            {
                return null;
            }

            var nameNode = viewName.GetQualifiedName();
            if (aboveComm == null)
            {
                return null;
            }

            var (isTagFounded, schemaName, objectName) = this.GetSchemaPairTag(aboveComm);
            if (isTagFounded && objectName.Equals(nameNode, StringComparison.OrdinalIgnoreCase))
            {
                return schemaName;
            }

            return null;
        }

        private void GetViewNameAndCommentsAboveFromNode(ICompound node, out Sequence<IComment> aboveComm, out SqlName viewName)
        {
            aboveComm = null;
            viewName = null;
            // Nodes other than SqlCreateView leave both outputs null.
            if (node is not SqlCreateView createViewStatement)
            {
                return;
            }

            viewName = createViewStatement.ViewName;

            // Comments are read above the first keyword of whichever start form the view uses. Any
            // other start form keeps the view name but leaves the comments null.
            switch (node)
            {
                case SqlCreateView sqlCreateView when createViewStatement.ViewStart is SqlCreateViewStart createViewStart:
                    aboveComm = CommentUtils.Natives.GetCommentsAtPosition(createViewStart.Create, CommentPos.Above).ToSeq();
                    break;
                case SqlCreateView sqlCreateView when createViewStatement.ViewStart is TdReplaceViewStart replaceViewStart:
                    aboveComm = CommentUtils.Natives.GetCommentsAtPosition(replaceViewStart.REPLACE, CommentPos.Above).ToSeq();
                    break;
                case SqlCreateView sqlCreateView when createViewStatement.ViewStart is TdCVStart cteViewStart:
                    aboveComm = CommentUtils.Natives.GetCommentsAtPosition(cteViewStart.Cv, CommentPos.Above).ToSeq();
                    break;
            }
        }

        /// <summary>
        /// Method that allows to exact a schema from a tag.
        /// </summary>
        private (bool isTagFounded, string shemaName, string objectName) GetSchemaPairTag(Sequence<IComment> aboveComm)
        {
            var schema = string.Empty;
            var obj = string.Empty;
            var isTagFounded = false;

            // Stops at the first line that yields a parsed tag, trying each line of a block
            // comment in turn.
            foreach (var comment in aboveComm)
            {
                if (comment is LineComment lineComment)
                {
                    (isTagFounded, obj, schema) = this.GetSchemaPairTag(lineComment.Text);
                }
                else
                {
                    if (comment is BlockComment blockComment)
                    {
                        foreach (var line in blockComment.Lines)
                        {
                            (isTagFounded, obj, schema) = this.GetSchemaPairTag(line);
                            if (isTagFounded)
                            {
                                break;
                            }
                        }
                    }
                }

                if (isTagFounded)
                {
                    break;
                }
            }

            return (isTagFounded, obj, schema);
        }

        private (bool isTagFounded, string shemaName, string objectName) GetSchemaPairTag(string tag)
        {
            var isTagFounded = false;
            var objectName = string.Empty;
            var schemaName = string.Empty;

            // Needs a '<' with a '>' somewhere after it. The span from the first '<' to the last
            // '>' is parsed as XML, and text that is not well-formed counts as not found.
            if (!tag.Contains('<') || !tag.Contains('>'))
            {
                return (isTagFounded, objectName.Trim(), schemaName.Trim());
            }

            var startIndex = tag.IndexOf('<');
            var lastIndex = tag.LastIndexOf('>');
            if (lastIndex < startIndex)
            {
                return (isTagFounded, objectName.Trim(), schemaName.Trim());
            }

            System.Xml.Linq.XElement xTag;
            try
            {
                xTag = System.Xml.Linq.XElement.Parse(tag.Substring(startIndex, lastIndex - startIndex + 1));
            }
            catch (System.Xml.XmlException)
            {
                return (isTagFounded, objectName.Trim(), schemaName.Trim());
            }

            // The element must be named "sc-view" and its value must contain a dot. Only a split
            // into exactly two parts is used, so "a.b.c" leaves both names empty.
            if (xTag != null && xTag.NodeType == System.Xml.XmlNodeType.Element && xTag.Name == "sc-view" && !string.IsNullOrEmpty(xTag.Value) && xTag.Value.Contains('.'))
            {
                var pairSchemaAndObject = xTag.Value.Split('.');
                if (pairSchemaAndObject.Length == 2)
                {
                    // The text before the dot comes first in the returned tuple and the text after
                    // it second. GetCustomSchemaFromSpecialTag deconstructs these as schema and
                    // object.
                    objectName = pairSchemaAndObject[0];
                    schemaName = pairSchemaAndObject[1];
                }
            }

            // Any well-formed element counts as found, even one that is not "sc-view" or has no
            // usable value. This stops the comment scan with empty names.
            isTagFounded = true;
            return (isTagFounded, objectName.Trim(), schemaName.Trim());
        }
    }
}
