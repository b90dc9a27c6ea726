/*
 * Models the WHERE option of a COPY statement as an AST node with two children, a WHERE keyword
 * and a condition expression, both held by the SqlWhereClause base. Nodes come from the validating
 * constructors, the Builder, Copy and Replace, or from the nested Serializer, which writes and
 * reads the two children in the same order. The slot members expose the children by index. The
 * Factory creates error nodes and builders. Every instance constructor reads the shared InitToken,
 * which the static constructor copies from PgLanguageServices.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Pg.Sql.Ast
{
	public class PgCopyWhereClauseOption : SqlWhereClause, IPgCopyOption, IPgCompound, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
	{
		public const string NodeName = "CopyWhereClauseOption";

		/// <summary>
		/// Set once by the static constructor from PgLanguageServices.InitToken and read by each
		/// instance constructor.
		/// </summary>
		private static readonly Nil InitToken;

		static PgCopyWhereClauseOption()
		{
			InitToken = PgLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		internal PgCopyWhereClauseOption(SqlKeyword @where, SqlExpr condition)
			: this(
			MemberValidation(@where, condition) ? @where : null,
			condition,
			0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @where, SqlExpr condition)
		{
			string what =
				@where  == null ? "Where" :
				condition  == null ? "Condition" :
				null;

			if (what != null)
			{
				throw new ArgumentNullException(what, "PgCopyWhereClauseOption must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected PgCopyWhereClauseOption(SqlKeyword @where, SqlExpr condition, int __filler)
			: base(@where, condition, 0)
		{
			object check = InitToken;
		}

		[ExcludeFromCodeCoverage]
		internal PgCopyWhereClauseOption(SqlKeyword @where, SqlExpr condition, ref LocationInfo locationInfo)
			: this(
			ref locationInfo,
			MemberValidation(@where, condition) ? @where : null, condition)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PgCopyWhereClauseOption(ref LocationInfo locationInfo, SqlKeyword @where, SqlExpr condition)
			: base(ref locationInfo, @where, condition)
		{
			object check = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected PgCopyWhereClauseOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			object check = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal PgCopyWhereClauseOption(Sequence<PlainAtom> text)
			: base(text)
		{
			object check = InitToken;
		}

        [ExcludeFromCodeCoverage]
        protected internal PgCopyWhereClauseOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			object check = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected PgCopyWhereClauseOption(PlainAtom node)
			: base(node)
		{
			object check = InitToken;
		}

        [ExcludeFromCodeCoverage]
        protected override int AstType
		{
			get
			{
               return PgConstants.CopyWhereClauseOption;
			}
		}

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is Where and 1 is Condition, matching SlotCount 2; any other index throws.
			if (index == 0) return slot.Fill(Where);
			if (index == 1) return slot.Fill(Condition);
			
			throw new ArgumentException("Index out of bounds");
		}

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
		{
			get { return 2; }
		}

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgCopyWhereClauseOption, Builder>
		{
			protected override PgCopyWhereClauseOption CreateErrorNode(ref LocationInfo location)
			{
				return new PgCopyWhereClauseOption(ref location);
			}

			protected override PgCopyWhereClauseOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgCopyWhereClauseOption(text);
			}

			public override Builder CreateBuilder(PgCopyWhereClauseOption node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PgCopyWhereClauseOption, Builder> Factory
        {
            // Created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public PgCopyWhereClauseOption Copy(SqlExpr condition = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Where is always kept; a null condition argument keeps the current Condition, so
			// Copy() with no arguments gives a node with the same children.
			PgCopyWhereClauseOption copy = PgEmit.Instance.CreateCopyWhereClauseOption(Where, condition ?? Condition);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply, and a new node is emitted from the results.
			return PgEmit.Instance.CreateCopyWhereClauseOption(ctx.Apply(Where), ctx.Apply(Condition));
		}

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
		{
			get { return PgLanguageServices.Instance; }
		}

        private const long uniqueKey = 639276723731637425L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgCopyWhereClauseOption>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Written as Where then Condition; CreateObject reads in that order, so the two
			/// methods must change together.
			/// </summary>
			protected override void WriteChildren(PgCopyWhereClauseOption node, SerializerContext ctx)
			{
				ctx.Write(node.Where);
				ctx.Write(node.Condition);
			}

			protected override PgCopyWhereClauseOption CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, which gives the read order Where,
				// Condition; an entry of the wrong type fails at its cast.
				return new PgCopyWhereClauseOption((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}

			
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgCopyWhereClauseOption>
		{
			/// <summary>
			/// Only the condition is editable. Where comes from Origin when copying, and the
			/// no-origin path passes only condition and comments to PgEmit.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> condition;

			public Builder(PgCopyWhereClauseOption origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.condition.Value = origin.Condition;
				}
			}

			public override int TypeId	
			{
				get { return PgConstants.CopyWhereClauseOption; }
			}

			public SqlExpr Condition
			{
				get { return this.condition.Value; }
				// Null is rejected here with an ArgumentNullException instead of surfacing later
				// in BuildImpl.
				set { this.condition.SetValue(value ?? throw new ArgumentNullException("value", "Condition value can't be null."), this); }
			}

			public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{ return this.GetBuilder(factory, ref this.condition); }

			public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{ this.condition.SetBuilder(builder, this); }
			
			public MemberProxy<SqlExpr> GetConditionSlot()
			{ return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.condition); }

			[ExcludeFromCodeCoverage]
			protected override PgCopyWhereClauseOption BuildImpl()
			{
				// condition starts as the origin's Condition, so an untouched builder yields a
				// copy with the same children plus the copy tracker token.
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.condition.GetValue(), this.CopyTrackerToken);
				}

				try
				{
					return PgEmit.Instance.CopyWhereClauseOption(this.condition.GetValue(), this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					// An ArgumentNullException from PgEmit means a required member was missing and
					// is rethrown as the builder's missing-member exception.
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
	
	
}
