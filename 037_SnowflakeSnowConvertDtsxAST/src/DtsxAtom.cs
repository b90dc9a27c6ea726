/*
 * Abstract base for single-token nodes of the Dtsx tree: each constructor passes its text, kind
 * and metadata straight to Atom, and two helpers expose the token's source line and its text.
 */
using Zenletia.Common;
using Zenletia.Common.AST;


namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// El átomo es la mínima unidad de significado en un archivo. Típicamente es el lexeme o token.
    /// </summary>
    public abstract class DtsxAtom : Atom, IDtsxAtom
    {
		private static readonly Nil InitToken = DtsxLanguageServices.InitToken;


        protected DtsxAtom() : base()
        {
        }

        protected DtsxAtom(string text, ref EmitMetadata md) : base(text, ref md)
        {
        }

        protected DtsxAtom(string text, ref AtomMetadata md) : base(text, ref md)
        {
        }

        protected DtsxAtom(int kind, ref EmitMetadata md) : base(kind, ref md)
        {
        }

        protected DtsxAtom(int kind, ref AtomMetadata md) : base(kind, ref md)
        {
        }

        protected DtsxAtom(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md)
        {
        }

        protected DtsxAtom(string text, int kind, ref AtomMetadata md) : base(text, kind, ref md)
        {
        }

		public string GetLine(AstLocatorToken locator)
		{
            // The empty Location is filled in by GetLocation through the ref argument, so it has
            // to be created first.
            Location location = new();
            this.GetLocation(locator, ref location);
            return location.Line.ToString();
        }

        public string GetName()
        {
		    // The name is the atom's own token text, unchanged.
		    return this.Text; 
        }
    }
}
