using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Python.AST
{
    /// <summary>
    /// A set.
    /// </summary>
    public class PySet : PyCompound
    {
        #region Members

        /// <summary>{ .</summary>
        public readonly PyPunctuator Lbrace;

        /// <summary>(starred_expression comp_for?) | (yield_expr) | (assignment_expression comp_for?) | (test comp_for?) | (test_nocond comp_for?) | (named_expression comp_for?) | (expression) | (starred_item) | (starred_expression)...+ ','?</summary>
        public readonly PyStarNamedExprs StarNamedExprs;

        /// <summary>} .</summary>
        public readonly PyPunctuator Rbrace;

        #endregion

        #region Node Info

        /// <summary>
        /// Gets the name of this kind of node ("Set").
        /// </summary>        
        public const string NodeName = "Set";

        /// <summary>
        /// Gets the factory object that creates PySet
        /// nodes and <see cref="Builder">builders</see>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PySet, PySet.Builder> Factory
            => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a new instance of <see cref="PySet"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySet(PyPunctuator lbrace, PyStarNamedExprs starNamedExprs, PyPunctuator rbrace)
            : this(validMember(lbrace, starNamedExprs, rbrace) ? lbrace : null, starNamedExprs, rbrace, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming the first null member, checked in the order Lbrace,
        /// StarNamedExprs, Rbrace. It returns true or throws, never false, so callers can use it
        /// inside a constructor-chaining expression and the check runs before any field is
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool validMember(PyPunctuator lbrace, PyStarNamedExprs starNamedExprs, PyPunctuator rbrace)
        {
            // Only the first null member found is reported, even if several are null.
            string nullMemberName =
                (lbrace == null ? "Lbrace" :
                (starNamedExprs == null ? "StarNamedExprs" :
                (rbrace == null ? "Rbrace" :
                 null)));
            if (nullMemberName != null)
                throw new System.ArgumentNullException(
                nullMemberName,
                "PySet must not contain null members.");
            return true;
        }

        /// <summary>
        /// Constructs a new instance of <see cref="PySet"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySet(PyPunctuator lbrace, PyStarNamedExprs starNamedExprs, PyPunctuator rbrace, int __filler)
            : base(0)
        {
            // This constructor does no null check of its own. Validation happens only in the
            // internal overloads that call validMember, so the serializer's call through here
            // accepts whatever was read.
            Lbrace = lbrace;
            StarNamedExprs = starNamedExprs;
            Rbrace = rbrace;
        }

        /// <summary>
        /// Same validation as the three-argument internal constructor, but the node also keeps the
        /// given source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySet(PyPunctuator lbrace, PyStarNamedExprs starNamedExprs, PyPunctuator rbrace, ref LocationInfo locationInfo)
            : this(ref locationInfo, (validMember(lbrace, starNamedExprs, rbrace) ? lbrace : null), starNamedExprs, rbrace)
        {
        }

        /// <summary>
        /// Passes false for isError to the base, so nodes built here are never error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySet(ref LocationInfo locationInfo, PyPunctuator lbrace, PyStarNamedExprs starNamedExprs, PyPunctuator rbrace)
            : base(ref locationInfo, false)
        {
            Lbrace = lbrace;
            StarNamedExprs = starNamedExprs;
            Rbrace = rbrace;
        }

        /// <summary>
        /// Constructs a new instance of <see cref="PySet"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySet(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory for unparsed text. The member fields stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PySet(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: passes true for isError and leaves all members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PySet(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySet(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Node Members

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Must match Builder.TypeId so nodes and builders agree on the kind.
            get { return PyConstants.Set; }
        }

        /// <summary>
        /// Slot order is 0 = Lbrace, 1 = StarNamedExprs, 2 = Rbrace. It must stay in step with
        /// SlotCount, the serializer order and the constructor parameter order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lbrace);
                case 1: return slot.Fill(StarNamedExprs);
                case 2: return slot.Fill(Rbrace);
                
                // Any index outside 0 to 2 throws, including negative ones.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Matches the three cases in GetSlot. Adding a member needs both changed.
            get { return 3; }
        }



        /// <summary>
        /// Returns a copy of this instance with the given members.
        /// </summary>
        /// <param name="starNamedExprs">StarNamedExprs member or <c>null</c> to use the existing one.</param>
        /// <param name="trackerTokenSource">The token source to use for copy tracking or <c>null</c> to use a default tracker.<para>This parameter enables precise copy tracking between copies (e.g. distinguishing different copies of the same nodes). <c>null</c> means that a default tracker is used that takes into account copies between this and the source/copy entities when hosted by trackers.</para></param>
        [ExcludeFromCodeCoverage]
        public PySet Copy(
            PyStarNamedExprs starNamedExprs = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only StarNamedExprs can be replaced here. Both braces are always taken from this
            // node, and a null argument keeps the current StarNamedExprs.
            var result = PyEmit.Instance.CreateSet(
                this.Lbrace,
                starNamedExprs == null ? this.StarNamedExprs : starNamedExprs,
                this.Rbrace);
            // Records the copy relation between this node and the result before returning it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, braces included, goes through the replacer context, and the result is
            // rebuilt through PyEmit rather than by mutating this node.
            return PyEmit.Instance.CreateSet(
                ctx.Apply<PyPunctuator>(this.Lbrace),
                ctx.Apply<PyStarNamedExprs>(this.StarNamedExprs),
                ctx.Apply<PyPunctuator>(this.Rbrace));
        }

        /// <summary>
        /// Error nodes come from the location or text constructors, which skip member validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PySet, PySet.Builder>
        {
            protected override PySet CreateErrorNode(ref LocationInfo location)
            {
                return new PySet(ref location);
            }

            protected override PySet CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PySet(text);
            }

            public override PySet.Builder CreateBuilder(PySet node)
            {
                return new PySet.Builder(node);
            }
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so it is found without explicit
        /// registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PySet>
        {
            public override long Key
            {
                // The key identifies this node type in serialized data. Changing it stops existing
                // data from mapping to PySet.
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PySet node, SerializerContext ctx)
            {
                // The write order Lbrace, StarNamedExprs, Rbrace must match the read order in
                // CreateObject.
                ctx.Write(node.Lbrace);
                ctx.Write(node.StarNamedExprs);
                ctx.Write(node.Rbrace);
            }
            /// <summary>
            /// Reads the children in the same order they were written. The trailing 0 selects the
            /// protected constructor, so no null check is applied to the values read.
            /// </summary>
            protected override PySet CreateObject(SerializerContext ctx)
            {
                var obj = new PySet(
                    (PyPunctuator)ctx.Read()
                    , (PyStarNamedExprs)ctx.Read()
                    , (PyPunctuator)ctx.Read()
                    , 0);
                return obj;
            }
        }

        /// <summary>
        /// Must stay unique among the serializer keys and must not change once data has been
        /// written.
        /// </summary>
        private const long uniqueKey = 637818267696654411;

        #endregion

        #region PySet.Builder

        /// <summary>
        /// A <see cref="PySet"/> builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PySet>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <param name="origin">If not <c>null</c> all the 
            /// properties and sub entities of the given origin
            /// are cloned to this builder.</param>
            public Builder(PySet origin = null) : base(origin)
            {
                // Only StarNamedExprs is copied into the builder. The braces are not editable here
                // and are reused from the origin when building.
                if (origin != null) {
                    starNamedExprs.Value = origin.StarNamedExprs;
                }

            }

            /// <summary>
            /// Alwayss gets <see cref="Miberia.Python.AST.PyConstants.Set"/>
            /// </summary>
            public override int TypeId
            {
                // Same value as the node's AstType.
                get { return PyConstants.Set; }
            }



            /// <summary>
            /// Gets or sets the member for StarNamedExprs.
            /// </summary>
            public PyStarNamedExprs StarNamedExprs
            {
                get { return starNamedExprs.Value; }
                // Null is rejected at assignment, so an unset member can only come from a builder
                // that was never given a value.
                set { starNamedExprs.SetValue(value ?? throw new System.ArgumentNullException("value", "StarNamedExprs value can't be null."), this); }
            }
            /// <summary>
            /// Gets the builder for the StarNamedExprs member.
            /// Use this method to set the value of the StarNamedExprs member
            /// by using other builder instance such as a derived type builder.
            /// </summary>
            /// <typeparam name="TBuilder">StarNamedExprs member builder type.</typeparam>
            public TBuilder GetStarNamedExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyStarNamedExprs
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Creates or returns a typed builder stored in the starNamedExprs member slot.
                // During BuildImpl that builder takes precedence over a plain value.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarNamedExprs, TNode, TBuilder>(factory, ref starNamedExprs);
            }
            /// <summary>
            /// Gets the builder for the StarNamedExprs member.
            /// Use this method to set the value of the StarNamedExprs member
            /// by using other builder instance such as a derived type builder.
            /// </summary>
            public PyStarNamedExprs.Builder GetStarNamedExprsBuilder()
            {
                // Uses the default PyStarNamedExprs factory.
                return GetStarNamedExprsBuilder(PyStarNamedExprs.Factory);
            }
            /// <summary>
            /// Sets a builder for the StarNamedExprs member.
            /// Use this method when there is not a concrete builder registered on the builders list, so
            /// the default <see cref="Builder.GetStarNamedExprsBuilder()"/>
            /// will throw an exception.
            /// </summary>
            public void SetStarNamedExprsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyStarNamedExprs
            {
                // Replaces any value or builder already held for this member.
                starNamedExprs.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member proxy for StarNamedExprs.
            /// </summary>
            public MemberProxy<PyStarNamedExprs> GetStarNamedExprsSlot()
            {
                // The proxy reads and writes the builder's field by reference, so changes through
                // it affect this builder.
                return CreateMemberProxy(this, (builder => ref builder.starNamedExprs));
            }

            /// <summary>
            /// Builds the node using this builder data.
            /// </summary>
            protected override PySet BuildImpl()
            {
                // With an origin, the node is a copy of it that keeps its braces. A member
                // builder, if set, is built first and wins over the stored value, and the copy is
                // tracked with this builder's token.
                if (Origin != null)
                    return Origin.Copy(
                        (starNamedExprs.Builder as IBuilder<PyStarNamedExprs>)?.Build() ?? starNamedExprs.Value
                        , this.CopyTrackerToken);
                // Without an origin, PyEmit builds a fresh set and attaches the builder's
                // comments.
                try
                {
                    return PyEmit.Instance.Set(
                        (starNamedExprs.Builder as IBuilder<PyStarNamedExprs>)?.Build() ?? starNamedExprs.Value
                        , this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A null member makes construction throw ArgumentNullException. It is rethrown
                    // as this builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }

            /// <summary>
            /// Holds either a plain value or a builder for StarNamedExprs.
            /// </summary>
            private Member<PyStarNamedExprs> starNamedExprs;
        }

        #endregion

    }
}
