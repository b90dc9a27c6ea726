/*
 * Places the PARTITION BY node among index-definition-or-partition elements, tagged for CREATE
 * TABLE DDL grammar, and reports whether any level is a derived-column level.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    [GrammarElementAttribute(
        "[Create Table] PARTITION BY",
        true,
        false)]
    [CategoryAttribute(
        "DDL Content",
        true,
        false)]
    public partial class TdPartitionBy : TdIndexDefinitionOrPartition, IT12DataAst
    {
        /// <summary>
        /// Tests each level by its runtime type and returns false when the sequence is empty.
        /// </summary>
        public bool HasDerivedColumnLevels => PartitioningLevel.Any(l => l is TdPartitionByDerivedColumnLevel);
    }
}
