/*
 * Represents a parenthesised, comma-separated list of SQL expressions as an immutable tree node
 * with three children: the opening punctuator, the expression sequence and the closing punctuator.
 * The internal constructors check all three children and then hand them to protected constructors
 * that store them. The other constructors build error nodes from a location, raw text or a plain
 * atom. GetSlot and SlotCount expose the children by index in source order, and the nested
 * Serializer writes and reads them in that same order. Copy, Replace and the nested Builder each
 * make a new node through TdEmit instead of changing this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast
{
	public class  TdExpressionSequence : TdCompound
	{
		public readonly SqlPunctuator Lpar;
		public readonly Sequence<SqlExpr, SqlComma> Expressions;
		public readonly SqlPunctuator Rpar;
		public new const string NodeName = "ExpressionSequence";

		private static NodeFactory factory;

		/// <summary>
		/// MemberValidation throws before any field is stored, so its true result only lets lpar
		/// pass through to the storing constructor; the trailing 0 just selects that overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdExpressionSequence(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expressions, SqlPunctuator rpar) : this(MemberValidation(lpar, expressions, rpar) ? lpar : null, expressions, rpar, 0)
		{

		}

		/// <summary>
		/// Checks the children in source order and reports the first null one, so when lpar and
		/// rpar are both null the exception names Lpar, not Rpar.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expressions,SqlPunctuator rpar)
		{
			var memberName = lpar == null ? nameof(Lpar) : (expressions == null ? nameof(Expressions) : (rpar == null ? nameof(Rpar) : null));
			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, "TdExpressionSequence must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// Stores the children without checking them; the deserializer calls this constructor
		/// directly, so nodes read back are not checked again.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdExpressionSequence(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expressions, SqlPunctuator rpar, int __filler) : base(0)
		{
			this.Lpar = lpar;
            this.Expressions = expressions;
            this.Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		internal TdExpressionSequence(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expressions, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, expressions, rpar) ? lpar : null, expressions, rpar)
		{

		}

		[ExcludeFromCodeCoverage]
		protected TdExpressionSequence(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> expressions, SqlPunctuator rpar) : base(ref locationInfo, false)
		{
			this.Lpar = lpar;
            this.Expressions = expressions;
            this.Rpar = rpar;
		}

		/// <summary>
		/// This constructor and the next three leave Lpar, Expressions and Rpar null; NodeFactory
		/// uses the text and location ones to build error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdExpressionSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{

		}

		[ExcludeFromCodeCoverage]
		protected internal TdExpressionSequence(Sequence<PlainAtom> text) : base(text)
		{

		}

		[ExcludeFromCodeCoverage]
		protected internal TdExpressionSequence(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{

		}

		[ExcludeFromCodeCoverage]
		protected TdExpressionSequence(PlainAtom node) : base(node)
		{

		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.ExpressionSequence; } }

		/// <summary>
		/// Indexes 0 and 2 fill the slot with a punctuator, index 1 lets the sequence fill the slot
		/// itself, and any other index, such as 3, throws, matching a SlotCount of 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0 : return slot.Fill(this.Lpar);
				case 1 : return this.Expressions.Fill(ref slot);
				case 2 : return slot.Fill(this.Rpar);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		public static new Factory<TdExpressionSequence, Builder> Factory
		{
			get { return TdExpressionSequence.factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Only the expressions can be swapped; Lpar and Rpar carry over unchanged, and a null
		/// argument keeps the current expressions.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdExpressionSequence Copy(Sequence<SqlExpr, SqlComma> expressions = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = TdEmit.Instance.CreateExpressionSequence(Lpar, expressions ?? Expressions, Rpar);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateExpressionSequence(ctx.Apply(this.Lpar), ctx.Apply(this.Expressions), ctx.Apply(this.Rpar));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdExpressionSequence, Builder>
		{
			protected override TdExpressionSequence CreateErrorNode(ref LocationInfo location)
			{
				return new TdExpressionSequence(ref location);
			}

			protected override TdExpressionSequence CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdExpressionSequence(text);
			}

			public override Builder CreateBuilder(TdExpressionSequence node)
			{
				return new Builder(node);
			}
		}



		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdExpressionSequence>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order here must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(TdExpressionSequence node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				SequenceExt.Serialize(node.Expressions, ctx);
				ctx.Write(node.Rpar);
			}

			protected override TdExpressionSequence CreateObject(SerializerContext ctx)
			{
				return new TdExpressionSequence((SqlPunctuator)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		private const long uniqueKey = 639276723623899635L;

		/// <summary>
		/// Only the expression list can be edited; with an origin the parentheses come from that
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdExpressionSequence>
		{
			private Sequence<SqlExpr, SqlComma> expressions;
			private SequenceBuilder<SqlExpr, SqlComma> expressionsBuilder;
			public Builder(TdExpressionSequence origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.expressions = origin.Expressions;
				}
			}

			public override int TypeId { get { return TdConstants.ExpressionSequence; } }
			/// <summary>
			/// Created from the current expressions the first time it is read, then reused.
			/// </summary>
			public SequenceBuilder<SqlExpr, SqlComma> ExpressionsBuilder { get { return this.expressionsBuilder ?? (this.expressionsBuilder = this.CreateSequenceBuilder(this.expressions)); } }
			/// <summary>
			/// Setting a new list drops any builder made from the old one, so BuildImpl uses the
			/// assigned value instead of that builder's output.
			/// </summary>
			public Sequence<SqlExpr, SqlComma> Expressions { get { return this.expressions; } set { expressions = value; SetModified(); this.expressionsBuilder = null; } }

			/// <summary>
			/// A pending expressions builder takes precedence over the plain field. With an origin
			/// the result is a Copy that keeps its parentheses. Without one, TdEmit gets only the
			/// expressions and the builder's comments. A missing member then surfaces through
			/// GetMissingMemberException instead of as the raw ArgumentNullException.
			/// </summary>
			protected override TdExpressionSequence BuildImpl()
			{
				if (Origin != null)
				{
					return this.Origin.Copy(this.expressionsBuilder?.Build() ?? this.expressions, this.CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.ExpressionSequence(this.expressionsBuilder?.Build() ?? this.expressions, this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
