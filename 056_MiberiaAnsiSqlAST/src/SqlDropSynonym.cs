/*
 * Adds the referencing-element interface to the DROP SYNONYM node and tags it as a SYNONYM code
 * unit.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlDropSynonym : SqlDataDefinitionLanguage, ISqlReferencingElement
    {
        public string CodeUnitCategory => "SYNONYM";
        public ElementKind GetElementKind() => ElementKind.DropSynonym;
        /// <summary>
        /// Returns the dropped synonym's name.
        /// </summary>
        public ISqlName GetName() => SynonymName;
    }
}
