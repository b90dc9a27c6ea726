/*
 * Abstract base for compound InfExpr syntax nodes. Each constructor passes its arguments on to
 * Compound, and Services always returns InfExprLanguageServices.Instance.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.InfExpr.AST
{
	public abstract class InfExprCompound : Compound, IInfExprCompound
	{
		public const string NodeName = "Compound";
		/// <summary>
		/// Copied from InfExprLanguageServices by the static constructor, so that class is
		/// initialized first.
		/// </summary>
		static readonly Nil InitToken;
		[ExcludeFromCodeCoverage]
		protected InfExprCompound(int __filler): base(0)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected InfExprCompound(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected InfExprCompound(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Same as the two-argument form, with isError forced to true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected InfExprCompound(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected InfExprCompound(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			get { return InfExprLanguageServices.Instance; }
		}

		static InfExprCompound() { InitToken = InfExprLanguageServices.InitToken; }
	}
}
