/*
 * Declares the member fields of two partial node classes. It also gives the SET assignment
 * statement its category and its lists of assigned variables and values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.T12Data.Sql.Ast {

    [GrammarElement("SET", true)]
    public partial class TdAssignmentStat : SqlStat, IT12DataAst, IDynamicCategory, ISqlVariableAssignment {
        public readonly SqlKeyword Set;
        public readonly SqlName Left;
        public readonly SqlOperator Equal;
        public readonly SqlExpr Right;

        public const string NodeName = "AssignmentStat";
        /// <summary>
        /// The test is a case-insensitive suffix check on the current conversion entry's file name.
        /// For example, "job.MLoad" ends with ".mload", giving "Multi Load"; "job.sql" gives
        /// "Statement".
        /// </summary>
        public string GetCategory(IElementsContext elementsContext) {
            bool isMultiLoad = new[] { ".ml", ".mload" }.Any(item => elementsContext.CurrentDetailedConversionEntry.FileName.EndsWith(item,StringComparison.OrdinalIgnoreCase));
            return isMultiLoad ? "Multi Load" : "Statement";
        }
        
        /// <summary>
        /// Each list holds exactly one element: Left here, and Right in GetAssignedValues.
        /// </summary>
        public IEnumerable<ISqlName> GetAssignedVariableNames() {
            yield return Left;
        }

        public IEnumerable<SqlExpr> GetAssignedValues() {
            yield return Right;
        }
    }

    public partial class TdAssignNumber : TdCompound {
        public readonly SqlOperator Assign;
        public readonly SqlLiteral Number;

        public const string NodeName = "AssignNumber";
    }
}
