/*
 * Represents a Spark LATERAL VIEW clause as a syntax-tree node with readonly fields: the LATERAL
 * and VIEW keywords, an optional OUTER keyword, a generator expression, an optional table alias
 * and a comma-separated column list. The internal constructors check the required members, then
 * chain to protected constructors that only assign fields; the error and text constructors leave
 * every member unset. GetSlot exposes the six children in a fixed order, and the nested Serializer
 * writes and reads them in that same order. The Builder rebuilds through Copy when it starts from
 * an existing node and through SparkEmit otherwise.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;


namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	[Category("DDL Content", true, false)]
	[GrammarElement("LATERAL VIEW", true, false)]
	public class SparkLateralView : SqlSelectBodyClause, ISparkAst
	{
		public readonly SqlKeyword Lateral;
		public readonly SqlKeyword View;
		public readonly Option<SqlKeyword> Outer;
		public readonly SqlExpr GeneratorFunction;
		public readonly Option<SqlName> TableAlias;
		public readonly Sequence<SqlAsClause, SqlComma> Columns;

		public const string NodeName = "LateralView";

		private static readonly Nil InitToken;

		/// <summary>
		/// Exposed as the Serializer's Key to identify this node type's serialized form.
		/// </summary>
		private const long uniqueKey = 638502565295767450L;

		static SparkLateralView()
		{
			// Reading SparkLanguageServices.InitToken here runs that type's static initialization
			// before any node of this type is constructed.
			InitToken = SparkLanguageServices.InitToken;
		}

		/// <summary>
		/// The check runs inside the constructor initializer, so a null member throws before any
		/// field is assigned; the ternary always passes lateral on, because MemberValidation either
		/// throws or returns true. The trailing 0 selects the field-assigning overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkLateralView(SqlKeyword lateral, SqlKeyword view, Option<SqlKeyword> outer, SqlExpr generatorFunction, Option<SqlName> tableAlias, Sequence<SqlAsClause, SqlComma> columns)
			: this(MemberValidation(lateral, view, generatorFunction, columns) ? lateral : null, view, outer ,generatorFunction, tableAlias, columns, 0)
		{
			
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword lateral, SqlKeyword view , SqlExpr generatorFunction, Sequence<SqlAsClause, SqlComma> columns)
        {
			// Members are tested in order Lateral, View, GeneratorFunction, Columns, and only the
			// first null one is named; with view and columns both null, the exception names View.
			// Outer and TableAlias are Option values and are not checked.
			var missingMemberName = lateral is null ? nameof( Lateral ) : view is null ? nameof(View) : generatorFunction is null ? nameof(GeneratorFunction) :
				columns is null ? nameof(Columns) : null;
			if (missingMemberName != null)
				throw new ArgumentNullException(missingMemberName, $"SparkLateralView must not contain null members.");

			return true;
		}


		/// <summary>
		/// __filler only gives this overload a distinct signature; its value is ignored. No null
		/// check happens here, so the serializer's CreateObject, which calls this overload, accepts
		/// whatever it reads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkLateralView(SqlKeyword lateral, SqlKeyword view, Option<SqlKeyword> outer, SqlExpr generatorFunction, Option<SqlName> tableAlias, Sequence<SqlAsClause, SqlComma> columns, int __filler)
			: base(0)
		{
			_ = InitToken;
			Lateral = lateral;
			View = view;
			Outer = outer;
			GeneratorFunction = generatorFunction;
			TableAlias = tableAlias;
			Columns = columns;
		}

        /// <summary>
        /// Same validate-then-assign pattern as the overload without location, but the source
        /// location is passed through to the base node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkLateralView(SqlKeyword lateral, SqlKeyword view, Option<SqlKeyword> outer, SqlExpr generatorFunction, Option<SqlName> tableAlias, Sequence<SqlAsClause, SqlComma> columns, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(lateral, view, generatorFunction, columns) ? lateral : null, view, outer, generatorFunction, tableAlias, columns)
		{
		}

		[ExcludeFromCodeCoverage]
        protected SparkLateralView(ref LocationInfo locationInfo, SqlKeyword lateral, SqlKeyword view, Option<SqlKeyword> outer, SqlExpr generatorFunction, Option<SqlName> tableAlias, Sequence<SqlAsClause, SqlComma> columns)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Lateral = lateral;
			View = view;
			Outer = outer;
			GeneratorFunction = generatorFunction;
			TableAlias = tableAlias;
			Columns = columns;
		}

        /// <summary>
        /// Only the base state is set; all six members stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkLateralView(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
        protected internal SparkLateralView(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Passes isError true; the factory uses this to build an error node for an unparsable
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal SparkLateralView(ref LocationInfo locationInfo) 
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
        protected SparkLateralView(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparkConstants.LateralView; } }

		/// <summary>
		/// Indices 0 to 5 follow the field order. Option and Sequence members fill the slot
		/// themselves, and any other index throws, so SlotCount must stay at 6 while this switch
		/// has six cases.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Lateral);
				case 1: return slot.Fill(View);
				case 2: return Outer.Fill(ref slot);
				case 3: return slot.Fill(GeneratorFunction);
				case 4: return TableAlias.Fill(ref slot);
				case 5: return Columns.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

		[ExcludeFromCodeCoverage]
        private class Factory1148 : Factory<SparkLateralView, Builder>
		{
			protected override SparkLateralView CreateErrorNode(ref LocationInfo location)
			{
				return new SparkLateralView(ref location);
			}

			protected override SparkLateralView CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkLateralView(text);
			}

			public override Builder CreateBuilder(SparkLateralView node)
			{
				return new Builder(node);
			}
		}

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static Factory1148 factory;

		[ExcludeFromCodeCoverage]
        public static Factory<SparkLateralView, Builder> Factory { get { return factory ?? (factory = new Factory1148()); } }

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkLateralView>
		{
			public override long Key {get { return uniqueKey; }}

			/// <summary>
			/// The write order here must match the read order in CreateObject, or the fields would
			/// be read into the wrong members.
			/// </summary>
			protected override void WriteChildren(SparkLateralView node, SerializerContext ctx)
			{
				ctx.Write(node.Lateral);
				ctx.Write(node.View);
				node.Outer.Serialize(ctx);
				ctx.Write(node.GeneratorFunction);
				node.TableAlias.Serialize(ctx);
				node.Columns.Serialize(ctx);
			}

			protected override SparkLateralView CreateObject(SerializerContext ctx)
			{
				// Reads the six children back in the order WriteChildren wrote them.
				return new SparkLateralView((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlExpr)ctx.Read(), Option<SqlName>.Read(ctx), Sequence<SqlAsClause, SqlComma>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkLateralView>
		{
			/// <summary>
			/// Outer is stored only as a flag: a present OUTER keyword becomes true, and an absent
			/// one leaves null, which Copy treats as keeping the origin's value. Lateral and View
			/// are not copied because Copy reuses them from the origin.
			/// </summary>
			public Builder(SparkLateralView origin = null): base(origin)
			{
				if (origin != null)
				{
					if (origin.Outer.HasValue)
                    {
						outer = origin.Outer.HasValue;
                    }
					generatorFunction.Value = origin.GeneratorFunction;
					if (origin.TableAlias.HasValue)
					{
						tableAlias.Value = origin.TableAlias.Value;
					}
					columns = origin.Columns;
				}
			}

			public override int TypeId { get { return SparkConstants.LateralView; } }

			/// <summary>
			/// Null keeps the existing OUTER state, true adds the keyword, and false removes it
			/// when the builder rebuilds through Copy.
			/// </summary>
			private bool? outer;
			public bool? Outer
			{
				get { return outer; }
				set
				{
					outer = value;
					this.SetModified();
				}
			}

			private Member<SqlExpr> generatorFunction;
			public SqlExpr GeneratorFunction
			{
				get
				{
					return generatorFunction.Value;
				}
				set
				{
					// Rejects null, because GeneratorFunction is a required member of the node.
					generatorFunction.SetValue(value ?? throw new ArgumentNullException("value", $"GeneratorFunction value can't be null."), this);
				}
			}

			public TBuilder GetGeneratorFunctionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref generatorFunction);
			}

			public void SetGeneratorFunctionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				generatorFunction.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetGeneratorFunctionSlot()
			{
				return CreateMemberProxy(this, (builder)=> ref builder.generatorFunction);
			}

			private Member<SqlName> tableAlias;
			public SqlName TableAlias
			{
				get
				{
					return tableAlias.Value;
				}
				set
				{
					// Unlike GeneratorFunction, null is accepted here.
					tableAlias.SetValue(value, this);
				}
			}

			public TBuilder GetTableAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref tableAlias);
			}

			public void SetTableAliasBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				tableAlias.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetTableAliasSlot()
			{
				return CreateMemberProxy(this, (builder)=> ref builder.tableAlias);
			}

			private Sequence<SqlAsClause, SqlComma> columns;
			private SequenceBuilder<SqlAsClause, SqlComma> columnsBuilder;
			public SequenceBuilder<SqlAsClause, SqlComma> ColumnsBuilder
			{
				// Created on first access from the current columns; once it exists, BuildImpl
				// builds the sequence from it and does not use the columns field.
				get { return columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns)); }
			}

			public Sequence<SqlAsClause, SqlComma> Columns
			{
				get { return columns; }
				set
				{
					columns = value;
					this.SetModified();
					// Drops any pending sequence builder so that the newly assigned sequence is
					// the one that gets built.
					columnsBuilder = null;
				}
			}



			protected override SparkLateralView BuildImpl()
			{
				// With an origin, a nested alias builder wins over the stored alias value, and
				// likewise a columns builder wins over the columns field. Without an origin, a
				// missing member surfacing as ArgumentNullException is rethrown through
				// GetMissingMemberException.
				if (this.Origin != null)
					return Origin.Copy(outer, generatorFunction.GetValue(), tableAlias.Builder?.Build() ?? tableAlias.Value, columnsBuilder?.Build() ?? columns, CopyTrackerToken);
				else
				{
					try { return SparkEmit.Instance.LateralView(generatorFunction.GetValue(), outer, tableAlias.Builder?.Build() ?? tableAlias.Value, columnsBuilder?.Build() ?? columns, Comments); }
					catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
				}
			}
		}

		[ExcludeFromCodeCoverage]
        public SparkLateralView Copy(bool? outer = null, SqlExpr generatorFunction = null, Option<SqlName>? tableAlias = null, Sequence<SqlAsClause, SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps this node's value. For outer, true inserts the OUTER keyword
			// and false removes it, so Copy(outer: false) on LATERAL VIEW OUTER explode(x) yields
			// LATERAL VIEW explode(x). tableAlias is a nullable Option: passing an empty Option
			// removes the alias, while null keeps it.
			var newNode = SparkEmit.Instance.CreateLateralView(
			Lateral, 
			View, 
			outer.HasValue ? outer.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Outer : (Option<SqlKeyword>)Option.Empty : Outer, 
			generatorFunction ?? GeneratorFunction, 
			tableAlias.HasValue ? tableAlias.Value : TableAlias, 
			columns ?? Columns);
			// Records the new node as a copy of this one through the given token source.
			this.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{
			// Runs each of the six children through the replacer context and assembles a new node
			// from the results.
			return SparkEmit.Instance.CreateLateralView(ctx.Apply(Lateral), ctx.Apply(View), ctx.Apply(Outer), ctx.Apply(GeneratorFunction), ctx.Apply(TableAlias), ctx.Apply(Columns));
		}

		[ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SparkLanguageServices.Instance; } }

	}
}
