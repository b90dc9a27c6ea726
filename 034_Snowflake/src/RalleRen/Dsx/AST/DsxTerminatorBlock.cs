/*
 * Defines a terminator-block node: two punctuators enclosing an optional literal content. Only the
 * two punctuators are required to be non-null; Content is an Option, so it may legitimately be
 * absent. Constructors, slots, serialization, Copy, Replace and the Builder all handle the
 * children in the order start, content, end. Copy and the Builder can change only the content, and
 * both produce a new node through DsxEmit.
 */
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dsx.AST
{
    public class DsxTerminatorBlock : DsxCompound
    {
        #region Members
        public readonly DsxPunctuator StartTerminator;
        /// <summary>
        /// Content is optional and is stored as an Option rather than as a nullable reference,
        /// which is why MemberValidation does not check it.
        /// </summary>
        public readonly Option<DsxLiteral> Content;
        public readonly DsxPunctuator EndTerminator;
        #endregion

        public const string NodeName = "TerminatorBlock";

        #region Constructors

        /// <summary>
        /// The null check covers only the two punctuators, and it runs while the chained
        /// constructor's arguments are evaluated, so a missing terminator throws before any field
        /// is set. Content passes through unchecked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DsxTerminatorBlock(
            DsxPunctuator startTerminator,
            Option<DsxLiteral> content,
            DsxPunctuator endTerminator) : this(
            MemberValidation(
                startTerminator,
                endTerminator) ? startTerminator : null,
            content,
            endTerminator,
            0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            DsxPunctuator startTerminator,
            DsxPunctuator endTerminator)
        {
            // startTerminator is checked before endTerminator, so when both are null the exception
            // names StartTerminator.
            string paramName =
                startTerminator == null ? "StartTerminator" :
                endTerminator == null ? "EndTerminator" : null;

            if (paramName != null)
            {
                throw new System.ArgumentNullException(
                    paramName,
                    "DsxTerminatorBlock must not contain null members.");
            }
            return true;
        } 

        /// <summary>
        /// Assigns the fields without checking them. __filler only distinguishes this signature,
        /// and the deserializer calls it with 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsxTerminatorBlock(
            DsxPunctuator startTerminator,
            Option<DsxLiteral> content,
            DsxPunctuator endTerminator,
            int __filler) : base(0)
        {
            this.StartTerminator = startTerminator;
            this.Content = content;
            this.EndTerminator = endTerminator;
        }

        /// <summary>
        /// Performs the same terminator check as the plain constructor, then keeps the location
        /// through the protected overload with isError: false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DsxTerminatorBlock(
            DsxPunctuator startTerminator,
            Option<DsxLiteral> content,
            DsxPunctuator endTerminator,
            ref LocationInfo locationInfo) : this(
            ref locationInfo,
            MemberValidation(
                startTerminator,
                endTerminator) ? startTerminator : null,
            content,
            endTerminator)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsxTerminatorBlock(
            ref LocationInfo locationInfo,
            DsxPunctuator startTerminator,
            Option<DsxLiteral> content,
            DsxPunctuator endTerminator) : base(
            ref locationInfo,
            isError: false)
        {
            this.StartTerminator = startTerminator;
            this.Content = content;
            this.EndTerminator = endTerminator;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsxTerminatorBlock(
            ref LocationInfo locationInfo,
            bool isError) : base(
            ref locationInfo,
            isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DsxTerminatorBlock(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds the location-only error node returned by NodeFactory; none of the three members
        /// is assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DsxTerminatorBlock(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsxTerminatorBlock(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Attributes

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => DsxConstants.TerminatorBlock;

        #endregion

        #region Overrides

        /// <summary>
        /// Slot 1 is filled by the Option itself. The three cases must match SlotCount, which is 3,
        /// and any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(StartTerminator);
                case 1:
                    return Content.Fill(ref slot);
                case 2:
                    return slot.Fill(EndTerminator);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion

        #region Factory

        /// <summary>
        /// The factory is lazily created on first use and cached in the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<DsxTerminatorBlock, DsxTerminatorBlock.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DsxTerminatorBlock, DsxTerminatorBlock.Builder>
        {
            protected override DsxTerminatorBlock CreateErrorNode(ref LocationInfo location)
            {
                return new DsxTerminatorBlock(ref location);
            }

            protected override DsxTerminatorBlock CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DsxTerminatorBlock(text);
            }

            public override DsxTerminatorBlock.Builder CreateBuilder(DsxTerminatorBlock node)
            {
                return new DsxTerminatorBlock.Builder(node);
            }
        }
        #endregion

        #region AST Methods

        /// <summary>
        /// The parameter is a nullable Option, so null keeps the current content, while any Option
        /// value replaces it, including one with no value. Both terminators are always reused, and
        /// the result goes to TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DsxTerminatorBlock Copy(
            Option<DsxLiteral>? content = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = DsxEmit.Instance.CreateTerminatorBlock(
                StartTerminator,
                (content == null ? this.Content : content.Value),
                EndTerminator);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Returned as the serializer Key that identifies DsxTerminatorBlock data.
        /// </summary>
        private const long uniqueKey = 639276723401700467;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DsxTerminatorBlock>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Content is written through the Option's own Serialize, between the two terminators.
            /// CreateObject reads the children back in this same order.
            /// </summary>
            protected override void WriteChildren(DsxTerminatorBlock node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.StartTerminator);
                node.Content.Serialize(ctx);
                ctx.Write(node.EndTerminator);
            }

            /// <summary>
            /// Recreates the node through the unvalidated filler constructor, reading the Option
            /// between the two punctuators.
            /// </summary>
            protected override DsxTerminatorBlock CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new DsxTerminatorBlock(
                    (DsxPunctuator)ctx.Read(),
                    Option<DsxLiteral>.Read(ctx),
                    (DsxPunctuator)ctx.Read(),
                    0);
            }
        }

        #endregion

        /// <summary>
        /// Each child is passed through the replacer context, with Content going through the Option
        /// overload of Apply.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return DsxEmit.Instance.CreateTerminatorBlock(
                ctx.Apply<DsxPunctuator>(StartTerminator),
                ctx.Apply<DsxLiteral>(Content),
                ctx.Apply<DsxPunctuator>(EndTerminator));
        }
        #region Builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<DsxTerminatorBlock>
        {
            /// <summary>
            /// Holds the content unwrapped as a plain literal. If the origin has no content, this
            /// stays null.
            /// </summary>
            DsxLiteral content;

            public Builder(DsxTerminatorBlock origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Copies the literal only when the origin's Option has a value.
                    if (origin.Content.HasValue) this.content = origin.Content.Value;
                }
            }

            public override int TypeId => DsxConstants.TerminatorBlock;

            /// <summary>
            /// Unlike the sequence-based builders, this Builder has no sub-builder here, so the
            /// setter only stores the value and marks the builder modified.
            /// </summary>
            public DsxLiteral Content
            {
                get
                {
                    return content;
                }
                set
                {
                    content = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Passes the stored literal both to Origin.Copy, along with CopyTrackerToken, and to
            /// DsxEmit.TerminatorBlock with the Comments. An ArgumentNullException from the
            /// fresh-node path is turned into the exception from GetMissingMemberException.
            /// </summary>
            protected override DsxTerminatorBlock BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                    (content)
,
                    CopyTrackerToken);
                else
                    try
                    {
                        return DsxEmit.Instance.TerminatorBlock(
                    (content)
,
                        Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
            }
        }
        #endregion
    }
}
