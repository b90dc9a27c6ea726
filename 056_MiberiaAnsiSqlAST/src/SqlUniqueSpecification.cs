/*
 * Abstract base for unique-style constraint nodes; it holds no children, only forwards each
 * constructor form to SqlCompound, and supplies a constraint-type default that subclasses such as
 * SqlUnique override.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using AssessmentMode=Miberia.Assessment.AssessmentMode;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Using")]
	public abstract class SqlUniqueSpecification: SqlCompound
	{
		
		
        
		public const string NodeName = "UniqueSpecification";

		/// <summary>
		/// Returns None unless a subclass overrides it; SqlUnique returns Unique, so callers can
		/// tell the constraint kind without a type test.
		/// </summary>
		public virtual SqlConstraintType ConstraintType => SqlConstraintType.None;
		
		#region Constructors
		[ExcludeFromCodeCoverage]
		protected SqlUniqueSpecification (int __filler)
			: base( 0)
        {			
        }

		[ExcludeFromCodeCoverage]
		protected SqlUniqueSpecification (ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
        { }

		[ExcludeFromCodeCoverage]
		protected SqlUniqueSpecification(Sequence<PlainAtom> text)
			: base(text)
		{ }
		
		[ExcludeFromCodeCoverage]
		protected SqlUniqueSpecification(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }
		
		[ExcludeFromCodeCoverage]
		protected SqlUniqueSpecification (PlainAtom node)
            : base( node )
        {}
		
		#endregion
	}
}
