/*
 * Base class for Scala leaf tokens. Every constructor form is passed on to Atom. It adds two
 * lookups: GetLine, which resolves the token's position through a locator and returns the line
 * number as text, and GetName, which returns the token text. A static constructor copies
 * SclLanguageServices.InitToken, so that class is initialized before the first atom is built.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
	[ExcludeFromCodeCoverage]
	public abstract class SclAtom : Atom, ISclAtom
	{
		private static readonly Nil InitToken;

		protected SclAtom() : base()
		{
			Nil err = InitToken;
		}
		protected SclAtom(string text, ref EmitMetadata md) : base(text, ref md)
		{
			Nil err = InitToken;
		}
		protected SclAtom(string text, ref AtomMetadata md) : base(text, ref md)
		{
			Nil err = InitToken;
		}
		protected SclAtom(int kind, ref EmitMetadata md) : base(kind, ref md)
		{
			Nil err = InitToken;
		}
		protected SclAtom(int kind, ref AtomMetadata md) : base(kind, ref md)
		{
			Nil err = InitToken;
		}
		protected SclAtom(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md)
		{
			Nil err = InitToken;
		}
		protected SclAtom(string text, int kind, ref AtomMetadata md) : base(text, kind, ref md)
		{
			Nil err = InitToken;
		}
		public string GetLine(AstLocatorToken locator)
		{
			Location loc;
			this.GetLocation(locator, out loc);
			return loc.Line.ToString();
		}
		public string GetName()
		{
			return this.Text;
		}
		static SclAtom()
		{
			InitToken = SclLanguageServices.InitToken;
		}
	}
}
