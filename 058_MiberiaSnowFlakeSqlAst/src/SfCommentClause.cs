namespace Miberia.SnowFlake.Sql.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;

	/// <summary>
	/// Node for a COMMENT clause; the interfaces let it appear as an option of stages, tables,
	/// schemas, columns, routines and tasks.
	/// </summary>
	public class SfCommentClause : SfCompound, ISfStageOption, ISqlCreateTableOption,
		ISqlCreateTableProperty, ISqlRoutineCharacteristic, ISqlCreateSchemaOption,
		ISfAlterColumnOption, ISqlColumnDefinitionOption, ISfCreateTaskOption, ISqlViewSpecification
	{
		public readonly SfKeyword Comment;
		/// <summary>
		/// The assignment operator is optional, so both the form with an operator and the one
		/// without it can be kept.
		/// </summary>
		public readonly Option<SqlOperator> Assign;
		public readonly SqlLiteralExpr Literal;

		public const string NodeName = @"CommentClause";

		/// <summary>
		/// Identifies this node type in the serialized stream; changing it means earlier data can
		/// no longer be read back as this node.
		/// </summary>
		private const long uniqueKey = 639276724022645735L;

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfCommentClause>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void	WriteChildren(SfCommentClause node, SerializerContext ctx)
			{
				ctx.Write<SfKeyword>(node.Comment);
				// The optional operator serializes itself, so an empty value still takes its place
				// in the stream and reading stays aligned.
				node.Assign.Serialize(ctx);
				ctx.Write<SqlLiteralExpr>(node.Literal);
			}

			protected override SfCommentClause CreateObject(SerializerContext ctx)
			{
				var __arg0 = (SfKeyword)ctx.Read();
				// Must mirror the Serialize call above, reading an empty option as well as a
				// present one.
				var __arg1 = Option<SqlOperator>.Read(ctx);
				var __arg2 = (SqlLiteralExpr)ctx.Read();
				return new SfCommentClause(__arg0,__arg1,__arg2,default(int));
			}
		}

		private static NodeFactory factory;
		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] internal SfCommentClause(SfKeyword comment, Option<SqlOperator> assign, SqlLiteralExpr literal)
			: this((MemberValidation((comment), (literal)) && false || (comment == null || (literal == null))) ? comment : comment, assign, literal, default(int))
		{}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] static bool MemberValidation(SfKeyword comment, SqlLiteralExpr literal)
		{
			// Only Comment and Literal are checked; Assign is an Option and may be empty.
			string nullMemberName = null ?? (comment == null ? @"Comment" : literal == null ? @"Literal" : null);
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, @"SfCommentClause must not contain null members.");
			// Returning true lets validation run inside the constructor initializer; the condition
			// always yields comment unchanged and only the throw matters.
			return true;
		}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected SfCommentClause(SfKeyword comment, Option<SqlOperator> assign, SqlLiteralExpr literal, int __filler)
			: base(default(int))
		{
			this.Comment = comment;
			this.Assign = assign;
			this.Literal = literal;
		}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] internal SfCommentClause(SfKeyword comment, Option<SqlOperator> assign, SqlLiteralExpr literal, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation((comment), (literal)) && false || (comment == null || (literal == null))) ? comment : comment, assign, literal)
		{}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected SfCommentClause(ref LocationInfo locationInfo, SfKeyword comment, Option<SqlOperator> assign, SqlLiteralExpr literal)
			: base(ref locationInfo, false)
		{
			this.Comment = comment;
			this.Assign = assign;
			this.Literal = literal;
		}
		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected SfCommentClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected internal SfCommentClause(Sequence<PlainAtom> text)
			: base(text) {}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected internal SfCommentClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected SfCommentClause(PlainAtom node)
			: base(node) {}

		/// <summary>
		/// Get the priority of the output in the sentence where the option is contained
		/// </summary>
		/// <returns>The Outout Priority</returns>
		public OptionPriority GetOutputPriority()
		{
			// Medium priority decides where this clause is placed among the other options when the
			// owning statement is written.
			return OptionPriority.Medium;
		}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected override int AstType { get { return SfConstants.CommentClause; } }

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) /* 0-base */
			{
				case 0/* Comment */: return slot.Fill(this.Comment);
				// The Option fills the slot itself, so an empty operator still counts as slot 1
				// and SlotCount stays 3.
				case 1/* Assign */: return this.Assign.Fill(ref slot);
				case 2/* Literal */: return slot.Fill(this.Literal);
			}
			throw new ArgumentException(@"Index out of bounds");
		}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected override int SlotCount { get { return 3; } }

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] public static Factory<SfCommentClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] public SfCommentClause Copy(bool? assign = null, SqlLiteralExpr literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// assign null keeps the current operator, true sets an equals operator, false removes
			// it; a null literal keeps the current one.
			var result = SfEmit.Instance.CreateCommentClause(
				this.Comment
				,assign == null ? this.Assign : ((bool)  assign ? (Option<SqlOperator>)(SqlOperator)global::Miberia.AnsiSql.AST.Operator.Equal : (Option<SqlOperator>)Option.Empty)
				,literal ?? this.Literal
			);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer also receives the optional operator, so it can change or keep an empty
			// one.
			return SfEmit.Instance.CreateCommentClause(
				ctx.Apply(this.Comment),
				ctx.Apply(this.Assign),
				ctx.Apply(this.Literal)
			);
		}
		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage]private class NodeFactory : Factory<SfCommentClause, Builder>
		{
			protected override SfCommentClause CreateErrorNode(ref LocationInfo location)
			{
				return new SfCommentClause(ref location);
			}

			protected override SfCommentClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SfCommentClause(text);
			}

			public override Builder CreateBuilder(SfCommentClause node) { return new Builder(node); }
		}

		/// <summary>ExcludeFromCodeCoverage</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SfCommentClause>
		{
			/// <summary>
			/// Three states: null leaves the operator as it is, true asks for an equals sign, false
			/// asks for none.
			/// </summary>
			private bool? assign;
			private BaseBuilder.Member<SqlLiteralExpr> literal;
			public Builder(SfCommentClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Left null when the origin has no operator, so a copy keeps the origin's
					// empty operator.
					if (origin.Assign.HasValue) this.assign = origin.Assign.HasValue;
					this.literal.Value = origin.Literal;
				}
			}

			public override int TypeId{
				get { return SfConstants.CommentClause; }
			}
			#pragma warning disable 0169
			/// <summary>
			/// Represents the optional property 'Assign' of a AST node builder.
			/// </summary>
			public bool? Assign
			{
				get { return this.assign; }
				// Marks the builder modified so the change is applied even though the value is not
				// a tracked member.
				set { this.assign = value; SetModified(); }
			}

			/// <summary>
			/// Represents the complex property 'Literal' of a AST node builder
			/// </summary>
			/// <exception cref="System.ArgumentNullException">
			/// Thrown on set when its argument is null.
			/// </exception>
			public SqlLiteralExpr Literal{
				get { return literal.Value; }
				// Null is rejected here so a missing literal shows up at the assignment rather
				// than at build time.
				set { literal.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Literal value can't be null."), this); }
			}

			/// <summary>
			/// Returns the builder of the value of the complex property 'Literal' of the AST node.
			/// If the node still have no value for that property it creates and sets a new builder with the given factory. 
			/// </summary>
			public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.literal);
			}

			/// <summary>
			/// Sets the value of the complex property 'Literal' of the AST node with the given builder.
			/// </summary>
			/// <exception cref="System.ArgumentNullException">
			/// Thrown when the given builder is null.
			/// </exception>
			public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlLiteralExpr
			{
				this.literal.SetBuilder(builder, this);
			}

			/// <summary>
			/// Returns an accessor to the property 'Literal' of the AST node.
			/// Useful for transformations that need to reference a property before the builder has a value for it.
			/// </summary>
			public MemberProxy<SqlLiteralExpr> GetLiteralSlot()
			{
				return CreateMemberProxy(this, (__this)=>ref __this.literal);
			}
			#pragma warning restore 0169

			protected override SfCommentClause BuildImpl()
			{
				// With an origin the build is a copy, which keeps the keyword and the origin's
				// tracking link.
				if (this.Origin != null)
					return this.Origin.Copy(
						this.assign,
						this.literal.GetValue(),
						this.CopyTrackerToken
					);
				try
				{
					// Without an origin SfEmit supplies the keyword, and assign decides whether an
					// operator is emitted.
					return SfEmit.Instance.CommentClause(
						this.literal.GetValue(),
						this.assign,
						Comments
					);
				}
				catch (ArgumentNullException e)
				{
					// Turns the null argument from SfEmit into an error that names the member the
					// builder is missing.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
