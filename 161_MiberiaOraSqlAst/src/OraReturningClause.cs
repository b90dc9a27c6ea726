/*
 * Represents a RETURNING ... INTO clause as a syntax-tree node with three members: a keyword, a
 * comma-separated expression sequence and an INTO target. Internal constructors reject null
 * members. Protected overloads that take a trailing filler int or a location skip that check, and
 * the error constructors leave the members unset. GetSlot exposes the members in a fixed order,
 * and the nested Serializer writes and reads them in that same order. Changes go through Copy,
 * Replace or the mutable Builder; a Builder that started from an existing node turns back into a
 * node through Copy.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Text;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;


using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	[Category("Statement", true, false)]
	[GrammarElement("RETURNING INTO", true, false)]
	public class OraReturningClause : OraCompound
	{
		/// <summary>
		/// The fields are readonly, so changing a member means producing a new node through Copy,
		/// Replace or Builder.
		/// </summary>
		public readonly OraReturnReturningKeyword Keyword;
		public readonly Sequence<SqlExpr, SqlComma> ExprSequence;
		public readonly SqlInto RetuningIntoClause;
		public const string NodeName = "ReturningClause";

		/// <summary>
		/// MemberValidation runs inside the chained call's argument list, so a null member throws
		/// before the base constructor runs. It only ever returns true, so keyword passes through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraReturningClause(OraReturnReturningKeyword keyword, Sequence<SqlExpr, SqlComma> exprSequence, SqlInto retuningIntoClause) 
			: this((MemberValidation(keyword, exprSequence, retuningIntoClause) ? keyword : null), exprSequence, retuningIntoClause, 0)
		{ 
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraReturnReturningKeyword keyword, Sequence<SqlExpr, SqlComma> exprSequence, SqlInto retuningIntoClause)
		{
			// Checks Keyword, then ExprSequence, then RetuningIntoClause, and reports only the
			// first null one. For example, a null sequence together with a null INTO clause throws
			// with ParamName "ExprSequence".
			var param = keyword == null ? "Keyword" : exprSequence == null ? "ExprSequence" : retuningIntoClause == null ? "RetuningIntoClause" : null;
			if (param != null)
			{
				throw new ArgumentNullException(param, $"{nameof(OraReturningClause)} must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused __filler argument only separates this overload from the validating internal
		/// one. The Serializer calls this overload, so deserialized nodes are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraReturningClause(OraReturnReturningKeyword keyword, Sequence<SqlExpr, SqlComma> exprSequence, SqlInto retuningIntoClause, int __filler) 
			: base(0)
		{
			this.Keyword = keyword; ;
			this.ExprSequence = exprSequence;
			this.RetuningIntoClause = retuningIntoClause; ;
		}

		[ExcludeFromCodeCoverage]
		internal OraReturningClause(OraReturnReturningKeyword keyword, Sequence<SqlExpr, SqlComma> exprSequence, SqlInto retuningIntoClause, ref LocationInfo locationInfo) 
			: this(ref locationInfo, (MemberValidation(keyword, exprSequence, retuningIntoClause) ? keyword : null), exprSequence, retuningIntoClause)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraReturningClause(ref LocationInfo locationInfo, OraReturnReturningKeyword keyword, Sequence<SqlExpr, SqlComma> exprSequence, SqlInto retuningIntoClause) 
			: base(ref locationInfo, false)
		{
			this.Keyword = keyword; ;
			this.ExprSequence = exprSequence;
			this.RetuningIntoClause = retuningIntoClause; ;
		}

		[ExcludeFromCodeCoverage]
		protected OraReturningClause(ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// NodeFactory.CreateErrorNode calls these error-node constructors, which leave all three
		/// members null, so code reading an error node must not assume the members are set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraReturningClause(Sequence<PlainAtom> text) 
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraReturningClause(ref LocationInfo locationInfo) 
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraReturningClause(PlainAtom node) 
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType  { get { return OraConstants.ReturningClause; } }
		/// <summary>
		/// Exposes children by position for generic traversal: 0 is the keyword (cast to Atom to
		/// select that Fill overload), 1 is the expression sequence, which fills the slot itself,
		/// and 2 is the INTO clause. SlotCount must stay 3 to match, and any other index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill((Atom)Keyword);
				case 1: return ExprSequence.Fill(ref slot);
				case 2: return slot.Fill(RetuningIntoClause);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		[ExcludeFromCodeCoverage]
		public new static Zenletia.Common.AST.Factory<OraReturningClause, Builder> Factory 
		{ 
			// The factory is created on first access and cached in the static factory field.
			get { return factory ?? (factory = new NodeFactory()); } 
		}

		[ExcludeFromCodeCoverage]
		public OraReturningClause Copy(OraReturnReturningKeyword keyword = null, Sequence<SqlExpr, SqlComma> exprSequence = null, SqlInto retuningIntoClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Casting keyword to object compares by reference, bypassing any == overload. A null
			// argument keeps the current member, so Copy can replace members but never clear them.
			var result = OraEmit.Instance.CreateReturningClause(((object)keyword == null ? Keyword : keyword), exprSequence ?? this.ExprSequence, retuningIntoClause ?? this.RetuningIntoClause);
			// Links the new node to this one through the optional tracker token source.
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Passes each member through the replacer context in slot order and rebuilds the node from
		/// the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateReturningClause(ctx.Apply(Keyword), ctx.Apply(ExprSequence), ctx.Apply(RetuningIntoClause));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraReturningClause, Builder>
		{
			protected override OraReturningClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraReturningClause(ref location);
			}

			protected override OraReturningClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraReturningClause(text);
			}

			public override Builder CreateBuilder(OraReturningClause node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// This value is returned as the Serializer's Key.
		/// </summary>
		const long uniqueKey = 639276723780643324L;
		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraReturningClause>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// Writes the keyword, then the sequence, then the INTO clause. CreateObject reads them
			/// back in exactly this order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(OraReturningClause node, SerializerContext ctx)
			{
				ctx.Write(node.Keyword);
				node.ExprSequence.Serialize(ctx);
				ctx.Write(node.RetuningIntoClause);
			}

			protected override OraReturningClause CreateObject(SerializerContext ctx)
				=> new OraReturningClause((OraReturnReturningKeyword)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlInto)ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraReturningClause>
		{
			private OraReturnReturningKeyword keyword;
			private Sequence<SqlExpr, SqlComma> exprSequence;
			private SequenceBuilder<SqlExpr, SqlComma> exprSequenceBuilder;
			/// <summary>
			/// Holds either a finished SqlInto value or a child builder for it, and BuildImpl
			/// prefers the builder's output.
			/// </summary>
			private Member<SqlInto> retuningIntoClause;
			public Builder(OraReturningClause origin = null) : base(origin)
			{
				// Starting from an existing node seeds all three members, so any member left unset
				// keeps the origin's value.
				if (origin != null)
				{
					this.keyword = origin.Keyword;
					this.exprSequence = origin.ExprSequence;
					this.retuningIntoClause.Value = origin.RetuningIntoClause;
				}
			}
				
			public override int TypeId => OraConstants.ReturningClause;
			public OraReturnReturningKeyword Keyword
			{
				get { return this.keyword; }
				set
				{
					// Null is accepted only when an origin exists, because BuildImpl then calls
					// Copy, which treats a null keyword as keeping the origin's keyword.
					if (this.Origin == null &&  value == null)
					{
						throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
					}
					this.keyword = value;
					this.SetModified();
				}
			}

			public SequenceBuilder<SqlExpr, SqlComma> ExprSequenceBuilder
			{ 
				get
				{
					// The builder is created lazily from the current sequence; once it exists,
					// BuildImpl uses its result instead of the exprSequence field.
					return this.exprSequenceBuilder ?? (this.exprSequenceBuilder =
						base.CreateSequenceBuilder(this.exprSequence));
				}
			}

			public Sequence<SqlExpr, SqlComma> ExprSequence
			{
				get { return exprSequence; }
				set 
				{
						this.exprSequence = value; 
						this.SetModified();
						// Drops any cached sequence builder so that its old output does not
						// override the sequence just assigned when the node is built.
						this.exprSequenceBuilder = null;
				}
			}

			public SqlInto RetuningIntoClause
			{
				get { return retuningIntoClause.Value; }
				set 
				{
					// Unlike the Keyword setter, this one rejects null even when an origin exists.
					retuningIntoClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RetuningIntoClause value can't be null."), this);
				}
			}

			public TBuilder GetRetuningIntoClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:SqlInto where TBuilder:BaseBuilder, IAstBuilder<TNode>
			{
				return base.GetBuilder(factory, ref this.retuningIntoClause);
			}

			public SqlInto.Builder GetRetuningIntoClauseBuilder()
			{
				return GetRetuningIntoClauseBuilder<SqlInto, SqlInto.Builder>(SqlInto.Factory);
			}

			public void SetRetuningIntoClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlInto
			{
				this.retuningIntoClause.SetBuilder(builder, this);
			}

			public MemberProxy<SqlInto> GetRetuningIntoClauseSlot()
			{
				// The proxy reads and writes this builder's retuningIntoClause field by reference.
				return CreateMemberProxy<Builder, SqlInto>(this, builder => ref builder.retuningIntoClause);
			}
			protected override OraReturningClause BuildImpl()
			{
				// With an origin, Copy merges the pending members into a new node, and a pending
				// child builder's output wins over a stored value.
				if (base.Origin != null)
				{
					return base.Origin.Copy(
						keyword, 
						exprSequenceBuilder?.Build() ?? this.exprSequence, 
						retuningIntoClause.Builder?.Build() ?? this.retuningIntoClause.Value, 
						CopyTrackerToken);
				}
				// Without an origin, any ArgumentNullException raised while creating the node is
				// rethrown as the exception from GetMissingMemberException.
				try
				{
					return OraEmit.Instance.ReturningClause(
						this.keyword, 
						exprSequenceBuilder?.Build() ?? this.exprSequence, 
						retuningIntoClause.Builder?.Build() ?? this.retuningIntoClause.Value);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
