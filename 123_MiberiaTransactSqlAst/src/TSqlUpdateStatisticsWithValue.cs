/*
 * Serves as an abstract base that adds no fields or behavior of its own, only a public NodeName
 * and protected constructors that forward to TSqlCompound.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast
{
    public abstract class TSqlUpdateStatisticsWithValue : TSqlCompound
    {
        public const string NodeName = "UpdateStatisticsWithValue";

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlUpdateStatisticsWithValue"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithValue(int __filler)
            : base(0)
        {
        }

        /// <summary>
        /// Of these forwarding constructors, the location-only one always passes isError true,
        /// while this one lets the subclass choose.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithValue(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsWithValue(PlainAtom node) : base(node)
        {
        }
    }
}
