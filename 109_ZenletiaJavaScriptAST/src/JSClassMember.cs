/*
 * Base for class member nodes; it owns the optional trailing semicolon that members may end with.
 * Subclasses supply CopyClassMember, so Copy can change that semicolon without the caller knowing
 * the concrete member type.
 */
#pragma warning disable CS1591
namespace Zenletia.JavaScript.AST
{
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    public abstract class JSClassMember : JSCompound
    {
        /// <summary>
        /// Marked as the compound's last attribute; JSClassGetterOrSetter likewise places it in its
        /// final slot.
        /// </summary>
        [Compound.LastAttribute]
        public readonly Option<JSPunctuator> Semicolon;
        public const string NodeName = "ClassMember";
        [ExcludeFromCodeCoverage]
        protected abstract JSClassMember CopyClassMember(bool? semicolon, ICopyTrackerTokenSource trackerTokenSource);
        /// <summary>
        /// Null keeps the current semicolon, true adds one and false removes it, as defined by the
        /// subclass's Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSClassMember Copy(bool? semicolon = null, ICopyTrackerTokenSource trackerTokenSource = null) => this.CopyClassMember(semicolon, trackerTokenSource);
        /// <summary>
        /// The filler overload reaches JSCompound's constructor without a location; the location
        /// overload below passes isError false, so both build well-formed nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSClassMember(Option<JSPunctuator> semicolon, int __filler) : base(0)
        {
            Semicolon = semicolon;
        }
        [ExcludeFromCodeCoverage]
        protected JSClassMember(ref Zenletia.Common.AST.LocationInfo locationInfo, Option<JSPunctuator> semicolon) : base(ref locationInfo, false)
        {
            Semicolon = semicolon;
        }
        [ExcludeFromCodeCoverage]
        protected JSClassMember(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected JSClassMember(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected JSClassMember(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected JSClassMember(PlainAtom node) : base(node)
        {
        }
    }
}
#pragma warning restore CS1591
