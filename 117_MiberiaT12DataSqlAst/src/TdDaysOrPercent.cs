/*
 * Abstract base for nodes that fill the days-or-percent position of a threshold option. It adds no
 * members and forwards each construction path (normal, located, error or from text) to TdCompound.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdDaysOrPercent : TdCompound
    {

        [ExcludeFromCodeCoverage]
        protected TdDaysOrPercent(int __filler) : base (0)
        {
        }


        [ExcludeFromCodeCoverage]
        protected TdDaysOrPercent(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDaysOrPercent(Sequence<PlainAtom> text) : base (text)
        {
        }

        /// <summary>
        /// Marks the node as an error by passing isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDaysOrPercent(ref LocationInfo locationInfo) : base (ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDaysOrPercent(PlainAtom node) : base (node)
        {
        }


        public const string NodeName = "DaysOrPercent";
    }

}
