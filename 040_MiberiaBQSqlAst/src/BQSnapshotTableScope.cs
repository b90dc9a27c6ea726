/*
 * Tags the snapshot table scope as a DDL grammar element and reports it as a lineage relation.
 */
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.BQ.Sql.Ast
{
    [Category("DDL Content")]
    [GrammarElement("SNAPSHOT TABLE")]
    public partial class BQSnapshotTableScope : IScriptLineageRelation
    {
        /// <summary>
        /// Constant, so every instance reports Snapshot.
        /// </summary>
        public RelationKind RelationKind => RelationKind.Snapshot;
    }
}
