/*
 * Builds one inventory entry for each PowerCenter transformation and attaches a JSON string of
 * extra facts chosen by the transformation's raw type. Visit first calls GetAdditionalInfo, which
 * sends the node to one collector per handled type (Expression, Source Qualifier, Lookup
 * Procedure, Stored Procedure) and gets null for any other type. It then registers the entry
 * through the context's per-file builder, using the context's current category and name prefix;
 * custom transformations are reported by their template name. Expression info comes from parsing
 * port expressions with InfExprParser and walking each tree with a Searcher, while the other types
 * only read table attributes. ResolveEffectiveCallText is a separate helper that picks a stored
 * procedure's call text.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Text;
using System.Text.Json;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;
using static Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory.InfPcRuleConstants;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory
{
    /// <summary>
    /// Exported under the "InfPcInventory" contract as an IExtensibleAstDelegate, the same contract
    /// the workflow and worklet collectors use, so composition discovers all of them together.
    /// </summary>
    [Export("InfPcInventory", typeof(IExtensibleAstDelegate))]
    public class InfPcTransformationCollector : InfPcBaseInventoryDelegate<InfPcTransformation>
    {
        /// <summary>
        /// Port types are compared against the token's raw Text, so these constants include the
        /// surrounding double quotes; an unquoted value would never match.
        /// </summary>
        private const string LocalVariablePortTypeQuoted = "\"LOCAL VARIABLE\"";
        /// <summary>
        /// Added to the functions list in place of a name whenever a user-defined function call is
        /// found, so every UDF call collapses into this single entry.
        /// </summary>
        private const string UdfCallResultValue = "UDF_CALL";
        private const string OutputPortTypeQuoted = "\"OUTPUT\"";

        /// <summary>
        /// Table attribute names looked up with InformaticaProjectionHelper.GetAttributeValue. The
        /// Source Qualifier and Lookup collectors only check whether a value is blank, except for
        /// the multiple-match policy, whose value is compared; stored procedure values are copied
        /// into the JSON.
        /// </summary>
        private const string SqlQueryTableAttributeName = "Sql Query";
        private const string UserDefinedJoinTableAttributeName = "User Defined Join";
        private const string PreSqlTableAttributeName = "Pre SQL";
        private const string PostSqlTableAttributeName = "Post SQL";
        public const string LookupSqlOverrideTableAttributeName = "Lookup Sql Override";
        public const string CallTextTableAttributeName = "Call Text";
        public const string StoredProcedureNameTableAttributeName = "Stored Procedure Name";
        public const string UpdateOverrideTableAttributeName = "Update Override";
        public const string InsertSqlTableAttributeName = "Insert SQL";
        
        private const string LookupPolicyOnMultipleMatchTableAttributeName = "Lookup policy on multiple match";
        private const string StoredProcedureTypeAttributeName = "Stored Procedure Type";
        private const string ConnectionInformationAttributeName = "Connection Information";
        
        private const string UseAllValuesLookupPolicyName = "Use All Values";
        
        
        
        /// <summary>
        /// Property names written into the additional-info JSON. The stored procedure keys are
        /// written as literals in CollectAdditionalInfoForStoredProcedure instead.
        /// </summary>
        private const string ActiveLookupAdditionalInfoPropertyName = "active";
        private const string SqlOverrideAdditionalInfoPropertyName = "sqlOverride";
        private const string PostSqlAdditionalInfoPropertyName = "postSql";
        private const string PreSqlAdditionalInfoPropertyName = "preSql";
        private const string UserJoinAdditionalInfoPropertyName = "userJoin";
        private const string OverrideSqlAdditionalInfoPropertyName = "overrideSql";
        private const string FunctionsAdditionalInfoPropertyName = "functions";
        private const string LaggedVariablesAdditionalInfoPropertyName = "laggedVariables";
        
        
        public override int Priority { get; } = 100;

        /// <summary>
        /// Runs for each transformation node. The additional info is built from the raw Type before
        /// the mapplet check, so it is computed even for nodes that are then skipped.
        /// </summary>
        protected override void Visit(InfPcTransformation node, InfPcInventoryCollectorContext ctx)
        {
            var additionalInfoText = this.GetAdditionalInfo(node, ctx);
            
            var transformationType = GetTransformationType(node);
            // The skip applies only when the reported type is Mapplet and the context's current
            // category is also Mapplet. Because the reported type comes from
            // GetTransformationType, a Custom Transformation whose template name is Mapplet also
            // matches here.
            if (transformationType == "Mapplet" && ctx.GetCategory() == "Mapplet")
            {
                // Skip transforms contained in mapplets
                return;
            }
            
            // Files the entry under the current category, with a name qualified by the context's
            // pushed name parts, status Ready, an empty list, and the JSON string or null from
            // GetAdditionalInfo.
            ctx.BuilderForFile.RegisterReplatformEntry(
                ctx.GetCategory(),
                ctx.FormatFullName(node.GetName()),
                transformationType,
                Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting.EtlReplatformStatus.Ready,
                [],
                DeclarationEntryType,
                additionalInfoText);
        }

        /// <summary>
        /// Returns the type text, except for Custom Transformation nodes, which report their
        /// template name when one is present. Without a template name the result falls back to
        /// "Custom Transformation".
        /// </summary>
        private static string? GetTransformationType(InfPcTransformation node)
        {
            var transformationType = node.Type.Value.AsString();
            if (transformationType == "Custom Transformation")
            {
                return node.TemplateName.Value?.Value.AsString() ?? transformationType;
            }

            return transformationType;
        }

        /// <summary>
        /// Switches on the raw Type text, not the template name, so custom transformations always
        /// get null here. Only the four listed types produce JSON.
        /// </summary>
        private string? GetAdditionalInfo(
            InfPcTransformation node,
            InfPcInventoryCollectorContext ctx)
        {
            var transformationType = node.Type.Value.AsString();
            switch (transformationType)
            {
                case "Expression":
                    return CollectAdditionalInfoForExpression(node, ctx);
                case "Source Qualifier":
                    return CollectAdditionalInfoForSourceQualifier(node);
                case "Lookup Procedure":
                    return CollectAdditionalInfoForLookup(node);
                case "Stored Procedure":
                    return CollectAdditionalInfoForStoredProcedure(node);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds the Expression summary in one pass over the ports in declaration order. Local
        /// variable ports go through a shared searcher that records both function calls and
        /// references to local variables not yet processed. After each such port, its own name is
        /// removed from the set, so only references to itself or to later-declared variables count
        /// as reused (lagged). Output ports are scanned for function calls only, and other port
        /// types are ignored.
        /// </summary>
        private static string? CollectAdditionalInfoForExpression(InfPcTransformation node, InfPcInventoryCollectorContext ctx)
        {
            // Null when the node has no local variable ports, which turns off both the reuse check
            // in the searcher and the first branch of the loop.
            HashSet<string>? localVariables = CollectLocalVariables(node);
            // Both sets ignore case, so IIF and iif are counted once; names are upper-cased only
            // when they are written out.
            var invokedFunctions = new HashSet<string>(System.StringComparer.InvariantCultureIgnoreCase);
            var reusedVariables = new HashSet<string>(System.StringComparer.InvariantCultureIgnoreCase);
            
            var collectorSearcher = new Zenletia.Common.Tools.Searcher();
            collectorSearcher.Spec = Zenletia.Common.Tools.Spec.New<InfExprIdAccess>(
            id =>
            {
                // Checks the set as it stands during the walk, and the set shrinks as ports are
                // processed.
                if (localVariables?.Contains(id.Id.Text) == true)
                {
                    reusedVariables.Add(id.Id.Text);
                }
            }) |
            Zenletia.Common.Tools.Spec.New<InfExprUdfCall>(call =>
            {
                invokedFunctions.Add(UdfCallResultValue);
            }) |
            Zenletia.Common.Tools.Spec.New<InfExprCall>(call =>
            {
                invokedFunctions.Add(call.FunctionName.Text);
            });

            // Example: ports V_A = V_B + 1 then V_B = IN_X. At V_A the set is {V_A, V_B}, so V_B
            // is recorded as reused and V_A is removed. At V_B the set is {V_B} and IN_X matches
            // nothing, which gives laggedVariables [V_B]. Had V_B been declared first, it would
            // have been removed before V_A referenced it, and nothing would be lagged.
            for (int i = 0; i < node.TransformFields.Count; i++)
            {
                if (node.TransformFields[i].PortType.Value.Text == LocalVariablePortTypeQuoted &&
                    node.TransformFields[i].Expression.HasValue &&
                    localVariables != null)
                {
                    CollectLocalVariableReuseOccurrences(node.TransformFields[i].Expression.Value.Value.AsString(),collectorSearcher, ctx);

                    // Removed only after the port's own expression is walked, so a variable that
                    // reads itself counts as reused. A local variable port without an expression
                    // never reaches this point and stays in the set, so later references to it
                    // still count.
                    localVariables.Remove(node.TransformFields[i].Name.Value.AsString());
                }
                else if (node.TransformFields[i].PortType.Value.Text == OutputPortTypeQuoted &&
                     node.TransformFields[i].Expression.HasValue)
                {
                    var exprString = node.TransformFields[i].Expression.Value.Value.AsString();
                    CollectFunctionCalls(invokedFunctions, exprString, ctx);
                }
            }
            
            // Lagged variables take precedence. The combined object is returned with the functions
            // array written even when it is empty, e.g.
            // {"laggedVariables":["V_B"],"functions":[]}.
            if (reusedVariables.Count > 0)
            {
                return GetLaggedVariablesAndFunctionUsage(reusedVariables, invokedFunctions);
            }

            // With no reuse and no calls the result is null, so the entry carries no additional
            // info.
            if (invokedFunctions.Count > 0)
            {
                return GetFunctionUsage(invokedFunctions);
            }

            return null;
        }

        /// <summary>
        /// Parses one expression and lets the caller's searcher record into the caller's sets. A
        /// parse or walk exception is logged as a warning, the port adds nothing further, and the
        /// loop goes on to the next port.
        /// </summary>
        private static void CollectLocalVariableReuseOccurrences(string expressionString, Zenletia.Common.Tools.Searcher collectorSearcher, InfPcInventoryCollectorContext ctx)
        {
            try
            {
                var parser = new InfExprParser();
                var exprAst = parser.ParseExpr(expressionString);
                collectorSearcher.Execute(exprAst, Zenletia.Common.Visitor.Traversal.Default);
            }
            catch (System.Exception ex)
            {
                ctx.Logger.LogWarning(ex, "Exception processing Informatica expression while collecting inventory.");
            }
        }
        
        /// <summary>
        /// Works like the local-variable walk but uses a fresh searcher that records only function
        /// calls, since variable references in output ports are not tracked.
        /// </summary>
        private static void CollectFunctionCalls(HashSet<string> invokedFunctions, string expression, InfPcInventoryCollectorContext ctx)
        {
            var collectorSearcher = new Zenletia.Common.Tools.Searcher();
            collectorSearcher.Spec = Zenletia.Common.Tools.Spec.New<InfExprUdfCall>(call =>
            {
                invokedFunctions.Add(UdfCallResultValue);
            }) |
            Zenletia.Common.Tools.Spec.New<InfExprCall>(call =>
            {
                invokedFunctions.Add(call.FunctionName.Text);
            });
            
            try
            {
                var parser = new InfExprParser();
                var exprAst = parser.ParseExpr(expression);
                collectorSearcher.Execute(exprAst, Zenletia.Common.Visitor.Traversal.Default);
            }
            catch (System.Exception ex)
            {
                ctx.Logger.LogWarning(ex, "Exception processing Informatica expression while collecting inventory.");
            }
        }
        
        /// <summary>
        /// Serialises the set as {"functions":[...]} with each name upper-cased invariantly;
        /// element order follows the set's enumeration.
        /// </summary>
        private static string GetFunctionUsage(
            HashSet<string> invokedFunctions)
        {
            using var additionalInfo = new MemoryStream();
            Utf8JsonWriter additionalInfoWriter = new(additionalInfo);
            
            additionalInfoWriter.WriteStartObject();
            
            additionalInfoWriter.WriteStartArray(FunctionsAdditionalInfoPropertyName);
            
            foreach (var functionName in invokedFunctions)
            {
                additionalInfoWriter.WriteStringValue(functionName.ToUpperInvariant());
            }
            
            additionalInfoWriter.WriteEndArray();
            additionalInfoWriter.WriteEndObject();
            additionalInfoWriter.Flush();

            return Encoding.UTF8.GetString(additionalInfo.ToArray());
        }
        
        /// <summary>
        /// Writes laggedVariables with names as first added to the set (reference spelling, case
        /// kept), then the functions array upper-cased.
        /// </summary>
        private static string GetLaggedVariablesAndFunctionUsage(
            HashSet<string> reusedVariables,
            HashSet<string> invokingFunctions)
        {
            using var additionalInfo = new MemoryStream();
            Utf8JsonWriter additionalInfoWriter = new(additionalInfo);
            
            additionalInfoWriter.WriteStartObject();
            
            additionalInfoWriter.WriteStartArray(LaggedVariablesAdditionalInfoPropertyName);
            
            foreach (var variableName in reusedVariables)
            {
                additionalInfoWriter.WriteStringValue(variableName);
            }
            
            additionalInfoWriter.WriteEndArray();
            
            additionalInfoWriter.WriteStartArray(FunctionsAdditionalInfoPropertyName);
            
            foreach (var functionName in invokingFunctions)
            {
                additionalInfoWriter.WriteStringValue(functionName.ToUpperInvariant());
            }
            
            additionalInfoWriter.WriteEndArray();
            additionalInfoWriter.WriteEndObject();
            additionalInfoWriter.Flush();

            return Encoding.UTF8.GetString(additionalInfo.ToArray());
        }
        
        /// <summary>
        /// Returns the local variable port names in a case-insensitive set, or null rather than an
        /// empty set when there are none.
        /// </summary>
        private static HashSet<string>? CollectLocalVariables(InfPcTransformation node)
        {
            HashSet<string>? localVariables = null;
            
            for (int i = 0; i < node.TransformFields.Count; i++)
            {
                if (node.TransformFields[i].PortType.Value.Text == LocalVariablePortTypeQuoted)
                {
                    localVariables ??= new HashSet<string>(System.StringComparer.InvariantCultureIgnoreCase);
                    localVariables.Add(node.TransformFields[i].Name.Value.AsString());       
                }
            }
            
            return localVariables;
        }
        
        /// <summary>
        /// Always returns a JSON object, with one true flag for each non-blank attribute among Sql
        /// Query, User Defined Join, Pre SQL and Post SQL, and "{}" when all of them are null or
        /// whitespace. Example: only Pre SQL set gives {"preSql":true}.
        /// </summary>
        private static string? CollectAdditionalInfoForSourceQualifier(InfPcTransformation node)
        {
            using var additionalInfo = new MemoryStream();
            Utf8JsonWriter additionalInfoWriter = new(additionalInfo);
            
            additionalInfoWriter.WriteStartObject();

            if (!string.IsNullOrWhiteSpace(InformaticaProjectionHelper.GetAttributeValue(
                    node.TableAttributes,
                    SqlQueryTableAttributeName)))
            {
                additionalInfoWriter.WriteBoolean(OverrideSqlAdditionalInfoPropertyName, true);
            }

            if (!string.IsNullOrWhiteSpace(InformaticaProjectionHelper.GetAttributeValue(
                    node.TableAttributes,
                    UserDefinedJoinTableAttributeName)))
            {
                additionalInfoWriter.WriteBoolean(UserJoinAdditionalInfoPropertyName, true);
            }

            if (!string.IsNullOrWhiteSpace(InformaticaProjectionHelper.GetAttributeValue(
                    node.TableAttributes,
                    PreSqlTableAttributeName)))
            {
                additionalInfoWriter.WriteBoolean(PreSqlAdditionalInfoPropertyName, true);
            }

            if (!string.IsNullOrWhiteSpace(InformaticaProjectionHelper.GetAttributeValue(
                    node.TableAttributes,
                    PostSqlTableAttributeName)))
            {
                additionalInfoWriter.WriteBoolean(PostSqlAdditionalInfoPropertyName, true);
            }
            
            additionalInfoWriter.WriteEndObject();
            additionalInfoWriter.Flush();

            return Encoding.UTF8.GetString(additionalInfo.ToArray());
        }
        
        /// <summary>
        /// Always returns a JSON object, possibly "{}". sqlOverride is set when the override is
        /// non-blank. active is set only when the multiple-match policy equals Use All Values
        /// exactly, because the comparison is ordinal and case-sensitive.
        /// </summary>
        private static string? CollectAdditionalInfoForLookup(InfPcTransformation node)
        {
            using var additionalInfo = new MemoryStream();
            Utf8JsonWriter additionalInfoWriter = new(additionalInfo);
            
            additionalInfoWriter.WriteStartObject();
            
            if (!string.IsNullOrWhiteSpace(InformaticaProjectionHelper.GetAttributeValue(
                    node.TableAttributes,
                    LookupSqlOverrideTableAttributeName)))
            {
                additionalInfoWriter.WriteBoolean(SqlOverrideAdditionalInfoPropertyName, true);
            }

            if (!string.IsNullOrWhiteSpace(InformaticaProjectionHelper.GetAttributeValue(
                    node.TableAttributes,
                    LookupPolicyOnMultipleMatchTableAttributeName)))
            {
                var value = InformaticaProjectionHelper.GetAttributeValue(
                        node.TableAttributes,
                        LookupPolicyOnMultipleMatchTableAttributeName);
                
                if(!string.IsNullOrWhiteSpace(value) && value == UseAllValuesLookupPolicyName)
                {
                    additionalInfoWriter.WriteBoolean(ActiveLookupAdditionalInfoPropertyName, true);
                }
            }
            
            additionalInfoWriter.WriteEndObject();
            additionalInfoWriter.Flush();
            return Encoding.UTF8.GetString(additionalInfo.ToArray());
        }

        /// <summary>
        /// Returns null when both Call Text and Stored Procedure Type are blank, even if Connection
        /// Information is set. Otherwise it writes each non-blank value as a string under callText,
        /// spType and connectionInfo.
        /// </summary>
        private static string? CollectAdditionalInfoForStoredProcedure(InfPcTransformation node)
        {
            var callText = InformaticaProjectionHelper.GetAttributeValue(
                node.TableAttributes,
                CallTextTableAttributeName);
            var storedProcedureType = InformaticaProjectionHelper.GetAttributeValue(
                node.TableAttributes,
                StoredProcedureTypeAttributeName);
            var connectionInformation = InformaticaProjectionHelper.GetAttributeValue(
                node.TableAttributes,
                ConnectionInformationAttributeName);

            if (string.IsNullOrWhiteSpace(callText) && string.IsNullOrWhiteSpace(storedProcedureType))
            {
                return null;
            }

            using var additionalInfo = new MemoryStream();
            using Utf8JsonWriter additionalInfoWriter = new(additionalInfo);

            additionalInfoWriter.WriteStartObject();

            if (!string.IsNullOrWhiteSpace(callText))
            {
                additionalInfoWriter.WriteString("callText", callText);
            }

            if (!string.IsNullOrWhiteSpace(storedProcedureType))
            {
                additionalInfoWriter.WriteString("spType", storedProcedureType);
            }

            if (!string.IsNullOrWhiteSpace(connectionInformation))
            {
                additionalInfoWriter.WriteString("connectionInfo", connectionInformation);
            }

            additionalInfoWriter.WriteEndObject();
            additionalInfoWriter.Flush();

            return Encoding.UTF8.GetString(additionalInfo.ToArray());
        }

        /// <summary>
        /// Picks the effective Call Text between a stored procedure transformation instance
        /// and its definition. Instance value takes precedence when non-empty; otherwise
        /// the definition value is used. Values are trimmed.
        /// </summary>
        public static string? ResolveEffectiveCallText(
            IEnumerable<InfPcNameValuePair>? instanceAttributes,
            IEnumerable<InfPcNameValuePair>? definitionAttributes)
        {
            // Trimming first means a whitespace-only instance value counts as empty and falls back
            // to the definition; a missing definition value then gives null.
            var instanceValue = InformaticaProjectionHelper.GetAttributeValue(instanceAttributes, CallTextTableAttributeName)?.Trim();
            if (string.IsNullOrEmpty(instanceValue))
            {
                return InformaticaProjectionHelper.GetAttributeValue(definitionAttributes, CallTextTableAttributeName)?.Trim();
            }
            return instanceValue;
        }
    }
}
