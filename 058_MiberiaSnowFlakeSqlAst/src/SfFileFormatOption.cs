/*
 * Declares the abstract base for file format option nodes; it adds no members of its own and only
 * forwards each constructor form to SfCompound, so concrete options such as
 * SfNameExprFileFormatOption pick between normal, located, raw-text and error construction.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public abstract class SfFileFormatOption : SfCompound
    {
        new public const string NodeName = "FileFormatOption";

        

        [ExcludeFromCodeCoverage]
        protected SfFileFormatOption(int __filler)
            : base (0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfFileFormatOption(ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfFileFormatOption(Sequence<PlainAtom> text)
            : base (text)
        {
        }
        
        /// <summary>
        /// Forwards with isError set to true, so nodes built this way are marked as errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfFileFormatOption(ref LocationInfo locationInfo)
            : base (ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfFileFormatOption(PlainAtom node)
            : base (node)
        {
        }

    }
}
