namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Qualified name expr for known qualified names.
	/// </summary>
	public abstract class SqlQualifiedNameExprBase : SqlExprName, ISqlQualifiedName
	{
		/// <summary>
		/// Inernal name for this node. Used on debugging for visualization and class naming conventions
		/// </summary>
		public new const string NodeName = "QualifiedNameExprBase";




		/// <summary>
		/// Gets the left part ISqlName node that is part of this qualified name
		/// </summary>
		/// <returns>(ISqlName) node that is part of this qualified name</returns>
		public abstract ISqlName GetLeftPart();

		/// <summary>
		/// Rerturns the right part of the this qualified name
		/// </summary>
		/// <returns></returns>
		public abstract ISqlName GetRightPart();
		/// <summary>
		/// These constructors only forward to SqlExprName; the subclasses supply the left and right
		/// parts.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlQualifiedNameExprBase(int __filler) : base(0) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlQualifiedNameExprBase(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlQualifiedNameExprBase(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlQualifiedNameExprBase(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlQualifiedNameExprBase(global::Zenletia.Common.AST.PlainAtom node) : base(node) { }
	}
}
