/*
 * Maps built-in function names from the Hv, Spark and Dbx dialects to Snow names and records each
 * call's migration status. NewMappings supplies a case-insensitive table from source names to
 * target FunctionMapping entries to the base mapper. Lookups here go through the base-class member
 * FunctionsMappings. When the visitor enters a call, EnterNode looks its name up there. NewNode
 * then either lets the base class apply the mapping and marks the call Transformation, or keeps
 * the call, marks it Pending and attaches an assessment issue naming the function.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow
{
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvBuiltInFunctionsReplacer : SqlBuiltInFunctionsMapperDelegate<HvToSnowContext>
    {
        /// <summary>
        /// Each get builds a new dictionary, so callers should not expect the same instance twice.
        /// Several source names share one target: ANY, BOOL_OR and SOME all give BOOLOR_AGG, and
        /// COLLECT_LIST and ARRAY_AGG both give ARRAY_AGG. Many names, such as MD5 or YEAR, map to
        /// themselves, which still counts them as supported.
        /// </summary>
        protected override ImmutableDictionary<string, FunctionMapping> NewMappings
        {
            get
            {
                // With OrdinalIgnoreCase, "lcase", "LCase" and "LCASE" all hit the entry that
                // names LOWER. ImmutableDictionary.Add throws ArgumentException when a name
                // already present is added with a different target, so each source name may appear
                // only once.
                return ImmutableDictionary.Create<string, FunctionMapping>(StringComparer.OrdinalIgnoreCase)
                            .Add("ADD_MONTHS", new FunctionMapping("ADD_MONTHS"))
                            .Add("ANY", new FunctionMapping("BOOLOR_AGG"))
                            .Add("APPROX_PERCENTILE", new FunctionMapping("APPROX_PERCENTILE"))
                            .Add("ARRAYS_OVERLAP", new FunctionMapping("ARRAYS_OVERLAP"))
                            .Add("ARRAYS_ZIP", new FunctionMapping("ARRAYS_ZIP"))
                            .Add("ARRAY_AGG", new FunctionMapping("ARRAY_AGG"))
                            .Add("ARRAY_APPEND", new FunctionMapping("ARRAY_APPEND"))
                            .Add("ARRAY_COMPACT", new FunctionMapping("ARRAY_COMPACT"))
                            .Add("ARRAY_CONTAINS", new FunctionMapping("ARRAY_CONTAINS"))
                            .Add("ARRAY_DISTINCT", new FunctionMapping("ARRAY_DISTINCT"))
                            .Add("ARRAY_EXCEPT", new FunctionMapping("ARRAY_EXCEPT"))
                            .Add("ARRAY_INSERT", new FunctionMapping("ARRAY_INSERT_UDF"))
                            .Add("ARRAY_INTERSECT", new FunctionMapping("ARRAY_INTERSECTION"))
                            .Add("ARRAY_JOIN", new FunctionMapping("ARRAY_TO_STRING"))
                            .Add("ARRAY_MAX", new FunctionMapping("ARRAY_MAX"))
                            .Add("ARRAY_MIN", new FunctionMapping("ARRAY_MIN"))
                            .Add("ARRAY_PREPEND", new FunctionMapping("ARRAY_PREPEND"))
                            .Add("ARRAY_REMOVE", new FunctionMapping("ARRAY_REMOVE"))
                            .Add("ARRAY_SIZE", new FunctionMapping("ARRAY_SIZE"))
                            .Add("BIT_COUNT", new FunctionMapping("BITCOUNT"))
                            .Add("BIT_GET", new FunctionMapping("GETBIT"))
                            .Add("BOOL_AND", new FunctionMapping("BOOLAND_AGG"))
                            .Add("BOOL_OR", new FunctionMapping("BOOLOR_AGG"))
                            .Add("COLLECT_LIST", new FunctionMapping("ARRAY_AGG"))
                            .Add("COLLECT_SET", new FunctionMapping("ARRAY_UNIQUE_AGG"))
                            .Add("CONTAINS", new FunctionMapping("CONTAINS"))
                            .Add("COUNT_IF", new FunctionMapping("COUNT_IF"))
                            .Add("DAYNAME", new FunctionMapping("DAYNAME"))
                            .Add("DECIMAL", new FunctionMapping("TO_DECIMAL"))
                            .Add("ENDSWITH", new FunctionMapping("ENDSWITH"))
                            .Add("EVERY", new FunctionMapping("BOOLAND_AGG"))
                            .Add("EXTRACT", new FunctionMapping("EXTRACT"))
                            .Add("GET", new FunctionMapping("GET"))
                            .Add("GETBIT", new FunctionMapping("GETBIT"))
                            .Add("GETDATE", new FunctionMapping("CURRENT_TIMESTAMP"))
                            .Add("HASH", new FunctionMapping("HASH"))
                            .Add("HEX", new FunctionMapping("HEX_ENCODE"))
                            .Add("HLL_SKETCH_ESTIMATE", new FunctionMapping("HLL_ESTIMATE"))
                            .Add("INT", new FunctionMapping("TO_NUMBER"))
                            .Add("LCASE", new FunctionMapping("LOWER"))
                            .Add("LEVENSHTEIN", new FunctionMapping("EDITDISTANCE"))
                            .Add("LISTAGG", new FunctionMapping("LISTAGG"))
                            .Add("LOCATE", new FunctionMapping("CHARINDEX"))
                            .Add("MAP_KEYS", new FunctionMapping("OBJECT_KEYS"))
                            .Add("MAX_BY", new FunctionMapping("MAX_BY"))
                            .Add("MD5", new FunctionMapping("MD5"))
                            .Add("MEAN", new FunctionMapping("AVG"))
                            .Add("MIN_BY", new FunctionMapping("MIN_BY"))
                            .Add("MODE", new FunctionMapping("MODE"))
                            .Add("NAMED_STRUCT", new FunctionMapping("OBJECT_CONSTRUCT"))
                            .Add("NEXT_DAY", new FunctionMapping("NEXT_DAY"))
                            .Add("PARSE_JSON", new FunctionMapping("PARSE_JSON"))
                            .Add("PERCENTILE_APPROX", new FunctionMapping("APPROX_PERCENTILE"))
                            .Add("REGEXP_INSTR", new FunctionMapping("REGEXP_INSTR"))
                            .Add("REGEXP_REPLACE", new FunctionMapping("REGEXP_REPLACE"))
                            .Add("REGR_R2", new FunctionMapping("REGR_R2"))
                            .Add("SESSION_USER", new FunctionMapping("CURRENT_USER"))
                            .Add("SHIFTLEFT", new FunctionMapping("BITSHIFTLEFT"))
                            .Add("SHIFTRIGHT", new FunctionMapping("BITSHIFTRIGHT"))
                            .Add("SIGNUM", new FunctionMapping("SIGN"))
                            .Add("SIZE", new FunctionMapping("ARRAY_SIZE"))
                            .Add("SKEWNESS", new FunctionMapping("SKEW"))
                            .Add("SOME", new FunctionMapping("BOOLOR_AGG"))
                            .Add("SORT_ARRAY", new FunctionMapping("ARRAY_SORT"))
                            .Add("STARTSWITH", new FunctionMapping("STARTSWITH"))
                            .Add("STD", new FunctionMapping("STDDEV_SAMP"))
                            .Add("STRING", new FunctionMapping("TO_VARCHAR"))
                            .Add("SUBSTRING_INDEX", new FunctionMapping("SUBSTRING_INDEX"))
                            .Add("TO_CHAR", new FunctionMapping("TO_CHAR"))
                            .Add("TO_DATE", new FunctionMapping("TO_DATE"))
                            .Add("TO_NUMBER", new FunctionMapping("TO_NUMBER"))
                            .Add("TO_VARCHAR", new FunctionMapping("TO_VARCHAR"))
                            .Add("TRY_AVG", new FunctionMapping("AVG"))
                            .Add("TRY_CAST", new FunctionMapping("TRY_CAST"))
                            .Add("TRY_SUM", new FunctionMapping("TRY_SUM"))
                            .Add("TRY_TO_NUMBER", new FunctionMapping("TRY_TO_NUMBER"))
                            .Add("TRY_TO_TIMESTAMP", new FunctionMapping("TRY_TO_TIMESTAMP"))
                            .Add("TYPEOF", new FunctionMapping("TYPEOF"))
                            .Add("UUID", new FunctionMapping("UUID_STRING"))
                            .Add("YEAR", new FunctionMapping("YEAR"))
                            ;
            }
        }

        /// <summary>
        /// Runs when the visitor reaches a function call, before NewNode is asked for a
        /// replacement.
        /// </summary>
        protected override void EnterNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            // TryGetValue with a discarded out value acts as a plain key test on the name as it
            // stands in node.
            if(!FunctionsMappings.TryGetValue(node.GetFunctionName(), out _))
            {
                // Only names missing from the table change the visitor's child handling. Known
                // names leave it as the base class sets it.
                ctx.Visitor.SkipChildren(false);
            }
            // Called on both paths, so the base class's own entry logic always runs after the
            // adjustment above.
            base.EnterNode(node, ctx);
        }

        /// <summary>
        /// The decision here reads the name from ctx.OriginalNode, while EnterNode and the issue
        /// text use node's name. If the two names differ, the checks can disagree.
        /// </summary>
        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
        {
            var functionName = ((SqlFunctionExpr)ctx.OriginalNode).GetFunctionName();

            // Known name, for example LCASE. The status is set first, then the base class produces
            // the replacement from the mapping, so LCASE yields a call named LOWER.
            if (FunctionsMappings.ContainsKey(functionName))
            {
                AssessmentDecorations.SetMigrationStatus((ISqlNodeWithSignature)ctx.OriginalNode, ctx.ItemInstance, FunctionMigrationStatus.Transformation);
                return base.NewNode(node, ctx);
            }

            // Unknown name. The status is Pending rather than Transformation.
            AssessmentDecorations.SetMigrationStatus((ISqlNodeWithSignature)ctx.OriginalNode, ctx.ItemInstance, FunctionMigrationStatus.Pending);
            // Attaches Assessment1011, with the function name as its argument, to the right of the
            // node. The name is taken from node rather than ctx.OriginalNode.
            base.EwiProcessor.AddEwiDecoration(node, ctx, Issues.IssueName.Assessment1011, CommentPos.Right, node.GetFunctionName());
            // Returning the same node leaves the unmapped call in the tree as it was.
            return node;
        }
    }
}
