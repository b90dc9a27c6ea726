using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.Contracts;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents a type of name in the SQL language.
    /// </summary>
    public abstract class SqlName : SqlCompound, ISqlName, ISqlSetTarget, ISqlPartitionByElement
    {
        /// <summary>
        /// Inernal name for this node. Used on debugging for visualization and class naming conventions
        /// </summary>
        public const string NodeName = "Name";

        /// <summary>Gets the name, backquoted if necessary, with the given format.</summary>
        /// <param name="format">A ViewCommands.NameFormat value.</param>
        /// <returns></returns>
        public abstract string GetName(NameFormat format);
        /// <summary>The whole name as written (the Oracle converter, 186, asks for it without a format).</summary>
        public string GetName() => GetName(NameFormat.SimpleQualified);
        /// <summary>
        /// Name in parts.
        /// </summary>
        public abstract IEnumerable<string> Names { get; }
        /// <summary>
        /// Subclasses that can be used as expressions override this; the base throws for every
        /// other name kind.
        /// </summary>
        public virtual SqlExprName ToNameExpr()
        {
            throw new System.NotSupportedException("Unsupported SqlName kind: " + this.GetType().Name);
		}

		/// <summary>
		/// The evaluation context resolves names; the node itself holds no value.
		/// </summary>
		public IExpressionEvalResult Eval(IExpressionEvaluationContext context)
		{
			return context.ResolveName(this);
		}

		#region Node hooks
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlName(int __filler) : base(0) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlName(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlName(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlName(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlName(global::Zenletia.Common.AST.PlainAtom node) : base(node) { }
		#endregion
		/// <summary>
		/// Shares the same restriction: unsupported kinds throw NotSupportedException.
		/// </summary>
		public SqlExpr ToBodyExpr()
		{
			return this.ToNameExpr();
		}
    }
}
