/*
 * Adds the top-level, referencing and lineage interfaces to the CREATE SYNONYM node, tagging it as
 * a SYNONYM code unit and a Synonym relation.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlCreateSynonym : SqlDataDefinitionLanguage, ISqlTopLevelObject, ISqlReferencingElement, IScriptLineageRelation
    {
        public string CodeUnitCategory => "SYNONYM";
        public RelationKind RelationKind => RelationKind.Synonym;
        public ElementKind GetElementKind() => ElementKind.CreateSynonym;
        /// <summary>
        /// Returns the new synonym's name, not the object it refers to.
        /// </summary>
        public ISqlName GetName() => SynonymName;
    }
}
