/*
 * Abstract base for the script language's leaf atoms, with no instance state of its own. Each
 * protected constructor hands its text, integer kind and emit or atom metadata, passed by
 * reference, unchanged to the matching Atom constructor.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Script.Ast
{
    public abstract class TdsAtom : Atom, ITdsAtom
    {
        static readonly Nil InitToken = TdsLanguageServices.InitToken;


        protected TdsAtom() { }
        /// <summary>
        /// The overloads take text, kind or both, each paired with either metadata type, and none
        /// of them checks its arguments here.
        /// </summary>
        protected TdsAtom(string text, ref EmitMetadata md) : base(text, ref md) { }
        protected TdsAtom(string text, ref AtomMetadata md) : base(text, ref md) { }
        protected TdsAtom(int kind, ref EmitMetadata md) : base(kind, ref md) { }
        protected TdsAtom(int kind, ref AtomMetadata md) : base(kind, ref md) { }
        protected TdsAtom(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md) { }
        protected TdsAtom(string text, int kind, ref AtomMetadata md) : base(text, kind, ref md) { }
    }
}
