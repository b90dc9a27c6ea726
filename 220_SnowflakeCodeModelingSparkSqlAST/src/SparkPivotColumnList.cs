/*
 * Abstract base for the pivot column list child of a PIVOT clause, so any concrete column list
 * form can fill that slot. It adds no members of its own and only forwards the normal, located,
 * error and raw-text constructors to SparkCompound.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public abstract class SparkPivotColumnList : SparkCompound
    {
        [ExcludeFromCodeCoverage]
        protected SparkPivotColumnList(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkPivotColumnList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkPivotColumnList(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true as isError, so this always produces an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkPivotColumnList(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkPivotColumnList(PlainAtom node) : base(node)
        {
        }

        public const string NodeName = "PivotColumnList";
    }
}
