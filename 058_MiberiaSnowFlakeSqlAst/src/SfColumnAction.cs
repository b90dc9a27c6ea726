/*
 * Abstract base for column-level ALTER TABLE actions. It adds no members of its own and only
 * forwards each constructor form (normal, error, raw text or wrapped atom) to SfAlterTableAction.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

#region Generator Metadata
//@OctopusGeneratedFile @OctopusGeneratorId(SfColumnAction.cs) @OctopusGeneratorVersion(1.0) <Metadata>
//<ForceRegeneration>True</ForceRegeneration>
//</Metadata>
#endregion Generator Metadata

namespace Miberia.SnowFlake.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public abstract class SfColumnAction
        : SfAlterTableAction
    {
		public new const string NodeName = "ColumnAction";

        /// <summary>
        /// The filler int is ignored; passing default selects the base's normal, non-error
        /// constructor.
        /// </summary>
        protected SfColumnAction(int __filler)
            : base(default(int))
        {

		}

        protected SfColumnAction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected SfColumnAction(Sequence<PlainAtom> text)
            : base(text)
        {
        }


        /// <summary>
        /// Passes true as the error flag, so this form always makes an error node.
        /// </summary>
        protected SfColumnAction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
		}

        protected SfColumnAction(PlainAtom node) : base(node)
        {
        }
    }
}
