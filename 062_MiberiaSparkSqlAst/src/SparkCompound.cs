/*
 * Abstract base shared by Spark AST compound nodes, layered on HvCompound. Each constructor only
 * forwards its arguments to the matching HvCompound constructor and reads InitToken into a
 * discard. The static constructor copies that token from SparkLanguageServices before any instance
 * is built. Services ties every derived node to the Spark language services singleton.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Spark.Sql.Ast {
	/// <summary>
    /// AST element to represent generic compound
    /// </summary>
	public abstract class SparkCompound : HvCompound, ISparkAst, ISparkCompound {
		/// <summary>Node Name</summary>
		public new const string NodeName = "Compound";
		
		private static readonly Nil InitToken;
		
		/// <summary>
		/// The int argument is ignored, and 0 is always passed to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkCompound(int __filler)
			: base(0)
		{
			#pragma warning disable 162
			Nil _; _ = InitToken;
			#pragma warning restore 162
		}
		
		[ExcludeFromCodeCoverage]
		protected SparkCompound(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			#pragma warning disable 162
			Nil _; _ = InitToken;
			#pragma warning restore 162
		}

		[ExcludeFromCodeCoverage]
		protected SparkCompound(Sequence<PlainAtom> text)
			: base(text)
		{
			#pragma warning disable 162
			Nil _; _ = InitToken;
			#pragma warning restore 162
		}

		/// <summary>
		/// This makes the same base call as the (locationInfo, isError) overload but with isError
		/// fixed to true, so every node built here is an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkCompound(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			#pragma warning disable 162
			Nil _; _ = InitToken;
			#pragma warning restore 162
		}

		[ExcludeFromCodeCoverage]
		protected SparkCompound(PlainAtom node)
			: base(node)
		{
			#pragma warning disable 162
			Nil _; _ = InitToken;
			#pragma warning restore 162
		}

		/// <summary>
		/// Derived nodes inherit this Services value unless they override it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return SparkLanguageServices.Instance; } }
		
		static SparkCompound() {
			InitToken = SparkLanguageServices.InitToken;
		}
	}
}
