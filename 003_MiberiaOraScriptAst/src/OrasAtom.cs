/*
 * Abstract base for OracleScript atoms; each constructor form, whether by text, by kind or by
 * both, with emit or atom metadata, goes straight to Atom.
 */
using Zenletia.Common.AST;


namespace Miberia.Ora.Script.Ast
{
    public abstract class OrasAtom : Atom, IOrasAtom
    {
        /// <summary>
        /// Its initializer reads OrasLanguageServices.InitToken, so initializing this class also
        /// touches OrasLanguageServices.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = OrasLanguageServices.InitToken;

        /// <summary>
        /// Used by derived parameterless constructors, which the serializers call to create empty
        /// nodes.
        /// </summary>
        protected OrasAtom()
        { }

        protected OrasAtom(string text, ref EmitMetadata md)
            : base(text, ref md)
        { }

        protected OrasAtom(string text, ref AtomMetadata md)
            : base(text, ref md)
        { }

        protected OrasAtom(int kind, ref EmitMetadata md)
            : base(kind, ref md)
        { }

        protected OrasAtom(int kind, ref AtomMetadata md)
            : base(kind, ref md)
        { }

        protected OrasAtom(string text, int kind, ref EmitMetadata md)
            : base(text, kind, ref md)
        { }

        protected OrasAtom(string text, int kind, ref AtomMetadata md)
            : base(text, kind, ref md)
        { }


    }
}
