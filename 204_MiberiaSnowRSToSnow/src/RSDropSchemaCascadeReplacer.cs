/*
 * The multi-name rewrite runs only for top-level statements: IsApplicable checks the wrapped
 * statement and the context, and ReplaceTopLevel turns the statement into several terminated
 * statements through RSDropSchemaCascadeSplitter. The splitter is shared with the nested
 * single-name replacer, so both paths produce the same Snowflake DROP SCHEMA shape. A statement
 * that fails any check is left to other delegates unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers.Renaming;
using Miberia.Snow.Issues;
using Miberia.RS.Sql.Ast;
using Miberia.RS.Script.Ast;
using System.Linq;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Splits a top-level DROP SCHEMA ... CASCADE with several schema names into one DROP SCHEMA per name.
    /// Snowflake's DROP SCHEMA does not accept a comma-separated list; RS does.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSDropSchemaCascadeReplacer : TopLevelUnitMultiReplaceAstDelegate<RSsStatWithTermination, RSsStatWithTermination, RSToSnowContext>
    {
        /// <summary>
        /// AllowDefault lets composition pass null for the renaming data when none is exported,
        /// instead of failing.
        /// </summary>
        [ImportingConstructor]
        public RSDropSchemaCascadeReplacer(
            IAssessmentConfigurationProvider configurationProvider,
            [Import("Unit")] ISqlCodeUnitStateHandler codeUnitStateHandler,
            [Import("RenamingData", AllowDefault = true)] RenamingDataObject renamingData)
            : base(configurationProvider, codeUnitStateHandler, renamingData)
        {
        }

        /// <summary>
        /// The inner statement, not the terminated wrapper, is reported as the top-level node.
        /// </summary>
        protected override ICompound GetTopLevelNode(RSsStatWithTermination node, RSToSnowContext ctx)
        {
            return node.Stat;
        }

        protected override bool IsApplicable(RSsStatWithTermination node, RSToSnowContext context)
        {
            // IsCascade also requires at least one schema name.
            if (node.Stat is not RSDropSchema dropSchema || !RSDropSchemaCascadeSplitter.IsCascade(dropSchema))
            {
                return false;
            }

            // A single name is left for the nested single-name replacer.
            if (dropSchema.SchemaNames.Count <= 1)
            {
                return false;
            }

            // The splitter reads IfExists.Value, so the option must be present before splitting.
            if (!dropSchema.IfExists.HasValue)
            {
                return false;
            }

            // Statements inside procedural blocks or dynamic SQL blocks are not split.
            return !RSDynamicSql.IsDynamicSql(context);
        }

        protected override bool ReplaceTopLevel(RSsStatWithTermination node, RSToSnowContext ctx, out RSsStatWithTermination[] result)
        {
            // The original node is the default result, so a non-matching statement comes back
            // unchanged.
            result = new[] { node };
            if (node.Stat is not RSDropSchema dropSchema)
            {
                return true;
            }

            // For example, DROP SCHEMA IF EXISTS a, b CASCADE becomes two terminated statements,
            // one for a and one for b, each keeping IF EXISTS and CASCADE.
            result = RSDropSchemaCascadeSplitter.Split(dropSchema)
                .Select(stat => RSsEmit.Instance.StatWithTermination(stat, true))
                .ToArray();
            return true;
        }
    }
}
