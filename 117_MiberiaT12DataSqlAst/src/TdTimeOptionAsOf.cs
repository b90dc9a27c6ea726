/*
 * Models a node whose five children are all optional: two keywords, a time expression, a subquery
 * and an alias name, held as Option values in slots 0 to 4. Because no child is required, the
 * validation step in the constructor chain has nothing to check, and any combination, including
 * all empty, is accepted. Copy, Replace and the nested Builder create new nodes through
 * TdEmit.Instance, and the two keywords are switched on and off with nullable booleans instead of
 * being set as nodes. The Serializer stores each Option in slot order, and the NodeFactory
 * singleton creates error nodes and builders.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// This class represents an AST node.
	/// </summary>
	public class TdTimeOptionAsOf : TdTimeOptionQualifier
	{
		#region Node members definition



		/// <summary>
		/// &lt;timeOptionAsOf&gt; ::= <LeftHandSide/> 
		/// </summary> 
		public readonly Option<SqlKeyword> Aas; 
		/// <summary>
		/// &lt;timeOptionAsOf&gt; ::=  &lt;aas&gt; <LeftHandSide/> 
		/// </summary> 
		public readonly Option<SqlKeyword> Of; 
		/// <summary>
		/// &lt;timeOptionAsOf&gt; ::=  &lt;aas&gt;  &lt;of&gt; <LeftHandSide/> 
		/// </summary> 
		public readonly Option<SqlCompound> TimeExpression; 
		/// <summary>
		/// &lt;timeOptionAsOf&gt; ::=  &lt;aas&gt;  &lt;of&gt;  &lt;timeExpression&gt; <LeftHandSide/> 
		/// </summary> 
		public readonly Option<SqlSubQuery> QueryExpression; 
		/// <summary>
		/// &lt;timeOptionAsOf&gt; ::=  &lt;aas&gt;  &lt;of&gt;  &lt;timeExpression&gt;  &lt;querryExpression&gt; <LeftHandSide/> 
		/// </summary> 
		public readonly Option<SqlName> AliasName;

		public const string NodeName = "TimeOptionAsOf";
		#endregion
		#region Constructors



		//To avoid recursive constructor call pattern
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation()
		{
			// errorMemberName is always null, so the check never throws and the method always
			// returns true; the ternaries in the constructor initializers therefore always forward
			// aas unchanged.
			string errorMemberName =
			    null;
			if (errorMemberName != null)
				throw new System.ArgumentNullException(errorMemberName, $"{nameof(TdTimeOptionAsOf)} must not contain null members.");
		
			return true;
		}


		//The extra argument is to avoid calling this version from default ctor
		//unintentionally.
		[ExcludeFromCodeCoverage]
		internal TdTimeOptionAsOf(Option<SqlKeyword> aas, Option<SqlKeyword> of, Option<SqlCompound> timeExpression, Option<SqlSubQuery> queryExpression, Option<SqlName> aliasName) : this(MemberValidation() ? aas : default, of, timeExpression, queryExpression, aliasName, 0) { }

		/// <summary>
		/// Like the constructor above, this forwards all five options unchanged, but it also passes
		/// the location to the base with isError set to false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdTimeOptionAsOf(Option<SqlKeyword> aas, Option<SqlKeyword> of, Option<SqlCompound> timeExpression, Option<SqlSubQuery> queryExpression, Option<SqlName> aliasName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? aas : default, of, timeExpression, queryExpression, aliasName) { }

		/// <summary>
		/// Only assigns the fields; the first internal constructor and the Serializer's
		/// CreateObject both reach it through the filler argument 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTimeOptionAsOf
			(Option<SqlKeyword> aas, Option<SqlKeyword> of, Option<SqlCompound> timeExpression, Option<SqlSubQuery> queryExpression, Option<SqlName> aliasName, int __filler)
			: base(0)
		{
		
			this.Aas = aas;
			this.Of = of;
			this.TimeExpression = timeExpression;
			this.QueryExpression = queryExpression;
			this.AliasName = aliasName;
		}

		[ExcludeFromCodeCoverage]
		protected TdTimeOptionAsOf
			(
			ref LocationInfo locationInfo,
			Option<SqlKeyword> aas,
			Option<SqlKeyword> of,
			Option<SqlCompound> timeExpression,
			Option<SqlSubQuery> queryExpression,
			Option<SqlName> aliasName)
				: base(ref locationInfo, false)
		{
		
			this.Aas = aas;
			this.Of = of;
			this.TimeExpression = timeExpression;
			this.QueryExpression = queryExpression;
			this.AliasName = aliasName;
		}


		/// <summary>
		/// Base error-node constructor with an explicit isError flag; the five option fields keep
		/// their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTimeOptionAsOf(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		
		}

		[ExcludeFromCodeCoverage]
		protected internal TdTimeOptionAsOf(Sequence<PlainAtom> text)
			: base(text)
		{
		
		}

		/// <summary>
		/// Error node with a location whose option fields keep their default values; NodeFactory
		/// creates these.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdTimeOptionAsOf(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		
		}

		[ExcludeFromCodeCoverage]
		protected TdTimeOptionAsOf(PlainAtom node)
			: base(node)
		{
		
		}
		#endregion
		#region Slot access


		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.TimeOptionAsOf;

		[ExcludeFromCodeCoverage]

		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes follow declaration order from Aas to AliasName and must agree with
			// SlotCount; each Option writes into the slot itself through Fill, and any other index
			// throws.
			switch (index)
			{
			case 0:
				return this.Aas.Fill(ref slot);
			case 1:
				return this.Of.Fill(ref slot);
			case 2:
				return this.TimeExpression.Fill(ref slot);
			case 3:
				return this.QueryExpression.Fill(ref slot);
			case 4:
				return this.AliasName.Fill(ref slot);
			default:
				throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;
		#endregion


		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdTimeOptionAsOf, Builder>
		{
			protected override TdTimeOptionAsOf CreateErrorNode
				(ref LocationInfo location)
			{
				return new TdTimeOptionAsOf(ref location);
			}
			protected override TdTimeOptionAsOf CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdTimeOptionAsOf(text);
			}

			public override Builder CreateBuilder(TdTimeOptionAsOf node)
			{
				return new Builder(node);
			}

		}


		#region Singleton creator and uniqueness

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TdTimeOptionAsOf, Builder> Factory => factory ?? (factory = new NodeFactory());
		#endregion
		#region Copy mechanism

		[ExcludeFromCodeCoverage]
		public TdTimeOptionAsOf Copy
			(bool? aas = default(bool?), bool? of = default(bool?), Option<SqlCompound >? timeExpression = null, Option<SqlSubQuery >? queryExpression = null, Option<SqlName >? aliasName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// For each keyword, null keeps the current option, true puts in a new keyword
			// (Keyword.Aas or Keyword.Of cast to SqlKeyword) and false empties it; for the other
			// three, null keeps the current option and any given option, even an empty one,
			// replaces it. For example, Copy(of: false) drops the Of keyword and keeps everything
			// else.
			TdTimeOptionAsOf copy =  TdEmit.Instance.CreateTimeOptionAsOf
				(
				aas.HasValue ? aas.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Aas : Option.Empty : this.Aas,
				of.HasValue ? of.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Of : Option.Empty : this.Of,
				timeExpression == null ? this.TimeExpression : timeExpression.Value,
				queryExpression == null ? this.QueryExpression : queryExpression.Value,
				aliasName == null ? this.AliasName : aliasName.Value);
			// Links the copy to this node through the given token source; Builder passes its
			// CopyTrackerToken here.
			TrackCopy (copy, trackerTokenSource);
			return copy;
		}


		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each option goes through the replacer context, and a new node is built even when
			// none of them changes.
			return TdEmit.Instance.CreateTimeOptionAsOf
				(
				ctx.Apply(this.Aas),
				ctx.Apply(this.Of),
				ctx.Apply(this.TimeExpression),
				ctx.Apply(this.QueryExpression),
				ctx.Apply(this.AliasName));
		}


		#endregion
		#region Serialization support

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdTimeOptionAsOf> 
		{
			[ExcludeFromCodeCoverage]
			public override long Key => uniqueKey;

			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(TdTimeOptionAsOf node, SerializerContext ctx)
			{
				// Each Option serializes itself, in slot order; CreateObject must read them back
				// in exactly this order.
				node.Aas.Serialize(ctx);
				node.Of.Serialize(ctx);
				node.TimeExpression.Serialize(ctx);
				node.QueryExpression.Serialize(ctx);
				node.AliasName.Serialize(ctx);
			}


			[ExcludeFromCodeCoverage]
			protected override TdTimeOptionAsOf CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so MemberValidation is not called, although it
				// would have nothing to reject here.
				return new TdTimeOptionAsOf(
					Option<SqlKeyword>.Read(ctx), 
					Option<SqlKeyword>.Read(ctx), 
					Option<SqlCompound>.Read(ctx), 
					Option<SqlSubQuery>.Read(ctx), 
					Option<SqlName>.Read(ctx), 
					0);
			}

		}
		/// <summary>
		/// Returned as the serializer's Key; the serializer in TdTimeDateWZControl uses a different
		/// constant.
		/// </summary>
		private const long uniqueKey = 639276723624310581L;


		#endregion

		#region Builder class

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdTimeOptionAsOf>
		{
			/// <summary>
			/// Tri-state keyword flag: true adds the keyword, false removes it, and null keeps
			/// whatever the origin has, or produces no keyword when there is no origin.
			/// </summary>
			private bool? aas;
			private bool? of;
			/// <summary>
			/// Each member can hold a ready node in Value or a child builder; BuildImpl uses the
			/// builder's Build result first and falls back to Value.
			/// </summary>
			private Member<SqlCompound> timeExpression;
			private Member<SqlSubQuery> queryExpression;
			private Member<SqlName> aliasName;

			#region Constructors
			public Builder(TdTimeOptionAsOf origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// A keyword that is present sets the flag to true, since HasValue is true
					// inside the if; an absent one leaves null, which Copy treats as keeping the
					// origin's empty option, so both routes give the same result.
					if (origin.Aas.HasValue)
					{
						this.aas = origin.Aas.HasValue;
					}
					if (origin.Of.HasValue)
					{
						this.of = origin.Of.HasValue;
					}
					// Node members are filled only for present options; absent ones leave the
					// member in its default state.
					if (origin.TimeExpression.HasValue)
					{
						this.timeExpression.Value = origin.TimeExpression.Value;
					}
					if (origin.QueryExpression.HasValue)
					{
						this.queryExpression.Value = origin.QueryExpression.Value;
					}
					if (origin.AliasName.HasValue)
					{
						this.aliasName.Value = origin.AliasName.Value;
					}
				}
			}


			#endregion
			#region Properties

			public override int TypeId => TdConstants.TimeOptionAsOf;

			/// <summary>
			/// Gets or sets the resulting optional node associated with 
			/// the optional "Aas" slot.
			/// </summary>
			public bool? Aas
			{
				get => aas;
				// Any assignment, including null, marks the builder modified; false removes the
				// keyword, while null leaves the origin's choice in place.
				set {
					aas = value; 
					SetModified(); }
			}

			/// <summary>
			/// Gets or sets the resulting optional node associated with 
			/// the optional "Of" slot.
			/// </summary>
			public bool? Of
			{
				get => of;
				set {
					of = value; 
					SetModified(); }
	
			}
			/// <summary>
			/// Gets or sets the built node result for the optional "Timexpression" slot.
			/// </summary>
			public SqlCompound TimeExpression
			{
				get => timeExpression.Value;
				set => timeExpression.SetValue(value, this);
			}
			
			/// <summary>
			/// Gets or sets the builder for the optional "TimeExpression" slot.
			/// </summary>
			public TBuilder GetTimeExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlCompound where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the field by ref, so GetBuilder works on this builder's own
				// timeExpression member and not on a copy of it.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref timeExpression);
			}
			
			/// <summary>
			/// Gets or sets the builder for the optional "TimeExpression" slot.
			/// </summary>
			public void SetTimeExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlCompound
			{
				timeExpression.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// Gets the wrapper instance that encapsulates the slot.
			/// </summary>
			public MemberProxy<SqlCompound> GetTimeExpressionSlot()
			{
				// The static lambda captures nothing; it returns a reference to the field of
				// whichever builder it is given, which lets the proxy read and write the slot
				// through that builder.
				return CreateMemberProxy(this, static builder => ref builder.timeExpression);
			}
			
			/// <summary>
			/// Gets or sets the built node result for the optional "Queryexpression" slot.
			/// </summary>
			public SqlSubQuery QueryExpression
			{
				get => queryExpression.Value;
				set => queryExpression.SetValue(value, this);
			}
			
			/// <summary>
			/// Gets or sets the builder for the optional "QueryExpression" slot.
			/// </summary>
			public TBuilder GetQueryExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSubQuery where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Same by-ref pattern as GetTimeExpressionBuilder, applied to the queryExpression
				// member.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref queryExpression);
			}
			
			/// <summary>
			/// Gets or sets the builder for the optional "QueryExpression" slot.
			/// </summary>
			public void SetQueryExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlSubQuery
			{
				queryExpression.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// Gets the wrapper instance that encapsulates the slot.
			/// </summary>
			public MemberProxy<SqlSubQuery> GetQueryExpressionSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.queryExpression);
			}
			
			/// <summary>
			/// Gets or sets the built node result for the optional "Aliasname" slot.
			/// </summary>
			public SqlName AliasName
			{
				get => aliasName.Value;
				set => aliasName.SetValue(value, this);
			}
			
			/// <summary>
			/// Gets or sets the builder for the optional "AliasName" slot.
			/// </summary>
			public TBuilder GetAliasNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Same by-ref pattern as GetTimeExpressionBuilder, applied to the aliasName
				// member.
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref aliasName);
			}
			
			/// <summary>
			/// Gets or sets the builder for the optional "AliasName" slot.
			/// </summary>
			public void SetAliasNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				aliasName.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// Gets the wrapper instance that encapsulates the slot.
			/// </summary>
			public MemberProxy<SqlName> GetAliasNameSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.aliasName);
			}
		#endregion
			#region Implementation

			protected override TdTimeOptionAsOf BuildImpl()
			{
				if (Origin != null)
				{
					// Each node slot is wrapped with Option.New and passed as a given value, so
					// Copy uses the builder's content for these three instead of falling back to
					// the origin, with a child builder's result taking priority over the stored
					// Value. The keyword flags are passed unchanged, so null keeps the origin's
					// keywords.
					return Origin.Copy(
						this.aas, 
						this.of, 
						Option.New(this.timeExpression.Builder?.Build() ?? this.timeExpression.Value), 
						Option.New(this.queryExpression.Builder?.Build() ?? this.queryExpression.Value), 
						Option.New(this.aliasName.Builder?.Build() ?? this.aliasName.Value), 
						this.CopyTrackerToken);
				}
				try
				{
					// Without an origin, the raw bool? flags and the resolved nodes go to
					// TdEmit.Instance.TimeOptionAsOf together with the builder's comments; any
					// ArgumentNullException from it is rethrown through GetMissingMemberException.
					return TdEmit.Instance.TimeOptionAsOf
						(
						aas,
						of,
						this.timeExpression.Builder?.Build() ?? this.timeExpression.Value,
						this.queryExpression.Builder?.Build() ?? this.queryExpression.Value,
						this.aliasName.Builder?.Build() ?? this.aliasName.Value,
						base.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
			#endregion
		}
		#endregion
	}
}
