/*
 * Abstract base for every InfExpr token; it adds no state of its own beyond a static field and
 * forwards each constructor overload unchanged to Atom. It also gives each token two text
 * accessors: its source line, looked up through a locator, and its token text.
 */
using Zenletia.Common;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.InfExpr.AST
{
    /// <summary>
    /// Base of all InfExpr tokens.
    /// </summary>
    public abstract class InfExprAtom : Atom, IInfExprAtom
    {
        private static readonly Nil InitToken = InfExprLanguageServices.InitToken;

        /// <summary>
        /// Each overload passes text, kind and metadata straight to the matching Atom constructor,
        /// so the subclass decides which combination a token needs.
        /// </summary>
        protected InfExprAtom()
            : base() { }

        protected InfExprAtom(string text, ref EmitMetadata md )
            : base( text, ref md ) { }

        protected InfExprAtom(string text, ref AtomMetadata md )
            : base( text, ref md ) { }

        protected InfExprAtom( int kind, ref EmitMetadata md )
            : base( kind, ref md ) { }

        protected InfExprAtom( int kind, ref AtomMetadata md )
            : base( kind, ref md ) { }

        protected InfExprAtom( string text, int kind, ref EmitMetadata md )
            : base( text, kind, ref md ) { }

        protected InfExprAtom( string text, int kind, ref AtomMetadata md )
            : base( text, kind, ref md ) { }

        /// <summary>Gets the line of the current AST node</summary>
        public string GetLine(AstLocatorToken locator)
        {
            // A default Location is filled in place by GetLocation; the line is read from it
            // afterwards.
            Location location = default(Location);
            this.GetLocation(locator, ref location);
            // The line number is returned as text, for example "12" rather than 12.
            return location.Line.ToString();
        }

        /// <summary>Gets the name of the current AST node</summary>
        public string GetName()
        {
            // The token's own text serves as its name, so a keyword token returns the keyword as
            // written.
            return this.Text;
        }
    }
}
