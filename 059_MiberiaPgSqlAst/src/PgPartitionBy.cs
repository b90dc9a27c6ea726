/*
 * Extends the base partition-by node with one extra keyword child, ByOption, placed after By, for
 * six children in all: Partition, By, ByOption, Lpar, Elements and Rpar. The base class holds and
 * assigns the five inherited members, and the constructors here add only ByOption after chaining.
 * Validating internal constructors reject a null in any of the six, while the filler and location
 * constructors assign without checks and the error constructors leave members null. GetSlot, the
 * serializer and Replace all follow the same six-child order, and the nested Builder exposes
 * ByOption and Elements for editing while PgEmit builds the nodes.
 */
namespace Miberia.Pg.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;
    using System;

    /// <summary>
    /// Class representing a PgPartitionBy node in the <see cref="IAst"/> tree.
    ///
    /// With
    /// <list type="table">
    /// <item>
    /// <term>SlotCount</term>
    /// <description>6</description>
    /// </item>
    /// <item>
    /// <term>Child0</term>
    /// <description><see cref="SqlKeyword"/> (<see cref="SqlPartitionBy.Partition"/>)</description>
    /// </item>
    /// <item>
    /// <term>Child1</term>
    /// <description><see cref="SqlPartitionBy.By"/></description>
    /// </item>
    /// <item>
    /// <term>Child2</term>
    /// <description><see cref="ByOption"/></description>
    /// </item>
    /// <item>
    /// <term>Child3</term>
    /// <description><see cref="SqlPartitionBy.Lpar"/></description>
    /// </item>
    /// <item>
    /// <term>Child4</term>
    /// <description><see cref="SqlPartitionBy.Elements"/></description>
    /// </item>
    /// <item>
    /// <term>Child5</term>
    /// <description><see cref="SqlPartitionBy.Rpar"/></description>
    /// </item>
    /// </list>
    /// </summary>  
    [ExcludeFromCodeCoverage]
    public class PgPartitionBy : SqlPartitionBy, IPgAst
    {
        /// <summary>
        /// Extra keyword child, positioned after the inherited By member as the attribute states,
        /// which matches its slot 2 between By and Lpar.
        /// </summary>
        [Compound.After("By")]
        public readonly PgRangeOrListOrHashKeyword ByOption;

        /// <summary>
        /// Hides the inherited NodeName constant with this node's own value.
        /// </summary>
        public new const string NodeName = "PartitionBy";

        /// <summary>
        /// Validates all six members, including ByOption, then forwards partition unchanged to the
        /// filler constructor; a null in any member throws before the base constructor runs.
        /// </summary>
        internal PgPartitionBy(
            SqlKeyword partition,
            SqlKeyword by,
            PgRangeOrListOrHashKeyword byOption,
            SqlPunctuator lpar,
            Sequence<ISqlPartitionByElement, SqlComma> elements,
            SqlPunctuator rpar
            )
            : this(MemberValidation(partition, by, byOption, lpar, elements, rpar) ? partition : null, by, byOption, lpar, elements, rpar, 0) { }
        /// <summary>
        /// Checks members in order and names only the first null one; for example, with byOption
        /// and rpar both null, the exception names ByOption.
        /// </summary>
        private static bool MemberValidation(
            SqlKeyword partition,
            SqlKeyword by,
            PgRangeOrListOrHashKeyword byOption,
            SqlPunctuator lpar,
            Sequence<ISqlPartitionByElement, SqlComma> elements,
            SqlPunctuator rpar
            )
        {
            var parameterName =
                partition is null ? "Partition" :
                by is null ? "By" :
                byOption is null ? "ByOption" :
                lpar is null ? "Lpar" :
                elements is null ? "Elements" :
                rpar is null ? "Rpar" :
                null;
            if (parameterName is not null) throw new ArgumentNullException(parameterName, "PgPartitionBy must not contain null members.");
            return true;
        }
        /// <summary>
        /// Passes the five inherited members to the base filler constructor and assigns only
        /// ByOption here; no null checks run on this path, which the serializer uses.
        /// </summary>
        protected PgPartitionBy(
            SqlKeyword partition,
            SqlKeyword by,
            PgRangeOrListOrHashKeyword byOption,
            SqlPunctuator lpar,
            Sequence<ISqlPartitionByElement, SqlComma> elements,
            SqlPunctuator rpar,
            int __filler
            )
            : base(partition,by,lpar,elements,rpar ,0)
        {
            _ = InitToken;
            ByOption = byOption;
        }
        /// <summary>
        /// Validating overload that also records a source location, handed through by reference.
        /// </summary>
        internal PgPartitionBy(
            SqlKeyword partition,
            SqlKeyword by,
            PgRangeOrListOrHashKeyword byOption,
            SqlPunctuator lpar,
            Sequence<ISqlPartitionByElement, SqlComma> elements,
            SqlPunctuator rpar, 
            ref LocationInfo locationInfo
            )
            : this(
                  ref locationInfo,
                  MemberValidation(partition, by, byOption, lpar, elements, rpar) ? partition : null,
                  by,
                  byOption,
                  lpar,
                  elements,
                  rpar
                )
        { }
        /// <summary>
        /// The base constructor stores the location and the five inherited members; ByOption is
        /// assigned afterwards.
        /// </summary>
        protected PgPartitionBy(
            ref LocationInfo locationInfo,
            SqlKeyword partition,
            SqlKeyword by,
            PgRangeOrListOrHashKeyword byOption,
            SqlPunctuator lpar,
            Sequence<ISqlPartitionByElement, SqlComma> elements,
            SqlPunctuator rpar
            )
            : base(ref locationInfo, partition,by,lpar,elements,rpar)
        {
            _ = InitToken;
            ByOption = byOption;
        }
        /// <summary>
        /// With the members-less constructors, ByOption and the inherited members stay null; the
        /// (text) and (ref locationInfo) forms serve the factory's error nodes.
        /// </summary>
        protected PgPartitionBy(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        protected internal PgPartitionBy(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        protected internal PgPartitionBy(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected PgPartitionBy(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        protected override int AstType => PgConstants.PartitionBy;

        /// <summary>
        /// Slot order differs from the inherited members' order only by inserting ByOption at index
        /// 2, which shifts Lpar, Elements and Rpar to 3, 4 and 5. Elements fills its slot through
        /// the sequence, and indexes outside 0 to 5 throw.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Partition);
                case 1: return slot.Fill(By);
                case 2: return slot.Fill(ByOption);
                case 3: return slot.Fill(Lpar);
                case 4: return Elements.Fill(ref slot);
                case 5: return slot.Fill(Rpar);
            }
            throw new ArgumentException("Index out of bounds");
        }
        protected override int SlotCount => 6;

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The factory for <see cref="PgPartitionBy"/> nodes.
        /// </summary>
        public static Factory<PgPartitionBy, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Create a copy of this node, with the option of change some members.
        /// The tree structure will be non-circular.
        /// Thus, this node will not have a parent. If the given <paramref name="byOption"/> or
        /// <paramref name="elements"/>
        /// node has a parent prior to calling this method, it will be <c>null</c> after
        /// the call.
        /// Please check which members may be replaced as the ones accepted here
        /// may not be all possible.
        /// <param name="byOption">The node to be used for the new <see cref="PgPartitionBy"/> instead of the old one.</param>
        /// <param name="elements">The node to be used for the new <see cref="PgPartitionBy"/> instead of the old one.</param>
        /// <param name="trackerTokenSource">
        /// Optional token source provider of the tracker for copy operation on nodes merging
        /// </param>
        [ExcludeFromCodeCoverage]
        public PgPartitionBy Copy(
            PgRangeOrListOrHashKeyword byOption = null,
            Sequence<ISqlPartitionByElement, SqlComma> elements = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Partition, By and both punctuators come from this node. ByOption and Elements fall
            // back to the current values when their arguments are null, so Copy cannot clear
            // either of them.
            var node = PgEmit.Instance.CreatePartitionBy(
                Partition,
                By,
                byOption ?? ByOption,
                Lpar,
                elements ?? Elements,
                Rpar
                );
            TrackCopy(node, trackerTokenSource);

            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds from all six children after the replacer context processes each one, in
            // slot order.
            return PgEmit.Instance.CreatePartitionBy(
                ctx.Apply(Partition),
                ctx.Apply(By),
                ctx.Apply(ByOption),
                ctx.Apply(Lpar),
                ctx.Apply(Elements),
                ctx.Apply(Rpar)
                );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Taken once from PgLanguageServices in the static constructor and read by each instance
        /// constructor.
        /// </summary>
        static readonly Nil InitToken;
        static PgPartitionBy() { InitToken = PgLanguageServices.InitToken; }

        /// <summary>
        /// associated factory for creating instances of <see cref="PgPartitionBy"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgPartitionBy, Builder>
        {
            /// <summary>
            /// Error nodes come from the members-less constructors, so all six members stay null.
            /// </summary>
            protected override PgPartitionBy CreateErrorNode(ref LocationInfo location)
            {
                return new PgPartitionBy(ref location);
            }

            protected override PgPartitionBy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgPartitionBy(text);
            }

            public override Builder CreateBuilder(PgPartitionBy node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Returned by Serializer.Key for this node type; it differs from the key used by
        /// PgInherits.
        /// </summary>
        private const long uniqueKey = 639276723731736053L;

        /// <summary>
        /// Serializer for <see cref="PgPartitionBy"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgPartitionBy>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject: Partition, By, ByOption,
            /// Lpar, the element sequence, then Rpar.
            /// </summary>
            protected override void WriteChildren(PgPartitionBy node, SerializerContext ctx)
            {
                ctx.Write(node.Partition);
                ctx.Write(node.By);
                ctx.Write(node.ByOption);
                ctx.Write(node.Lpar);
                node.Elements.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads through the filler constructor, so restored members skip MemberValidation.
            /// </summary>
            protected override PgPartitionBy CreateObject(SerializerContext ctx)
            {
                return new PgPartitionBy(
                           (SqlKeyword)ctx.Read(),
                           (SqlKeyword)ctx.Read(),
                           (PgRangeOrListOrHashKeyword)ctx.Read(),
                           (SqlPunctuator)ctx.Read(),
                           Sequence<ISqlPartitionByElement, SqlComma>.Read(ctx),
                           (SqlPunctuator)ctx.Read(),
                           0);
            }
        }

        /// <summary>
        /// Builder of <see cref="PgPartitionBy"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgPartitionBy>
        {
            /// <summary>
            /// An origin seeds byOption and elements. Partition, By and the punctuators are not
            /// held by the builder and come from the origin or from PgEmit.
            /// </summary>
            public Builder(PgPartitionBy origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    this.byOption = origin.ByOption;
                    this.elements = origin.Elements;
                }
            }

            public override int TypeId => PgConstants.PartitionBy;

            /// <summary>
            /// Gets or sets the value for the <see cref="ByOption"/> member.
            /// </summary>
            public PgRangeOrListOrHashKeyword ByOption
            {
                get { return this.byOption; }
                set
                {
                    // Null is rejected only when building from scratch. With an origin, null is
                    // accepted because Copy then keeps the origin's ByOption. The check sits in
                    // the setter, so a fresh builder whose ByOption is never set still holds null
                    // when BuildImpl runs.
                    if (Origin is null && value is null) throw new ArgumentNullException("value", "ByOption value can't be null.");
                    this.byOption = value;
                    this.SetModified();
                }
            }
            /// <summary>
            /// Gets a new or existing builder for the member <see cref="ElementsBuilder"/>
            /// </summary>
            public SequenceBuilder<ISqlPartitionByElement, SqlComma> ElementsBuilder => this.elementsBuilder ?? (this.elementsBuilder = this.CreateSequenceBuilder(this.elements));

            /// <summary>
            /// Gets or sets the value for the <see cref="Elements"/> member.
            /// </summary>
            public Sequence<ISqlPartitionByElement, SqlComma> Elements
            {
                get { return this.elements; }
                // Assigning a sequence discards the pending ElementsBuilder, so edits made through
                // it before this assignment are lost.
                set
                {
                    this.elements = value;
                    this.SetModified();
                    this.elementsBuilder = null;
                }
            }

            /// <summary>
            /// Null until set, unless seeded from an origin.
            /// </summary>
            private PgRangeOrListOrHashKeyword byOption;
            /// <summary>
            /// Created by ElementsBuilder on first use from the current elements; its Build result
            /// overrides elements in BuildImpl.
            /// </summary>
            private SequenceBuilder<ISqlPartitionByElement, SqlComma> elementsBuilder;
            private Sequence<ISqlPartitionByElement, SqlComma> elements;
            protected override PgPartitionBy BuildImpl()
            {
                // With an origin, a null byOption or a null elements result falls back to the
                // origin's value inside Copy. For example, a builder that only edits elements
                // keeps the origin's ByOption.
                if (Origin is not null)
                    return Origin.Copy(
                        byOption:       byOption,
                        elements:       elementsBuilder?.Build() ?? elements,
                        trackerTokenSource: CopyTrackerToken
                        );
                try
                {
                    // Without an origin, PgEmit.Instance.PartitionBy receives only byOption, the
                    // elements and the builder's comments.
                    return PgEmit.Instance.PartitionBy(
                        byOption:       byOption,
                        elements:       elementsBuilder?.Build() ?? elements,
                        comments:       Comments
                        );
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised while building surfaces as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }

    }

}
