/*
 * Models an EXCEPT clause within a Spark select body: an EXCEPT keyword followed by an argument
 * list, kept as two read-only fields on a SparkSelectBodyClause. The checked constructors reject
 * null parts, while the unchecked and error-node constructors store whatever they are given.
 * GetSlot exposes the keyword at 0 and the list at 1. The nested Serializer writes and reads both
 * in that order, and Copy, Replace and the Builder produce new nodes through SparkEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public class SparkSelectExceptClause : SparkSelectBodyClause
    {
        public readonly SqlKeyword @Except;
        public readonly SqlArgumentList @ExpressionList;
        public const string NodeName = "SelectExceptClause";
        private const long uniqueKey = 638412728555756180L;
        /// <summary>
        /// MemberValidation runs in the chained call, so a null part throws before any field is
        /// set; it returns true whenever it returns, leaving except unchanged.
        /// </summary>
        internal SparkSelectExceptClause(SqlKeyword except, SqlArgumentList expressionList) : this(MemberValidation(except, expressionList) ? except : null, expressionList, 0) 
        {
        }
        /// <summary>
        /// Names only the first null part, testing Except before ExpressionList; with both null,
        /// the exception names Except.
        /// </summary>
        private static bool MemberValidation(SqlKeyword except, SqlArgumentList expressionList)
        {
            string missingMemberName = except == null ? "Except" : expressionList == null ? "ExpressionList" : null;
            if(missingMemberName != null)
            {
                throw new ArgumentNullException(missingMemberName, "SparkSelectExceptClause must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// No null check here; the Serializer builds nodes through this overload.
        /// </summary>
        protected SparkSelectExceptClause(SqlKeyword except, SqlArgumentList expressionList, int __filler) : base(0) 
        {
            this.@Except = except;
            this.@ExpressionList = expressionList;
        }
        internal SparkSelectExceptClause(SqlKeyword except, SqlArgumentList expressionList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(except, expressionList) ? except : null, expressionList) 
        {
        }
        protected SparkSelectExceptClause(ref LocationInfo locationInfo, SqlKeyword except, SqlArgumentList expressionList) : base(ref locationInfo, false)
        {
            this.@Except = except;
            this.@ExpressionList = expressionList;
        }
        protected SparkSelectExceptClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
        }
        protected internal SparkSelectExceptClause(Sequence<PlainAtom> text) : base(text) 
        {
        }
        protected internal SparkSelectExceptClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
        {
        }
        protected SparkSelectExceptClause(PlainAtom node) : base(node) 
        {
        }
        protected override int AstType { get { return SparkConstants.SelectExceptClause; } }
        /// <summary>
        /// Position 0 is the keyword and position 1 the list, matching SlotCount of 2; any other
        /// index throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(this.@Except);
                case 1:
                    return slot.Fill(this.@ExpressionList);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        protected override int SlotCount { get { return 2; } }

        static Factory1140 factory;
        public static Factory<SparkSelectExceptClause, Builder> Factory { get { return factory ?? (factory = new Factory1140()); } }
        private class Factory1140 : Factory<SparkSelectExceptClause, Builder>
        {
            protected override SparkSelectExceptClause CreateErrorNode(ref LocationInfo location)
            {
                return new SparkSelectExceptClause(ref location);
            }

            protected override SparkSelectExceptClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkSelectExceptClause(text);
            }
            public override SparkSelectExceptClause.Builder CreateBuilder(SparkSelectExceptClause node)
            {
                return new SparkSelectExceptClause.Builder(node);
            }
        }

        /// <summary>
        /// Keeps this node's EXCEPT keyword and uses the given list if one is passed, otherwise the
        /// current one; the new node goes through TrackCopy before it is returned.
        /// </summary>
        public SparkSelectExceptClause Copy(SqlArgumentList expressionList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SparkSelectExceptClause removeConflict = SparkEmit.Instance.CreateSelectExceptClause(@Except, expressionList ?? @ExpressionList);

            TrackCopy(removeConflict, trackerTokenSource);
            return removeConflict;
        }
        /// <summary>
        /// Applies ctx to the keyword and the list and builds a fresh node from the results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateSelectExceptClause(ctx.Apply(@Except), ctx.Apply(@ExpressionList));
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; WriteChildren and CreateObject must keep
        /// the keyword-then-list order, and Key returns this type's uniqueKey.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkSelectExceptClause>
        {
            public override long Key { get { return SparkSelectExceptClause.uniqueKey; } }
            protected override void WriteChildren(SparkSelectExceptClause node, SerializerContext ctx)
            {
                ctx.Write(node.@Except);
                ctx.Write(node.@ExpressionList);
            }
            protected override SparkSelectExceptClause CreateObject(SerializerContext ctx)
            {
                return new SparkSelectExceptClause((SqlKeyword)ctx.Read(), (SqlArgumentList)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// A builder made from a node keeps that node's keyword through Copy; only the list can be
        /// changed.
        /// </summary>
        public class Builder : CompoundBuilder<SparkSelectExceptClause>
        {
            public Builder(SparkSelectExceptClause origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.@expressionList.Value = origin.@ExpressionList;
                }
            }

            public override int TypeId { get { return SparkConstants.SelectExceptClause; } }

            private BaseBuilder.Member<SqlArgumentList> expressionList;

            /// <summary>
            /// The setter refuses null with ArgumentNullException and hands the value to the member
            /// together with this builder.
            /// </summary>
            public SqlArgumentList ExpressionList
            {
                get { return this.expressionList.Value; }
                set { this.expressionList.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ExpressionList value can't be null."), this); }
            }

            /// <summary>
            /// Gets a child builder for the list through the base builder, passing the member field
            /// by reference; the parameterless overload below uses SqlArgumentList.Factory.
            /// </summary>
            public TBuilder GetExpressionListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlArgumentList, TNode, TBuilder>(factory, ref this.expressionList);
            }
            public SqlArgumentList.Builder GetExpressionListBuilder()
            {
                return this.GetExpressionListBuilder(SqlArgumentList.Factory);
            }
            public void SetExpressionListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList
            {
                this.expressionList.SetBuilder(builder, this);
            }
            /// <summary>
            /// The lambda returns the expressionList field by reference, so the proxy works on this
            /// builder's field itself rather than on a copy of it.
            /// </summary>
            public MemberProxy<SqlArgumentList> GetExpressionListSlot()
            {
                return CreateMemberProxy(this, builder => { return ref builder.expressionList; });
            }
            /// <summary>
            /// If a list builder was set or created, its Build result wins over the stored Value.
            /// With an origin the node is a Copy; otherwise the list and Comments go to SparkEmit,
            /// and an ArgumentNullException is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SparkSelectExceptClause BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(this.expressionList.Builder?.Build() ?? this.expressionList.Value, this.CopyTrackerToken);
                }
                try
                {
                return SparkEmit.Instance.SelectExceptClause(this.expressionList.Builder?.Build() ?? this.expressionList.Value, this.Comments);
                }catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
