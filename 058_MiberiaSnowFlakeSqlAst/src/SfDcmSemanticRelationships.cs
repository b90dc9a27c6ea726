/*
 * Represents a parsed Snowflake clause made of an identifier, an opening punctuator, a
 * comma-separated list of relationship nodes and a closing punctuator. Traversal sees these
 * children as four slots in a fixed order, and the serializer writes and reads them in that same
 * order. New complete nodes come from SfEmit, through Copy, Replace or the nested Builder. Error
 * nodes carrying a location or raw text are made through the nested factory and have no members
 * set.
 */
#pragma warning disable 0419, 1574, 1584, 1591
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfDcmSemanticRelationships : SfDcmClause
    {
        #region AST Members

        /// <summary>
        /// Slot 0. Copy and the builder can replace it, while Lpar and Rpar are always carried over
        /// from the existing node.
        /// </summary>
        public readonly SqlIdent Relationships;

        public readonly SqlPunctuator Lpar;

        /// <summary>
        /// Slot 2. Unlike the other members, the sequence fills the traversal slot itself instead
        /// of going through slot.Fill.
        /// </summary>
        public readonly Sequence<SfDcmSemanticRelationship, SqlComma> Items;


        public readonly SqlPunctuator Rpar;


        public const string NodeName = "DcmSemanticRelationships";

        #endregion

        #region UniqueKey and Constructors
        private const long uniqueKey = 639301963484111994L;

        /// <summary>
        /// Validation runs inside the chained call so that it happens before delegation. The
        /// ternary always yields relationships, because MemberValidation either throws or returns
        /// true. The trailing 0 selects the non-validating overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfDcmSemanticRelationships(SqlIdent relationships, SqlPunctuator lpar, Sequence<SfDcmSemanticRelationship, SqlComma> items, SqlPunctuator rpar) : this(MemberValidation(relationships, lpar, items, rpar) ? relationships: null, lpar, items, rpar, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlIdent relationships, SqlPunctuator lpar, Sequence<SfDcmSemanticRelationship, SqlComma> items, SqlPunctuator rpar)
        {
            // Members are checked in declaration order and only the first null one is reported;
            // with both lpar and rpar null, the exception names Lpar.
            string nullParam = relationships == null ? nameof(Relationships) : lpar == null ? nameof(Lpar) : items == null ? nameof(Items) : rpar == null ? nameof(Rpar) : null;
            if (nullParam != null) throw new ArgumentNullException(nullParam, $"{nameof(SfDcmSemanticRelationships)} must not contain null members.");
            return true;
        }
        /// <remarks>This constructor is chained with <c>this(.., 0)</c>
        /// as the other one could be chosen otherwise</remarks>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfDcmSemanticRelationships(SqlIdent relationships,SqlPunctuator lpar,Sequence<SfDcmSemanticRelationship, SqlComma> items,SqlPunctuator rpar, int __filler) : base(0)
        {
            this.Relationships = relationships;
            this.Lpar = lpar;
            this.Items = items;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Applies the same validation trick as the first constructor, then passes the location on
        /// with isError set to false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfDcmSemanticRelationships(SqlIdent relationships, SqlPunctuator lpar, Sequence<SfDcmSemanticRelationship, SqlComma> items, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo,MemberValidation(relationships, lpar, items, rpar) ? relationships: null, lpar, items, rpar)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfDcmSemanticRelationships(ref LocationInfo locationInfo, SqlIdent relationships,SqlPunctuator lpar,Sequence<SfDcmSemanticRelationship, SqlComma> items,SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Relationships = relationships;
            this.Lpar = lpar;
            this.Items = items;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Leaves all four members null, so code reading an error node must not assume they are
        /// set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfDcmSemanticRelationships(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfDcmSemanticRelationships(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Marks the node as an error by passing true, with all members left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfDcmSemanticRelationships(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfDcmSemanticRelationships(PlainAtom node) : base(node)
        {
        }

        #endregion

        #region Operations
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.DcmSemanticRelationships;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Valid indexes are 0 to 3, matching SlotCount; any other index throws.
            switch(index)
            {
                case 0: return slot.Fill(this.Relationships);
                case 1: return slot.Fill(this.Lpar);
                case 2: return this.Items.Fill(ref slot);
                case 3: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        #endregion
        #region Node Factory
        /// <summary>
        /// Created on first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SfDcmSemanticRelationships, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current value, so Copy cannot clear a member. Lpar and Rpar
        /// are always taken from this node. The new node is registered through TrackCopy with the
        /// given token source before it is returned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfDcmSemanticRelationships Copy(SqlIdent relationships = null,Sequence<SfDcmSemanticRelationship, SqlComma> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SfEmit.Instance.CreateDcmSemanticRelationships(relationships ?? Relationships, Lpar, items ?? Items, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Passes each of the four children through the context in slot order and emits a new node
        /// from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SfEmit.Instance.CreateDcmSemanticRelationships(
                ctx.Apply(Relationships),
                ctx.Apply(Lpar),
                ctx.Apply<SfDcmSemanticRelationship, SqlComma>(Items),
                ctx.Apply(Rpar));


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfDcmSemanticRelationships, Builder>
        {
            protected override SfDcmSemanticRelationships CreateErrorNode(ref LocationInfo location) =>
                new SfDcmSemanticRelationships(ref location);
            protected override SfDcmSemanticRelationships CreateErrorNode(Sequence<PlainAtom> text) =>
                new SfDcmSemanticRelationships(text);
            public override Builder CreateBuilder(SfDcmSemanticRelationships node) =>
                new Builder(node);
        }

        #endregion
        #region Serialization
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfDcmSemanticRelationships>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// This write order must match the read order in CreateObject: identifier, lpar, items,
            /// rpar.
            /// </summary>
            protected override void WriteChildren(SfDcmSemanticRelationships node, SerializerContext ctx)
            {
                ctx.Write(node.Relationships);
                ctx.Write(node.Lpar);
                node.Items.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            /// <summary>
            /// The final 0 picks the protected non-validating constructor, so a null read here is
            /// not rejected at this point.
            /// </summary>
            protected override SfDcmSemanticRelationships CreateObject(SerializerContext ctx) =>
                new SfDcmSemanticRelationships(
                    (SqlIdent)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<SfDcmSemanticRelationship, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    0);
        }
        #endregion

        #region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDcmSemanticRelationships>
        {
            /// <summary>
            /// Starts as the origin's values when an origin is given, otherwise null until set.
            /// </summary>
            private SqlIdent relationships;

            private Sequence<SfDcmSemanticRelationship, SqlComma> items;
        /// <summary>
        /// Created lazily from the current items on first access to ItemsBuilder. When present,
        /// BuildImpl builds from it instead of from items.
        /// </summary>
        private SequenceBuilder<SfDcmSemanticRelationship, SqlComma> itemsBuilder;


            public Builder(SfDcmSemanticRelationships origin = null): base(origin)
            {
                if(origin != null)
                {
                    this.relationships=origin.Relationships;
                    this.items=origin.Items;
                }
            }

            public override int TypeId => SfConstants.DcmSemanticRelationships;
            public SqlIdent Relationships
            {
                get => relationships;
                set
                {
                    // Null is rejected only when there is no origin. With an origin, null makes
                    // Copy fall back to the origin's identifier.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), $"{ nameof(Builder.Relationships) } value can't be null.");
                    relationships = value;
                    this.SetModified();
                }
            }
            public SequenceBuilder<SfDcmSemanticRelationship, SqlComma> ItemsBuilder => this.itemsBuilder
                    ?? (this.itemsBuilder = this.CreateSequenceBuilder(items));
            public Sequence<SfDcmSemanticRelationship, SqlComma> Items
            {
                get => items;
                set
                {
                    items = value;
                    this.SetModified();
                    // Discarding the sequence builder makes the newly set list win in BuildImpl;
                    // edits already made through the old ItemsBuilder are dropped.
                    this.itemsBuilder = null;
                }
            }

            protected override SfDcmSemanticRelationships BuildImpl()
            {
                // With an origin, the node is built by Copy, so any member still null is taken
                // from the origin, along with its punctuators.
                if(this.Origin != null)
                    return this.Origin.Copy(relationships,itemsBuilder?.Build() ?? items, CopyTrackerToken);
                else
                    try
                    {
                        // Without an origin, both members must have been supplied; the builder's
                        // Comments are passed along as well.
                        return SfEmit.Instance.DcmSemanticRelationships(relationships,itemsBuilder?.Build() ?? items, Comments);
                    }
                    catch (ArgumentNullException outer)
                    {
                        // Turns a null-argument failure into the builder's missing-member
                        // exception, so the caller learns which builder property was never set.
                        throw this.GetMissingMemberException(outer);
                    }
            }
        }
        #endregion
    }
}
