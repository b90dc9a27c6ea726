/*
 * Abstract base for Sybase statement nodes that only forwards each constructor form to
 * SysCompound. It includes the filler form, which builds a valid node without a location, and the
 * error forms, which take a location or raw text.
 */
using System.ComponentModel.Composition;
using System.CodeDom;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

namespace Miberia.Sybase.Script.Ast
{
    public abstract class SysStat : SysCompound, ISysScriptStatement
    {
        /// <summary>
        /// Hides the inherited NodeName; SysStatWithTermination uses this value as the parameter
        /// name when its Stat is null.
        /// </summary>
        public new const string NodeName = "Stat";

        protected SysStat ( int __filler ) : base(0)
        {
        }

        protected SysStat ( ref LocationInfo locationInfo , bool isError ) : base(ref locationInfo, isError)
        {
        }

        protected SysStat ( Sequence<PlainAtom> text ) : base(text)
        {
        }

        /// <summary>
        /// Without an explicit flag, a location-only node is built as an error node.
        /// </summary>
        protected SysStat ( ref LocationInfo locationInfo ) : base(ref locationInfo, true)
        {
        }

        protected SysStat ( PlainAtom node ) : base(node)
        {
        }
    }
}
