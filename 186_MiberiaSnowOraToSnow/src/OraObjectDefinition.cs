/*
 * Describes Oracle sources to the assessment framework and is exported through MEF under the
 * "Oracle" contract as an IObjectDefinition. Its tables map AST node type names to top-level
 * object kinds, query kinds and SQL*Plus script command kinds, and TopLevelTypeNames merges them
 * into one set of names. PL/SQL procedure and function definitions are handled apart:
 * IsTopLevelObject rejects them, and the context-dependant methods reclassify them by their
 * surroundings. Those inside a package body get the "InPackage" summary keys that
 * CustomObjectSummaryKeyMappings turns into the inside-package object kinds.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("Oracle", typeof(IObjectDefinition))]
    public class OraObjectDefinition : ObjectDefinition
    {
        private const string SqlPlus           = "SqlPlus";
        private const string InPackage         = "InPackage";
        private const string PackageBody       = "PACKAGE BODY";

        /// <summary>
        /// Constant interpolation joins constant parts at compile time, giving
        /// "OraPlProcedureDefinitionInPackage" and "OraPlFunctionDefinitionInPackage"; these exact
        /// strings are the keys of CustomObjectSummaryKeyMappings, so both places must stay in
        /// step.
        /// </summary>
        private const string ProcedureInPackage = $"OraPlProcedureDefinition{InPackage}";
        private const string FunctionInPackage  = $"OraPlFunctionDefinition{InPackage}";

        /// <summary>
        /// Holds the same two names as ContextDependantTopLevelObjects but is used only by
        /// IsTopLevelObject, so editing one set does not change the other.
        /// </summary>
        private static readonly HashSet<string> TopLevelInsidePackageNames = new HashSet<string>
        {
            "OraPlProcedureDefinition",
            "OraPlFunctionDefinition"
        };

        public override string SourceLanguage => "Oracle";

        /// <summary>
        /// Each access builds a new set, so callers that modify it do not affect later reads.
        /// </summary>
        public override HashSet<string> ContextDependantTopLevelObjects => new HashSet<string>
        {
            "OraPlProcedureDefinition", "OraPlFunctionDefinition"
        };

        /// <summary>
        /// Translates the keys made by GetContextDependantSummaryKey into object kinds; a key
        /// missing here would have no inside-package kind.
        /// </summary>
        public override Dictionary<string, TopLevelType> CustomObjectSummaryKeyMappings => new Dictionary<string, TopLevelType>
        {
            { ProcedureInPackage, TopLevelType.ProcedureInsidePackage },
            { FunctionInPackage, TopLevelType.FunctionInsidePackage },
        };

        public override IEnumerable<TopLevelObjectTotal> TotalCategories
        {
            get
            {
                // DdlObjects and Scripts (totals of another version) have no counterpart in TopLevelObjectTotal.
                yield break;
            }
        }

        /// <summary>
        /// Adds three extra table categories, each pairing TopLevelType.Table with a category name
        /// and the kind of rate reported for it.
        /// </summary>
        public override IEnumerable<CustomTopLevelObject> CustomizedTopLevelObjects
        {
            get
            {
                yield return new CustomTopLevelObject(
                    TopLevelType.Table,
                    "GlobalTemporaryTables",
                    "ConversionRate"
                );

                yield return new CustomTopLevelObject(
                    TopLevelType.Table,
                    "PrivateTemporaryTables",
                    "ConversionRate"
                );

                yield return new CustomTopLevelObject(
                    TopLevelType.Table,
                    "TablesWithCaseInsensitiveCollationColumns",
                    "OccurrenceRate"
                );
            }
        }

        public override HashSet<string> RootType => new HashSet<string>
        {
            "OrasUnit"
        };

        public override string ScriptingLanguageName => SqlPlus;

        /// <summary>
        /// Rebuilt on every access from the three dictionaries' keys and three name sets; the
        /// HashSet collapses any name that appears in more than one source.
        /// UnsupportedTopLevelCodeUnitNodes is not part of the union.
        /// </summary>
        public override HashSet<string> TopLevelTypeNames => new HashSet<string>(
            TopLevelObjectTypeNames.Keys
                .Concat(TopLevelQueryTypeNames.Keys)
                .Concat(ScriptCommandTypeNames.Keys)
                .Concat(SupportedTopLevelCodeUnitNodes)
                .Concat(RootType)
                .Concat(ContextDependantTopLevelObjects)
        );
        
        /// <summary>
        /// Lookups ignore case, so "sqlcreateview" finds 50; PL/SQL definitions weigh 100, CREATE
        /// FUNCTION/PROCEDURE 75 and CREATE VIEW 50.
        /// </summary>
        protected override IDictionary<string, double> TypeScores => new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase)
        {
            { "OraPlFunctionDefinition", 100 },
            { "OraPlProcedureDefinition", 100 },
            { "SqlCreateFunction", 75 },
            { "SqlCreateProcedure", 75 },
            { "SqlCreateView", 50 }
        };

        /// <summary>
        /// Procedure and function definitions are rejected before the base check runs, so
        /// "OraPlFunctionDefinition" returns false whatever the base class says; every other name
        /// is left to the base implementation.
        /// </summary>
        public override bool IsTopLevelObject(string nodeName)
        {
            return !TopLevelInsidePackageNames.Contains(nodeName) && base.IsTopLevelObject(nodeName);
        }

        /// <summary>
        /// Entries for package specifications and package bodies are hidden; the comparison is
        /// exact and case-sensitive.
        /// </summary>
        public override bool ShouldShowConversionEntry(IDetailedConversionEntry entry)
        {
            return
                !entry.NodeType.Equals("OraCreatePackageBody") &&
                !entry.NodeType.Equals("OraCreatePackage");
        }

        /// <summary>
        /// A null AdditionalDetails short-circuits to false. For example, a function entry whose
        /// "ParentCategory" equals "PACKAGE BODY" gets "OraPlFunctionDefinitionInPackage". Without
        /// that detail, or with another parent, it keeps its own NodeType, as does any other node
        /// type.
        /// </summary>
        protected override string GetContextDependantSummaryKey(IDetailedConversionEntry nodeConversionEntry)
        {
            var parentIsPackageBody = nodeConversionEntry.AdditionalDetails != null
                && nodeConversionEntry.AdditionalDetails.TryGetValue("ParentCategory", out var parentCategory)
                && parentCategory.Equals(PackageBody);

            return nodeConversionEntry.NodeType switch
            {
                "OraPlFunctionDefinition" when parentIsPackageBody => FunctionInPackage,
                "OraPlProcedureDefinition" when parentIsPackageBody => ProcedureInPackage,
                _ => nodeConversionEntry.NodeType
            };
        }

        /// <summary>
        /// Each guarded arm must come before the unguarded arm for the same type, or it could never
        /// match. A definition nested in another function or procedure yields Unknown. Any other
        /// definition of these two types is treated as belonging to a package. Any other node is
        /// Unknown.
        /// </summary>
        protected override TopLevelType GetContextDependantTopLevelType(ICompound node, ISnowReportContext reportContext)
        {
            return node switch
            {
                OraPlFunctionDefinition _
                    when reportContext.IsInsideProceduralObject => TopLevelType.Unknown, // Ignore inner declarations inside functions/procedures

                OraPlFunctionDefinition _ => TopLevelType.FunctionInsidePackage,

                OraPlProcedureDefinition _
                    when reportContext.IsInsideProceduralObject => TopLevelType.Unknown, // Ignore inner declarations inside functions/procedures

                OraPlProcedureDefinition _ => TopLevelType.ProcedureInsidePackage,

                _ => TopLevelType.Unknown
            };
        }

        /// <summary>
        /// Several node names share a kind: two map to Index and two to Type. "SqlCreateTrigger" is
        /// also listed in UnsupportedTopLevelCodeUnitNodes.
        /// </summary>
        public override Dictionary<string, TopLevelType> TopLevelObjectTypeNames { get; } = new Dictionary<string, TopLevelType>
        {
            { "SqlCreateTable", TopLevelType.Table},
            { "SqlCreateView", TopLevelType.View},
            { "OraCreateSynonym", TopLevelType.Synonym},
            { "SqlCreateProcedure", TopLevelType.Procedure},
            { "SqlCreateFunction", TopLevelType.Function},
            { "SqlSequenceGeneratorDefinition", TopLevelType.Sequence},
            { "OraCreatePackage", TopLevelType.Package},
            { "OraCreatePackageBody", TopLevelType.PBody},
            { "OraCreateDatabaseLink", TopLevelType.DbLink},
            { "SqlCreateIndex", TopLevelType.Index},
            { "OraCreateIndexStatement", TopLevelType.Index},
            { "SqlCreateType", TopLevelType.Type},
            { "SqlCreateMaterializedView", TopLevelType.MaterializedView},
            { "SqlCreateTrigger", TopLevelType.Trigger},
            { "OraPlRecordTypeDefinition", TopLevelType.Type},
            { "OraPlConstantDeclaration", TopLevelType.Constant},
            { "OraPlCursorDeclaration", TopLevelType.Cursor},
            { "OraPlPragmaExceptionInit", TopLevelType.Pragma},
        };

        /// <summary>
        /// Generic and Oracle-specific variants of the same statement map to one kind, and set
        /// operations such as UNION count as Select.
        /// </summary>
        public override Dictionary<string, TopLevelType> TopLevelQueryTypeNames { get; } = new Dictionary<string, TopLevelType>
        {
            { "OraSelect", TopLevelType.Select},
            { "SqlSelect", TopLevelType.Select},
            { "SqlUpdateStatement", TopLevelType.Update},
            { "OraUpdateStatement", TopLevelType.Update},
            { "SqlDeleteStatement", TopLevelType.Delete},
            { "OraDeleteStatement", TopLevelType.Delete},
            { "SqlInsertStatement", TopLevelType.Insert},
            { "OraMergeStatement", TopLevelType.Merge},
            { "OraAlterTableStatement", TopLevelType.AlterTable},
            { "OraAlterSessionStatement", TopLevelType.AlterSession},
            { "SqlCall", TopLevelType.Call},
            { "SqlDropTableStatement", TopLevelType.Drop},
            { "SqlTruncateTableStatement", TopLevelType.Truncate},
            { "SqlSetOperation", TopLevelType.Select},
        };

        /// <summary>
        /// Maps each SQL*Plus command node to its script command kind; its keys also feed
        /// TopLevelTypeNames.
        /// </summary>
        public override Dictionary<string, ScriptCommandType> ScriptCommandTypeNames { get; } = new Dictionary<string, ScriptCommandType>
        {
            { "OrasAccept", ScriptCommandType.Accept},
            { "OrasAppend", ScriptCommandType.Append},
            { "OrasArchiveLog", ScriptCommandType.ArchiveLog},
            { "OrasAttribute", ScriptCommandType.Attribute},
            { "OrasBreak", ScriptCommandType.Break},
            { "OrasBtitle", ScriptCommandType.Btitle},
            { "OrasChange", ScriptCommandType.Change},
            { "OrasClear", ScriptCommandType.Clear},
            { "OrasColumn", ScriptCommandType.Column},
            { "OrasCompute", ScriptCommandType.Compute},
            { "OrasDefine", ScriptCommandType.Define},
            { "OrasHost", ScriptCommandType.Host},
            { "OrasPrompt", ScriptCommandType.Prompt},
            { "OrasRemark", ScriptCommandType.Remark},
            { "OrasSet", ScriptCommandType.Set},
            { "OrasShow", ScriptCommandType.Show},
            { "OrasSpool", ScriptCommandType.Spool},
            { "OrasStart", ScriptCommandType.Start},
            { "OrasWheneverError", ScriptCommandType.WheneverError},
        };

        /// <summary>
        /// Added to TopLevelTypeNames through the union above.
        /// </summary>
        public override HashSet<string> SupportedTopLevelCodeUnitNodes { get; } = new HashSet<string>
        {
            "OraExplainPlan"
        };

        public override HashSet<string> UnsupportedTopLevelCodeUnitNodes { get; } = new HashSet<string>
        {
            "OrasCreateWrappedElement",
            "SqlCreateTrigger",
            "SqlGrantStatement"
        };

    }
}
