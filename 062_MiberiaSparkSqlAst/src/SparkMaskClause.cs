/*
 * Models a MASK column option as a syntax-tree node with three children: the keyword, a name, and
 * an optional USING-columns part, all held in readonly fields. The internal constructors check
 * that Mask and Literal are not null, then pass to protected constructors that only assign fields.
 * The error-node constructors leave every field unset. GetSlot and SlotCount expose the children
 * at fixed indexes 0 to 2 for generic traversal, and the Serializer writes them in the same order.
 * Builder keeps Literal and SparkUsingColumns editable and produces either a copy of an origin
 * node or a new node from SparkEmit.Instance.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;



namespace Miberia.Spark.Sql.Ast
{
    [CategoryAttribute("DDL Content", true, false)]
    [GrammarElementAttribute("MASK", true, false)]
    public class SparkMaskClause: SparkCompound,Miberia.AnsiSql.AST.ISqlColumnDefinitionOption, Miberia.AnsiSql.AST.ISqlCompound,ISqlOrderSensitiveOption
    {
	public const string NodeName = "MaskClause";
		
		public readonly SparkKeyword Mask;
		public readonly SqlName Literal;
		public readonly Option<SparkUsingColumns> SparkUsingColumns;
		
		[ExcludeFromCodeCoverage]
		internal SparkMaskClause(SparkKeyword mask, SqlName literal, Option<SparkUsingColumns> sparkUsingColumns)
			: this(MemberValidation(mask, literal) ? mask : null, literal, sparkUsingColumns, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SparkKeyword mask, SqlName literal)
		{
			// Only the first null member is reported, so when both are null the exception names
			// "Mask". SparkUsingColumns is an Option and is not checked.
			var nullMember = mask == null
				? "Mask"
				: literal == null
				? "Literal"
				: null;

			if (nullMember != null) throw new ArgumentNullException(nullMember, "SparkMaskClause must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SparkMaskClause(SparkKeyword mask, SqlName literal, Option<SparkUsingColumns> sparkUsingColumns, int __filler)
			: base(0)
		{
			this.Mask = mask;
			this.Literal = literal;
			this.SparkUsingColumns = sparkUsingColumns;
		}

		[ExcludeFromCodeCoverage]
		internal SparkMaskClause(SparkKeyword mask, SqlName literal, Option<SparkUsingColumns> sparkUsingColumns, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(mask, literal) ? mask : null, literal, sparkUsingColumns)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkMaskClause(ref LocationInfo locationInfo, SparkKeyword mask, SqlName literal, Option<SparkUsingColumns> sparkUsingColumns)
			: base(ref locationInfo, false)
		{
			this.Mask = mask;
			this.Literal = literal;
			this.SparkUsingColumns = sparkUsingColumns;
		}

		[ExcludeFromCodeCoverage]
		protected SparkMaskClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkMaskClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkMaskClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkMaskClause(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SparkConstants.MaskClause; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order is 0 Mask, 1 Literal, 2 SparkUsingColumns. It must agree with SlotCount 3
			// and with the serializer's write order. An absent Option fills its own slot through
			// Option.Fill.
			switch (index)
			{
				case 0: return slot.Fill((Atom)this.Mask);
				case 1: return slot.Fill(this.Literal);
				case 2: return this.SparkUsingColumns.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkMaskClause, SparkMaskClause.Builder>
		{
			protected override SparkMaskClause CreateErrorNode(ref LocationInfo location)
			{
				return new SparkMaskClause(ref location);
			}

			protected override SparkMaskClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkMaskClause(text);
			}

			public override SparkMaskClause.Builder CreateBuilder(SparkMaskClause node)
			{
				return new SparkMaskClause.Builder(node);
			}
		}

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SparkMaskClause, SparkMaskClause.Builder> Factory
		{
			// The factory is created on first access and then reused.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public SparkMaskClause Copy(SqlName literal = null, Option<SparkUsingColumns>? sparkUsingColumns = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Mask cannot be changed through Copy. A null literal keeps the current one. The
			// nullable Option separates "not given" (null, keep current) from a supplied Option,
			// so passing an empty Option clears the USING part.
			var newNode = SparkEmit.Instance.CreateMaskClause(this.Mask, literal ?? this.Literal, sparkUsingColumns.HasValue ? sparkUsingColumns.Value : this.SparkUsingColumns);
			this.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the replacer context, and a new node is emitted from
			// the results.
			return SparkEmit.Instance.CreateMaskClause(ctx.Apply<SparkKeyword>(this.Mask), ctx.Apply<SqlName>(this.Literal), ctx.Apply<SparkUsingColumns>(this.SparkUsingColumns));
		}

		/// <summary>
		/// Returned as Serializer.Key to identify this node type's serialized records.
		/// </summary>
		private const long uniqueKey = 639276723765285937L;

		[Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<SparkMaskClause>
		{
			public override long Key { get { return SparkMaskClause.uniqueKey; } }
			protected override void WriteChildren(SparkMaskClause node, SerializerContext ctx)
			{
				// The order must match CreateObject's reads: keyword, name, then the Option.
				ctx.Write(node.Mask);
				ctx.Write(node.Literal);
				node.SparkUsingColumns.Serialize(ctx);
			}

			protected override SparkMaskClause CreateObject(SerializerContext ctx)
			{
				return new SparkMaskClause(
					(SparkKeyword)ctx.Read(),
					(SqlName)ctx.Read(), 
					Option<SparkUsingColumns>.Read(ctx), 
					0);
			}
		}

		/// <summary>
		/// Mask has no builder member, so the keyword comes either from the origin node through
		/// Copy or from SparkEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkMaskClause>
        {
            private Member<SqlName> literal;
            private Member<SparkUsingColumns> sparkUsingColumns;
            public Builder(SparkMaskClause origin = null) : base(origin)
            {
	            if (origin != null)
	            {
		            this.literal.Value = origin.Literal;
		            // The columns member is filled only when the origin actually has a USING part,
		            // so an empty Option leaves it unset.
		            if (origin.SparkUsingColumns.HasValue) this.sparkUsingColumns.Value = origin.SparkUsingColumns.Value;
	            }
            }
            
            public override int TypeId { get { return SparkConstants.MaskClause; } }

		    public SqlName Literal
		    {
				get
				{
					return this.literal.Value;
				}
				set
				{
					this.literal.SetValue((value ?? throw new ArgumentNullException("value", "Literal value can't be null.")), this);
				}
		    }

			public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				 where TNode: SqlName
				 where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.literal);
			}

			public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder)
				 where TNode: SqlName
			{
				this.literal.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetLiteralSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.literal);
			}

		    public SparkUsingColumns SparkUsingColumns
		    {
				get
				{
					return this.sparkUsingColumns.Value;
				}
				set
				{
					// Unlike Literal, this setter has no null check.
					this.sparkUsingColumns.SetValue(value, this);
				}
		    }

			public TBuilder GetSparkUsingColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				 where TNode: SparkUsingColumns
				 where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.sparkUsingColumns);
			}

			public SparkUsingColumns.Builder GetSparkUsingColumnsBuilder()
			{
				return this.GetSparkUsingColumnsBuilder(SparkUsingColumns.Factory);
			}

			public void SetSparkUsingColumnsBuilder<TNode>(IAstBuilder<TNode> builder)
				 where TNode: SparkUsingColumns
			{
				this.sparkUsingColumns.SetBuilder(builder, this);
			}

			public MemberProxy<SparkUsingColumns> GetSparkUsingColumnsSlot()
			{
				return CreateMemberProxy(this, (builder) => ref builder.sparkUsingColumns);
			}
            
            protected override SparkMaskClause BuildImpl()
            {
                // A pending child builder wins over a stored value. The result is always wrapped
                // in an Option, so Copy replaces the origin's USING part instead of keeping it. If
                // the literal is unset, Copy keeps the origin's literal.
                if (this.Origin != null) return this.Origin.Copy(this.literal.GetValue(), (Zenletia.Common.AST.Option.New<SparkUsingColumns>(this.sparkUsingColumns.Builder?.Build() ?? this.sparkUsingColumns.Value)), this.CopyTrackerToken);
                
                try
                {
                    // Without an origin, a missing Literal surfaces from SparkEmit as
                    // ArgumentNullException and is rethrown below as a missing-member error.
                    return SparkEmit.Instance.MaskClause(this.literal.GetValue(), this.sparkUsingColumns.Builder?.Build() ?? this.sparkUsingColumns.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
	}
}
