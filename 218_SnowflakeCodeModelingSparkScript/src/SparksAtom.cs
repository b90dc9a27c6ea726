/*
 * An abstract base shared by all Sparks atoms. Its constructors forward text, an integer kind, or
 * both, together with emit or atom metadata, straight to Atom.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;

namespace Snowflake.CodeModeling.Spark.Script.AST
{
    /// <summary>
    /// Base atom class for Sparks language.
    /// </summary>
    public abstract class SparksAtom : Atom, ISparksAtom 
    {
        protected SparksAtom() : base() { }
        protected SparksAtom(string text, ref EmitMetadata md) : base(text, ref md) { }
        protected SparksAtom(string text, ref AtomMetadata md) : base(text, ref md) { }
        protected SparksAtom(int kind, ref EmitMetadata md) : base(kind, ref md) { }
        protected SparksAtom(int kind, ref AtomMetadata md) : base(kind, ref md) { }
        protected SparksAtom(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md) { }
        protected SparksAtom(string text, int kind, ref AtomMetadata md) : base(text, kind, ref md) { }

        /// <summary>
        /// Forces SparksLanguageServices to initialize before any Sparks atom's statics are used.
        /// </summary>
        static Zenletia.Common.Nil InitToken = SparksLanguageServices.InitToken;
    }
}
