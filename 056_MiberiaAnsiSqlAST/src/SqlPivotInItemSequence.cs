/*
 * Defines an AST node that holds one comma-separated sequence of pivot-in items, along with the
 * code to build, copy, rewrite and serialize it. The internal constructors reject a null sequence
 * and then chain to protected constructors that store it. The error variants keep only a location
 * or raw text. Copy and Replace never change this node: they emit new nodes through
 * SqlEmit.Instance. The nested Builder either copies an origin node or emits a new one, and the
 * Serializer rebuilds nodes through the unchecked filler constructor.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.AnsiSql.AST
{
    public class SqlPivotInItemSequence : SqlCompound
    {
        #region Node properties and fields

        /// <summary>
        /// This is the node's only child, exposed as slot 0 and written by the Serializer. The
        /// error-node constructors never assign it, so on those nodes it stays null.
        /// </summary>
        public readonly Sequence<ISqlPivotInItem, SqlComma> Items;

        public const string NodeName = "PivotInItemSequence";

        #endregion

        #region Node infrastructure

        #region General Constructor

        /// <summary>
        /// MemberValidation runs inside the chaining expression, so a null sequence throws
        /// ArgumentNullException before any base constructor runs. The ternary never yields null,
        /// because validation either returns true or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPivotInItemSequence(Sequence<ISqlPivotInItem, SqlComma> items)
            : this((MemberValidation(items)) ? items : null, 0)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<ISqlPivotInItem, SqlComma> items)
            {
            if (items == null)
                {
                        throw new ArgumentNullException("Items", "SqlPivotInItemSequence must not contain null members.");
                }
            return true;
            }

        /// <summary>
        /// The int parameter only sets this unchecked overload apart from the validating one.
        /// Serializer.CreateObject calls it, so a sequence read from a stream is stored without the
        /// null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotInItemSequence(Sequence<ISqlPivotInItem, SqlComma> items, int __filler)
            : base(0)
        {
            this.Items = items;
            
        }

        #endregion

        #region Constructors with location

        /// <summary>
        /// This runs the same validation as the general constructor, then stores the sequence with
        /// its location, passing false as the base error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPivotInItemSequence(Sequence<ISqlPivotInItem, SqlComma> items, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(items)) ? items : null)
        {

        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotInItemSequence(ref LocationInfo locationInfo, Sequence<ISqlPivotInItem, SqlComma> items)
            : base(ref locationInfo, false)
        {
            this.Items = items;
            
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotInItemSequence(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        #endregion

        #region Constructors with text atoms

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPivotInItemSequence(Sequence<PlainAtom> text)
            : base(text)
        {

        }
        /// <summary>
        /// This builds an error node from a location only: the base receives true and Items is left
        /// unassigned. NodeFactory.CreateErrorNode uses it, as it does the text-atom form.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlPivotInItemSequence(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPivotInItemSequence(PlainAtom node)
            : base(node)
        {

        }

        #endregion

        #region Slots

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.PivotInItemSequence; } }
        /// <summary>
        /// Index 0 lets the Items sequence fill the slot. Any other index throws ArgumentException,
        /// in keeping with SlotCount being 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Items.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
            
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        #endregion

        #region Factory

        /// <summary>
        /// The Factory getter creates this on first access and returns the cached instance after
        /// that.
        /// </summary>
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        public static Factory<SqlPivotInItemSequence, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlPivotInItemSequence, Builder>
        {
            protected override SqlPivotInItemSequence CreateErrorNode(ref LocationInfo location)
            {
                return new SqlPivotInItemSequence(ref location);
            }
            protected override SqlPivotInItemSequence CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlPivotInItemSequence(text);
            }            
            
            public override Builder CreateBuilder(SqlPivotInItemSequence node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Copy

        /// <summary>
        /// A null items argument keeps the current Items, so Copy() emits a node with the same
        /// sequence. The new node is then passed to TrackCopy with the token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlPivotInItemSequence Copy(Sequence<ISqlPivotInItem, SqlComma> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
            {
                var copy = SqlEmit.Instance.CreatePivotInItemSequence(items ?? this.Items);
                TrackCopy(copy, trackerTokenSource);
                return copy;
            }
        /// <summary>
        /// Applies the replacer context to Items and emits a new node from the result.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreatePivotInItemSequence(ctx.Apply(this.Items));
        }
        #endregion

        #region Serialization

        
        /// <summary>
        /// This is exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject
        /// must read and write the single sequence in the same shape.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlPivotInItemSequence>
        {
            public override long Key { get { return uniqueKey; } }
                        
            protected override void WriteChildren(SqlPivotInItemSequence node, SerializerContext ctx)
            {
                node.Items.Serialize(ctx);
            }
            protected override SqlPivotInItemSequence CreateObject(SerializerContext ctx)
            {
                return new SqlPivotInItemSequence(Sequence<ISqlPivotInItem, SqlComma>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Serializer.Key returns this value to tag this node type.
        /// </summary>
        private const long uniqueKey = 639276723486346948;

        #endregion
        #endregion
        #region Node builder

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlPivotInItemSequence>
        {
            /// <summary>
            /// When an origin is given, items starts from its sequence. With no origin, items stays
            /// null until it is set.
            /// </summary>
            public Builder(SqlPivotInItemSequence origin = default(SqlPivotInItemSequence)) : base(origin)
            {
                if (origin != null)
                {
                    items = origin.Items;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.PivotInItemSequence;
                }
            }
            
            private Sequence<ISqlPivotInItem, SqlComma> items;
            private SequenceBuilder<ISqlPivotInItem, SqlComma> itemsBuilder;

            public SequenceBuilder<ISqlPivotInItem, SqlComma> ItemsBuilder
            {
                get
                {
                    // This builder is created lazily from the current items. Once it exists,
                    // BuildImpl takes its result in place of items.
                    return itemsBuilder ?? (itemsBuilder = CreateSequenceBuilder(items));
                }
            }
            
            public Sequence<ISqlPivotInItem, SqlComma> Items
            {
                get
                {
                    return items;
                }
                set
                {
                    this.items = value;
                    SetModified();
                    // Dropping the cached builder makes the next ItemsBuilder access start from
                    // the new value. Without this, a stale builder would override the value in
                    // BuildImpl.
                    this.itemsBuilder = default(SequenceBuilder<ISqlPivotInItem, SqlComma>);
                }
            }

            /// <summary>
            /// With an origin, the node is built through Origin.Copy and the copy token is passed
            /// on. If items is null and no builder exists, Copy falls back to the origin's Items.
            /// Without an origin, a new node is emitted, and an ArgumentNullException raised while
            /// emitting is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SqlPivotInItemSequence BuildImpl()
            {
                if (this.Origin != null)
                    return Origin.Copy((this.itemsBuilder?.Build()) ?? items, this.CopyTrackerToken);
                
                try
                {
                    return SqlEmit.Instance.PivotInItemSequence((this.itemsBuilder?.Build()) ?? items);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
