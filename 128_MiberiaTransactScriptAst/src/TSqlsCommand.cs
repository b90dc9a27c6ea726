/*
 * Abstract base for T-SQL command nodes, adding only a node name. A regular command's int argument
 * is ignored and 0 is passed to TSqlsCompound. Error commands are built from a location, raw text
 * or a single atom.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Script.Ast
{
    public abstract class TSqlsCommand : TSqlsCompound
    {
        public const string NodeName = "Command";

        [ExcludeFromCodeCoverage]
        protected TSqlsCommand(int __filler) 
        	: base(0)
        {        	
        }

        [ExcludeFromCodeCoverage]
        protected TSqlsCommand(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected TSqlsCommand(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected TSqlsCommand(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected TSqlsCommand(PlainAtom node) : base(node) { }
    }
}
