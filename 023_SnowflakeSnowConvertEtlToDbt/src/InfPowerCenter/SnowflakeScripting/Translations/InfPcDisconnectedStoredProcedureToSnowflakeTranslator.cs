using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations
{
    /// <summary>
    /// Translates InfPcDisconnectedStoredProcedure elements to SnowflakeTranslationResult containing AST nodes.
    /// Returns pre/post execution hook statements based on the stored procedure type.
    /// Connection prefixes are resolved via VariableDefinitions and the ConnectionMapping.
    /// </summary>
    [System.ComponentModel.Composition.Export("InfPcToDbtAndSnowflakeScripting", typeof(Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations.IEtlIrElementToSnowflakeSqlTranslator))]
    public class InfPcDisconnectedStoredProcedureToSnowflakeTranslator : BaseGenericInstanceScriptingTranslator<InfPcDisconnectedStoredProcedure>
    {
        private const string SourceConnection = "$Source";
        private const string TargetConnection = "$Target";

        private const string SpTypeSourcePreLoad = "Source Pre Load";
        private const string SpTypeSourcePostLoad = "Source Post Load";
        private const string SpTypeTargetPreLoad = "Target Pre Load";
        private const string SpTypeTargetPostLoad = "Target Post Load";

        /// <summary>
        /// Translates the stored procedure CALL text to an SP invocation statement
        /// wrapped in the appropriate pre-load or post-load hook list.
        /// Pre-load SPs are placed in PreHookStatements.
        /// Post-load SPs (source or target) are placed in PostHookStatements.
        /// </summary>
        public override SnowflakeTranslationResult Translate(
            InfPcDisconnectedStoredProcedure sp,
            IInfPcEtlIrToSnowflakeContext infPcContext)
        {
            // Null, empty or whitespace-only call text returns an empty pre-hook result rather
            // than a statement, even for post-load types.
            if (string.IsNullOrWhiteSpace(sp.CallText))
            {
                // Nothing to generate — return empty pre-hook list
                return SnowflakeTranslationResult.FromPreHookStatements(
                    System.Array.Empty<ISqlStatement>());
            }

            // Parse the CALL text and apply connection prefix transformation
            ISqlStatement statement;
            try
            {
                // Only InvalidOperationException is treated as a parse failure and yields an empty
                // result; any other exception propagates to the caller.
                statement = DisconnectedStoredProcedureTranslator.ParseAndTransformCallText(
                    sp.CallText, infPcContext.VariableDefinitions, sp.ConnectionMapping);
            }
            catch (System.InvalidOperationException)
            {
                // Parse failure
                return SnowflakeTranslationResult.FromPreHookStatements(
                    System.Array.Empty<ISqlStatement>());
            }

            // A null statement from the parser is treated the same as a parse failure: empty
            // pre-hook list, no issues attached.
            if (statement == null)
            {
                return SnowflakeTranslationResult.FromPreHookStatements(
                    System.Array.Empty<ISqlStatement>());
            }

            // Attach an informational issue documenting the pre/post load execution semantic
            statement = infPcContext.AddIssueToElementForId(statement, sp.Id,
                IssueName.InformationalPreOrPostLoadSP);

            // Attach an issue if connection could not be resolved
            if (!sp.ConnectionMapping.HasValue
                && !string.IsNullOrEmpty(sp.ConnectionInformation)
                && !sp.ConnectionInformation.Equals(SourceConnection, System.StringComparison.OrdinalIgnoreCase)
                && !sp.ConnectionInformation.Equals(TargetConnection, System.StringComparison.OrdinalIgnoreCase))
            {
                // The warning names the procedure and the unresolved connection text.
                statement = infPcContext.AddIssueToElementForId(
                    statement,
                    sp.Id,
                    IssueName.UnresolvedStoredProcedureConnection,
                    sp.Name,
                    sp.ConnectionInformation);
            }

            var statements = new List<ISqlStatement> { statement };

            // Route to the correct hook list based on SP type
            if (IsPostLoad(sp.StoredProcedureType))
            {
                return SnowflakeTranslationResult.FromPostHookStatements(statements);
            }

            return SnowflakeTranslationResult.FromPreHookStatements(statements);
        }

        /// <summary>
        /// Determines if the stored procedure type is a post-load variant
        /// (runs after the load, regardless of source or target phase).
        /// </summary>
        internal static bool IsPostLoad(string spType)
        {
            // spType must be non-null; a null type throws here because Equals is called on it.
            // Matching ignores case, so "target post load" counts as post-load.
            return spType.Equals(SpTypeSourcePostLoad, System.StringComparison.OrdinalIgnoreCase)
                || spType.Equals(SpTypeTargetPostLoad, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Determines if the stored procedure type refers to a source-side pre/post load SP.
        /// </summary>
        internal static bool IsSourcePhase(string spType)
        {
            // Returns false for the target types and for any unrecognized string.
            return spType.Equals(SpTypeSourcePreLoad, System.StringComparison.OrdinalIgnoreCase)
                || spType.Equals(SpTypeSourcePostLoad, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Determines if the stored procedure type refers to a target-side pre/post load SP.
        /// </summary>
        internal static bool IsTargetPhase(string spType)
        {
            // Returns false for the source types and for any unrecognized string.
            return spType.Equals(SpTypeTargetPreLoad, System.StringComparison.OrdinalIgnoreCase)
                || spType.Equals(SpTypeTargetPostLoad, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
