/*
 * Holds the node type names that the DB2 assessment configuration counts as supported because they
 * have a functional equivalent. That configuration checks this set before the base support check
 * and the translation rules. The set is a public static HashSet, so any entry added at runtime
 * affects every later check.
 */
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.DB2.Script.Ast;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using System.Collections.Generic;


namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// There are no instance members beyond an empty constructor; callers use only the static set.
    /// </summary>
    public class Db2FunctionalEquivalentNodes
    {
        public Db2FunctionalEquivalentNodes(){
        }

        /// <summary>
        /// The set uses the default case-sensitive comparer, so each entry must match a node
        /// class's short name exactly. The entries starting with Sql, such as SqlUserDefinedType,
        /// also mark those ANSI node types as supported.
        /// </summary>
        public static ISet<string> DB2ToSql = new HashSet<string>() {

        "Db2AsCorrelationName", "Db2AsResultTable", "Db2Autoresize", 
		"Db2BoundarySpec", "Db2BufferPool", 
		"Db2CheckConstraintDefinition", "Db2Column", "Db2ColumnList", "Db2CompoundStat",
		"Db2DataTag", "Db2DateTimeExpression", "Db2DeleteStatement", "Db2DistributeByOn", "Db2DistributionClauseKeyword",
		"Db2DroppedTableRecovery",
		"Db2EndingAt", "Db2EnforcedTrusted", "Db2ExtentSize",
		"Db2FileSystemCaching", "Db2FunctionalDependency",
		"Db2InDatabasePartitionGroup", "Db2InitialSize", "Db2InsertIntoValues",
		"Db2LargeOrRegularMode", "Db2LateralTableFactor",
		"Db2ManagedByAutomaticStorage", "Db2MaterializedQueryDefinition", "Db2Maxsize",
		"Db2NestedTableExpression",
		"Db2OrganizeByRowColumn", "Db2Overhead",
		"Db2PageSizeClause", "Db2ParameterDeclarationValue", "Db2PartitionElement", "Db2PartitionTablespace",
		"Db2PrefetchSize", "Db2ProcedureBody",
		"Db2RangePartitionSpec",
		"Db2SecuredWithSecurity", "Db2Select", "Db2SequenceGeneratorElement",
		"SqlSequenceGeneratorStartWithOption",
		"Db2SetVariable", "Db2SetVariableElement", "Db2SizeAttributes", "Db2SpecificContinueValue", "Db2StartingClause", "Db2StartingEndingClauseElement",
		"Db2StartingEndingOptions", "Db2Stat", "Db2StorageGroup",
		"Db2SystemUserTemporary", "Db2TableFunctionExpr", "Db2TableFunctionReference", "Db2TablespaceClause", "Db2TablespaceDefinition",
		"Db2Transferrate", "Db2UpdateStatement", "Db2UpdateTargetName",
		"Db2ValuesClause", "Db2ValuesRow",
        "SqlUserDefinedType"};

	}
}
