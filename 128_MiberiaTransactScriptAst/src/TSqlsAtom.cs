/*
 * Abstract base for every T-SQL script atom. It adds the ITSqlsAtom marker and passes each
 * constructor form straight to Atom: text, integer kind or both, with either emit or atom
 * metadata.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Script.Ast
{
    public abstract class TSqlsAtom : Atom, ITSqlsAtom
    {
        /// <summary>
        /// Reading this static forces TSqlsLanguageServices to initialize before atoms are built.
        /// </summary>
        private static readonly Nil InitToken = TSqlsLanguageServices.InitToken;

        protected TSqlsAtom() { }
        protected TSqlsAtom(string text, ref EmitMetadata md) : base(text, ref md) { }
        protected TSqlsAtom(string text, ref AtomMetadata md) : base(text, ref md) { }
        protected TSqlsAtom(int kind, ref EmitMetadata md) : base(kind, ref md) { }
        protected TSqlsAtom(int kind, ref AtomMetadata md) : base(kind, ref md) { }
        protected TSqlsAtom(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md) { }
        protected TSqlsAtom(string text, int kind, ref AtomMetadata md) : base(text, kind, ref md) { }
    }
}
