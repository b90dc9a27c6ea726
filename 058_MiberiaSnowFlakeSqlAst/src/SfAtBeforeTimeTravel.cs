using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.SnowFlake.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using Atom = Zenletia.Common.AST.Atom;

    /// <summary>
    /// A time-travel clause on a table reference: a keyword, a left parenthesis, one time-travel
    /// option and a right parenthesis. All four children are required, and the constructors that
    /// validate reject a null in any of them.
    /// </summary>
    public class SfAtBeforeTimeTravel : SfCompound, ISqlTableFactorOption
    {
        #region Constants

        /// <summary>
        /// Node name registered with the parser
        /// </summary>
        public const string NodeName = "AtBeforeTimeTravel";

        /// <summary>
        /// Unique key used by the serializer.
        /// </summary>
        private const long uniqueKey = 639276724022812794L;
        #endregion


        #region SlotIndex


        /// <summary>
        /// Enumeration with the indices of the children.
        /// This indices must be recompile on any AST change.
        /// </summary>
        private enum SlotIndex
        {

            /// <summary>
            /// Slot order here must match GetSlot, WriteChildren and CreateObject. Reordering these
            /// values changes the child order seen by visitors and breaks reading of nodes already
            /// serialized.
            /// </summary>
            Keyword = 0,
            /// <summary>
            /// Index of node Lpar.
            /// </summary>
            Lpar,
            /// <summary>
            /// Index of node TimeTravelOption.
            /// </summary>
            TimeTravelOption,
            /// <summary>
            /// Index of node Rpar.
            /// </summary>
            Rpar
        }
        #endregion


        #region Fields & Properties

        /// <summary>
        /// The node Keyword.
        /// </summary>
        public readonly SfAtBeforeKeyword Keyword;

        /// <summary>
        /// The node Lpar.
        /// </summary>
        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// The node TimeTravelOption.
        /// </summary>
        public readonly SfTimeTravelOption TimeTravelOption;

        /// <summary>
        /// The node Rpar.
        /// </summary>
        public readonly SqlPunctuator Rpar;

        /// <summary>
        /// The factory instance of this node type.
        /// </summary>
        private static NodeFactory factory;
        #endregion


        /// <summary>
        /// Initializes a new instance of the SfAtBeforeTimeTravel class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfAtBeforeTimeTravel(SfAtBeforeKeyword keyword, SqlPunctuator lpar, SfTimeTravelOption timeTravelOption, SqlPunctuator rpar)
            : this(MemberValidation(keyword, lpar, timeTravelOption, rpar) ? keyword : default, lpar, timeTravelOption, rpar, 0)
        {
        }

        /// <summary>
        /// Validates the construction members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfAtBeforeKeyword keyword, SqlPunctuator lpar, SfTimeTravelOption timeTravelOption, SqlPunctuator rpar)
        {
            // The members are checked in slot order, so only the first null is reported. For
            // example, with both lpar and rpar null the exception names "Lpar".
            var paramName = keyword == null
                ? "Keyword"
                : lpar == null
                    ? "Lpar"
                    : timeTravelOption == null
                        ? "TimeTravelOption"
                        : rpar == null
                            ? "Rpar" : null;
            // Throwing here, inside the constructor initializer, stops a partly built node from
            // ever existing. The builder relies on this ArgumentNullException to report which
            // member is missing.
            if (paramName != null) throw new System.ArgumentNullException(paramName, "SfAtBeforeTimeTravel must not contain null members.");
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the SfAtBeforeTimeTravel class.
        /// </summary>

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAtBeforeTimeTravel(SfAtBeforeKeyword keyword, SqlPunctuator lpar, SfTimeTravelOption timeTravelOption, SqlPunctuator rpar, int __filler)
            : base(0) // Compound
        {
            // This constructor skips validation. It is reached from the validating overload and
            // from deserialization, so a stream holding a null child yields a node with that slot
            // null instead of an exception.
            Keyword = keyword;
            Lpar = lpar;
            TimeTravelOption = timeTravelOption;
            Rpar = rpar;
        }

        /// <summary>
        /// Initializes a new instance of the SfAtBeforeTimeTravel class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfAtBeforeTimeTravel(SfAtBeforeKeyword keyword, SqlPunctuator lpar, SfTimeTravelOption timeTravelOption, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, lpar, timeTravelOption, rpar) ? keyword : default, lpar, timeTravelOption, rpar)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SfAtBeforeTimeTravel class.
        /// </summary>

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAtBeforeTimeTravel(ref LocationInfo locationInfo, SfAtBeforeKeyword keyword, SqlPunctuator lpar, SfTimeTravelOption timeTravelOption, SqlPunctuator rpar)
            : base(ref locationInfo, false) // Compound
        {
            // This is the location-carrying path. Validation has already run in the internal
            // overload that chains here.
            Keyword = keyword;
            Lpar = lpar;
            TimeTravelOption = timeTravelOption;
            Rpar = rpar;
        }

        /// <summary>
        /// Initializes a new instance of the SfAtBeforeTimeTravel class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAtBeforeTimeTravel(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates a node with the text from tokens. The parameters of the constructor represents a sequence of tokens.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfAtBeforeTimeTravel(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Creates a error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfAtBeforeTimeTravel(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }


        /// <summary>
        /// Initializes a new instance of the SfAtBeforeTimeTravel class as a clone of the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAtBeforeTimeTravel(PlainAtom node)
            : base(node)
        {
        }
        #region INode Implementation

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // This type id must stay equal to the builder's TypeId, so that a node and its
                // builder report the same kind.
                return SfConstants.AtBeforeTimeTravel;
            }
        }

        /// <summary>
        /// Gets the Slot defined by index.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Indices outside 0..3 throw, which keeps callers within SlotCount.
            switch (index)
            {

                case (int)SlotIndex.Keyword: return slot.Fill(Keyword);
                case (int)SlotIndex.Lpar: return slot.Fill(Lpar);
                case (int)SlotIndex.TimeTravelOption: return slot.Fill(TimeTravelOption);
                case (int)SlotIndex.Rpar: return slot.Fill(Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// The number of children of the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Initialize the Factory for create an AST of this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfAtBeforeTimeTravel, Builder> Factory
        {
            get
            {
                // The lazy initialization is not synchronized. Concurrent first calls can each
                // create a NodeFactory, but every instance behaves the same.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Creates new node from this.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfAtBeforeTimeTravel Copy(SfAtBeforeKeyword keyword = null, SfTimeTravelOption timeTravelOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current child". Copy therefore cannot clear a
            // member, which matches the rule that none may be null. The parentheses are always
            // carried over unchanged.
            SfAtBeforeTimeTravel newNode = SfEmit.Instance.CreateAtBeforeTimeTravel((keyword == null) ? Keyword : keyword, Lpar, (timeTravelOption == null) ? TimeTravelOption : timeTravelOption, Rpar);
            // This records the link from this node to the copy for the optional tracker source. It
            // happens after creation, so a failed create records nothing.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Replace a subset of this node using the node creator.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child goes through the replacer context, the punctuators included. The creator
            // then applies its own checks to the result.
            return SfEmit.Instance.CreateAtBeforeTimeTravel(ctx.Apply(this.Keyword), ctx.Apply(this.Lpar), ctx.Apply(this.TimeTravelOption), ctx.Apply(this.Rpar));
        }
        #endregion


        /// <summary>
        /// The Factory of this class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfAtBeforeTimeTravel, Builder>
        {
            /// <summary>
            /// Creates a empty node at the specified location with errors from the parser.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SfAtBeforeTimeTravel CreateErrorNode(ref LocationInfo location)
            {
                // This is an error node with location only and no children. Slot fields stay null,
                // so consumers must check the error state before reading them.
                return new SfAtBeforeTimeTravel(ref location);
            }

            /// <summary>
            /// Creates a node with the text from a list of atoms that represents only the text of the node.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SfAtBeforeTimeTravel CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfAtBeforeTimeTravel(text);
            }

            /// <summary>
            /// Creates the builder of this node.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SfAtBeforeTimeTravel node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer to handle the deserialization of SfAtBeforeTimeTravel.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfAtBeforeTimeTravel>
        {
            /// <summary>
            /// This key identifies the type in serialized streams. Changing it makes existing
            /// streams with this node unreadable.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Write children to SfAtBeforeTimeTravel.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override void WriteChildren(SfAtBeforeTimeTravel node, SerializerContext ctx)
            {

                // The write order must equal the read order in CreateObject, which is the
                // SlotIndex order.
                ctx.Write<SfAtBeforeKeyword>(node.Keyword);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SfTimeTravelOption>(node.TimeTravelOption);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            /// <summary>
            /// Creates SfAtBeforeTimeTravel and reads the children from the stream.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SfAtBeforeTimeTravel CreateObject(SerializerContext ctx)
            {
                // The filler argument selects the non-validating constructor. Deserialized
                // children are assigned without null checks.
                return new SfAtBeforeTimeTravel(
                    (SfAtBeforeKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SfTimeTravelOption)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    0
                );
            }
        }

        /// <summary>
        /// The builder of the SfAtBeforeTimeTravel.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfAtBeforeTimeTravel>
        {
            /// <summary>
            /// The keyword is a plain field rather than a Member, so it has no child builder or
            /// slot proxy. The parentheses are not kept at all: a new node gets them from the
            /// emitter, and a copy takes them from the origin.
            /// </summary>
            private SfAtBeforeKeyword keyword;

            private Member<SfTimeTravelOption> timeTravelOption;


            /// <summary>
            /// Initializes the node's builder.
            /// </summary>
            public Builder(SfAtBeforeTimeTravel origin = null)
                : base(origin)
            {
                if (origin != null)
                {

                    keyword = origin.Keyword;

                    // Only this member is tracked through Member. It can be given as a value, a
                    // nested builder or a proxy slot.
                    timeTravelOption.Value = origin.TimeTravelOption;
                }
            }

            /// <summary>
            /// Gets the node type building.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return SfConstants.AtBeforeTimeTravel;
                }
            }



            /// <summary>
            /// Gets or sets the Keyword of the node being build.
            /// </summary>
            public SfAtBeforeKeyword Keyword
            {
                [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get
                {
                    return keyword;
                }
                [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                set
                {
                    // A null is allowed when editing an existing node, because Copy treats null as
                    // "keep the origin's keyword". For a fresh node a null could only fail later
                    // at build time, so it is rejected here.
                    if (Origin == null && value == null) throw new System.ArgumentNullException("value", "Keyword value can't be null.");

                    this.keyword = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Gets or sets the TimeTravelOption of the node being build.
            /// </summary>
            public SfTimeTravelOption TimeTravelOption
            {
                [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get
                {
                    return timeTravelOption.Value;
                }
                [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                set
                {
                    // A null is rejected even when an origin exists, unlike Keyword.
                    timeTravelOption.SetValue(value ?? throw new System.ArgumentNullException("value", "TimeTravelOption value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder of the TimeTravelOption used when the node is being build.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetTimeTravelOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SfTimeTravelOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref timeTravelOption);
            }

            /// <summary>
            /// Sets the builder of the SfTimeTravelOption used when the node is being build.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetTimeTravelOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SfTimeTravelOption
            {
                timeTravelOption.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the slot used to build the TimeTravelOption of the node being build.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<SfTimeTravelOption> GetTimeTravelOptionSlot()
            {
                // The proxy holds a ref to the builder's own field, so writes through it change
                // this builder's state directly.
                return CreateMemberProxy<Builder, SfTimeTravelOption>(this, x => ref x.timeTravelOption);
            }



            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SfAtBeforeTimeTravel BuildImpl()
            {
                if (Origin != null)
                {
                    // Unset members pass through as null, which makes Copy keep the origin's
                    // children. Comments are not applied on this path.
                    return Origin.Copy(keyword, timeTravelOption.GetValue(), CopyTrackerToken);
                }

                // A null from the emitter's member checks is turned into the builder's
                // missing-member exception, so callers see which member was left unset.
                try
                {
                    return SfEmit.Instance.AtBeforeTimeTravel(keyword, timeTravelOption.GetValue(), Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
