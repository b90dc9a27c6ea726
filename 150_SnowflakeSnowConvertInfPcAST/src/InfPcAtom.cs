// Added: the PowerCenter AST's token base class (InfPcAtom) that its node classes, InfPcEmit and the delegate provider use but the
// first commit does not hold; written from those callers after the DTSX AST's DtsxAtom (037).
using Zenletia.Common;
using Zenletia.Common.AST;


namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>A token of a PowerCenter export.</summary>
    public abstract class InfPcAtom : Atom, IInfPcNode
    {
		/// <summary>
		/// Reading this static forces InfPcLanguageServices to initialize before any atom is built;
		/// the field is otherwise unused.
		/// </summary>
		private static readonly Nil InitToken = InfPcLanguageServices.InitToken;


        protected InfPcAtom() : base()
        {
        }

        protected InfPcAtom(string text, ref EmitMetadata md) : base(text, ref md)
        {
        }

        protected InfPcAtom(string text, ref AtomMetadata md) : base(text, ref md)
        {
        }

        protected InfPcAtom(int kind, ref EmitMetadata md) : base(kind, ref md)
        {
        }

        protected InfPcAtom(int kind, ref AtomMetadata md) : base(kind, ref md)
        {
        }

        protected InfPcAtom(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md)
        {
        }

        protected InfPcAtom(string text, int kind, ref AtomMetadata md) : base(text, kind, ref md)
        {
        }

		public string GetLine(AstLocatorToken locator)
		{
            Location location = new();
            // GetLocation fills the struct through ref, so it must be a local initialized first.
            this.GetLocation(locator, ref location);
            // The line number is returned as text, ready for use in messages.
            return location.Line.ToString();
        }

        /// <summary>
        /// The name of an atom is its token text unchanged.
        /// </summary>
        public string GetName()
        {
		    return this.Text; 
        }
    }
}
