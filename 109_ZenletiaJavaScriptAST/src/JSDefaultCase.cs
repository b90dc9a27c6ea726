/*
 * Defines the syntax-tree node for a JavaScript default label, which has only a keyword and a
 * colon, both held by the base JSSwitchLabel. Internal constructors reject null members before
 * chaining, while the protected overloads with a trailing int assign without checks and are used
 * by the serializer. Copy and Replace create new nodes through JSEmit.Instance. The nested Builder
 * has no members of its own, so it either copies an origin node or asks JSEmit for a new one
 * carrying the gathered comments.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// DefaultCase
    /// </summary>
    public partial class JSDefaultCase : JSSwitchLabel
    {
        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "DefaultCase";

        /// <summary>
        /// Factory of the node.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// The nested Serializer reports this value as its Key; under it the keyword is written and
        /// read before the colon.
        /// </summary>
        const long uniqueKey = 635931956087915252L;

        /// <summary>
        /// Default
        /// </summary>
        public JSKeyword Default
        {
            // Alias for the base Keyword, so it returns the same token.
            get { return Keyword; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JSDefaultCase"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSDefaultCase(JSKeyword keyword, JSPunctuator colon)
            : this(MemberValidation(keyword, colon) ? keyword : null, colon, 0)
        { /* Nothing to do */ }

        /// <summary>
        /// Evaluated in the constructor initializer, so a null member fails before the base
        /// constructor runs. When both members are null the exception names "Keyword", since
        /// keyword is checked first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSKeyword keyword, JSPunctuator colon)
        {
            var missing = keyword == null ? "Keyword" : colon == null ? "Colon" : null;
            if (missing != null) throw new ArgumentNullException(missing, "JSDefaultCase must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only picks this unchecked overload; the serializer's CreateObject
        /// calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSDefaultCase(JSKeyword keyword, JSPunctuator colon, int __filler)
            : base(keyword, colon, 0)
        { /* Nothing to do */ }

        [ExcludeFromCodeCoverage]
        internal JSDefaultCase(JSKeyword keyword, JSPunctuator colon, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, colon) ? keyword : null, colon)
        { }

        [ExcludeFromCodeCoverage]
        protected JSDefaultCase(ref LocationInfo locationInfo, JSKeyword keyword, JSPunctuator colon)
            : base(ref locationInfo, keyword, colon)
        { /* Nothing to do */ }

        [ExcludeFromCodeCoverage]
        protected JSDefaultCase(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal JSDefaultCase(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location: always passes true as the error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSDefaultCase(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected JSDefaultCase(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.DefaultCase; } }

        /// <summary>
        /// Slot 0 is the keyword and slot 1 is the colon, matching SlotCount of 2. Other indexes
        /// throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                default:
                    throw new ArgumentException("Index out of bounds");
                case 0:
                    return slot.Fill(this.Keyword);
                case 1:
                    return slot.Fill(Colon);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<JSDefaultCase, Builder> Factory
        {
            // Built on first access, then reused.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Copy at switch-label level that forwards to Copy with the tracker source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override JSSwitchLabel CopySwitchLabel(ICopyTrackerTokenSource trackerTokenSource) => Copy(trackerTokenSource);

        /// <summary>
        /// <see cref="JSDefaultCase"/> copy constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSDefaultCase Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A default label has no replaceable child, so a copy always reuses this node's
            // keyword and colon.
            var res = JSEmit.Instance.CreateDefaultCase(this.Keyword, Colon);
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        /// <summary>
        /// <see cref="JSDefaultCase"/> replacer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateDefaultCase(ctx.Apply(this.Keyword), ctx.Apply(Colon));

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<JSDefaultCase, Builder>
        {
            protected override JSDefaultCase CreateErrorNode(ref LocationInfo location)
            {
                return new JSDefaultCase(ref location);
            }

            protected override JSDefaultCase CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSDefaultCase(text);
            }

            public override Builder CreateBuilder(JSDefaultCase node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSDefaultCase>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(JSDefaultCase node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Colon);
            }

            protected override JSDefaultCase CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the keyword is read before the colon,
                // matching WriteChildren.
                var obj = new JSDefaultCase((JSKeyword)ctx.Read(), (JSPunctuator)ctx.Read(), 0);
                return obj;
            }
        }
    }

    public partial class JSDefaultCase : JSSwitchLabel
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSDefaultCase>
        {
            public Builder(JSDefaultCase origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                }
            }

            public override int TypeId
            {
                get { return JSConstants.DefaultCase; }
            }

            protected override JSDefaultCase BuildImpl()
            {
                // With an origin there is nothing to change, so the result is a tracked copy of
                // it.
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                else
                {
                    try
                    {
                        // Without an origin, JSEmit builds the node from the comments alone; an
                        // ArgumentNullException here is rethrown via GetMissingMemberException.
                        return JSEmit.Instance.DefaultCase(Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
