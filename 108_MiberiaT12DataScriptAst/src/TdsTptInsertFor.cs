/*
 * Defines a syntax-tree node with two required keywords, Insert and For, and optional Missing and
 * Update keywords, along with its shared factory, serializer and builder. Nodes come from
 * validating constructors, from the serializer reading children in the order it writes them, or
 * from the builder. The builder either copies an origin node with the optional keywords switched
 * on or off, or asks the emitter for a new node. Tree walkers read the children by position
 * through GetSlot, whose indices follow the field order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
    [ExcludeFromCodeCoverage]
    public class TdsTptInsertFor : TdsCompound, ITptAst
    {
        public readonly TdsKeyword Insert;
        public readonly TdsKeyword For;
        /// <summary>
        /// An empty Option means the keyword is absent from this node; Copy and the builder set or
        /// clear these two only.
        /// </summary>
        public readonly Option<TdsKeyword> Missing;
        public readonly Option<TdsKeyword> Update;
        new public const string NodeName = "TptInsertFor";
        /// <summary>
        /// Created on first read of Factory and reused by every later read.
        /// </summary>
        private static NodeFactory factory = null;
        /// <summary>
        /// Handed out by Serializer.Key so that stored data can be matched back to this node type.
        /// </summary>
        const long uniqueKey = 639276723739208660L; //AstId=TptInsertFor

        /// <summary>
        /// Validation runs inside the chaining call, so a null member throws before any field is
        /// stored; the ternary always yields insert because MemberValidation either returns true or
        /// throws.
        /// </summary>
        internal TdsTptInsertFor(TdsKeyword insert, TdsKeyword for_kw, Option<TdsKeyword> missing, Option<TdsKeyword> update)
            : this(MemberValidation(insert, for_kw) ? insert : null, for_kw, missing, update, 0)
        {
        }
        private static bool MemberValidation(TdsKeyword insert, TdsKeyword for_kw)
        {
            // Only the first null member is named; if both are null the exception reports Insert.
            string param =
                insert == null ? "Insert" :
                for_kw == null ? "For" : null;
            if (param != null)
                throw new System.ArgumentNullException(param, "TdsTptInsertFor must not contain null members.");
            return true;
        }


        /// <summary>
        /// The unused int only separates this unchecked overload from the validating one; the
        /// serializer calls it directly, so deserialized nodes skip the null check.
        /// </summary>
        protected TdsTptInsertFor(TdsKeyword insert, TdsKeyword for_kw, Option<TdsKeyword> missing, Option<TdsKeyword> update, int __filler)
        : base(0)
        {
            Insert = insert;
            For = for_kw;
            Missing = missing;
            Update = update;
        }

        /// <summary>
        /// Same null check as the location-free constructor, but the node keeps the given source
        /// location.
        /// </summary>
        internal TdsTptInsertFor(TdsKeyword insert, TdsKeyword for_kw, Option<TdsKeyword> missing, Option<TdsKeyword> update, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(insert, for_kw) ? insert : null, for_kw, missing, update)
        {
        }


        protected TdsTptInsertFor(ref LocationInfo locationInfo, TdsKeyword insert, TdsKeyword for_kw, Option<TdsKeyword> missing, Option<TdsKeyword> update)
        : base(ref locationInfo, false)
        {
            Insert = insert;
            For = for_kw;
            Missing = missing;
            Update = update;
        }


        protected TdsTptInsertFor(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }


        protected internal TdsTptInsertFor(Sequence<PlainAtom> text)
        : base(text)
        {
        }


        /// <summary>
        /// Builds an error node at a location with no members set; NodeFactory uses this and the
        /// text overload for its error nodes.
        /// </summary>
        protected internal TdsTptInsertFor(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
        {
        }


        protected TdsTptInsertFor(PlainAtom node)
        : base(node)
        {
        }


        protected override int AstType { get { return TdsConstants.TptInsertFor; } }


        /// <summary>
        /// Indices follow field order, 0 Insert, 1 For, 2 Missing, 3 Update, matching SlotCount of
        /// 4; optional members fill the slot through their Option.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Insert);
                case 1:
                    return slot.Fill(this.For);
                case 2:
                    return Missing.Fill(ref slot);
                case 3:
                    return Update.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }


        protected override int SlotCount { get { return 4; } }


        public static Factory<TdsTptInsertFor, Builder> Factory { get { return (factory ?? (factory = new NodeFactory())); } }


        /// <summary>
        /// A null flag keeps the current optional keyword, true puts in the fixed Keyword.Missing
        /// or Keyword.Update token, and false clears it. For example, Copy(missing: false) keeps
        /// Insert, For and Update and drops Missing. The new node is then recorded with the
        /// tracker.
        /// </summary>
        public TdsTptInsertFor Copy(System.Nullable<bool> missing = null, System.Nullable<bool> update = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateTptInsertFor(this.Insert, this.For, (missing == null) ? this.Missing : (missing.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Missing : (Option<TdsKeyword>)Option.Empty), (update == null) ? this.Update : (update.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Update : (Option<TdsKeyword>)Option.Empty));
            TrackCopy(result, trackerTokenSource);
            return result;
        }


        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context in slot order before the emitter builds
            // the new node.
            return TdsEmit.Instance.CreateTptInsertFor(ctx.Apply(this.Insert), ctx.Apply(this.For), ctx.Apply(this.Missing), ctx.Apply(this.Update));
        }


        class NodeFactory : Factory<TdsTptInsertFor, Builder>
        {
            protected override TdsTptInsertFor CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptInsertFor(ref location);
            }


            protected override TdsTptInsertFor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptInsertFor(text);
            }


            public override Builder CreateBuilder(TdsTptInsertFor node)
            {
                return new Builder(node);
            }

        } // NodeFactory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptInsertFor>
        {
            public override long Key { get { return TdsTptInsertFor.uniqueKey ; } }

            protected override void WriteChildren(TdsTptInsertFor node, SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject, or children would be
                // read into the wrong members.
                ctx.Write(node.Insert);
                ctx.Write(node.For);
                node.Missing.Serialize(ctx);
                node.Update.Serialize(ctx);
            }

            protected override TdsTptInsertFor CreateObject(SerializerContext ctx)
            {
                return new TdsTptInsertFor(
                    (TdsKeyword) ctx.Read(),
                    (TdsKeyword) ctx.Read(),
                    Option<TdsKeyword>.Read(ctx),
                    Option<TdsKeyword>.Read(ctx),
                    0);
            }
        } // Serializer


        public class Builder : CompoundBuilder<TdsTptInsertFor>
        {
            /// <summary>
            /// Null means not set, and BuildImpl then keeps the origin's keyword as it is.
            /// </summary>
            System.Nullable<bool> missing = null;
            System.Nullable<bool> update = null;

            public Builder(TdsTptInsertFor origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    // Only presence is recorded, so a flag taken from an origin is true or stays
                    // null, never false.
                    if (origin.Missing.HasValue)
                        this.missing = origin.Missing.HasValue;

                    if (origin.Update.HasValue)
                        this.update = origin.Update.HasValue;
                }
            }


            public override int TypeId { get { return TdsConstants.TptInsertFor; } }


            public System.Nullable<bool> Missing {
                get { return this.missing; }
                set {
                    this.missing = value;
                    this.SetModified();
                }
            }


            public System.Nullable<bool> Update {
                get { return this.update; }
                set {
                    this.update = value;
                    this.SetModified();
                }
            }


            /// <summary>
            /// With an origin, Insert and For come from it and only the two flags are applied.
            /// Without one, the emitter builds from the flags and comments, and its
            /// ArgumentNullException is turned into the builder's missing-member error.
            /// </summary>
            protected override TdsTptInsertFor BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(missing, update, this.CopyTrackerToken);

                try
                {
                    return TdsEmit.Instance.TptInsertFor(this.missing, this.update, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }

        } // Builder
    }
}
