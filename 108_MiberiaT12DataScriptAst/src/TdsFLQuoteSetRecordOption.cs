/*
 * Models one parsed TRIM option of a set-record clause as an immutable syntax-tree node. It holds
 * a required TRIM keyword plus an optional NO keyword, an optional keyword and an optional
 * literal. The internal constructors route through MemberValidation so that a null Trim throws
 * before any field is set, while the error and deserialization paths skip that check. GetSlot, the
 * nested Serializer and Replace all handle the four children in the same order: Trim, No, Keyword,
 * Literal. The nested Builder gathers edits and, in BuildImpl, either copies its Origin or emits a
 * fresh node through TdsEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;

#pragma warning disable
namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// <item><term>FLQuoteSetRecordOption:</term> <description>'TRIM' 'NO'? FLQuoteSetRecordKeyword? Literal?</description></item>
    /// </summary>
    public class TdsFLQuoteSetRecordOption : TdsFLSetRecordOption
    {
        /// <summary>
        /// Required member; the validating constructors reject null, but error nodes leave it
        /// unset.
        /// </summary>
        public readonly TdsKeyword Trim;
        /// <summary>
        /// Stored as an optional keyword, yet Copy and the Builder treat it only as a presence flag
        /// (bool?).
        /// </summary>
        public readonly Option<TdsKeyword> No;
        public readonly Option<TdsFLQuoteSetRecordKeyword> Keyword;
        public readonly Option<TdsLiteralExpr> Literal;
        public const string NodeName = "FLQuoteSetRecordOption";

        [ExcludeFromCodeCoverage]
        internal TdsFLQuoteSetRecordOption(TdsKeyword trim, Option<TdsKeyword> no, Option<TdsFLQuoteSetRecordKeyword> keyword, Option<TdsLiteralExpr> literal)
            : this(MemberValidation(trim) ? trim : null, no, keyword, literal, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword trim)
        {
            // The cast to object makes this a reference comparison that bypasses any overloaded
            // equality operator on TdsKeyword.
            if (null == (object)trim) { throw new ArgumentNullException("Trim", "TdsFLQuoteSetRecordOption must not contain null members."); }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected TdsFLQuoteSetRecordOption(TdsKeyword trim, Option<TdsKeyword> no, Option<TdsFLQuoteSetRecordKeyword> keyword, Option<TdsLiteralExpr> literal, int __filler)
            : base(0)
        {
            this.Trim = trim;
            this.No = no;
            this.Keyword = keyword;
            this.Literal = literal;
        }
        #region Constructor
        [ExcludeFromCodeCoverage]
        internal TdsFLQuoteSetRecordOption(TdsKeyword trim, Option<TdsKeyword> no, Option<TdsFLQuoteSetRecordKeyword> keyword, Option<TdsLiteralExpr> literal, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(trim) ? trim : null, no, keyword, literal)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdsFLQuoteSetRecordOption(ref LocationInfo locationInfo, TdsKeyword trim, Option<TdsKeyword> no, Option<TdsFLQuoteSetRecordKeyword> keyword, Option<TdsLiteralExpr> literal)
            : base(ref locationInfo, isError: false)
        {
            Trim = trim;
            No = no;
            Keyword = keyword;
            Literal = literal;
        }
        [ExcludeFromCodeCoverage]
        protected TdsFLQuoteSetRecordOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        #endregion
        #region Error Node Constructors
        [ExcludeFromCodeCoverage]
        protected internal TdsFLQuoteSetRecordOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdsFLQuoteSetRecordOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }
        #endregion

        #region Deserialization Constructor
        [ExcludeFromCodeCoverage]
        protected TdsFLQuoteSetRecordOption(PlainAtom node)
            : base(node)
        {
        }
        #endregion
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.FLQuoteSetRecordOption; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Valid indices are 0 to 3, matching SlotCount. Any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Trim);
                case 1: return No.Fill(ref slot);
                case 2: return Keyword.Fill(ref slot);
                case 3: return Literal.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
        [ExcludeFromCodeCoverage]
        public static Factory<TdsFLQuoteSetRecordOption, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned as the Serializer's Key, tying serialized data to this node type.
        /// </summary>
        const long uniqueKey = 639276723738907104;
        [ExcludeFromCodeCoverage]
        public TdsFLQuoteSetRecordOption Copy(bool? no = default, Option<TdsFLQuoteSetRecordKeyword>? keyword = default, Option<TdsLiteralExpr>? literal = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Trim is never replaced by a copy; every result reuses the original keyword.
            var result = TdsEmit.Instance.CreateFLQuoteSetRecordOption(
                Trim, 
                no.HasValue ? (no.Value ? (Option<TdsKeyword>)(TdsKeyword)Miberia.T12Data.Script.Ast.Keyword.No : (Option<TdsKeyword>)Option.Empty) : No, 
                keyword ?? Keyword, 
                literal ?? Literal);
            // Records the new node as a copy of this one, using the optional token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, optional ones included, is passed through the context before a new node
            // is emitted.
            return TdsEmit.Instance.CreateFLQuoteSetRecordOption(ctx.Apply(Trim), ctx.Apply(No), ctx.Apply(Keyword), ctx.Apply(Literal));
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdsFLQuoteSetRecordOption, Builder>
        {
            protected override TdsFLQuoteSetRecordOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLQuoteSetRecordOption(ref location);
            }
            protected override TdsFLQuoteSetRecordOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLQuoteSetRecordOption(text);
            }
            public override Builder CreateBuilder(TdsFLQuoteSetRecordOption node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        #region Serializer
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsFLQuoteSetRecordOption>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdsFLQuoteSetRecordOption node, SerializerContext ctx)
            {
                // Trim is written as a plain value because it is required; the options serialize
                // themselves, including their empty state. CreateObject must read in exactly this
                // order, otherwise the round trip misaligns.
                ctx.Write(node.Trim);
                node.No.Serialize(ctx);
                node.Keyword.Serialize(ctx);
                node.Literal.Serialize(ctx);
            }
            protected override TdsFLQuoteSetRecordOption CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized Trim is not checked for null.
                return new TdsFLQuoteSetRecordOption((TdsKeyword)ctx.Read(),Option<TdsKeyword>.Read(ctx),Option<TdsFLQuoteSetRecordKeyword>.Read(ctx),Option<TdsLiteralExpr>.Read(ctx), 0);
            }
        }
        #endregion
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLQuoteSetRecordOption>
        {
            public Builder(TdsFLQuoteSetRecordOption origin=null) : base(origin)
            {
                if (null != (object)origin)
                {
                    // No becomes true only when the origin has the NO keyword; otherwise it stays
                    // null, which Copy reads as "keep unchanged".
                    if(origin.No.HasValue) { no = origin.No.HasValue; }
                    if (origin.Keyword.HasValue) { keyword = origin.Keyword.Value; }
                    if (origin.Literal.HasValue) { literal.Value = origin.Literal.Value; }
                }
            }
            public override int TypeId { get { return TdsConstants.FLQuoteSetRecordOption; } }
            public bool? No
            {
                get { return no; }
                set { no = value; SetModified(); }
            }
            public TdsFLQuoteSetRecordKeyword Keyword
            {
                get { return keyword; }
                set { keyword = value; SetModified(); }
            }
            public TdsLiteralExpr Literal
            {
                get { return literal.Value; }
                set { literal.SetValue(value, this); }
            }

            public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Creates or returns a nested builder stored in the literal member; BuildImpl
                // later builds it in preference to a plain value.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref literal);
            }
            public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : TdsLiteralExpr
            {
                literal.SetBuilder((IAstBuilder<TdsLiteralExpr>)builder, this);
            }
            /// <summary>
            /// The proxy reaches the literal field by reference, so edits through it change this
            /// builder directly.
            /// </summary>
            public MemberProxy<TdsLiteralExpr> GetLiteralSlot() { return CreateMemberProxy<Builder, TdsLiteralExpr>(this, b => ref b.literal); }
            bool? no = null;
            TdsFLQuoteSetRecordKeyword keyword = null;
            Member<TdsLiteralExpr> literal;
            protected override TdsFLQuoteSetRecordOption BuildImpl()
            {
                if (null != Origin)
                {
                   // With an Origin, only the builder's fields are overlaid; Trim comes from the
                   // origin. A pending literal builder wins over a stored literal value.
                   return Origin.Copy(no, keyword, literal.Builder?.Build() ?? literal.Value, CopyTrackerToken);
                }
                try
                {
                     // Without an Origin, no Trim is passed. The node is emitted from the flag,
                     // keyword, literal and the builder's comments.
                     return TdsEmit.Instance.FLQuoteSetRecordOption(no, keyword, literal.Builder?.Build() ?? literal.Value, Comments);}
                catch (ArgumentNullException ex)
                {
                    // Converts a null-member failure from the emitter into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
