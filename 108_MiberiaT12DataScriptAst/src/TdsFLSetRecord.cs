/*
 * Represents a SET RECORD statement as a node with three required members (Set, Record, Keyword)
 * and three optional ones held in Option wrappers. Internal constructors check the required
 * members before storing them, while the serializer and error paths reach protected constructors
 * that skip that check. GetSlot exposes the children to generic walkers in a fixed order, 0 to 5,
 * and serialization writes and reads them in that same order. New nodes come from TdsEmit, either
 * directly, through Copy and Replace, or through the nested Builder, which holds editable members
 * and produces a fresh node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
    [CategoryAttribute("Fast Load"), GrammarElementAttribute("SET RECORD")]
    public class TdsFLSetRecord : TdsStat, IFLoadAst, ITdsScriptTopLevelStatement
    {
        /// <summary>
        /// Required members, non-null on any node made through an internal constructor, because
        /// MemberValidation runs before they are stored.
        /// </summary>
        public readonly TdsKeyword Set;
        public readonly TdsKeyword Record;
        public readonly TdsFLSetRecordKeyword Keyword;
        /// <summary>
        /// Optional members where an Option holding no value means the part is absent; GetSlot,
        /// serialization and Copy handle absence through the Option itself rather than through null
        /// checks.
        /// </summary>
        public readonly Option<TdsFLDelimiterOrLiteral> DelimiterOrL;
        public readonly Option<TdsLiteralExpr> CorL;
        public readonly Option<TdsFLSetRecordOption> SetRecordOption;
        public const string NodeName = "FLSetRecord";
        /// <summary>
        /// Identifies this node type to the serialization system through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723738908672L;

        [ExcludeFromCodeCoverage]
        internal TdsFLSetRecord(TdsKeyword set, TdsKeyword record, TdsFLSetRecordKeyword keyword, Option<TdsFLDelimiterOrLiteral> delimiterOrL, Option<TdsLiteralExpr> corL, Option<TdsFLSetRecordOption> setRecordOption)
            : this((MemberValidation(set, record, keyword) ? set : null), record, keyword, delimiterOrL, corL, setRecordOption, 0)
        { }
        
        /// <summary>
        /// Names the first missing member in the order Set, Record, Keyword; for example, with
        /// record and keyword both null the exception names Record. It returns true only so that it
        /// can sit inside a constructor argument expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword set, TdsKeyword record, TdsFLSetRecordKeyword keyword)
        {
            string argName = set == null ? "Set" : record == null ? "Record" : 
                (keyword == null ? "Keyword" : null); 
                if (argName != null)
                    throw new ArgumentNullException(argName, "TdsFLSetRecord must not contain null members.");
            return true; 
        }

        /// <summary>
        /// The unused __filler argument only separates this overload from the internal one with the
        /// same six members, so the serializer and subclasses can build a node without the null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLSetRecord(TdsKeyword set, TdsKeyword record, TdsFLSetRecordKeyword keyword, Option<TdsFLDelimiterOrLiteral> delimiterOrL, Option<TdsLiteralExpr> corL, Option<TdsFLSetRecordOption> setRecordOption, int __filler)
            : base(0)
        {
            this.Set = set;

            this.Record = record;

            this.Keyword = keyword;

            this.DelimiterOrL = delimiterOrL;

            this.CorL = corL;

            this.SetRecordOption = setRecordOption;
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLSetRecord(TdsKeyword set, TdsKeyword record, TdsFLSetRecordKeyword keyword, Option<TdsFLDelimiterOrLiteral> delimiterOrL, Option<TdsLiteralExpr> corL, Option<TdsFLSetRecordOption> setRecordOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(set, record, keyword) ? set : null), record, keyword, delimiterOrL, corL, setRecordOption)
        { }

        [ExcludeFromCodeCoverage]
        protected TdsFLSetRecord(ref LocationInfo locationInfo, TdsKeyword set, TdsKeyword record, TdsFLSetRecordKeyword keyword, Option<TdsFLDelimiterOrLiteral> delimiterOrL, Option<TdsLiteralExpr> corL, Option<TdsFLSetRecordOption> setRecordOption)
            : base(ref locationInfo, false) 
        {
            this.Set = set;

            this.Record = record;

            this.Keyword = keyword;

            this.DelimiterOrL = delimiterOrL;

            this.CorL = corL;

            this.SetRecordOption = setRecordOption;
        }

        [ExcludeFromCodeCoverage]
        protected TdsFLSetRecord(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsFLSetRecord(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// None of the member fields are assigned on this path, so code that reads Set, Record or
        /// Keyword must allow null on nodes built this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsFLSetRecord(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsFLSetRecord(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.FLSetRecord; } }

        /// <summary>
        /// Maps slot indexes to children in declaration order: the required members fill the slot
        /// directly, and the optional ones delegate to Option.Fill so an absent value is handled
        /// there. Any index outside 0 to 5 throws, so SlotCount must stay in step with these cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Set);
                case 1: return slot.Fill(this.Record);
                case 2: return slot.Fill(this.Keyword);
                case 3: return this.DelimiterOrL.Fill(ref slot);
                case 4: return this.CorL.Fill(ref slot);
                case 5: return this.SetRecordOption.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsFLSetRecord, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        private static NodeFactory factory = null;

        /// <summary>
        /// Set and Record always come from this node. A null keyword keeps the current one, and
        /// each nullable Option parameter keeps the current member when omitted; when it is passed,
        /// even as an Option holding no value, it replaces the member, so an empty Option removes
        /// that optional part. The copy goes through TrackCopy before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFLSetRecord Copy(
            TdsFLSetRecordKeyword keyword = null, 
            Option<TdsFLDelimiterOrLiteral>? delimiterOrL = null, 
            Option<TdsLiteralExpr>? corL = null, 
            Option<TdsFLSetRecordOption>? setRecordOption = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateFLSetRecord((this.Set), (this.Record), keyword == null ? this.Keyword : keyword, delimiterOrL.HasValue ? delimiterOrL.Value : this.DelimiterOrL, corL.HasValue ? corL.Value : this.CorL, setRecordOption.HasValue ? setRecordOption.Value : this.SetRecordOption);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Rebuilds the node with the context applied to each of the six members in slot order,
        /// producing a new node and leaving this one unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateFLSetRecord(ctx.Apply(this.Set), ctx.Apply(this.Record), ctx.Apply(this.Keyword), ctx.Apply(this.DelimiterOrL), ctx.Apply(this.CorL), ctx.Apply(this.SetRecordOption)); 
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsFLSetRecord, Builder>
        {
            /// <summary>
            /// Error nodes from this factory come from the location or text constructors and so
            /// carry no members.
            /// </summary>
            protected override TdsFLSetRecord CreateErrorNode(ref LocationInfo location) { return new TdsFLSetRecord(ref location); }
            protected override TdsFLSetRecord CreateErrorNode(Sequence<PlainAtom> text) { return new TdsFLSetRecord(text); }
            public override Builder CreateBuilder(TdsFLSetRecord node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsFLSetRecord>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the required members first, then the three Options; CreateObject must read
            /// them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(TdsFLSetRecord node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                ctx.Write(node.Record);
                ctx.Write(node.Keyword);
                node.DelimiterOrL.Serialize(ctx);
                node.CorL.Serialize(ctx);
                node.SetRecordOption.Serialize(ctx);
            }
            /// <summary>
            /// C# evaluates arguments left to right, so the reads follow the write order. The
            /// filler overload skips null validation when a node is restored.
            /// </summary>
            protected override TdsFLSetRecord CreateObject(SerializerContext ctx) { return new TdsFLSetRecord((TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsFLSetRecordKeyword)ctx.Read(), Option<TdsFLDelimiterOrLiteral>.Read(ctx), Option<TdsLiteralExpr>.Read(ctx), Option<TdsFLSetRecordOption>.Read(ctx), 0); }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLSetRecord>
        {
            /// <summary>
            /// Starting from an existing node copies its keyword and any optional values that are
            /// present. Set and Record are not held here, because building from an origin goes
            /// through Copy, which takes them from the origin.
            /// </summary>
            public Builder(TdsFLSetRecord origin = null) : base(origin) 
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                    if (origin.DelimiterOrL.HasValue)
                        delimiterOrL.Value = origin.DelimiterOrL.Value;
                    if (origin.CorL.HasValue)
                        corL.Value = origin.CorL.Value;
                    if (origin.SetRecordOption.HasValue)
                        setRecordOption.Value = origin.SetRecordOption.Value;
                }
            }
            /// <summary>
            /// Uses the same type constant as the node's AstType.
            /// </summary>
            public override int TypeId { get { return TdsConstants.FLSetRecord; } }

            private TdsFLSetRecordKeyword keyword;
            public TdsFLSetRecordKeyword Keyword
            {
                get { return keyword; }
                set 
                {
                    // Null is refused only when there is no origin; with an origin, a null keyword
                    // reaches Copy, which then keeps the origin's keyword.
                    if (Origin == null && value == null) throw new ArgumentNullException("value", "Keyword value can't be null.");
                    this.keyword = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Each Member holds either a finished node or a nested builder, and BuildImpl uses the
            /// builder's Build result whenever a builder is set.
            /// </summary>
            private Member<TdsFLDelimiterOrLiteral> delimiterOrL;
            public TdsFLDelimiterOrLiteral DelimiterOrL { get { return delimiterOrL.Value; } set { delimiterOrL.SetValue(value, this); } }
            public TBuilder GetDelimiterOrLBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : TdsFLDelimiterOrLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<TdsFLDelimiterOrLiteral, TNode, TBuilder>(factory, ref delimiterOrL);
            }
            /// <summary>
            /// Non-generic shortcut that uses the default TdsFLDelimiterOrLiteral factory.
            /// </summary>
            public TdsFLDelimiterOrLiteral.Builder GetDelimiterOrLBuilder() { return GetDelimiterOrLBuilder<TdsFLDelimiterOrLiteral, TdsFLDelimiterOrLiteral.Builder>(TdsFLDelimiterOrLiteral.Factory); }
            public void SetDelimiterOrLBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : TdsFLDelimiterOrLiteral
            {
                delimiterOrL.SetBuilder(builder, this);
            }
            public MemberProxy<TdsFLDelimiterOrLiteral> GetDelimiterOrLSlot()
            {
                // The accessor returns the field by reference, so the proxy works on this
                // builder's own member field.
                return CreateMemberProxy(this, new MemberAccessor<TdsFLDelimiterOrLiteral, Builder>(delegate(Builder builder) { return ref builder.delimiterOrL; }));
            }

            private Member<TdsLiteralExpr> corL;
            public TdsLiteralExpr CorL { get { return corL.Value; } set { corL.SetValue(value, this); } }
            public TBuilder GetCorLBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : TdsLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref corL);
            }
            public void SetCorLBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : TdsLiteralExpr
            {
                corL.SetBuilder(builder, this);
            }
            public MemberProxy<TdsLiteralExpr> GetCorLSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<TdsLiteralExpr, Builder>(delegate(Builder builder) { return ref builder.corL; }));
            }

            private Member<TdsFLSetRecordOption> setRecordOption;
            public TdsFLSetRecordOption SetRecordOption { get { return setRecordOption.Value; } set { setRecordOption.SetValue(value, this); } }
            public TBuilder GetSetRecordOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : TdsFLSetRecordOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<TdsFLSetRecordOption, TNode, TBuilder>(factory, ref setRecordOption);
            }
            public void SetSetRecordOptionBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : TdsFLSetRecordOption
            {
                setRecordOption.SetBuilder(builder, this);
            }
            public MemberProxy<TdsFLSetRecordOption> GetSetRecordOptionSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<TdsFLSetRecordOption, Builder>(delegate(Builder builder) { return ref builder.setRecordOption; }));
            }

            protected override TdsFLSetRecord BuildImpl()
            {
                // With an origin, the result is a Copy of that origin, so Set, Record and any part
                // passed unchanged come from it.
                if (Origin != null)
                {
                    return Origin.Copy(this.keyword, this.delimiterOrL.Builder != null ? this.delimiterOrL.Builder.Build() : this.delimiterOrL.Value, this.corL.Builder != null ? this.corL.Builder.Build() : this.corL.Value, this.setRecordOption.Builder != null ? this.setRecordOption.Builder.Build() : this.setRecordOption.Value, this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin the node is emitted fresh, carrying the builder's
                    // comments.
                    return TdsEmit.Instance.FLSetRecord(this.keyword, this.delimiterOrL.Builder != null ? this.delimiterOrL.Builder.Build() : this.delimiterOrL.Value, this.corL.Builder != null ? this.corL.Builder.Build() : this.corL.Value, this.setRecordOption.Builder != null ? this.setRecordOption.Builder.Build() : this.setRecordOption.Value, this.Comments);
                }
                catch(ArgumentNullException anex)
                {
                    // An ArgumentNullException raised while emitting is rethrown as the base
                    // builder's missing-member exception.
                    throw GetMissingMemberException(anex);
                }
            }
        }
    }
}
