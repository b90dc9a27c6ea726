/*
 * Represents a DB2 table-function reference as an immutable syntax node: a keyword, an opening
 * punctuator, a function expression, an optional cardinality clause and a closing punctuator, with
 * the table-factor options kept by the base class. Internal constructors validate the members
 * before storing them, while the serializer and subclasses use protected constructors that store
 * them unchecked. GetSlot exposes the children in a fixed order, and Serializer writes and reads
 * them in that same order. Copy and Replace build new nodes through Db2Emit. The nested Builder
 * edits the function expression, cardinality clause and options, then produces a node either by
 * copying an existing origin or by asking Db2Emit for a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;

namespace Miberia.DB2.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class Db2TableFunctionReference : SqlTableFactor, IDb2Ast
	{
		/// <summary>
		/// Readonly member that represents the first child's
		/// terminal symbol access.
		/// </summary>
		[Zenletia.Common.AST.Compound.First]
		public readonly SqlKeyword Table;
		/// <summary>
		/// Readonly member that represents the second child's
		/// terminal symbol access.
		/// </summary>
		[Zenletia.Common.AST.Compound.After("Table")]
		public readonly SqlPunctuator Lpar;
		/// <summary>
		/// Readonly member that represents the third child's
		/// nonterminal symbol access.
		/// </summary>
		[Zenletia.Common.AST.Compound.After("Lpar")]
		public readonly Db2TableFunctionExpr FunctionExpression;
		/// <summary>
		/// Readonly member that represents the fourth child's
		/// nonterminal symbol access.
		/// </summary>
		[Zenletia.Common.AST.Compound.After("FunctionExpression")]
		public readonly Option<Db2CardinalityClause> CardinalityClause;
		/// <summary>
		/// Readonly member that represents the fifth child's
		/// terminal symbol access.
		/// </summary>
		[Zenletia.Common.AST.Compound.After("CardinalityClause")]
		public readonly SqlPunctuator Rpar;
		/// <summary>
		/// Name of this Db2Ast element.
		/// </summary>
		public const string NodeName = "TableFunctionReference";

		#region Constructors
		#pragma warning disable 169
		/// <summary>
		/// Set once by the static constructor, which reads Db2LanguageServices.InitToken and so
		/// makes that class's type initializer run before any node of this type is constructed.
		/// </summary>
		private static readonly Nil InitToken;
		#pragma warning restore 169

		static Db2TableFunctionReference()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always forwards table
		/// unchanged; it is there so the null checks run before the chained constructor stores
		/// anything. The trailing 0 selects the overload with the filler parameter.
		/// </summary>
		internal Db2TableFunctionReference(SqlKeyword table, SqlPunctuator lpar, Db2TableFunctionExpr functionExpression, Option<Db2CardinalityClause> cardinalityClause, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options)
			: this(!MemberValidation(table, lpar, functionExpression, rpar, options) ? null : table,/*Valid*/ 	lpar, functionExpression, cardinalityClause, rpar, options, 0)
		{
		}

		/// <summary>
		/// Only the first null is reported, checked in the order Table, Lpar, FunctionExpression,
		/// Rpar, Options; for example, with both lpar and rpar null the exception names Lpar.
		/// CardinalityClause is not checked because it is an Option struct, which may be empty but
		/// not null.
		/// </summary>
		private static bool MemberValidation(SqlKeyword table, SqlPunctuator lpar, Db2TableFunctionExpr functionExpression, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options)
		{
			string paramName = null;

			if (table == null)
				paramName = "Table";
			else
			if (lpar == null)
				paramName = "Lpar";
			else
			if (functionExpression == null)
				paramName = "FunctionExpression";
			else
			if (rpar == null)
				paramName = "Rpar";
			else
				if (options == null)
				paramName = "Options";

			if (paramName != null)
				throw new ArgumentNullException(paramName, "Db2TableFunctionReference must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the members without any null checks, and Serializer.CreateObject and subclasses
		/// call it directly. Callers of this overload must therefore supply non-null children
		/// themselves; the options go to the base class, which exposes them as Options.
		/// </summary>
		protected Db2TableFunctionReference(SqlKeyword table, SqlPunctuator lpar, Db2TableFunctionExpr functionExpression, Option<Db2CardinalityClause> cardinalityClause, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options, int __filler): base(options,0)
		{
			#pragma warning disable 219
			Nil initToken = InitToken;
			#pragma warning restore 219
			this.Table = table;
			this.Lpar = lpar;
			this.FunctionExpression = functionExpression;
			this.CardinalityClause = cardinalityClause;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Applies the same validation as the other internal constructor and also hands the source
		/// location to the base class.
		/// </summary>
		internal Db2TableFunctionReference(SqlKeyword table, SqlPunctuator lpar, Db2TableFunctionExpr functionExpression, Option<Db2CardinalityClause> cardinalityClause, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo)
			: this(ref locationInfo, !MemberValidation(table, lpar, functionExpression, rpar, options) ? null : table,/*Valid*/ 	lpar, functionExpression, cardinalityClause, rpar, options)
		{
		}

		protected Db2TableFunctionReference(ref LocationInfo locationInfo, SqlKeyword table, SqlPunctuator lpar, Db2TableFunctionExpr functionExpression, Option<Db2CardinalityClause> cardinalityClause, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options): base(ref locationInfo, options)
		{
			#pragma warning disable 219
			Nil initToken = InitToken;
			#pragma warning restore 219
			this.Table = table;
			this.Lpar = lpar;
			this.FunctionExpression = functionExpression;
			this.CardinalityClause = cardinalityClause;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Special constructor for errors: only contain location information.
		/// </summary>
		/// <param name="locationInfo">Token or text location.</param>
		protected Db2TableFunctionReference(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			#pragma warning disable 219
			Nil initToken = InitToken;
			#pragma warning restore 219
		}

		/// <summary>
		/// Leaves every child unset; NodeFactory uses it to build error nodes from raw text atoms.
		/// </summary>
		protected internal Db2TableFunctionReference(Sequence<PlainAtom> text): base(text)
		{
			#pragma warning disable 219
			Nil initToken = InitToken;
			#pragma warning restore 219
		}

		/// <summary>
		/// Passes true as the error flag, so the node carries only a location;
		/// NodeFactory.CreateErrorNode uses it.
		/// </summary>
		protected internal Db2TableFunctionReference(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
			#pragma warning disable 219
			Nil initToken = InitToken;
			#pragma warning restore 219
		}

		protected Db2TableFunctionReference(PlainAtom node)
			: base(node)
		{
			#pragma warning disable 219
			Nil initToken = InitToken;
			#pragma warning restore 219
		}

		#endregion

		#region Properties and methods
		protected override int AstType
		{
			get
			{
				return Db2Constants.TableFunctionReference;
			}
		}

		/// <summary>
		/// Indexes 0 to 4 follow the Compound ordering attributes on the fields, and Options comes
		/// last at 5. SlotCount must stay 6 to match, and any other index throws ArgumentException.
		/// The optional clause and the options sequence fill the slot themselves instead of going
		/// through slot.Fill.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.Table);
				case 1:
					return slot.Fill(this.Lpar);
				case 2:
					return slot.Fill(this.FunctionExpression);
				case 3:
					return this.CardinalityClause.Fill(ref slot);
				case 4:
					return slot.Fill(this.Rpar);
				case 5:
					return this.Options.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get
			{
				return 6;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2TableFunctionReference, Db2TableFunctionReference.Builder>
		{
			protected override Db2TableFunctionReference CreateErrorNode(ref LocationInfo location)
			{
				return new Db2TableFunctionReference(ref location);
			}

			protected override Db2TableFunctionReference CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2TableFunctionReference(text);
			}

			public override Db2TableFunctionReference.Builder CreateBuilder(Db2TableFunctionReference node)
			{
				return new Db2TableFunctionReference.Builder(node);
			}
		}

		/// <summary>
		/// Creates the NodeFactory on first access and returns the same instance after that.
		/// </summary>
		public static Factory<Db2TableFunctionReference, Db2TableFunctionReference.Builder> Factory
		{
			get
			{
				if (factory == null)
					factory = new NodeFactory();
				return factory;
			}
		}
		private static NodeFactory factory;
		/// <summary>
		/// Serializer reports this constant as its Key, which pairs serialized data with this node
		/// type.
		/// </summary>
		private const long uniqueKey = 639276723740489242L;

		/// <summary>
		/// Exported as an ISerializerDelegate through MEF composition, so the serialization
		/// framework can discover it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2TableFunctionReference>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The write order must match the read order in CreateObject: Table, Lpar,
			/// FunctionExpression, CardinalityClause, Rpar, then Options.
			/// </summary>
			protected override void WriteChildren(Db2TableFunctionReference node, SerializerContext ctx)
			{
				ctx.Write(node.Table);
				ctx.Write(node.Lpar);
				ctx.Write(node.FunctionExpression);
				node.CardinalityClause.Serialize(ctx);
				ctx.Write(node.Rpar);
				node.Options.Serialize(ctx);
			}

			/// <summary>
			/// Goes through the filler constructor, so deserialized members are stored without the
			/// null checks.
			/// </summary>
			protected override Db2TableFunctionReference CreateObject(SerializerContext ctx)
			{
				return new Db2TableFunctionReference((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (Db2TableFunctionExpr)ctx.Read(), Option<Db2CardinalityClause>.Read(ctx), (SqlPunctuator)ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Replaces only the options. Passing null for the function expression and the cardinality
		/// clause makes Copy keep this node's own values.
		/// </summary>
		protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
		{
			// The nullable type matters here: null tells Copy to reuse the current clause, whereas
			// a non-null empty Option would be used as given.
			var cardinalityClause = (Zenletia.Common.AST.Option<Db2CardinalityClause>?)null;
			var options_ = options;
			var trackerTokenSource_ = trackerTokenSource;
			return this.Copy(null, cardinalityClause, options_, trackerTokenSource_);
		}

		/// <summary>
		/// Null arguments keep the current children, and Table, Lpar and Rpar are always carried
		/// over from this node. For example, Copy(options: newOptions) gives a node with the same
		/// function expression and clause but with newOptions. The new node comes from Db2Emit
		/// rather than a constructor, and TrackCopy links it to this node using the optional
		/// tracker token source.
		/// </summary>
		public Db2TableFunctionReference Copy(Db2TableFunctionExpr functionExpression = null, Option<Db2CardinalityClause>? cardinalityClause = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			Db2TableFunctionReference newNode = Db2Emit.Instance.CreateTableFunctionReference(this.Table, this.Lpar, functionExpression ?? this.FunctionExpression, cardinalityClause ?? this.CardinalityClause, this.Rpar, options ?? this.Options);
			this.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Unlike Copy, every child passes through ctx.Apply, including the keyword and
		/// punctuators, so replacements can reach the terminal tokens too.
		/// </summary>
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
				return Db2Emit.Instance.CreateTableFunctionReference(ctx.Apply(this.Table), ctx.Apply(this.Lpar), ctx.Apply(this.FunctionExpression), ctx.Apply(this.CardinalityClause), ctx.Apply(this.Rpar), ctx.Apply(this.Options));
		}

		#endregion

		#region External fields
		public override Zenletia.Common.AST.LanguageServices Services
		{
			get
			{
				return Db2LanguageServices.Instance;
			}
		}

        /// <summary>
        /// Stores only the editable children. The keyword and punctuators are not held here; when
        /// an origin exists, Copy takes them from it.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2TableFunctionReference>
		{
			private Zenletia.Common.AST.BaseBuilder.Member<Db2TableFunctionExpr> functionExpression;
			private Zenletia.Common.AST.BaseBuilder.Member<Db2CardinalityClause> cardinalityClause;
			private Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options;
			private Zenletia.Common.AST.SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

			/// <summary>
			/// Seeds the members from origin when one is given. An origin without a cardinality
			/// clause leaves that member unset.
			/// </summary>
			public Builder(Db2TableFunctionReference origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					this.functionExpression.Value = origin.FunctionExpression;

					if (origin.CardinalityClause.HasValue)
						this.cardinalityClause.Value = origin.CardinalityClause.Value;

					// The sequence itself is kept; a SequenceBuilder is created only when
					// OptionsBuilder is first read.
					this.options = origin.Options;

				}
			}

			public override int TypeId
			{
				get
				{
					return Db2Constants.TableFunctionReference;
				}
			}

			#region Property FunctionExpression

			public Db2TableFunctionExpr FunctionExpression
			{
				get
				{
					return this.functionExpression.Value;
				}
				set
				{
					// Null is rejected here, unlike the CardinalityClause setter, because the node
					// requires a function expression.
					this.functionExpression.SetValue(value ?? throw new ArgumentNullException(nameof (value), "FunctionExpression value can't be null."), this);
				}
			}

			public TBuilder GetFunctionExpressionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: Db2TableFunctionExpr where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return base.GetBuilder<Db2TableFunctionExpr, TNode, TBuilder>(factory, ref this.functionExpression);
			}

			public Db2TableFunctionExpr.Builder GetFunctionExpressionBuilder()
			{
				return this.GetFunctionExpressionBuilder<Db2TableFunctionExpr, Db2TableFunctionExpr.Builder>(Db2TableFunctionExpr.Factory);
			}

			public void SetFunctionExpressionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: Db2TableFunctionExpr
			{
				this.functionExpression.SetBuilder((Zenletia.Common.AST.IAstBuilder<Db2TableFunctionExpr>) builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<Db2TableFunctionExpr> GetFunctionExpressionSlot()
			{
				// The ref-returning lambda lets the proxy read and write the member stored in this
				// builder rather than a copy of it.
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Db2TableFunctionReference.Builder, Db2TableFunctionExpr>(this, builder => ref builder.functionExpression);
			}

			#endregion

			#region Property CardinalityClause

			public Db2CardinalityClause CardinalityClause
			{
				get
				{
					return this.cardinalityClause.Value;
				}
				set
				{
					// Accepts null, which clears the clause. With an origin, BuildImpl then drops
					// the origin's clause instead of keeping it.
					this.cardinalityClause.SetValue(value, this);
				}
			}

			public TBuilder GetCardinalityClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode: Db2CardinalityClause where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return base.GetBuilder<Db2CardinalityClause, TNode, TBuilder>(factory, ref this.cardinalityClause);
			}

			public void SetCardinalityClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode: Db2CardinalityClause
			{
				this.cardinalityClause.SetBuilder((Zenletia.Common.AST.IAstBuilder<Db2CardinalityClause>) builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<Db2CardinalityClause> GetCardinalityClauseSlot()
			{
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Db2TableFunctionReference.Builder, Db2CardinalityClause>(this, builder => ref builder.cardinalityClause);
			}

			#endregion

			#region Property Options

			public Zenletia.Common.AST.SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
			{
				get
				{
					// Created lazily from the current options. Once it exists, BuildImpl takes the
					// options from its Build output and ignores the options field.
					if (this.optionsBuilder == null)
						this.optionsBuilder = this.CreateSequenceBuilder<ISqlTableFactorOption>(this.options);
					return this.optionsBuilder;
				}
			}

			public Zenletia.Common.AST.Sequence<ISqlTableFactorOption> Options
			{
				get
				{
					return this.options;
				}
				set
				{
					// Discarding optionsBuilder makes the assigned sequence take precedence over
					// any edits made through an earlier OptionsBuilder.
					this.options = value;
					this.SetModified();
					this.optionsBuilder = null;
				}
			}

			#endregion

			protected override Db2TableFunctionReference BuildImpl()
			{
				if (this.Origin != null)
				{
					// Origin.Copy reuses the origin's keyword and punctuators. For the cardinality
					// clause and the options, a sub-builder, when present, takes precedence over
					// the stored value. An empty cardinality member passes default rather than
					// null, so Copy uses that empty Option instead of falling back to the origin's
					// clause.
					return this.Origin.Copy(functionExpression.GetValue(), cardinalityClause.Value == null ? default : Zenletia.Common.AST.Option.New(cardinalityClause.Builder == null ? cardinalityClause.Value : cardinalityClause.Builder.Build()), this.optionsBuilder == null ? this.options : this.optionsBuilder.Build(), this.CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin, Db2Emit receives only the editable members and the
						// builder's comments; the keyword and punctuators are not passed.
						return Db2Emit.Instance.TableFunctionReference
						(
 functionExpression: functionExpression.GetValue(), 								cardinalityClause: cardinalityClause.Builder == null ? cardinalityClause.Value : cardinalityClause.Builder.Build(), 								options: this.optionsBuilder == null ? this.options : this.optionsBuilder.Build(), 
							comments: this.Comments
						);
					}
					catch (ArgumentNullException ex)
					{
						// Converts a null-argument failure from Db2Emit into the builder's
						// missing-member exception through GetMissingMemberException.
						throw this.GetMissingMemberException(ex);
					}
				}
			}
		}
		#endregion

	}
}
