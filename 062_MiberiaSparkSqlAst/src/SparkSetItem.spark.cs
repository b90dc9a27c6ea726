/*
 * Abstract base for the entries of a SET statement's comma-separated list, since
 * SparkSetStatement.Value holds a sequence of these. It adds no children of its own, and its
 * constructors only forward to SparkCompound in the same normal, located, error, raw-text and atom
 * forms the other nodes use.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Spark.Sql.Ast
{
    public abstract class SparkSetItem : SparkCompound
    {
        [ExcludeFromCodeCoverage]
        protected SparkSetItem(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkSetItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkSetItem(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkSetItem(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkSetItem(PlainAtom node) : base(node)
        {
        }

        public const string NodeName = "SetItem";
    }
}
