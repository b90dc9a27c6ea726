/*
 * Abstract base for enumerator-clause nodes. It holds the enumerators child and the constructor
 * set shared by subclasses, and hands copying to each subclass through CopyEnumeratorClause.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;


namespace Snowflake.SnowConvert.Scala.AST
{
    public abstract class SclEnumeratorClause : SclCompound
    {
        public readonly SclEnumerators Enumerators;

        public const string NodeName = "EnumeratorClause";

        /// <summary>
        /// The int parameter only distinguishes this overload; it stores enumerators with no null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclEnumeratorClause(SclEnumerators enumerators, int __filler)
            : base(default(int))
        {
            Enumerators = enumerators;
        }
        [ExcludeFromCodeCoverage]
        protected SclEnumeratorClause(ref LocationInfo locationInfo, SclEnumerators enumerators)
            : base(ref locationInfo, false)
        {
            Enumerators = enumerators;
        }
        /// <summary>
        /// This and the following error and raw-text constructors leave Enumerators null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclEnumeratorClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclEnumeratorClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclEnumeratorClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclEnumeratorClause(PlainAtom node) : base(node)
        {
        }
        
        /// <summary>
        /// Passes both arguments unchanged to the subclass's CopyEnumeratorClause, so each subclass
        /// decides what a null generators value means.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclEnumeratorClause Copy(Sequence<SclGenerator, SclSemi> generators = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
        return CopyEnumeratorClause(generators, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected abstract SclEnumeratorClause CopyEnumeratorClause(Sequence<SclGenerator, SclSemi> generators, ICopyTrackerTokenSource trackerTokenSource);
    }
}
