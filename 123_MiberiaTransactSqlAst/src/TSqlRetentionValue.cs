/*
 * Holds a retention amount as an immutable syntax-tree node: an expression followed by a day,
 * week, month or year keyword, with both members required. The validating internal constructors
 * reject a null member. GetSlot exposes the two members to generic tree code, and Copy, Replace
 * and the Builder create new nodes through TSqlEmit. The Serializer writes Number and then Keyword
 * and reads them back in that order. The Builder can hold Number either as a finished expression
 * or as a nested builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
#pragma warning disable CS1591

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlRetentionValue : TSqlCompound
    {
        /// <summary>
        /// Never null on a node made by a validating constructor.
        /// </summary>
        public readonly SqlExpr Number;

        public readonly TSqlDayWeekMonthYearKeyword Keyword;

        public const string NodeName = "RetentionValue";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723842214785L;

        /// <summary>
        /// MemberValidation runs as an argument of the chained call, before the base constructor;
        /// it either throws or returns true, so number always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRetentionValue(
            SqlExpr number,
            TSqlDayWeekMonthYearKeyword keyword) : this(MemberValidation(number, keyword) ? number : default(SqlExpr),
                keyword,
                0)
        {
        }

        /// <summary>
        /// Number is checked before Keyword, so when both are null the exception names only Number.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlExpr number,
            TSqlDayWeekMonthYearKeyword keyword)
        {
            string argName = null;
            if (number == null)
            {
                argName = "Number";
            }
            else if (keyword == null)
            {
                argName = "Keyword";
            }
            if (argName != null)
            {
                throw new ArgumentNullException(argName, $"TSqlRetentionValue must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter only selects this overload, which stores the members without
        /// validation; the Serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRetentionValue(
                SqlExpr number,
                TSqlDayWeekMonthYearKeyword keyword,
                int __filler) : base(0)
        {
            
            this.Number = number;
            this.Keyword = keyword;
        }
        
        /// <summary>
        /// Same validation as the constructor above, with the location passed to the base
        /// constructor and the node marked as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRetentionValue(SqlExpr number,
                TSqlDayWeekMonthYearKeyword keyword,
                ref LocationInfo locationInfo) : this(ref locationInfo,
                MemberValidation(number, keyword) ? number : default(SqlExpr),
                keyword)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlRetentionValue(
                ref LocationInfo locationInfo,
                SqlExpr number,
                TSqlDayWeekMonthYearKeyword keyword) : base(ref locationInfo, false)
        {
            
            this.Number = number;
            this.Keyword = keyword;
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlRetentionValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error-node constructors for NodeFactory; they leave Number and Keyword unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlRetentionValue(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlRetentionValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlRetentionValue(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {return TSqlConstants.RetentionValue;}}
        
        /// <summary>
        /// Index 0 is Number and index 1 is Keyword; SlotCount must stay 2 to match, and any other
        /// index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Number);
                case 1:
                    return slot.Fill(Keyword);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get {return 2;}}
        
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlRetentionValue, Builder> Factory { get {return factory ?? (factory = new NodeFactory());}}
        
        /// <summary>
        /// Null arguments keep this node's members, so Copy cannot clear either one; for example,
        /// Copy(keyword: k) keeps Number and puts in k.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRetentionValue Copy(
                SqlExpr number = null,
                TSqlDayWeekMonthYearKeyword keyword = null,
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateRetentionValue(
                number ?? this.Number,
                keyword ?? this.Keyword);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Applies the replacer context to both members and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            TSqlEmit.Instance.CreateRetentionValue(
                ctx.Apply(this.Number),
                ctx.Apply(this.Keyword));
        
        [ExcludeFromCodeCoverage]
        new class NodeFactory : Factory<TSqlRetentionValue, Builder>
        {
            protected override TSqlRetentionValue CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlRetentionValue(ref location);
            }
            
            protected override TSqlRetentionValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlRetentionValue(text);
            }

            public override Builder CreateBuilder(TSqlRetentionValue node) => new Builder(node);
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<TSqlRetentionValue>
        {
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(TSqlRetentionValue node, SerializerContext ctx)
            {
                ctx.Write(node.Number);
                ctx.Write(node.Keyword);
            }
            
            /// <summary>
            /// The casts expect the stream to hold the children in the order WriteChildren uses;
            /// the filler constructor skips MemberValidation.
            /// </summary>
            protected override TSqlRetentionValue CreateObject(SerializerContext ctx) =>
                     new TSqlRetentionValue(
                        (SqlExpr)ctx.Read(),
                        (TSqlDayWeekMonthYearKeyword)ctx.Read(),
                        0);
        }
        
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlRetentionValue>
        {
            /// <summary>
            /// A member wrapper that can hold either a finished expression or a nested builder for
            /// Number.
            /// </summary>
            Member<SqlExpr> number;
            TSqlDayWeekMonthYearKeyword keyword;

            public Builder(TSqlRetentionValue origin = null) : base(origin)
            {
                
                if (origin != null)
                {
                    number.Value = origin.Number;
                    keyword = origin.Keyword;
                }
                
            }
            
            public override int TypeId { get { return TSqlConstants.RetentionValue; } }
            
            public SqlExpr Number
            {
                
                set
                {
                    // Null is always refused here, even when an origin exists; Keyword accepts
                    // null when there is an origin.
                    this.number.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"Number value can't be null."), this);
                      
                }
                
                get { return number.Value; }
            }

            /// <summary>
            /// Hands the number field to the base GetBuilder by reference, so whatever builder it
            /// returns is tied to this member.
            /// </summary>
            public TBuilder GetNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref number);
            }

            /// <summary>
            /// Puts a nested builder in the Number member in place of a value, passing this builder
            /// along as SetValue does.
            /// </summary>
            public void SetNumberBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                number.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy is bound to the number field by reference, so reads and writes through it
            /// reach this builder's member.
            /// </summary>
            public MemberProxy<SqlExpr> GetNumberSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.number);
            }

            public TSqlDayWeekMonthYearKeyword Keyword
            {
                set
                {
                    // Null is refused only when there is no origin; with an origin, null reaches
                    // Copy, where keyword ?? this.Keyword keeps the origin's keyword.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), $"Keyword value can't be null.");
                    }
                    this.keyword = value;
                    SetModified();
                }
                get { return keyword; }
            }

            /// <summary>
            /// With an origin, the result comes from Copy, so null members fall back to the
            /// origin's values. Without an origin, the emitter builds the node, and a null-argument
            /// failure is rethrown through GetMissingMemberException.
            /// </summary>
            protected override TSqlRetentionValue BuildImpl() 
            {
                if (Origin != null)
                {
                    return Origin.Copy(number.GetValue(), keyword, CopyTrackerToken);
                }
                try
                {
                    return
                        TSqlEmit.Instance.RetentionValue(number.GetValue(), keyword);
                }
                catch (ArgumentNullException ae)
                {
                    throw GetMissingMemberException(ae);
                }
            }
        }
    }
}
#pragma warning restore CS1591
