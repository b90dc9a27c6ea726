/*
 * Abstract base for projection option nodes that places them among both column definition options
 * and order sensitive options. It adds no members of its own and only forwards each constructor to
 * VtCompound.
 */
namespace Miberia.Vt.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using static System.String;

    /// <summary>
    /// VtProjectionsOption
    /// </summary>
    public abstract partial class VtProjectionsOption : VtCompound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption
    {
        /// <summary>
        /// The node name
        /// </summary>
        public const string NodeName = "ProjectionsOption";
		#region Constructors
		/// <summary>
		/// The int value is never read, and the base always receives 0.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtProjectionsOption(int __filler)
            : base(0)
        {
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtProjectionsOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
		/// <summary>
		/// Used for nodes made from raw text, such as error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtProjectionsOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }
		/// <summary>
		/// Always marks the node as an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtProjectionsOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtProjectionsOption(PlainAtom node)
            : base(node)
        {
        }
        #endregion
    }
}
