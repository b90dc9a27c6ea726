/*
 * Stores and reads per-node annotations that T-SQL-to-Snow conversion steps attach to syntax tree
 * nodes. They cover TOP rewriting, DML output key columns, XACT_ABORT handling, INSERT...EXEC and
 * dynamic SQL text, CHECKSUM argument plans, FOR XML rendering, XML namespace prologues and cursor
 * loops. Each kind of value lives in a store that the IDecorable instance hands out for a long
 * key, and entries in that store are indexed by node. A setter and a getter therefore only meet
 * when they get the same instance and the same node object, and the setter must run first. Most
 * readers go through the private GetDecoration helper, which returns a caller-chosen default when
 * no value was stored.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    public static partial class TSqlDecorations
    {
            /// <summary>
            /// Returns null when no key columns were recorded for this UPDATE, unlike the nullable
            /// variant below, so callers must check for null.
            /// </summary>
            public static List<string> GetDmlOutputKeyColumns(this TSqlUpdateStatement node, IDecorable instance)
            {
                return node.GetDecoration<List<string>>(instance, DmlOutputKeyColumnsKey, null);
            }
            public static List<string> GetDmlOutputNullableKeyColumns(this TSqlUpdateStatement node, IDecorable instance)
            {
                // Never returns null: an unset node yields a new empty list. Items added to that
                // list are not stored back on the node.
                return node.GetDecoration<List<string>>(instance, DmlOutputNullableKeyColumnsKey, null) ?? new List<string>();
            }
            /// <summary>
            /// Writes straight into the store that the instance returns for this key. Only true is
            /// ever written, and this class has no method that clears the flag.
            /// </summary>
            public static void SetShouldRewriteTopAsQualify(this TSqlSelectBody node, IDecorable instance)
            {
                instance.GetDecoration<bool>(ShouldRewriteTopAsQualifyKey).Save(node, true);
            }
            /// <summary>
            /// An unmarked select body reads as false because false is passed as the fallback.
            /// </summary>
            public static bool GetShouldRewriteTopAsQualify(this TSqlSelectBody node, IDecorable instance)
            {
                return GetDecoration<bool>(node, instance, ShouldRewriteTopAsQualifyKey, false);
            }
            /// <summary>
            /// Writes a one-way true flag for this select body, read back by
            /// GetShouldConvertTopPercentToQualify.
            /// </summary>
            public static void SetShouldConvertTopPercentToQualify(this TSqlSelectBody node, IDecorable instance)
            {
                instance.GetDecoration<bool>(ShouldConvertTopPercentToQualifyKey).Save(node, true);
            }
            public static bool GetShouldConvertTopPercentToQualify(this TSqlSelectBody node, IDecorable instance)
            {
                return GetDecoration<bool>(node, instance, ShouldConvertTopPercentToQualifyKey, false);
            }
            /// <summary>
            /// Uses node.SetDecoration rather than saving through the instance's store. Reads still
            /// go through the same key, so the two write styles meet in one place.
            /// </summary>
            public static void SetShouldDropHundredPercentTop(this TSqlSelectBody node, IDecorable instance)
            {
                node.SetDecoration(instance, ShouldDropHundredPercentTopKey, true);
            }
            public static bool GetShouldDropHundredPercentTop(this TSqlSelectBody node, IDecorable instance)
            {
                return GetDecoration<bool>(node, instance, ShouldDropHundredPercentTopKey, false);
            }
            /// <summary>
            /// Marks a SqlCall as synthesized by a conversion rule (not from source syntax).
            /// </summary>
            public static void MarkAsConversionSynthesisedCall(this SqlCall node, IDecorable instance)
            {
                // Only true is written. An unmarked call is read as false by
                // IsConversionSynthesisedCall.
                node.SetDecoration(instance, ConversionSynthesisedCallKey, true);
            }

            public static bool IsConversionSynthesisedCall(this SqlCall node, IDecorable instance)
            {
                return GetDecoration<bool>(node, instance, ConversionSynthesisedCallKey, false);
            }
            /// <summary>
            /// Records a true flag on this function expression. IsWholeAssignmentCall below reads
            /// it back with a false fallback.
            /// </summary>
            public static void MarkAsWholeAssignmentCall(this SqlFunctionExpr node, IDecorable instance)
            {
                node.SetDecoration(instance, WholeAssignmentCallKey, true);
            }

            public static bool IsWholeAssignmentCall(this SqlFunctionExpr node, IDecorable instance)
            {
                return GetDecoration<bool>(node, instance, WholeAssignmentCallKey, false);
            }
            /// <summary>
            /// The flag is per SET statement node, so it must be set on the same node object that
            /// IsXactAbortObservedByHandler is later asked about.
            /// </summary>
            public static void MarkXactAbortObservedByHandler(this TSqlCompoundSetStatement node, IDecorable instance)
            {
                node.SetDecoration(instance, XactAbortObservedByHandlerKey, true);
            }

            public static bool IsXactAbortObservedByHandler(this TSqlCompoundSetStatement node, IDecorable instance)
            {
                return GetDecoration<bool>(node, instance, XactAbortObservedByHandlerKey, false);
            }
            /// <summary>
            /// Marks this SET statement with a one-way true flag.
            /// </summary>
            public static void MarkXactAbortOnOutsideCallerTransaction(this TSqlCompoundSetStatement node, IDecorable instance)
            {
                node.SetDecoration(instance, XactAbortOnOutsideCallerTransactionKey, true);
            }

            public static bool IsXactAbortOnOutsideCallerTransaction(this TSqlCompoundSetStatement node, IDecorable instance)
            {
                // Reads through node.GetDecoration rather than the private helper, with false as
                // the fallback for unmarked statements.
                return node.GetDecoration(instance, XactAbortOnOutsideCallerTransactionKey, false);
            }

            /// <summary>
            /// Tags an XACT_STATE-style function expression. The flag is read back by
            /// IsXactStateUnderXactAbort with a false fallback.
            /// </summary>
            public static void MarkXactStateUnderXactAbort(this SqlFunctionExpr node, IDecorable instance)
            {
                node.SetDecoration(instance, XactStateUnderXactAbortKey, true);
            }

            public static bool IsXactStateUnderXactAbort(this SqlFunctionExpr node, IDecorable instance)
            {
                return node.GetDecoration(instance, XactStateUnderXactAbortKey, false);
            }
            /// <summary>
            /// Extends ICompound, so any compound node can carry this flag, not only SET
            /// statements.
            /// </summary>
            public static void MarkSetsXactAbortOn(this ICompound node, IDecorable instance)
            {
                node.SetDecoration(instance, SetsXactAbortOnKey, true);
            }

            /// <summary>
            /// The extension name matches the flag, so callers write
            /// node.SetsXactAbortOn(instance). The result is false for any node never passed to
            /// MarkSetsXactAbortOn.
            /// </summary>
            public static bool SetsXactAbortOn(this ICompound node, IDecorable instance)
            {
                return GetDecoration<bool>(node, instance, SetsXactAbortOnKey, false);
            }
            /// <summary>
            /// Stashes the transformed SqlCall on an INSERT...EXEC node.
            /// </summary>
            public static void SetTransformedCallForInsertExec(this SqlExecute node, SqlCall transformedCall, IDecorable instance)
            {
                // The call is stored against this SqlExecute object. Asking with another node,
                // even one that looks equal, returns null.
                instance.GetDecoration<SqlCall>(TransformedCallForInsertExecKey).Save(node, transformedCall);
            }
            public static SqlCall GetTransformedCallForInsertExec(this SqlExecute node, IDecorable instance)
            {
                return GetDecoration<SqlCall>(node, instance, TransformedCallForInsertExecKey, null);
            }
            /// <summary>
            /// The key is the given node and the value is a different compound statement.
            /// GetNativeDynamicSqlForInsertExec hands that statement back, or null when nothing was
            /// stored.
            /// </summary>
            public static void SetNativeDynamicSqlForInsertExec(this ICompound node, ICompound statement, IDecorable instance)
            {
                instance.GetDecoration<ICompound>(NativeDynamicSqlForInsertExecKey).Save(node, statement);
            }
            public static ICompound GetNativeDynamicSqlForInsertExec(this ICompound node, IDecorable instance)
            {
                return GetDecoration<ICompound>(node, instance, NativeDynamicSqlForInsertExecKey, null);
            }
            public static void PreserveOriginalDynamicSqlExecute(this SqlExecute node, IDecorable instance)
            {
                // Saves the node as both key and value. Once x has been preserved,
                // GetOriginalDynamicSqlExecute(x) returns x itself; a node never preserved yields
                // null.
                instance.GetDecoration<SqlExecute>(OriginalDynamicSqlExecuteKey).Save(node, node);
            }
            public static SqlExecute GetOriginalDynamicSqlExecute(this SqlExecute node, IDecorable instance)
            {
                return GetDecoration<SqlExecute>(node, instance, OriginalDynamicSqlExecuteKey, null);
            }
            /// <summary>
            /// Stores the text as given; nothing here checks or parses it.
            /// </summary>
            public static void SetStaticSpExecuteSqlText(this SqlExecute node, string text, IDecorable instance)
            {
                instance.GetDecoration<string>(StaticSpExecuteSqlTextKey).Save(node, text);
            }
            /// <summary>
            /// Null, not an empty string, when no text was stored.
            /// </summary>
            public static string GetStaticSpExecuteSqlText(this SqlExecute node, IDecorable instance)
            {
                return GetDecoration<string>(node, instance, StaticSpExecuteSqlTextKey, null);
            }
            /// <summary>
            /// Adds a variable name to a per-node set, so repeated calls gather every name for one
            /// compound statement.
            /// </summary>
            internal static void AddConditionallyAssignedStatementVariable(this ICompound node, string variable, IDecorable instance)
            {
                var set = GetDecoration<HashSet<string>>(node, instance, ConditionallyAssignedStatementVariablesKey, null);
                // On the first add for a node the set is created and stored. Later adds change
                // that same set object in place, so it never needs to be saved again.
                if (set == null)
                {
                    // Names are compared without regard to case: adding "@Total" and then "@total"
                    // leaves one entry. A repeated name is simply ignored by HashSet.Add.
                    set = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
                    node.SetDecoration<HashSet<string>>(instance, ConditionallyAssignedStatementVariablesKey, set);
                }
                set.Add(variable);
            }
            /// <summary>
            /// Returns the live set or null when no variable was added. Changes made through the
            /// result are visible to later readers.
            /// </summary>
            internal static HashSet<string> GetConditionallyAssignedStatementVariables(this ICompound node, IDecorable instance)
            {
                return GetDecoration<HashSet<string>>(node, instance, ConditionallyAssignedStatementVariablesKey, null);
            }
            /// <summary>
            /// Stores the parameter text as a plain string, paired with the statement text stored
            /// by SetStaticSpExecuteSqlText.
            /// </summary>
            public static void SetStaticSpExecuteSqlParameters(this SqlExecute node, string text, IDecorable instance)
            {
                instance.GetDecoration<string>(StaticSpExecuteSqlParametersKey).Save(node, text);
            }
            public static string GetStaticSpExecuteSqlParameters(this SqlExecute node, IDecorable instance)
            {
                return GetDecoration<string>(node, instance, StaticSpExecuteSqlParametersKey, null);
            }
            /// <summary>
            /// The three values go under three separate keys. TryGetRuntimeAssembledSql treats them
            /// as one record and needs all of them.
            /// </summary>
            public static void SetRuntimeAssembledSql(this TSqlSetLocalVariableStatement node, string analysisText, int firstOperand, string parameterNames, IDecorable instance)
            {
                node.SetDecoration(instance, RuntimeAssembledSqlTextKey, analysisText);
                node.SetDecoration(instance, RuntimeAssembledSqlFirstOperandKey, firstOperand);
                node.SetDecoration(instance, RuntimeAssembledSqlParametersKey, parameterNames);
            }
            public static bool TryGetRuntimeAssembledSql(this TSqlSetLocalVariableStatement node, IDecorable instance, [NotNullWhen(true)] out string analysisText, out int firstOperand, [NotNullWhen(true)] out string parameterNames)
            {
                analysisText = GetDecoration<string>(node, instance, RuntimeAssembledSqlTextKey, null);
                // An unset operand falls back to -1, which the check below rejects.
                firstOperand = GetDecoration<int>(node, instance, RuntimeAssembledSqlFirstOperandKey, -1);
                parameterNames = GetDecoration<string>(node, instance, RuntimeAssembledSqlParametersKey, null);
                // True only when both strings were stored and the operand is zero or more.
                // SetRuntimeAssembledSql(node, t, 0, p) reads back as true with firstOperand 0,
                // but storing -1 gives false even though the text is present. The out values are
                // assigned either way.
                return analysisText != null && parameterNames != null && firstOperand >= 0;
            }
            /// <summary>
            /// Shares the text and parameter keys with the local-variable setter above, and adds
            /// the variable name. Entries stay apart because each node is its own key.
            /// </summary>
            public static void SetRuntimeAssembledSqlExecute(this SqlExecute node, string analysisText, string parameterNames, string variable, IDecorable instance)
            {
                node.SetDecoration(instance, RuntimeAssembledSqlTextKey, analysisText);
                node.SetDecoration(instance, RuntimeAssembledSqlParametersKey, parameterNames);
                node.SetDecoration(instance, RuntimeAssembledSqlVariableKey, variable);
            }
            public static bool TryGetRuntimeAssembledSqlExecute(this SqlExecute node, IDecorable instance, [NotNullWhen(true)] out string analysisText, [NotNullWhen(true)] out string parameterNames, [NotNullWhen(true)] out string variable)
            {
                analysisText = GetDecoration<string>(node, instance, RuntimeAssembledSqlTextKey, null);
                parameterNames = GetDecoration<string>(node, instance, RuntimeAssembledSqlParametersKey, null);
                variable = GetDecoration<string>(node, instance, RuntimeAssembledSqlVariableKey, null);
                // All three strings must have been stored; if any is missing the result is false.
                return analysisText != null && parameterNames != null && variable != null;
            }
            /// <summary>
            /// Marks this EXECUTE with a one-way true flag, read by
            /// HasRuntimeAssembledSqlHelperFallback.
            /// </summary>
            public static void SetRuntimeAssembledSqlHelperFallback(this SqlExecute node, IDecorable instance)
            {
                node.SetDecoration(instance, RuntimeAssembledSqlHelperFallbackKey, true);
            }
            public static bool HasRuntimeAssembledSqlHelperFallback(this SqlExecute node, IDecorable instance)
            {
                return GetDecoration<bool>(node, instance, RuntimeAssembledSqlHelperFallbackKey, false);
            }
            /// <summary>
            /// Stores the definition and the batch text together; TryGetRuntimeAssembledBatch
            /// succeeds only if both are present.
            /// </summary>
            public static void SetRuntimeAssembledBatch(this ICompound node, string definition, string batchText, IDecorable instance)
            {
                node.SetDecoration(instance, RuntimeAssembledBatchDefinitionKey, definition);
                node.SetDecoration(instance, RuntimeAssembledBatchTextKey, batchText);
            }
            public static bool TryGetRuntimeAssembledBatch(this ICompound node, IDecorable instance, [NotNullWhen(true)] out string definition, [NotNullWhen(true)] out string batchText)
            {
                definition = GetDecoration<string>(node, instance, RuntimeAssembledBatchDefinitionKey, null);
                batchText = GetDecoration<string>(node, instance, RuntimeAssembledBatchTextKey, null);
                // A node that has only one of the two strings, for example from a separate direct
                // SetDecoration call, still gives false.
                return definition != null && batchText != null;
            }
            /// <summary>
            /// Saves through the instance's store for this INSERT node, as a true-only flag.
            /// </summary>
            public static void MarkAsProceduralInsertIntoExecute(this SqlInsertStatement node, IDecorable instance)
            {
                instance.GetDecoration<bool>(IsProceduralInsertIntoExecuteKey).Save(node, true);
            }
            public static bool IsProceduralInsertIntoExecute(this SqlInsertStatement node, IDecorable instance)
            {
                return GetDecoration<bool>(node, instance, IsProceduralInsertIntoExecuteKey, false);
            }

            /// <summary>
            /// The enum is stored as its int value under this key.
            /// </summary>
            internal static void SetChecksumArgumentPlan(this SqlFunctionExpr node, IDecorable instance, TSqlChecksumArgumentPlan plan)
            {
                node.SetDecoration(instance, ChecksumArgumentPlanKey, (int)plan);
            }
            internal static TSqlChecksumArgumentPlan GetChecksumArgumentPlan(this SqlFunctionExpr node, IDecorable instance)
            {
                // An unset node gives the enum value 0, whichever member that is, because 0 is the
                // fallback before the cast.
                return (TSqlChecksumArgumentPlan)GetDecoration<int>(node, instance, ChecksumArgumentPlanKey, 0);
            }
            /// <summary>
            /// Stores the caller's list object itself under this key.
            /// </summary>
            internal static void SetChecksumRetainedArgumentIndexes(this SqlFunctionExpr node, IDecorable instance, List<int> indexes)
            {
                node.SetDecoration(instance, ChecksumRetainedArgumentIndexesKey, indexes);
            }
            internal static List<int> GetChecksumRetainedArgumentIndexes(this SqlFunctionExpr node, IDecorable instance)
            {
                // An unset node gets a new empty list on every call, and that list is not stored.
                return GetDecoration<List<int>>(node, instance, ChecksumRetainedArgumentIndexesKey, new List<int>());
            }
            internal static void SetChecksumExcludedColumns(this SqlFunctionExpr node, IDecorable instance, List<string> columns)
            {
                // Keeps the caller's list of column names for this CHECKSUM expression.
                node.SetDecoration(instance, ChecksumExcludedColumnsKey, columns);
            }
            internal static List<string> GetChecksumExcludedColumns(this SqlFunctionExpr node, IDecorable instance)
            {
                // Like the index getter above, an unset node yields a new, unstored empty list.
                return GetDecoration<List<string>>(node, instance, ChecksumExcludedColumnsKey, new List<string>());
            }

            /// <summary>
            /// Only the first statement is looked at. The label counts as a loop label when that
            /// statement is a TSqlStat wrapping a SqlWhile, SqlLoop or SqlForStatement. An empty
            /// statement list returns false.
            /// </summary>
            public static bool IsLoopLabel(this TSqlLabeledMultiStat labeled)
            {
                return labeled.Statements.Count >= 1
                    && labeled.Statements[0] is TSqlStat s
                    && s.Stat is SqlWhile or SqlLoop or SqlForStatement;
            }

            /// <summary>
            /// Returns ctx.OriginalNode when it has type T and the predicate reports it decorated
            /// under ctx.ItemInstance. Otherwise it returns the node passed in. This lets
            /// decorations stored on the context's original node be found while working on a
            /// different node object.
            /// </summary>
            internal static T GetDecoratedOriginal<T>(T node, TSqlToSnowContext ctx, System.Func<T, IDecorable, bool> isDecorated)
                where T : class
            {
                if (ctx.OriginalNode is T original && isDecorated(original, ctx.ItemInstance))
                    return original;

                return node;
            }

            /// <summary>
            /// Binds GetDecoratedOriginal to TSqlSelectBody. FOR XML flags are set on select bodies
            /// and can then be read from whichever body carries them.
            /// </summary>
            internal static TSqlSelectBody GetDecoratedForXmlSelectBody(
                TSqlSelectBody node,
                TSqlToSnowContext ctx,
                System.Func<TSqlSelectBody, IDecorable, bool> isDecorated)
            {
                return GetDecoratedOriginal(node, ctx, isDecorated);
            }

            /// <summary>
            /// FOR XML setters take a TSqlSelectBody, but the matching getters accept any
            /// ICompound. Callers can therefore query any compound, while only select bodies can be
            /// marked through these methods.
            /// </summary>
            internal static void SetForXmlFlatVariant(TSqlSelectBody node, IDecorable instance)
            {
                node.SetDecoration(instance, ForXmlFlatVariantKey, true);
            }

            /// <summary>
            /// False for any compound that was never marked.
            /// </summary>
            internal static bool GetForXmlFlatVariant(ICompound node, IDecorable instance)
            {
                return GetDecoration(node, instance, ForXmlFlatVariantKey, false);
            }

            /// <summary>
            /// Writes a one-way true flag for this select body, read by GetForXmlAutoNested.
            /// </summary>
            internal static void SetForXmlAutoNested(TSqlSelectBody node, IDecorable instance)
            {
                node.SetDecoration(instance, ForXmlAutoNestedKey, true);
            }

            internal static bool GetForXmlAutoNested(ICompound node, IDecorable instance)
            {
                return GetDecoration(node, instance, ForXmlAutoNestedKey, false);
            }

            /// <summary>
            /// Stores the caller's list object itself; later changes to that list are seen by
            /// readers.
            /// </summary>
            internal static void SetForXmlAutoNestedProjectionLevels(TSqlSelectBody node, IDecorable instance,
                List<int> levels)
            {
                node.SetDecoration(instance, ForXmlAutoNestedProjectionLevelsKey, levels);
            }

            internal static List<int> GetForXmlAutoNestedProjectionLevels(ICompound node, IDecorable instance)
            {
                // Returns null rather than an empty list when no levels were stored.
                return GetDecoration<List<int>>(node, instance, ForXmlAutoNestedProjectionLevelsKey, null);
            }

            internal static void SetForXmlFlatVariantRoot(TSqlSelectBody node, IDecorable instance, string rootName)
            {
                // Stores the name as given, with no check on its contents.
                node.SetDecoration(instance, ForXmlFlatVariantRootKey, rootName);
            }

            internal static string GetForXmlFlatVariantRoot(ICompound node, IDecorable instance)
            {
                // Falls back to an empty string, so callers test for empty rather than null. The
                // same holds for the other string FOR XML getters below.
                return GetDecoration(node, instance, ForXmlFlatVariantRootKey, string.Empty);
            }

            /// <summary>
            /// Stores an element name for this select body; GetForXmlDocumentTextElement returns it
            /// or an empty string.
            /// </summary>
            internal static void SetForXmlDocumentTextElement(TSqlSelectBody node, IDecorable instance, string elementName)
            {
                node.SetDecoration(instance, ForXmlDocumentTextElementKey, elementName);
            }

            internal static string GetForXmlDocumentTextElement(ICompound node, IDecorable instance)
            {
                return GetDecoration(node, instance, ForXmlDocumentTextElementKey, string.Empty);
            }

            /// <summary>
            /// The renderings are kept as a single string.
            /// </summary>
            internal static void SetForXmlValueRenderings(TSqlSelectBody node, IDecorable instance, string renderings)
            {
                node.SetDecoration(instance, ForXmlValueRenderingsKey, renderings);
            }

            internal static string GetForXmlValueRenderings(ICompound node, IDecorable instance)
            {
                return GetDecoration(node, instance, ForXmlValueRenderingsKey, string.Empty);
            }

            /// <summary>
            /// Stores the column list as one string for this select body.
            /// </summary>
            internal static void SetForXmlPathAsteriskColumns(TSqlSelectBody node, IDecorable instance, string columns)
            {
                node.SetDecoration(instance, ForXmlPathAsteriskColumnsKey, columns);
            }

            internal static string GetForXmlPathAsteriskColumns(ICompound node, IDecorable instance)
            {
                return GetDecoration(node, instance, ForXmlPathAsteriskColumnsKey, string.Empty);
            }

            /// <summary>
            /// Stores namespace declarations as one string; they are read back with an empty-string
            /// fallback.
            /// </summary>
            internal static void SetForXmlDocumentTextNamespaces(TSqlSelectBody node, IDecorable instance, string declarations)
            {
                node.SetDecoration(instance, ForXmlDocumentTextNamespacesKey, declarations);
            }

            internal static string GetForXmlDocumentTextNamespaces(ICompound node, IDecorable instance)
            {
                return GetDecoration(node, instance, ForXmlDocumentTextNamespacesKey, string.Empty);
            }

            /// <summary>
            /// Writes a one-way true flag for this select body.
            /// </summary>
            internal static void SetForXmlDocumentTextChildElements(TSqlSelectBody node, IDecorable instance)
            {
                node.SetDecoration(instance, ForXmlDocumentTextChildElementsKey, true);
            }

            internal static bool GetForXmlDocumentTextChildElements(ICompound node, IDecorable instance)
            {
                return GetDecoration(node, instance, ForXmlDocumentTextChildElementsKey, false);
            }

            /// <summary>
            /// Accepts any compound node, unlike the FOR XML setters above that take only select
            /// bodies.
            /// </summary>
            internal static void SetForXmlNamespacePrologueConsumed(ICompound node, IDecorable instance)
            {
                node.SetDecoration(instance, ForXmlNamespacePrologueConsumedKey, true);
            }

            internal static bool GetForXmlNamespacePrologueConsumed(ICompound node, IDecorable instance)
            {
                return GetDecoration(node, instance, ForXmlNamespacePrologueConsumedKey, false);
            }

            /// <summary>
            /// One of two inputs that IsXmlNamespacePrologueDropped can count as "dropped".
            /// </summary>
            internal static void SetXmlNamespacePrologueResolved(ICompound node, IDecorable instance)
            {
                node.SetDecoration(instance, XmlNamespacePrologueResolvedKey, true);
            }

            /// <summary>
            /// Vetoes the dropped state: IsXmlNamespacePrologueDropped returns false for a node
            /// marked this way, whatever else is set.
            /// </summary>
            internal static void SetXmlNamespacePrologueUnconverted(ICompound node, IDecorable instance)
            {
                node.SetDecoration(instance, XmlNamespacePrologueUnconvertedKey, true);
            }

            /// <summary>
            /// The unconverted mark wins. Otherwise the prologue counts as dropped if it was
            /// consumed by FOR XML or marked resolved. For example, consumed plus unconverted gives
            /// false, resolved alone gives true, and nothing set gives false.
            /// </summary>
            internal static bool IsXmlNamespacePrologueDropped(ICompound node, IDecorable instance)
            {
                if (GetDecoration<bool>(node, instance, XmlNamespacePrologueUnconvertedKey, false))
                    return false;
                return GetForXmlNamespacePrologueConsumed(node, instance)
                    || GetDecoration<bool>(node, instance, XmlNamespacePrologueResolvedKey, false);
            }

            /// <summary>
            /// Stores the caller's list of variable names for this node.
            /// </summary>
            internal static void SetXmlNamespacePrologueBoundVariables(ICompound node, IDecorable instance, List<string> variableNames)
            {
                node.SetDecoration(instance, XmlNamespacePrologueBoundVariablesKey, variableNames);
            }

            internal static List<string> GetXmlNamespacePrologueBoundVariables(ICompound node, IDecorable instance)
            {
                // Null when no names were stored.
                return GetDecoration<List<string>>(node, instance, XmlNamespacePrologueBoundVariablesKey, null);
            }

            /// <summary>
            /// Stores the caller's list of bindings, read back by GetXmlNamespaceBindings.
            /// </summary>
            internal static void SetXmlNamespaceBindings(ICompound node, IDecorable instance, List<string> bindings)
            {
                node.SetDecoration(instance, XmlNamespaceBindingsKey, bindings);
            }

            /// <summary>
            /// Writes a one-way true flag, read by IsXmlDeclaredColumnReceiver with a false
            /// fallback.
            /// </summary>
            internal static void SetXmlDeclaredColumnReceiver(ICompound node, IDecorable instance)
            {
                node.SetDecoration(instance, XmlDeclaredColumnReceiverKey, true);
            }

            internal static bool IsXmlDeclaredColumnReceiver(ICompound node, IDecorable instance)
            {
                return GetDecoration(node, instance, XmlDeclaredColumnReceiverKey, false);
            }

            internal static List<string> GetXmlNamespaceBindings(ICompound node, IDecorable instance)
            {
                // Null, not an empty list, when no bindings were stored.
                return GetDecoration<List<string>>(node, instance, XmlNamespaceBindingsKey, null);
            }

		/// <summary>
		/// Shared reader for the getters. It returns defaultValue when the instance has no store
		/// for the key, or when the store has no entry for this node.
		/// </summary>
		private static T GetDecoration<T>(ICompound node, IDecorable instance, long decorationKey, T defaultValue = default)
		{
			WritableDecoration<T> decoration = instance.GetDecoration<T>(decorationKey);
			// Checking decoration for null first means an instance that never made a store for
			// this key simply yields the default.
			if (decoration != null && decoration.TryGetValue(node, out var value))
				return value;
			return defaultValue;
		}

        /// <summary>
        /// Saves through the store that the instance hands out for this key.
        /// </summary>
        public static void SetCursorForLoopInfo(this ICompound node, IDecorable instance, CursorForLoopInfo info)
        {
            instance.GetDecoration<CursorForLoopInfo>(CursorForLoopInfoKey).Save(node, info);
        }

        /// <summary>
        /// Not an extension method, so it is called as TSqlDecorations.GetCursorForLoopInfo(node,
        /// instance). It returns null when no info was saved for the node.
        /// </summary>
        public static CursorForLoopInfo GetCursorForLoopInfo(ICompound node, IDecorable instance)
        {
            return GetDecoration<CursorForLoopInfo>(node, instance, CursorForLoopInfoKey, null);
        }
    }
}
