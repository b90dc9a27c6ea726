/*
 * Models the PIVOT IN part of a Spark SQL tree as four read-only parts: the IN keyword, a left
 * parenthesis, a comma-separated expression list and a right parenthesis. The checked constructors
 * reject null parts, while the unchecked and error-node constructors store whatever they are
 * given. GetSlot exposes the parts by position, and the nested Serializer writes and reads them in
 * that same order. Copy, Replace and the Builder make new nodes through SparkEmit.Instance rather
 * than changing this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public class SparkPivotInClause : SparkCompound
    {
        public readonly SqlKeyword @In;
        public readonly SqlPunctuator @Lpar;
        public readonly Sequence<SqlExpr, SqlComma> ExpressionList;
        public readonly SqlPunctuator @Rpar;
        public const string NodeName = "PivotInClause";
        private const long uniqueKey = 638379769184668540L;
        internal SparkPivotInClause(SqlKeyword @in, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expressionList, SqlPunctuator rpar) : this(MemberValidation(@in, lpar, expressionList, rpar) ? @in : null, lpar, expressionList, rpar, 0) 
        {
        }
        /// <summary>
        /// Reports only the first null part, tested in the order In, Lpar, ExpressionList, Rpar; if
        /// both lpar and rpar are null, the exception names Lpar.
        /// </summary>
        private static bool MemberValidation(SqlKeyword @in, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expressionList, SqlPunctuator rpar)
        {
            string missingMemberName = @in == null ? "In" : lpar == null ? "Lpar" : expressionList == null ? "ExpressionList" : rpar == null ? "Rpar" : null;
            if(missingMemberName != null)
            {
                throw new ArgumentNullException(missingMemberName, "SparkPivotInClause must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores the parts with no null check; the Serializer calls this overload, so deserialized
        /// nodes skip MemberValidation.
        /// </summary>
        protected SparkPivotInClause(SqlKeyword @in, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expressionList, SqlPunctuator rpar, int __filler) : base(0) 
        {
            this.@In = @in;
            this.@Lpar = lpar;
            this.@ExpressionList = expressionList;
            this.@Rpar = rpar;
        }
        internal SparkPivotInClause(SqlKeyword @in, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expressionList, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@in, lpar, expressionList, rpar) ? @in : null, lpar, expressionList, rpar) 
        {
        }
        protected SparkPivotInClause(ref LocationInfo locationInfo, SqlKeyword @in, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expressionList, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.@In = @in;
            this.@Lpar = lpar;
            this.@ExpressionList = expressionList;
            this.@Rpar = rpar;
        }
        protected SparkPivotInClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
        }
        protected internal SparkPivotInClause(Sequence<PlainAtom> text) : base(text) 
        {
        }
        protected internal SparkPivotInClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
        {
        }
        protected SparkPivotInClause(PlainAtom node) : base(node) 
        {
        }
        protected override int AstType { get { return SparkConstants.PivotInClause; } }
        /// <summary>
        /// Maps positions 0 to 3 to In, Lpar, ExpressionList and Rpar, matching SlotCount of 4; the
        /// list fills the slot through its own Fill method instead of slot.Fill, and any other
        /// index throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(this.@In);
                case 1:
                    return slot.Fill(this.@Lpar);
                case 2:
                    return this.@ExpressionList.Fill(ref slot);
                case 3:
                    return slot.Fill(this.@Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        protected override int SlotCount { get { return 4; } }

        static Factory1139 factory;
        /// <summary>
        /// The factory is created on the first read of this property and kept in the static field
        /// for later reads.
        /// </summary>
        public static Factory<SparkPivotInClause, Builder> Factory { get { return factory ?? (factory = new Factory1139()); } }
        private class Factory1139 : Factory<SparkPivotInClause, Builder>
        {
            protected override SparkPivotInClause CreateErrorNode(ref LocationInfo location)
            {
                return new SparkPivotInClause(ref location);
            }

            protected override SparkPivotInClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkPivotInClause(text);
            }
            public override SparkPivotInClause.Builder CreateBuilder(SparkPivotInClause node)
            {
                return new SparkPivotInClause.Builder(node);
            }
        }

        /// <summary>
        /// Keeps this node's In, Lpar and Rpar and swaps in the given list only when one is passed;
        /// the new node goes through TrackCopy before it is returned.
        /// </summary>
        public SparkPivotInClause Copy(Sequence<SqlExpr, SqlComma> expressionList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SparkPivotInClause removeConflict = SparkEmit.Instance.CreatePivotInClause(@In, @Lpar, expressionList ?? @ExpressionList, @Rpar);

            TrackCopy(removeConflict, trackerTokenSource);
            return removeConflict;
        }
        /// <summary>
        /// Runs ctx.Apply on each of the four parts in slot order and builds a new node from the
        /// results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreatePivotInClause(ctx.Apply(@In), ctx.Apply(@Lpar), ctx.Apply(@ExpressionList), ctx.Apply(@Rpar));
        }

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkPivotInClause>
        {
            public override long Key { get { return SparkPivotInClause.uniqueKey; } }
            /// <summary>
            /// The write order here must match the read order in CreateObject; the expression list
            /// writes itself with Serialize and is read back with Sequence.Read rather than
            /// ctx.Read.
            /// </summary>
            protected override void WriteChildren(SparkPivotInClause node, SerializerContext ctx)
            {
                ctx.Write(node.@In);
                ctx.Write(node.@Lpar);
                node.@ExpressionList.Serialize(ctx);
                ctx.Write(node.@Rpar);
            }
            protected override SparkPivotInClause CreateObject(SerializerContext ctx)
            {
                return new SparkPivotInClause((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Only the expression list can be edited; a builder made from an existing node keeps that
        /// node's IN keyword and parentheses through Copy.
        /// </summary>
        public class Builder : CompoundBuilder<SparkPivotInClause>
        {
            public Builder(SparkPivotInClause origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.@expressionList = origin.@ExpressionList;
                }
            }

            public override int TypeId { get { return SparkConstants.PivotInClause; } }

            Sequence<SqlExpr, SqlComma> expressionList;
            SequenceBuilder<SqlExpr, SqlComma> expressionListBuilder;

            /// <summary>
            /// Created on first read from the stored list; the ExpressionList setter drops it, so
            /// the next read starts again from the new value.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> ExpressionListBuilder
            {
                get { return this.expressionListBuilder ?? (this.expressionListBuilder = CreateSequenceBuilder(this.expressionList)); }
            }
            public Sequence<SqlExpr, SqlComma> ExpressionList
            {
                get { return this.@expressionList; }
                set
                {
                    this.@expressionList = value;
                    SetModified();
                    this.expressionListBuilder = null;
                }
            }
            /// <summary>
            /// A list builder's result is preferred over the stored list when one exists. With an
            /// origin the node is a Copy; without one, only the list and Comments go to SparkEmit,
            /// and an ArgumentNullException from there is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override SparkPivotInClause BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(this.expressionListBuilder?.Build() ?? this.@expressionList, this.CopyTrackerToken);
                }
                try
                {
                return SparkEmit.Instance.PivotInClause(this.expressionListBuilder?.Build() ?? this.@expressionList, this.Comments);
                }catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
