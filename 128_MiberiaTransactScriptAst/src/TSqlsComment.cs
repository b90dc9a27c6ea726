/*
 * Abstract base for T-SQL script comments: it tags CustomComment with ITSqlsComment, forces
 * TSqlsLanguageServices initialization through its static field and forwards both constructors.
 */
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Script.Ast
{
    public abstract class TSqlsComment : CustomComment, ITSqlsComment
    {
        private static readonly Nil InitToken = TSqlsLanguageServices.InitToken;

        protected TSqlsComment() { }
        protected TSqlsComment(string spaces, ref LocationInfo loc) : base(spaces, ref loc) { }
    }
}
