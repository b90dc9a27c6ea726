/*
 * Defines two immutable syntax-tree nodes for a record statement: the outer statement node, with a
 * required keyword and two optional parts, and a nested node for the "thru" end part, with a
 * keyword and a literal. Each node exposes its children through numbered slots, can be rebuilt
 * through a replacer context, and can be copied with some children swapped. Each node also has a
 * mutable Builder that either copies an origin node or creates a fresh node through TdsEmit.
 * Serializers, exported as ISerializerDelegate, write children in slot order and read them back in
 * that same order.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using Miberia.Assessment.AssessmentMode.Attributes;
    
    /// <summary>
    /// Node representing Record .
    /// </summary>
    [GrammarElement("RECORD", true)]
    [Category("Fast Load", true)]
    public class TdsFLRecordStatement : TdsStat, IFLoadAst, ITdsScriptTopLevelStatement
    {
        /// <remarks>Node name.</remarks>
        public new const string NodeName = "FLRecordStatement";
    
        #region Members
    
        /// <summary>
        /// Required keyword child; the constructors that take members reject null here through
        /// MemberValidation.
        /// </summary>
        public readonly TdsKeyword Record;
        /// <summary>
        /// Optional start number; may be an Option without a value.
        /// </summary>
        public readonly Option<TdsLiteralExpr> StarRecordNumber;
        /// <summary>
        /// Optional end part, itself a node holding the thru keyword and the end number.
        /// </summary>
        public readonly Option<TdsFLRecordThruEndNumber> EndRecord;
    
        #endregion
    
        #region Constructors
    
        /// <summary>
        /// The ternary runs MemberValidation inside the constructor initializer, where no
        /// statements can run; validation throws on null, so the null branch is never reached. The
        /// trailing 0 selects the protected overload that takes no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFLRecordStatement(TdsKeyword record, Option<TdsLiteralExpr> starRecordNumber, Option<TdsFLRecordThruEndNumber> endRecord)
            : this(MemberValidation(record) ? record : null, starRecordNumber, endRecord, 0)
        {
        }
    
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword record)
        {
            // Only the keyword is checked; the optional parts are not validated here.
            var argName =
                (record == null) ? "Record"
                : null;
    
            if (argName != null) {
                // Builders catch this ArgumentNullException in BuildImpl and turn it into a
                // missing-member exception.
                throw new ArgumentNullException(argName, "TdsFLRecordStatement must not contain null members.");
            }
    
            return true;
        }
    
        /// <summary>
        /// The unused int parameter only sets this overload apart from the internal one with the
        /// same member list, so that it can assign fields without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLRecordStatement(TdsKeyword record, Option<TdsLiteralExpr> starRecordNumber, Option<TdsFLRecordThruEndNumber> endRecord, int __filler)
            : base(0)
        {
            this.Record = record;
            this.StarRecordNumber = starRecordNumber;
            this.EndRecord = endRecord;
        }
    
        /// <summary>
        /// Same validation as the location-free constructor, but the location is passed by ref to
        /// the protected overload that records it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFLRecordStatement(TdsKeyword record, Option<TdsLiteralExpr> starRecordNumber, Option<TdsFLRecordThruEndNumber> endRecord, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(record) ? record : null, starRecordNumber, endRecord)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdsFLRecordStatement(ref LocationInfo locationInfo, TdsKeyword record, Option<TdsLiteralExpr> starRecordNumber, Option<TdsFLRecordThruEndNumber> endRecord)
            : base(ref locationInfo, false)
        {
            this.Record = record;
            this.StarRecordNumber = starRecordNumber;
            this.EndRecord = endRecord;
        }
    
        /// <summary>
        /// Leaves all members unset; the caller decides through isError whether the node is flagged
        /// as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLRecordStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds a node from raw text with no members set; NodeFactory uses it for text-based
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsFLRecordStatement(Sequence<PlainAtom> text)
            : base(text)
        {
        }
    
        /// <summary>
        /// Always passes true as the error flag, so the node is an error placeholder at that
        /// location; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsFLRecordStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdsFLRecordStatement(PlainAtom node)
            : base(node)
        {
        }
    
        #endregion
    
        #region IAst members
    
        /// <summary>
        /// Same TdsConstants id as Builder.TypeId, so a node and its builder report the same type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.FLRecordStatement; } }
    
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
          // Slot order is 0 keyword, 1 start number, 2 end part, and it matches SlotCount and the
          // order the Serializer writes in. The optional slots hand filling to the Option, which
          // deals with the empty case.
          switch (index) {
            case 0: return slot.Fill(this.Record);
            case 1: return StarRecordNumber.Fill(ref slot);
            case 2: return EndRecord.Fill(ref slot);
          }
    
          // Any index other than 0, 1 or 2 ends up here.
          throw new ArgumentException("Index out of bounds");
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
    
        #endregion

        #region Factory
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, the replacer is applied to the keyword too, so a replacement can change
            // every child.
            return TdsEmit.Instance.CreateFLRecordStatement(ctx.Apply(this.Record), ctx.Apply(this.StarRecordNumber), ctx.Apply(this.EndRecord));
        }
    
        /// <summary>
        /// Factory of TdsFLRecordStatement nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsFLRecordStatement, TdsFLRecordStatement.Builder> Factory
        {
            // Created on first access and cached in the static field for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }
    
        private static NodeFactory factory;
    
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsFLRecordStatement, TdsFLRecordStatement.Builder>
        {
            protected override TdsFLRecordStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLRecordStatement(ref location);
            }
    
            protected override TdsFLRecordStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLRecordStatement(text);
            }
    
            /// <summary>
            /// A builder made from a node starts with that node's optional parts and keeps the node
            /// as its origin.
            /// </summary>
            public override Builder CreateBuilder(TdsFLRecordStatement node)
            {
                return new Builder(node);
            }
        }
    
        [ExcludeFromCodeCoverage]
        public TdsFLRecordStatement Copy(Option<TdsLiteralExpr>? starRecordNumber = default, Option<TdsFLRecordThruEndNumber>? endRecord = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword always comes from this node. An optional argument left at its default
            // keeps the current part, and a supplied Option replaces it.
            TdsFLRecordStatement copy = TdsEmit.Instance.CreateFLRecordStatement(this.Record, starRecordNumber.HasValue ? starRecordNumber.Value : this.StarRecordNumber, endRecord.HasValue ? endRecord.Value : this.EndRecord);
            // Ties the copy to this node through the token source; builders pass their
            // CopyTrackerToken here.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #endregion

        #region Builder
    
        /// <summary>
        /// Builder of TdsFLRecordStatement nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLRecordStatement>
        {
            #region Constructors
    
            /// <summary>
            /// The builder does not store the keyword: BuildImpl keeps the origin's keyword through
            /// Copy, and without an origin it never passes one to TdsEmit.
            /// </summary>
            public Builder(TdsFLRecordStatement origin = null)
                : base(origin)
            {
                if (origin != null) {
                    // Only parts that are present are copied, so an empty part in the origin
                    // leaves the builder member unset.
                    if (origin.StarRecordNumber.HasValue) {
                        this.starRecordNumber.Value = origin.StarRecordNumber.Value;
                    }
                    if (origin.EndRecord.HasValue) {
                        this.endRecord.Value = origin.EndRecord.Value;
                    }
                }
            }
    
            #endregion
    
            #region IBuilder members
    
            public override int TypeId { get { return TdsConstants.FLRecordStatement; } }
    
            #endregion
    
            #region Members
    
            public TdsLiteralExpr StarRecordNumber
            {
                get { return this.starRecordNumber.Value; }
                // No null check here, unlike the required EndRecordNumber setter in the thru-part
                // builder, because this part is optional.
                set { this.starRecordNumber.SetValue(value, this); }
            }
    
            public TBuilder GetStarRecordNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for this member, made through the given factory, so the
                // part can be edited in place and built later by BuildImpl.
                return GetBuilder(factory, ref this.starRecordNumber);
            }
    
            public void SetStarRecordNumberBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsLiteralExpr
            {
                this.starRecordNumber.SetBuilder(builder, this);
            }
    
            public MemberProxy<TdsLiteralExpr> GetStarRecordNumberSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's own field
                // rather than a copy of it.
                return BaseBuilder.CreateMemberProxy<Builder, TdsLiteralExpr>(this, builder => ref builder.starRecordNumber);
            }
    
            public TdsFLRecordThruEndNumber EndRecord
            {
                get { return this.endRecord.Value; }
                set { this.endRecord.SetValue(value, this); }
            }
    
            public TBuilder GetEndRecordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsFLRecordThruEndNumber
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Works like the start-number builder accessor, for the end part.
                return GetBuilder(factory, ref this.endRecord);
            }
    
            public void SetEndRecordBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsFLRecordThruEndNumber
            {
                this.endRecord.SetBuilder(builder, this);
            }
    
            public MemberProxy<TdsFLRecordThruEndNumber> GetEndRecordSlot()
            {
                // Proxy over the endRecord field, by ref, like the start-number slot.
                return BaseBuilder.CreateMemberProxy<Builder, TdsFLRecordThruEndNumber>(this, builder => ref builder.endRecord);
            }
    
            #endregion

            #region Aux
    
            /// <summary>
            /// Each member holds either a value or a child builder; BuildImpl prefers the builder's
            /// result when one is set.
            /// </summary>
            private Member<TdsLiteralExpr> starRecordNumber;
            private Member<TdsFLRecordThruEndNumber> endRecord;
    
            protected override TdsFLRecordStatement BuildImpl()
            {
                if (this.Origin != null) {
                    // Each part is wrapped with Option.New, so both optional parts of the copy
                    // come from the builder rather than the origin.
                    return this.Origin
                        .Copy(Option.New(this.starRecordNumber.Builder?.Build() ?? this.starRecordNumber.Value),
                            Option.New(this.endRecord.Builder?.Build() ?? this.endRecord.Value), CopyTrackerToken);
                }

                try {
                    // Path with no origin: builder comments are passed on, and the keyword is left
                    // for TdsEmit to supply.
                    return TdsEmit.Instance.FLRecordStatement(this.starRecordNumber.Builder?.Build() ?? this.starRecordNumber.Value, this.endRecord.Builder?.Build() ?? this.endRecord.Value, base.Comments);
                }
                catch (ArgumentNullException e) {
                    // An ArgumentNullException from node creation becomes the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion

        #region Serializer
    
        /// <summary>
        /// Serializer of TdsFLRecordStatement nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsFLRecordStatement>
        {
            public override long Key { get { return uniqueKey; } }
    
            protected override void WriteChildren(TdsFLRecordStatement node, SerializerContext ctx)
            {
                // Writes the keyword, then start number, then end part; CreateObject must read
                // them in this same order.
                ctx.Write(node.Record);
                node.StarRecordNumber.Serialize(ctx);
                node.EndRecord.Serialize(ctx);
            }
    
            protected override TdsFLRecordStatement CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a null keyword read from the stream is not
                // rejected by MemberValidation.
                return new TdsFLRecordStatement((TdsKeyword)ctx.Read(), Option<TdsLiteralExpr>.Read(ctx), Option<TdsFLRecordThruEndNumber>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Returned as this serializer's Key; the two node types in this file use different values.
        /// </summary>
        private const long uniqueKey = 639276723738951866L;
    
        #endregion
    }
    
    /// <summary>
    /// Node representing optional Thru EndRecordNumber.
    /// </summary>
    public class TdsFLRecordThruEndNumber : TdsCompound
    {
        /// <remarks>Node name.</remarks>
        public new const string NodeName = "FLRecordThruEndNumber";
    
        #region Members
    
        /// <summary>
        /// Both children of this node are required; there is no optional part.
        /// </summary>
        public readonly TdsKeyword Thru;
        public readonly TdsLiteralExpr EndRecordNumber;
    
        #endregion
    
        #region Constructors
    
        [ExcludeFromCodeCoverage]
        internal TdsFLRecordThruEndNumber(TdsKeyword thru, TdsLiteralExpr endRecordNumber)
            : this(MemberValidation(thru, endRecordNumber) ? thru : null, endRecordNumber, 0)
        {
        }
    
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword thru, TdsLiteralExpr endRecordNumber)
        {
            // Checks thru first, so if both arguments are null the exception names "Thru".
            var argName =
                (thru == null) ? "Thru"
                : endRecordNumber == null ? "EndRecordNumber"
                : null;
    
            if (argName != null) {
                throw new ArgumentNullException(argName, "TdsFLRecordThruEndNumber must not contain null members.");
            }
    
            return true;
        }
    
        [ExcludeFromCodeCoverage]
        protected TdsFLRecordThruEndNumber(TdsKeyword thru, TdsLiteralExpr endRecordNumber, int __filler)
            : base(0)
        {
            this.Thru = thru;
            this.EndRecordNumber = endRecordNumber;
        }
    
        [ExcludeFromCodeCoverage]
        internal TdsFLRecordThruEndNumber(TdsKeyword thru, TdsLiteralExpr endRecordNumber, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(thru, endRecordNumber) ? thru : null, endRecordNumber)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdsFLRecordThruEndNumber(ref LocationInfo locationInfo, TdsKeyword thru, TdsLiteralExpr endRecordNumber)
            : base(ref locationInfo, false)
        {
            this.Thru = thru;
            this.EndRecordNumber = endRecordNumber;
        }
    
        [ExcludeFromCodeCoverage]
        protected TdsFLRecordThruEndNumber(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsFLRecordThruEndNumber(Sequence<PlainAtom> text)
            : base(text)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected internal TdsFLRecordThruEndNumber(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TdsFLRecordThruEndNumber(PlainAtom node)
            : base(node)
        {
        }
    
        #endregion
    
        #region IAst members
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.FLRecordThruEndNumber; } }
    
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
          // Slot 0 is the keyword and slot 1 the end number; SlotCount of 2 and the serializer
          // order match this.
          if (index == 0) return slot.Fill(this.Thru);
          if (index == 1) return slot.Fill(this.EndRecordNumber);
    
          // Any index other than 0 or 1 ends up here.
          throw new ArgumentException("Index out of bounds");
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
    
        #endregion

        #region Factory
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer to both children, the keyword included, which Copy never
            // changes.
            return TdsEmit.Instance.CreateFLRecordThruEndNumber(ctx.Apply(this.Thru), ctx.Apply(this.EndRecordNumber));
        }
    
        /// <summary>
        /// Factory of TdsFLRecordThruEndNumber nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsFLRecordThruEndNumber, TdsFLRecordThruEndNumber.Builder> Factory
        {
            // Same lazy, cached factory as on the statement node.
            get { return factory ?? (factory = new NodeFactory()); }
        }
    
        private static NodeFactory factory;
    
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsFLRecordThruEndNumber, TdsFLRecordThruEndNumber.Builder>
        {
            protected override TdsFLRecordThruEndNumber CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLRecordThruEndNumber(ref location);
            }
    
            protected override TdsFLRecordThruEndNumber CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLRecordThruEndNumber(text);
            }
    
            public override Builder CreateBuilder(TdsFLRecordThruEndNumber node)
            {
                return new Builder(node);
            }
        }
    
        [ExcludeFromCodeCoverage]
        public TdsFLRecordThruEndNumber Copy(TdsLiteralExpr endRecordNumber = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current end number, so a copy cannot drop this required
            // child; the keyword is always kept.
            TdsFLRecordThruEndNumber copy = TdsEmit.Instance.CreateFLRecordThruEndNumber(this.Thru, endRecordNumber ?? this.EndRecordNumber);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #endregion

        #region Builder
    
        /// <summary>
        /// Builder of TdsFLRecordThruEndNumber nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLRecordThruEndNumber>
        {
            #region Constructors
    
            public Builder(TdsFLRecordThruEndNumber origin = null)
                : base(origin)
            {
                if (origin != null) {
                    // EndRecordNumber is the only member copied from the origin; the keyword stays
                    // with the origin and is reused by Copy.
                    this.endRecordNumber.Value = origin.EndRecordNumber;
                }
            }
    
            #endregion
    
            #region IBuilder members
    
            public override int TypeId { get { return TdsConstants.FLRecordThruEndNumber; } }
    
            #endregion
    
            #region Members
    
            public TdsLiteralExpr EndRecordNumber
            {
                get { return this.endRecordNumber.Value; }
                // Rejects null at once, because this child is required and the node cannot be
                // built without it.
                set { this.endRecordNumber.SetValue(value ?? throw new ArgumentNullException("value", "EndRecordNumber value can't be null."), this); }
            }
    
            public TBuilder GetEndRecordNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.endRecordNumber);
            }
    
            public void SetEndRecordNumberBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsLiteralExpr
            {
                this.endRecordNumber.SetBuilder(builder, this);
            }
    
            public MemberProxy<TdsLiteralExpr> GetEndRecordNumberSlot()
            {
                // Proxy over the field by ref, so writes through it change this builder.
                return BaseBuilder.CreateMemberProxy<Builder, TdsLiteralExpr>(this, builder => ref builder.endRecordNumber);
            }
    
            #endregion

            #region Aux
    
            private Member<TdsLiteralExpr> endRecordNumber;
    
            protected override TdsFLRecordThruEndNumber BuildImpl()
            {
                // With an origin, the copy keeps the origin keyword and takes the end number from
                // the member's current value or child builder.
                if (this.Origin != null) {
                    return this.Origin
                        .Copy(this.endRecordNumber.GetValue(), CopyTrackerToken);
                }

                try {
                    // Without an origin, a missing end number surfaces as an
                    // ArgumentNullException, which is converted below.
                    return TdsEmit.Instance.FLRecordThruEndNumber(this.endRecordNumber.GetValue(), base.Comments);
                }
                catch (ArgumentNullException e) {
                    throw this.GetMissingMemberException(e);
                }
            }
            #endregion
        }
        #endregion

        #region Serializer
    
        /// <summary>
        /// Serializer of TdsFLRecordThruEndNumber nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsFLRecordThruEndNumber>
        {
            public override long Key { get { return uniqueKey; } }
    
            protected override void WriteChildren(TdsFLRecordThruEndNumber node, SerializerContext ctx)
            {
                ctx.Write(node.Thru);
                // Writes the keyword, then the end number; CreateObject reads them back in this
                // order.
                ctx.Write(node.EndRecordNumber);
            }
    
            protected override TdsFLRecordThruEndNumber CreateObject(SerializerContext ctx)
            {
                // The filler constructor skips MemberValidation, so the stream contents are not
                // null-checked.
                return new TdsFLRecordThruEndNumber((TdsKeyword)ctx.Read(), (TdsLiteralExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Key for this serializer, distinct from the statement serializer's key.
        /// </summary>
        private const long uniqueKey = 639276723738953275L;
    
        #endregion
    }
}
