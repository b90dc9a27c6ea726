/*
 * Models a T-SQL syntax node made of a required DEFAULT keyword, a required constant expression,
 * and optional WITH and VALUES keywords. The internal constructors reject null required members,
 * while the protected ones assign the fields without checks. GetSlot exposes the four members in a
 * fixed order for tree traversal, and the Serializer writes and reads them in that same order
 * under uniqueKey. Copy, Replace and the Builder all produce new nodes through TSqlEmit.Instance
 * rather than changing an existing node. The Builder edits only the expression and the two
 * optional keywords, so Default always comes from the origin node or from the emitter.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
  /// <summary>T-SQL GeneratedAlwaysColumnValues</summary>
	public class TSqlGeneratedAlwaysColumnValues : TSqlCompound
  {
		/// <summary>Members</summary>
		public readonly SqlKeyword Default;
		public readonly SqlExpr ConstantExpression;
		/// <summary>
		/// An empty Option means the keyword is absent from the source; a present one holds the
		/// keyword token itself.
		/// </summary>
		public readonly Option<SqlKeyword> With;
		public readonly Option<SqlKeyword> Values;
	
		/// <summary>Node name</summary>
		public const string NodeName = "GeneratedAlwaysColumnValues";
		
		/// <summary>
		/// Validates before chaining to the token constructor; the trailing 0 only selects that
		/// overload, so the two signatures do not clash.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlGeneratedAlwaysColumnValues(SqlKeyword @default, SqlExpr constantExpression, Option<SqlKeyword> @with, Option<SqlKeyword> values)
			: this(MemberValidation(@default, constantExpression) ? @default : default, constantExpression, @with, values, 0) {}
			
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @default, SqlExpr constantExpression)
		{
			// Checks Default before ConstantExpression, so when both are null the exception names
			// "Default".
			var missingMemberName =
				@default == null ? "Default" :
				constantExpression == null ? "ConstantExpression" :
				null;
			if (missingMemberName != null)
				throw new global::System.ArgumentNullException(missingMemberName, "TSqlGeneratedAlwaysColumnValues must not contain null members.");
			// Returns true or throws, so the callers' ternaries always pass @default through
			// unchanged; the ternary only forces validation to run inside the constructor chain.
			return true;
		}
		
		/// <summary>Token constructor</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlGeneratedAlwaysColumnValues(SqlKeyword @default, SqlExpr constantExpression, Option<SqlKeyword> @with, Option<SqlKeyword> values, int __filler) 
			: base(0)
		{
			Default = @default;
			ConstantExpression = constantExpression;
			With = @with;
			Values = values;
		}
		
		/// <summary>
		/// Same validation as the plain internal constructor, but the node also records the source
		/// location and is marked as not being an error.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlGeneratedAlwaysColumnValues(SqlKeyword @default, SqlExpr constantExpression, Option<SqlKeyword> @with, Option<SqlKeyword> values, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@default, constantExpression) ? @default : default, constantExpression, @with, values) {}
		
		/// <summary>Fully initializing constructor</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlGeneratedAlwaysColumnValues(ref LocationInfo locationInfo, SqlKeyword @default, SqlExpr constantExpression, Option<SqlKeyword> @with, Option<SqlKeyword> values) 
			: base(ref locationInfo, false)
		{
			Default = @default;
			ConstantExpression = constantExpression;
			With = @with;
			Values = values;
		}
		
		/// <summary>Error constructor</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlGeneratedAlwaysColumnValues(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		/// <summary>Error constructor</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlGeneratedAlwaysColumnValues(Sequence<PlainAtom> text) : base(text) {}
		
		/// <summary>Error constructor.</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlGeneratedAlwaysColumnValues(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		
		/// <summary>Incomplete constructor</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlGeneratedAlwaysColumnValues(PlainAtom node) : base(node) {}
  
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.GeneratedAlwaysColumnValues; } }

		/// <summary>
		/// Slots 0 to 3 map to Default, ConstantExpression, With and Values in that order; an
		/// absent optional keyword is filled through Option.Fill, and any index from 4 up throws.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Default);
				case 1: return slot.Fill(ConstantExpression);
				case 2: return With.Fill(ref slot);
				case 3: return Values.Fill(ref slot);
				default: throw new global::System.ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Must equal the number of cases handled in GetSlot.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		  
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		// The unique key is used to globally identify and serialize all AST node types. Must be unique across all nodes.
		private const long uniqueKey = 639276723842075700L;
		
		/// <summary>The builder factory for this node type</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TSqlGeneratedAlwaysColumnValues, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		/// <summary>Copy factory</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlGeneratedAlwaysColumnValues Copy(SqlExpr constantExpression = default, bool? with = default, bool? values = default, ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			// Default is always kept from this node. A null constantExpression keeps the current
			// one. For with and values, null keeps the existing option, true inserts the keyword
			// and false empties it; for example, with = false on a node that has WITH gives a copy
			// with no WITH.
			var result = TSqlEmit.Instance.CreateGeneratedAlwaysColumnValues(@Default, constantExpression ?? ConstantExpression, @with != null ? @with.Value ? (SqlKeyword) Miberia.AnsiSql.AST.Keyword.With : Option.Empty : With, values != null ? values.Value ? (SqlKeyword) Miberia.AnsiSql.AST.Keyword.Values : Option.Empty : Values);
			// Links the new node to this one using the optional tracker token source.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes each of the four members through the replacer context and builds a fresh node
			// from the results.
			return TSqlEmit.Instance.CreateGeneratedAlwaysColumnValues(ctx.Apply(@Default), ctx.Apply(@ConstantExpression), ctx.Apply(@With), ctx.Apply(@Values));
		}
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlGeneratedAlwaysColumnValues, Builder>
		{
			/// <summary>
			/// Goes through the single-argument location constructor, which marks the node as an
			/// error.
			/// </summary>
			protected override TSqlGeneratedAlwaysColumnValues CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlGeneratedAlwaysColumnValues(ref location);
			}
			
			protected override TSqlGeneratedAlwaysColumnValues CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlGeneratedAlwaysColumnValues(text);
			}

			public override Builder CreateBuilder(TSqlGeneratedAlwaysColumnValues node) { return new Builder(node); }
		}
		
		/// <summary>Serializer</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlGeneratedAlwaysColumnValues>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// The write order must match the read order in CreateObject, or the members are
			/// restored into the wrong fields.
			/// </summary>
			protected override void WriteChildren(TSqlGeneratedAlwaysColumnValues node, SerializerContext ctx)
			{
				ctx.Write(node.Default);
				ctx.Write(node.ConstantExpression);
				node.With.Serialize(ctx);
				node.Values.Serialize(ctx);
			}
			
			protected override TSqlGeneratedAlwaysColumnValues CreateObject(SerializerContext ctx)
			{
				// Reads the four members in the order WriteChildren wrote them, through the token
				// constructor, which has no null check.
				return new TSqlGeneratedAlwaysColumnValues((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), 0);
			}
		}
	
		/// <summary>Builder</summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlGeneratedAlwaysColumnValues>
		{
			/// <summary>
			/// With an origin, the ConstantExpression is loaded, and with or values becomes true
			/// only when the origin has that keyword; otherwise it stays null, which makes Copy
			/// keep the origin's option as it is.
			/// </summary>
			public Builder(TSqlGeneratedAlwaysColumnValues origin = null)
				: base(origin)
			{
				if (origin != null)
				{
				  constantExpression.Value = origin.ConstantExpression;
				  if (origin.With.HasValue) @with = origin.With.HasValue;
				  if (origin.Values.HasValue) values = origin.Values.HasValue;
				}
			}
			
			public override int TypeId { get { return TSqlConstants.GeneratedAlwaysColumnValues; } }
		
			private BaseBuilder.Member<SqlExpr> constantExpression;
			/// <summary>
			/// Three states: null leaves the keyword as it is, true adds it and false removes it.
			/// </summary>
			private bool? with;
			private bool? values;
		
			public SqlExpr ConstantExpression
			{
				// Rejects null so that a required member cannot be cleared through the builder.
				set { constantExpression.SetValue(value ?? throw new global::System.ArgumentNullException("value", "ConstantExpression value can't be null."), this); }
				get { return constantExpression.Value; }
			}

			public TBuilder GetConstantExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref constantExpression); }
			public void SetConstantExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { constantExpression.SetBuilder(builder, this); }
			/// <summary>
			/// Gives a proxy that reads and writes this builder's constantExpression member by
			/// reference.
			/// </summary>
			public MemberProxy<SqlExpr> GetConstantExpressionSlot() { return CreateMemberProxy(this, static (Builder builder) => ref builder.constantExpression); }
			public bool? With
			{
				set { with = value; SetModified(); }
				get { return with; }
			}
			
			public bool? Values
			{
				set { values = value; SetModified(); }
				get { return values; }
			}
			
			/// <summary>
			/// With an origin, the node is copied so that Default and copy tracking are kept.
			/// Without one, the emitter builds a new node and attaches the builder's comments.
			/// </summary>
			protected override TSqlGeneratedAlwaysColumnValues BuildImpl()
			{
				if (Origin != null) return Origin.Copy(constantExpression.GetValue(), with, values, base.CopyTrackerToken);
				// Turns a null-member failure from the emitter into the builder's missing-member
				// exception.
				try { return TSqlEmit.Instance.GeneratedAlwaysColumnValues(constantExpression.GetValue(), with, values, base.Comments); }
					catch (global::System.ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
