/*
 * Abstract base for the row format option nodes that adds no members of its own. Each constructor
 * forwards to RSCompound, with the filler overload passing 0 and the single-location overload
 * passing isError true.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{
    public abstract class RSRowFormatOption
    : RSCompound
    {
        /// <summary>
        /// Hides RSCompound's NodeName, and RSRowFormatDelimited and RSRowFormatSerde each hide
        /// this one in turn.
        /// </summary>
        public new const string NodeName = "RowFormatOption";

        [ExcludeFromCodeCoverage]
        protected RSRowFormatOption(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSRowFormatOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSRowFormatOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSRowFormatOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSRowFormatOption(PlainAtom node) : base(node)
        {
        }
    }
}
