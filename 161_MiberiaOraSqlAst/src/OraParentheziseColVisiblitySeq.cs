/*
 * Represents a modify keyword followed by a parenthesized, comma-separated list of column
 * visibility items as an immutable syntax-tree node, along with the support types the tree
 * framework needs for it. The internal constructors reject any null member and then chain to
 * protected constructors that store the values; the Modify keyword itself goes to the
 * OraModifyColumnClauses base. GetSlot and SlotCount expose the four children in source order.
 * Copy and Replace produce new nodes through OraEmit, the nested Serializer writes and reads the
 * children in that same order, and the nested Builder edits only the item list before building a
 * node.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public class OraParentheziseColVisiblitySeq 
        : OraModifyColumnClauses
    {
        /// <summary>
        /// Opening parenthesis token, exposed as slot 1.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Visibility items with their SqlComma separators kept inside the sequence; slot 2 is
        /// filled through the sequence's own Fill rather than through slot.Fill.
        /// </summary>
        public readonly Sequence<OraModifyColVisibility, SqlComma> Items;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "ParentheziseColVisiblitySeq";
        /// <summary>
        /// Serialization key returned by the nested Serializer's Key property.
        /// </summary>
        private const long uniqueKey = 639276723778282417L;
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, before any chained constructor
        /// body, and either throws or returns true, so the conditional always forwards modify
        /// unchanged. The trailing 0 selects the storing overload.
        /// </summary>
        internal OraParentheziseColVisiblitySeq(
            SqlKeyword modify,
            SqlPunctuator lpar,
            Sequence<OraModifyColVisibility, SqlComma> items,
            SqlPunctuator rpar
        ) : this(
            MemberValidation(modify, lpar, items, rpar) ? modify : null,
            lpar, items, rpar,
            0
        )
        {
        }
        /// <summary>
        /// Checks members in declaration order and reports only the first null one; for example,
        /// with lpar and rpar both null the exception's parameter name is "Lpar". Returning bool
        /// lets it be called from a constructor initializer.
        /// </summary>
        private static bool MemberValidation(
            SqlKeyword modify,
            SqlPunctuator lpar,
            Sequence<OraModifyColVisibility, SqlComma> items,
            SqlPunctuator rpar
        )
        {
            var member = 
                modify == null ? "Modify" :
                lpar == null ? "Lpar" :
                items == null ? "Items" :
                rpar == null ? "Rpar" :
                 null;
            if (member != null)
            {
                throw new ArgumentNullException(
                    member,
                    "OraParentheziseColVisiblitySeq must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores members without validation; __filler exists only to give this overload a
        /// signature distinct from the four-argument validating constructor. The Serializer calls
        /// it directly, so deserialized nodes skip the null checks.
        /// </summary>
        protected OraParentheziseColVisiblitySeq(
            SqlKeyword modify,
            SqlPunctuator lpar,
            Sequence<OraModifyColVisibility, SqlComma> items,
            SqlPunctuator rpar,
            int __filler
        ) : base(
            modify, 0
        )
        {
            this.Lpar = lpar;
            this.Items = items;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Applies the same validation as the four-argument constructor but keeps source location
        /// by chaining to the ref LocationInfo overload.
        /// </summary>
        internal OraParentheziseColVisiblitySeq(
            SqlKeyword modify,
            SqlPunctuator lpar,
            Sequence<OraModifyColVisibility, SqlComma> items,
            SqlPunctuator rpar,
            ref LocationInfo locationInfo)
        : this(ref locationInfo,
            MemberValidation(modify, lpar, items, rpar) ? modify : null,
            lpar, items, rpar)
        {
        }
        protected OraParentheziseColVisiblitySeq(
            ref LocationInfo locationInfo,
            SqlKeyword modify,
            SqlPunctuator lpar,
            Sequence<OraModifyColVisibility, SqlComma> items,
            SqlPunctuator rpar
        ) : base(
            ref locationInfo,
            modify
        )
        {
            this.Lpar = lpar;
            this.Items = items;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Lets subclasses choose the error flag; Lpar, Items and Rpar are left at null in this
        /// constructor and in the ones that follow.
        /// </summary>
        protected OraParentheziseColVisiblitySeq(
            ref LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError)
        {
        }
        protected internal OraParentheziseColVisiblitySeq(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Location-only form that always passes isError true; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        protected internal OraParentheziseColVisiblitySeq(
            ref LocationInfo locationInfo
        ) : base(ref locationInfo, true)
        {
        }
        protected OraParentheziseColVisiblitySeq(PlainAtom node) : base(node) { }

        protected override int AstType => OraConstants.ParentheziseColVisiblitySeq;

        /// <summary>
        /// Maps slot indices to children in source order: 0 Modify, 1 Lpar, 2 Items, 3 Rpar. Any
        /// other index throws, so SlotCount must be kept at 4 whenever the slots change.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Modify);
                case 1:
                    return slot.Fill(Lpar);
                case 2:
                    return Items.Fill(ref slot);
                case 3:
                    return slot.Fill(Rpar);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 4;

        /// <summary>
        /// Created on the first access of Factory and kept in this static field afterwards.
        /// </summary>
        private static Factory<OraParentheziseColVisiblitySeq, Builder> factory;
        public static Factory<OraParentheziseColVisiblitySeq, Builder> Factory => 
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Base copy hook; it passes no items, so the copy keeps this node's Items.
        /// </summary>
        protected override OraModifyColumnClauses CopyModifyColumnClauses(ICopyTrackerTokenSource trackerTokenSource) =>
            Copy(trackerTokenSource: trackerTokenSource);
        /// <summary>
        /// Only Items can be swapped: a null argument falls back to the current list, and Modify,
        /// Lpar and Rpar are always reused. TrackCopy records the new node against this one using
        /// the optional token source.
        /// </summary>
        public OraParentheziseColVisiblitySeq Copy(
            Sequence<OraModifyColVisibility, SqlComma> items = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = OraEmit.Instance.CreateParentheziseColVisiblitySeq(
                this.Modify,
                this.Lpar,
                (items ?? this.Items),
                this.Rpar
            );
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        /// <summary>
        /// Runs each member through ctx.Apply and then calls the four-argument emit method, so
        /// every token is passed explicitly.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {

            return OraEmit.Instance.CreateParentheziseColVisiblitySeq(
                ctx.Apply(this.Modify),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.Items),
                ctx.Apply(this.Rpar)
            );
        }
        /// <summary>
        /// Supplies error nodes built from a location or from text, and builders seeded from an
        /// existing node.
        /// </summary>
        private class NodeFactory : Factory<OraParentheziseColVisiblitySeq, Builder>
        {
            protected override OraParentheziseColVisiblitySeq CreateErrorNode(
                ref LocationInfo location)
            {
                return new OraParentheziseColVisiblitySeq(ref location);
            }

            protected override OraParentheziseColVisiblitySeq CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraParentheziseColVisiblitySeq(text);
            }

            public override Builder CreateBuilder(OraParentheziseColVisiblitySeq node) =>
                new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraParentheziseColVisiblitySeq>
        {
            public override long Key => OraParentheziseColVisiblitySeq.uniqueKey;

            /// <summary>
            /// Writes Modify, Lpar, Items and Rpar in the same order that CreateObject reads them
            /// back; changing one order without the other misaligns every later read.
            /// </summary>
            protected override void WriteChildren(OraParentheziseColVisiblitySeq node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Modify);
                ctx.Write(node.Lpar);
                SequenceExt.Serialize<OraModifyColVisibility, SqlComma>(node.Items, ctx);
                ctx.Write(node.Rpar);
            }
            /// <summary>
            /// Uses the __filler constructor, so if ctx yields null for a member the node is still
            /// built without an ArgumentNullException.
            /// </summary>
            protected override OraParentheziseColVisiblitySeq CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new OraParentheziseColVisiblitySeq(
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<OraModifyColVisibility, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    0
                );
            }
        }
        /// <summary>
        /// OraParentheziseColVisiblitySeq node's builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraParentheziseColVisiblitySeq>
        {
            /// <summary>
            /// Plain value of the item list; once itemsBuilder exists, it takes precedence at build
            /// time.
            /// </summary>
            private Sequence<OraModifyColVisibility, SqlComma> items;
            private SequenceBuilder<OraModifyColVisibility, SqlComma> itemsBuilder;

            public Builder(OraParentheziseColVisiblitySeq origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.items = origin.Items;
                }
            }

            public override int TypeId => OraConstants.ParentheziseColVisiblitySeq;

            /// <summary>
            /// Lazily creates a sequence builder seeded from items; after that, BuildImpl builds
            /// from it instead of from items.
            /// </summary>
            public SequenceBuilder<OraModifyColVisibility, SqlComma> ItemsBuilder =>
                    this.itemsBuilder ??
                    (this.itemsBuilder = this.CreateSequenceBuilder(this.items));

            public Sequence<OraModifyColVisibility, SqlComma> Items
            {
                // Assigning a list marks the builder as modified and discards any pending
                // itemsBuilder, so later edits through ItemsBuilder start again from the new
                // value.
                set
                {
                    this.items = value;
                    SetModified();
                    this.itemsBuilder = null;
                }
                get
                {
                    return this.items;
                }
            }

            /// <summary>
            /// With an origin, the result is Origin.Copy with the new items, so Modify, Lpar and
            /// Rpar come from the origin. Without one, OraEmit builds a node from the items and the
            /// builder's Comments, and an ArgumentNullException from that path is rethrown as the
            /// builder's missing-member exception.
            /// </summary>
            protected override OraParentheziseColVisiblitySeq BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        this.itemsBuilder?.Build() ?? this.items,
                        this.CopyTrackerToken
                    );
                }
                try
                {
                    return OraEmit.Instance.ParentheziseColVisiblitySeq(
                        this.itemsBuilder?.Build() ?? this.items,
                        this.Comments
                    );
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
