/*
 * Abstract base for the grammar's leaf (atom) nodes: it forwards each combination of text, kind
 * and metadata to the matching Atom constructor, and it ties the type's static setup to the
 * language services token.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SnowMapGrammar.AST
{
    /// <summary>
    /// Represents a SMapAtom node of the AST.
    /// </summary>
    public abstract class SMapAtom : Atom, ISMapAtom
    {
        
		private static readonly Nil InitToken = SMapLanguageServices.InitToken;

		/// <summary>
		/// The explicit static constructor makes the type initializer run on first use of the type,
		/// so InitToken is read before any derived atom is built.
		/// </summary>
		static SMapAtom() { }
    	

        protected SMapAtom() { }
        protected SMapAtom(string text, ref EmitMetadata md) : base(text, ref md) { }
        protected SMapAtom(string text, ref AtomMetadata md) : base(text, ref md) { }
        protected SMapAtom(int kind, ref EmitMetadata md) : base(kind, ref md) { }
        protected SMapAtom(int kind, ref AtomMetadata md) : base(kind, ref md) { }
        protected SMapAtom(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md) { }
        protected SMapAtom(string text, int kind, ref AtomMetadata md) : base(text, kind, ref md) { }
    }
}
