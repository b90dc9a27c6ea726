/*
 * Abstract base for DB2 nickname column-action nodes. It declares no members of its own and passes
 * each of its five constructor forms (filler, located with an error flag, raw text, located error,
 * wrapped atom) straight to Db2Compound, so every concrete subclass gets the same construction
 * paths.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Miberia.DB2.Sql.Ast;
using Miberia.AnsiSql.AST;
namespace Miberia.DB2.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public abstract class Db2AlterNicknameColumnActions :  Db2Compound
    {

        public const string NodeName = "AlterNicknameColumnActions";

        protected Db2AlterNicknameColumnActions( int __filler) : base( 0)
        {
        }

        protected Db2AlterNicknameColumnActions(ref  LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        protected Db2AlterNicknameColumnActions( Sequence<PlainAtom> text) : base( text)
        {
        }
        /// <summary>
        /// This located form always passes true as the error flag, so it can only make an error
        /// node; use the form at the line above to choose the flag.
        /// </summary>
        protected Db2AlterNicknameColumnActions(ref  LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        protected Db2AlterNicknameColumnActions(PlainAtom node) :
            base(node)
        {
        }
    }
}
