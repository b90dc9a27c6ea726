/*
 * Abstract base for routine-body option nodes. Each constructor forwards its arguments to
 * SqlCompound with no added state, so subclasses such as the literal body carry all the content.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    using static ISerializerDelegate;

/// <summary>
/// SqlRoutineBodyOptions Compound Class
/// </summary>
    public abstract class SqlRoutineBodyOptions : SqlCompound
    {
        [ExcludeFromCodeCoverage]
        protected SqlRoutineBodyOptions(int __filler)
            : base(0)
        {
        }
        /// <summary>
        /// isError is passed through as given, so a subclass decides whether the node is an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRoutineBodyOptions(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlRoutineBodyOptions(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// This overload always marks the node as an error, passing true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRoutineBodyOptions(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlRoutineBodyOptions(PlainAtom node)
            : base(node)
        {
        }
        public const string NodeName = "RoutineBodyOptions";
    }
}
