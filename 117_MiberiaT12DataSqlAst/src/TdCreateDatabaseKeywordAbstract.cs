/*
 * Abstract base for the keyword child of TdCreateDatabase. It adds no members, and each
 * constructor forwards to TdCompound, so subclasses such as TdCreateDatabaseKeyword get the same
 * construction paths.
 */
using System.CodeDom;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;



using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdCreateDatabaseKeywordAbstract
    : TdCompound
    {
                public const string NodeName = "CreateDatabaseKeywordAbstract";
                
        /// <summary>
        /// Used by subclasses that carry members; the base always receives 0, whatever __filler is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateDatabaseKeywordAbstract(int __filler)
        : base(0)
        {
                    }
                /// <summary>
        ///  For internal use, because it does not validate the members
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateDatabaseKeywordAbstract(ref LocationInfo locationInfo, bool isError)
        : 
            base (ref locationInfo, isError)
        {
        }
                /// <summary>
                /// Forwards raw text atoms to the base; subclasses use it for error nodes built
                /// from text.
                /// </summary>
                [ExcludeFromCodeCoverage]
        protected TdCreateDatabaseKeywordAbstract(
        Sequence<PlainAtom> text) :
            base(text)
        {
                }
                /// <summary>
        ///  For internal use, because it does not validate the members
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCreateDatabaseKeywordAbstract(ref LocationInfo locationInfo)
        : 
            base (ref locationInfo, true)
        {
        }
                /// <summary>
                /// Forwards a single atom to the base unchanged.
                /// </summary>
                [ExcludeFromCodeCoverage]
        protected TdCreateDatabaseKeywordAbstract(PlainAtom node) :
            base(node)
        {
                    }
            }
}
