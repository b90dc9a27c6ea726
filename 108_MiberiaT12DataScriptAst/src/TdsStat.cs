/*
 * Abstract base for statement nodes that may appear in a script or at its top level. It declares
 * no children of its own and only forwards each construction path to TdsCompound for subclasses:
 * normal, located, error, raw text and single atom.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
    public abstract class TdsStat : TdsCompound
        , ITdsScriptStatement, ITdsScriptTopLevelStatement
    {
        

        #region Class members

        public const string NodeName = "Stat";


        #endregion

        [ExcludeFromCodeCoverage]
        protected TdsStat(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsStat(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Marks the node as an error by passing isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsStat(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsStat(PlainAtom node) : base(node)
        {
        }
    }
}
