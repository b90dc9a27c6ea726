/*
 * Models a collection-method call that takes no arguments as an immutable syntax-tree node: the
 * collection members held by the base class, a required keyword, and an optional pair of
 * parentheses. The internal constructors check that the collection name, dot and keyword are
 * present before any field is set. GetSlot, the Serializer and CreateObject all walk the same nine
 * children in the same order, so any change to one must be made to the others. Copy and Replace
 * build new nodes through OraEmit rather than changing this one. The nested Builder holds editable
 * members and turns them back into a node in BuildImpl.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Adds the keyword and the optional parentheses to the members inherited from
	/// OraPlCollectionMethodCall.
	/// </summary>
	public class OraPlCollectionMethodNoParam : OraPlCollectionMethodCall
	{
		public readonly OraCollectionMethodNoParamKeyword Keyword;
		public readonly Option<SqlPunctuator> Lpar;
		public readonly Option<SqlPunctuator> Rpar;
		public const string NodeName = "PlCollectionMethodNoParam";
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, which identifies this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723780328941L;
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName collectionName, SqlOperator dot, OraCollectionMethodNoParamKeyword keyword)
		{
			// Checks the members in a fixed order and reports only the first null one, so if both
			// collectionName and keyword are null the exception names "CollectionName".
			string name;
			if (collectionName == null)
			{
				name = "CollectionName";
			}
			else
			{
				if (dot == null)
				{
					name = "Dot";
				}
				else
				{
					if (keyword == null)
					{
						name = "Keyword";
					}
					else
					{
						name = null;
					}
				}
			}
			if (name != null)
			{
				throw new ArgumentNullException(name, "OraPlCollectionMethodNoParam must not contain null members.");
			}
			// Returning true lets the check run inside a conditional expression in a constructor
			// initializer; the other branch is never reached because the method either throws or
			// returns true.
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal OraPlCollectionMethodNoParam(Option<SqlName> collectionVariable, Option<OraPlCollectionMethodIndex> index, SqlName collectionName, Option<SqlParenthesizedExpr> outerElementIndex, Option<SqlParenthesizedExpr> elementIndex, SqlOperator dot, OraCollectionMethodNoParamKeyword keyword, Option<SqlPunctuator> lpar, Option<SqlPunctuator> rpar) : this(MemberValidation(collectionName, dot, keyword) ? collectionVariable : default, index, collectionName, outerElementIndex, elementIndex, dot, keyword, lpar, rpar, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraPlCollectionMethodNoParam(Option<SqlName> collectionVariable, Option<OraPlCollectionMethodIndex> index, SqlName collectionName, Option<SqlParenthesizedExpr> outerElementIndex, Option<SqlParenthesizedExpr> elementIndex, SqlOperator dot, OraCollectionMethodNoParamKeyword keyword, Option<SqlPunctuator> lpar, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(collectionName, dot, keyword) ? collectionVariable : default, index, collectionName, outerElementIndex, elementIndex, dot, keyword, lpar, rpar) { }

		/// <summary>
		/// Does no null checks of its own; the Serializer's CreateObject uses this overload, so
		/// deserialized nodes skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlCollectionMethodNoParam(Option<SqlName> collectionVariable, Option<OraPlCollectionMethodIndex> index, SqlName collectionName, Option<SqlParenthesizedExpr> outerElementIndex, Option<SqlParenthesizedExpr> elementIndex, SqlOperator dot, OraCollectionMethodNoParamKeyword keyword, Option<SqlPunctuator> lpar, Option<SqlPunctuator> rpar, int __filler)
			: base(collectionVariable, index, collectionName, outerElementIndex, elementIndex, dot, 0)
		{
			Keyword = keyword;
			Lpar = lpar;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected OraPlCollectionMethodNoParam(ref LocationInfo locationInfo, Option<SqlName> collectionVariable, Option<OraPlCollectionMethodIndex> index, SqlName collectionName, Option<SqlParenthesizedExpr> outerElementIndex, Option<SqlParenthesizedExpr> elementIndex, SqlOperator dot, OraCollectionMethodNoParamKeyword keyword, Option<SqlPunctuator> lpar, Option<SqlPunctuator> rpar)
			: base(ref locationInfo, collectionVariable, index, collectionName, outerElementIndex, elementIndex, dot)
		{
			Keyword = keyword;
			Lpar = lpar;
			Rpar = rpar;
		}

		/// <summary>
		/// Builds a node with only a location, passing isError through to the base class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPlCollectionMethodNoParam(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from raw text; NodeFactory uses this for unparseable input.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraPlCollectionMethodNoParam(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always marks the node as an error; NodeFactory.CreateErrorNode calls this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraPlCollectionMethodNoParam(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraPlCollectionMethodNoParam(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.PlCollectionMethodNoParam;

		/// <summary>
		/// Slots 0 to 8 follow declaration order. Optional children fill the slot through
		/// Option.Fill and required ones through slot.Fill. Any index outside 0 to 8 throws, which
		/// matches SlotCount of 9.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => CollectionVariable.Fill(ref slot),
				1 => Index.Fill(ref slot),
				2 => slot.Fill(CollectionName),
				3 => OuterElementIndex.Fill(ref slot),
				4 => ElementIndex.Fill(ref slot),
				5 => slot.Fill(Dot),
				6 => slot.Fill(Keyword),
				7 => Lpar.Fill(ref slot),
				8 => Rpar.Fill(ref slot),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 9;

		/// <summary>
		/// Hides the base class Factory so callers get a factory typed to this node and its
		/// Builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<OraPlCollectionMethodNoParam, Builder> Factory
		{
			get
			{
				NodeFactory result;
				if ((result = factory) == null)
				{
					result = (factory = new NodeFactory());
				}
				return result;
			}
		}

		/// <summary>
		/// Serves copies requested through the base type. Null is passed for keyword, lpar and
		/// rpar, so those keep this node's values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override OraPlCollectionMethodCall CopyPlCollectionMethodCall(Option<SqlName>? collectionVariable, Option<OraPlCollectionMethodIndex>? index, SqlName collectionName, Option<SqlParenthesizedExpr>? outerElementIndex, Option<SqlParenthesizedExpr>? elementIndex, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			Option<SqlName>? val = collectionVariable;
			Option<OraPlCollectionMethodIndex>? val2 = index;
			SqlName val3 = collectionName;
			Option<SqlParenthesizedExpr>? val4 = outerElementIndex;
			Option<SqlParenthesizedExpr>? val5 = elementIndex;
			ICopyTrackerTokenSource trackerTokenSource2 = trackerTokenSource;
			return Copy(val, val2, val3, val4, val5, null, null, null, trackerTokenSource2);
		}

		/// <summary>
		/// A null argument keeps the current child. lpar and rpar work in three ways: null keeps
		/// the existing punctuator, false removes it, and true inserts the standard parenthesis.
		/// For example, Copy(rpar: false) on a node written with both parentheses returns a node
		/// with only the left one. Dot is always taken from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlCollectionMethodNoParam Copy(Option<SqlName>? collectionVariable = null, Option<OraPlCollectionMethodIndex>? index = null, SqlName collectionName = null, Option<SqlParenthesizedExpr>? outerElementIndex = null, Option<SqlParenthesizedExpr>? elementIndex = null, OraCollectionMethodNoParamKeyword keyword = null, bool? lpar = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraPlCollectionMethodNoParam oraPlCollectionMethodNoParam = OraEmit.Instance.CreatePlCollectionMethodNoParam(collectionVariable ?? CollectionVariable, index ?? Index, collectionName ?? CollectionName, outerElementIndex ?? OuterElementIndex, elementIndex ?? ElementIndex, Dot, keyword ?? Keyword, lpar.HasValue ? ((!lpar.Value) ? Option.Empty : ((Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Lpar)) : Lpar, rpar.HasValue ? ((!rpar.Value) ? Option.Empty : ((Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Rpar)) : Rpar);
			// Records the copy against the supplied tracker token source before it is returned.
			TrackCopy(oraPlCollectionMethodNoParam, trackerTokenSource);
			return oraPlCollectionMethodNoParam;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, this also passes Dot through the replacer, so every one of the nine
			// children can be substituted.
			return OraEmit.Instance.CreatePlCollectionMethodNoParam(ctx.Apply(CollectionVariable), ctx.Apply(Index), ctx.Apply(CollectionName), ctx.Apply(OuterElementIndex), ctx.Apply(ElementIndex), ctx.Apply(Dot), ctx.Apply(Keyword), ctx.Apply(Lpar), ctx.Apply(Rpar));
		}

		/// <summary>
		/// Hands out error nodes and builders for Factory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPlCollectionMethodNoParam, Builder>
		{
			protected override OraPlCollectionMethodNoParam CreateErrorNode(ref LocationInfo location)
			{
				return new OraPlCollectionMethodNoParam(ref location);
			}

			protected override OraPlCollectionMethodNoParam CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPlCollectionMethodNoParam(text);
			}

			public override Builder CreateBuilder(OraPlCollectionMethodNoParam node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate so it can be found through MEF composition.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraPlCollectionMethodNoParam>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes children in the same order as GetSlot: optional members through
			/// Option.Serialize and required members through ctx.Write.
			/// </summary>
			protected override void WriteChildren(OraPlCollectionMethodNoParam node, SerializerContext ctx)
			{
				node.CollectionVariable.Serialize(ctx);
				node.Index.Serialize(ctx);
				ctx.Write(node.CollectionName);
				node.OuterElementIndex.Serialize(ctx);
				node.ElementIndex.Serialize(ctx);
				ctx.Write(node.Dot);
				ctx.Write(node.Keyword);
				node.Lpar.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}

			protected override OraPlCollectionMethodNoParam CreateObject(SerializerContext ctx)
			{
				// Reads in exactly the order WriteChildren wrote, and chains to the non-validating
				// constructor through the trailing 0.
				return new OraPlCollectionMethodNoParam(Option<SqlName>.Read(ctx), Option<OraPlCollectionMethodIndex>.Read(ctx), (SqlName)ctx.Read(), Option<SqlParenthesizedExpr>.Read(ctx), Option<SqlParenthesizedExpr>.Read(ctx), (SqlOperator)ctx.Read(), (OraCollectionMethodNoParamKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Editable counterpart of the node. It can start empty or be seeded from an existing node,
		/// which becomes its Origin.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPlCollectionMethodNoParam>
		{
			/// <summary>
			/// Each Member field holds either a finished child node or a child builder; BuildImpl
			/// prefers the built result of the builder.
			/// </summary>
			private Member<SqlName> collectionVariable;

			private Member<OraPlCollectionMethodIndex> index;

			private Member<SqlName> collectionName;

			private Member<SqlParenthesizedExpr> outerElementIndex;

			private Member<SqlParenthesizedExpr> elementIndex;

			private OraCollectionMethodNoParamKeyword keyword;

			/// <summary>
			/// Null, true and false here have the same meaning as the lpar argument of Copy.
			/// </summary>
			private bool? lpar;

			private bool? rpar;

			public override int TypeId => OraConstants.PlCollectionMethodNoParam;

			public SqlName CollectionVariable
			{
				get
				{
					return collectionVariable.Value;
				}
				set
				{
					collectionVariable.SetValue(value, this);
				}
			}

			public TBuilder GetCollectionVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref collectionVariable);
			}

			public void SetCollectionVariableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				collectionVariable.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetCollectionVariableSlot()
			{
				// The proxy reaches the field by reference, so writes through it change this
				// builder's member.
				return CreateMemberProxy(this, (Builder builder) => ref builder.collectionVariable);
			}

			public OraPlCollectionMethodIndex Index
			{
				get
				{
					return index.Value;
				}
				set
				{
					index.SetValue(value, this);
				}
			}

			public TBuilder GetIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlCollectionMethodIndex where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref index);
			}

			public void SetIndexBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlCollectionMethodIndex
			{
				index.SetBuilder(builder, this);
			}

			public MemberProxy<OraPlCollectionMethodIndex> GetIndexSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.index);
			}

			public SqlName CollectionName
			{
				get
				{
					return collectionName.Value;
				}
				set
				{
					// CollectionName is required, so null is rejected here, unlike the optional
					// members.
					collectionName.SetValue(value ?? throw new ArgumentNullException("value", "CollectionName value can't be null."), this);
				}
			}

			public TBuilder GetCollectionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref collectionName);
			}

			public void SetCollectionNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				collectionName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetCollectionNameSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.collectionName);
			}

			public SqlParenthesizedExpr OuterElementIndex
			{
				get
				{
					return outerElementIndex.Value;
				}
				set
				{
					outerElementIndex.SetValue(value, this);
				}
			}

			public TBuilder GetOuterElementIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParenthesizedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref outerElementIndex);
			}

			/// <summary>
			/// Uses SqlParenthesizedExpr.Factory as the default factory.
			/// </summary>
			public SqlParenthesizedExpr.Builder GetOuterElementIndexBuilder()
			{
				return GetOuterElementIndexBuilder(SqlParenthesizedExpr.Factory);
			}

			public void SetOuterElementIndexBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr
			{
				outerElementIndex.SetBuilder(builder, this);
			}

			public MemberProxy<SqlParenthesizedExpr> GetOuterElementIndexSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.outerElementIndex);
			}

			public SqlParenthesizedExpr ElementIndex
			{
				get
				{
					return elementIndex.Value;
				}
				set
				{
					elementIndex.SetValue(value, this);
				}
			}

			public TBuilder GetElementIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParenthesizedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref elementIndex);
			}

			public SqlParenthesizedExpr.Builder GetElementIndexBuilder()
			{
				return GetElementIndexBuilder(SqlParenthesizedExpr.Factory);
			}

			public void SetElementIndexBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr
			{
				elementIndex.SetBuilder(builder, this);
			}

			public MemberProxy<SqlParenthesizedExpr> GetElementIndexSlot()
			{
				return CreateMemberProxy(this, (Builder builder) => ref builder.elementIndex);
			}

			public OraCollectionMethodNoParamKeyword Keyword
			{
				get
				{
					return keyword;
				}
				set
				{
					// Null is accepted only when the builder has an Origin, because Copy then
					// treats a null keyword as keeping the origin's keyword.
					if (base.Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "Keyword value can't be null.");
					}
					keyword = value;
					// Marks the builder as modified so the change is picked up when it is built.
					SetModified();
				}
			}

			public bool? Lpar
			{
				get
				{
					return lpar;
				}
				set
				{
					lpar = value;
					SetModified();
				}
			}

			public bool? Rpar
			{
				get
				{
					return rpar;
				}
				set
				{
					rpar = value;
					SetModified();
				}
			}

			public Builder(OraPlCollectionMethodNoParam origin = null)
				: base(origin)
			{
				// Optional members are copied only when present, so absent ones stay unset.
				if (origin != null)
				{
					if (origin.CollectionVariable.HasValue)
					{
						collectionVariable.Value = origin.CollectionVariable.Value;
					}
					if (origin.Index.HasValue)
					{
						index.Value = origin.Index.Value;
					}
					collectionName.Value = origin.CollectionName;
					if (origin.OuterElementIndex.HasValue)
					{
						outerElementIndex.Value = origin.OuterElementIndex.Value;
					}
					if (origin.ElementIndex.HasValue)
					{
						elementIndex.Value = origin.ElementIndex.Value;
					}
					keyword = origin.Keyword;
					if (origin.Lpar.HasValue)
					{
						// HasValue is always true inside this branch, so lpar becomes true when
						// the origin has a left parenthesis; otherwise it stays null, which Copy
						// reads as keeping the origin's value.
						lpar = origin.Lpar.HasValue;
					}
					if (origin.Rpar.HasValue)
					{
						rpar = origin.Rpar.HasValue;
					}
				}
			}

			protected override OraPlCollectionMethodNoParam BuildImpl()
			{
				if (base.Origin != null)
				{
					// With an Origin, the result comes from Origin.Copy. Each optional member is
					// the output of its child builder if one is set, and the stored value
					// otherwise. Dot cannot change on this path.
					return base.Origin.Copy(Option.New((((IBuilder<SqlName>)collectionVariable.Builder)?.Build()) ?? collectionVariable.Value), Option.New((((IBuilder<OraPlCollectionMethodIndex>)index.Builder)?.Build()) ?? index.Value), collectionName.GetValue(), Option.New((((IBuilder<SqlParenthesizedExpr>)outerElementIndex.Builder)?.Build()) ?? outerElementIndex.Value), Option.New((((IBuilder<SqlParenthesizedExpr>)elementIndex.Builder)?.Build()) ?? elementIndex.Value), keyword, lpar, rpar, base.CopyTrackerToken);
				}
				// Without an Origin, a new node is built through OraEmit, and the collected
				// comments are passed along only on this path.
				try
				{
					return OraEmit.Instance.PlCollectionMethodNoParam(collectionName.GetValue(), keyword, (((IBuilder<SqlName>)collectionVariable.Builder)?.Build()) ?? collectionVariable.Value, (((IBuilder<OraPlCollectionMethodIndex>)index.Builder)?.Build()) ?? index.Value, (((IBuilder<SqlParenthesizedExpr>)outerElementIndex.Builder)?.Build()) ?? outerElementIndex.Value, (((IBuilder<SqlParenthesizedExpr>)elementIndex.Builder)?.Build()) ?? elementIndex.Value, lpar, rpar, base.Comments);
				}
				catch (ArgumentNullException ex)
				{
					// Converts a null-argument failure into the builder's missing-member
					// exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
