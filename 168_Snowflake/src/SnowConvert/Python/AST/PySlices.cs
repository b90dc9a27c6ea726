/*
 * An abstract base with no members of its own that groups slice-list nodes under PyCompound.
 * PySliceMultiple derives from it. Each constructor forwards its arguments to the matching
 * PyCompound constructor, and the location-only overload passes isError as true, so subclasses can
 * create error nodes and regular nodes through it.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.Linq;
    using System.Collections.Immutable;
    
    /// <summary>
    /// Represents the C# compiler generated node <c>PySlices</c> that is compiled from:
    /// <code>
    ///     [nocode] abstract node PySlices is PyCompound
    ///     {
    ///     }
    /// </code>
    /// </summary>
    public abstract class PySlices : PyCompound
    {
    
        public const string NodeName = "Slices";

        [ExcludeFromCodeCoverage()]
        protected PySlices(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySlices(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySlices(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySlices(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySlices(PlainAtom node)
            : base(node)
        { }

        // </generated-code>
    
    }
}
