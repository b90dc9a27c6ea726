/*
 * Immutable syntax node for PARTITION ( expr, ... ) with four required children: the keyword, a
 * left parenthesis, a comma-separated expression sequence and a right parenthesis. Internal
 * constructors reject any null child, then chain to protected constructors that only assign
 * fields. The Serializer uses the unvalidated __filler overload. Only Expr can be changed through
 * Copy or the Builder; the keyword and parentheses are always taken from the existing node, or
 * left to SparkEmit.Instance.PartitionClause when building from scratch.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	using System;
	using System.Collections.Immutable;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Design;
	using System.ComponentModel.Composition;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	
	using System.ComponentModel.Composition.Hosting;
	using System;
	using Snowflake.CodeModeling.Spark.Sql.AST;
	using Miberia.Assessment.AssessmentMode.Model;
	using Miberia.Assessment.AssessmentMode.Attributes;
	using Zenletia.Common.AST;
	[Category("DDL Content", true, false)]
	[GrammarElement("PARTITION", true, false)]
    public class SparkPartitionClause
        : SparkCompound
    {
        
        public readonly SqlKeyword Partition;
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Expressions are interleaved with comma punctuators; the member itself must be non-null.
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> Expr;
        public readonly SqlPunctuator Rpar;
        
        public const string NodeName = "PartitionClause";

        /// <summary>
        /// Returned as Key by the nested Serializer to tag this node type.
        /// </summary>
        private const long uniqueKey = 638352137443610206L;

        /// <summary>
        /// Validation runs inside the constructor initializer, so a null child throws before any
        /// field is set. The trailing 0 selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkPartitionClause (SqlKeyword @partition, SqlPunctuator @lpar, Sequence<SqlExpr, SqlComma> @expr, SqlPunctuator @rpar)
            :this(MemberValidation(@partition, @lpar, @expr, @rpar) ? @partition : null, @lpar, @expr, @rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (SqlKeyword @partition, SqlPunctuator @lpar, Sequence<SqlExpr, SqlComma> @expr, SqlPunctuator @rpar)		
        {
        	// Members are checked in syntax order and the first null one is named. For example,
        	// with both Lpar and Rpar null, the exception names "Lpar".
        	string memberName = @partition == null ? "Partition" : @lpar == null ? "Lpar" : @expr == null ? "Expr" : @rpar == null ? "Rpar" : null;
        	if (memberName != null)
        	{
                throw new System.ArgumentNullException(memberName, "SparkPartitionClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// __filler only separates this overload from the validating internal one; it assigns
        /// fields without checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkPartitionClause (SqlKeyword @partition, SqlPunctuator @lpar, Sequence<SqlExpr, SqlComma> @expr, SqlPunctuator @rpar, int __filler)
            :base(0)
        {
            this.Partition = @partition;
            this.Lpar = @lpar;
            this.Expr = @expr;
            this.Rpar = @rpar;
        }

        /// <summary>
        /// Same validation, but keeps the location by moving the ref LocationInfo to the front of
        /// the protected overload's arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkPartitionClause (SqlKeyword @partition, SqlPunctuator @lpar, Sequence<SqlExpr, SqlComma> @expr, SqlPunctuator @rpar, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(@partition, @lpar, @expr, @rpar) ? @partition : null, @lpar, @expr, @rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkPartitionClause (ref LocationInfo locationInfo, SqlKeyword @partition, SqlPunctuator @lpar, Sequence<SqlExpr, SqlComma> @expr, SqlPunctuator @rpar)
            :base(ref locationInfo, false)
        {
            this.Partition = @partition;
            this.Lpar = @lpar;
            this.Expr = @expr;
            this.Rpar = @rpar;
        }

        [ExcludeFromCodeCoverage]
        protected SparkPartitionClause (ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SparkPartitionClause (Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes true as the base's error flag; Factory1119 uses this constructor for error nodes
        /// at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkPartitionClause (ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkPartitionClause (PlainAtom node)
            : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SparkConstants.PartitionClause;
            }
        }


        /// <summary>
        /// Slots follow the syntax order, and indices outside 0 to 3 throw. SlotCount must match
        /// the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Partition);
                case 1: return slot.Fill(this.Lpar);
                // The sequence fills the slot itself, since it holds several expressions and
                // commas rather than a single node.
                case 2: return this.Expr.Fill(ref slot);
                case 3: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }


        #region Factory
        /// <summary>
        /// Created on first access of Factory and then reused.
        /// </summary>
        private static Factory<SparkPartitionClause, Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SparkPartitionClause, Builder> Factory
        {
            get { return factory ?? (factory = new Factory1119()); }
        }

        /// <summary>
        /// Only the expressions can be replaced. Because of the ?? operator, passing null keeps the
        /// current Expr, so null cannot clear it. Partition, Lpar and Rpar are reused from this
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkPartitionClause Copy(Sequence<SqlExpr, SqlComma> @expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SparkEmit.Instance.CreatePartitionClause(this.Partition, this.Lpar, expr ?? this.Expr, this.Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through ctx.Apply in slot order, and the clause is rebuilt from
            // the results.
            return SparkEmit.Instance.CreatePartitionClause(ctx.Apply(this.Partition), ctx.Apply(this.Lpar), ctx.Apply(this.Expr), ctx.Apply(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        class Factory1119 : Factory<SparkPartitionClause, Builder>
        {
            protected override SparkPartitionClause CreateErrorNode(ref LocationInfo location)
            {
                return new SparkPartitionClause(ref location);
            }

            protected override SparkPartitionClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkPartitionClause(text);
            }

            public override Builder CreateBuilder(SparkPartitionClause node)
            {
                return new Builder(node);
            }
        } // class Factory
        #endregion Factory
        
        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkPartitionClause>
        {
            public override long Key
            {
                get
                {
                    return SparkPartitionClause.uniqueKey;
                }
            }

            protected override void WriteChildren(SparkPartitionClause node, SerializerContext ctx)
            {
                // The write order must match CreateObject's read order: Partition, Lpar, Expr,
                // Rpar.
                ctx.Write(node.Partition);
                ctx.Write(node.Lpar);
                // The sequence is written through SequenceExt, matching Sequence.Read in
                // CreateObject.
                Zenletia.Common.AST.SequenceExt.Serialize(node.Expr, ctx);
                ctx.Write(node.Rpar);
            }

            protected override SparkPartitionClause CreateObject(SerializerContext ctx)
            {
                // Uses the __filler overload, so deserialized children are assigned without the
                // null checks.
                return new SparkPartitionClause((SqlKeyword) ctx.Read(), (SqlPunctuator) ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlPunctuator) ctx.Read(), 0);
            }
        } // class Serializer
        #endregion Serializer

        #region Builder
        [ExcludeFromCodeCoverage]
        public new class Builder
            : Zenletia.Common.AST.CompoundBuilder<SparkPartitionClause>
        {

            public Builder(SparkPartitionClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the builder with the origin's expressions, so an unchanged builder
                    // reproduces them.
                    this.expr = origin.Expr;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SparkConstants.PartitionClause;
                }
            }

            #region Expr
            private Sequence<SqlExpr, SqlComma> expr;
            /// <summary>
            /// Created lazily from expr by ExprBuilder. Once it exists, BuildImpl uses its result
            /// instead of expr.
            /// </summary>
            private SequenceBuilder<SqlExpr, SqlComma> exprBuilder;

            public SequenceBuilder<SqlExpr, SqlComma> ExprBuilder
            {
                get
                {
                    // The sequence builder starts from the current expr, so edits apply on top of
                    // the existing items.
                    return this.exprBuilder ?? (this.exprBuilder = base.CreateSequenceBuilder(this.expr));
                }
            }

            public Sequence<SqlExpr, SqlComma> Expr
            {
                get
                {
                    return this.expr;
                }
                set
                {
                    this.expr = value;
                    this.SetModified();
                    // Drops any earlier sequence builder so its result cannot override the value
                    // just assigned.
                    this.exprBuilder = null;
                }
            }
            #endregion Expr

            protected override SparkPartitionClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, a null expr and no sequence builder fall back through Copy's
                    // ?? to the origin's Expr.
                    return this.Origin.Copy(@expr: this.exprBuilder != null ? this.exprBuilder.Build() : this.expr, trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, SparkEmit supplies the keyword and parentheses and
                    // attaches this builder's comments.
                    return SparkEmit.Instance.PartitionClause (@expr: this.exprBuilder != null ? this.exprBuilder.Build() : this.expr, comments: this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException from construction is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        #endregion Builder
    } // SparkPartitionClause
} // Snowflake.CodeModeling.Spark.Sql.AST
