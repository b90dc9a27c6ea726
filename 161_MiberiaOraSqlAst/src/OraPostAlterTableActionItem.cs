/*
 * Serves as the abstract base for the items that follow the alter-table actions in the Items
 * sequence; it only defines the node name and forwards its constructors to OraCompound.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast
{
	#region PostAlterTableActionItem

    public abstract partial class OraPostAlterTableActionItem : OraCompound
    { 
		#region Constructors
		public const string NodeName = "PostAlterTableActionItem";
        /// <summary>
        /// Passes 0 to the OraCompound constructor and sets no state of its own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPostAlterTableActionItem(int __filler)
            : base(0)
        {
        }  
        /// <summary>
        /// These overloads create error or placeholder items from a location or from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage] protected OraPostAlterTableActionItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage] protected OraPostAlterTableActionItem(Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage] protected OraPostAlterTableActionItem(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage] protected OraPostAlterTableActionItem(PlainAtom node) : base(node) { }
		#endregion
    } 
	#endregion 

}
