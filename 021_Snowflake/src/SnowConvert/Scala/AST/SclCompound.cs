/*
 * Base class for Scala compound nodes. It uses the same static InitToken copy as the atom base,
 * which initializes SclLanguageServices before the first node is built, and it reports
 * SclLanguageServices.Instance as its Services.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
	[ExcludeFromCodeCoverage]
	public abstract class SclCompound : Zenletia.Common.AST.Compound, ISclCompound
	{
		private static readonly Nil InitToken;

		protected SclCompound(int __filler) : base(default(int))
		{
			Nil err = InitToken;
		}
		protected SclCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			Nil err = InitToken;
		}
		protected SclCompound(Sequence<PlainAtom> text) : base(text)
		{
			Nil err = InitToken;
		}
		protected SclCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			Nil err = InitToken;
		}
		protected SclCompound(PlainAtom node) : base(node)
		{
			Nil err = InitToken;
		}
		/// <summary>
		/// The default is null; subclasses whose node carries a name override it, as SclPath1Id
		/// does.
		/// </summary>
		public virtual string GetName()
		{
			return null;
		}
		public virtual string GetLine(AstLocatorToken locator)
		{
			// Uses the line of the node's first atom. If there is no start atom, or it is not an
			// ISclAtom, the as-cast yields null and null is returned instead of an exception.
			return ((ISclAst)(this.GetStart() as ISclAtom))?.GetLine(locator);
		}

		public const string NodeName = "Compound";

		public override LanguageServices Services
		{
			get { return SclLanguageServices.Instance; }
		}
		static SclCompound()
		{
			InitToken = SclLanguageServices.InitToken;
		}
	}
}
