/*
 * Base node for a Scala access modifier: it holds the optional access qualifier, while concrete
 * subclasses supply the modifier keyword through GetAccessModifier and implement copying. The
 * constructors cover plain, located, error, raw-text and single-atom construction, and each
 * forwards to SclCompound.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public abstract class SclAccessModifier : SclCompound
    {
        public const string NodeName = "AccessModifier";
        [Zenletia.Common.AST.Compound.Last]
        public readonly Option<SclAccessQualifier> AccessQualifier;

        public abstract SclKeyword GetAccessModifier();

        #region Generated Code

        /// <summary>
        /// Builds a node without location info by passing 0 to SclCompound; __filler is not read
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclAccessModifier(Option<SclAccessQualifier> accessQualifier, int __filler) : base(0)
        {
            AccessQualifier = accessQualifier;
        }

        /// <summary>
        /// Located constructor for a well-formed node, passing isError as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclAccessModifier(ref Zenletia.Common.AST.LocationInfo locationInfo, Option<SclAccessQualifier> accessQualifier) : base(ref locationInfo, false)
        {
            AccessQualifier = accessQualifier;
        }

        [ExcludeFromCodeCoverage]
        protected SclAccessModifier(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclAccessModifier(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: it passes isError as true and leaves AccessQualifier at its
        /// default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclAccessModifier(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclAccessModifier(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Forwards to the abstract CopyAccessModifier, and a null accessQualifier is passed on
        /// unchanged for the subclass to interpret.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclAccessModifier Copy(Option<SclAccessQualifier>? accessQualifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyAccessModifier(accessQualifier, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected abstract SclAccessModifier CopyAccessModifier(Option<SclAccessQualifier>? accessQualifier, ICopyTrackerTokenSource trackerTokenSource);
        #endregion
    }
}
