/*
 * Defines an immutable syntax-tree node with three children: a required start part that holds
 * either an SqlOperator or an SqlExpr, plus an optional TdAndEndExpression and an optional
 * TdEachRangeSize. The children are exposed to generic tree walkers through GetSlot in a fixed
 * order (start, end, size), and the serializer writes and reads them in that same order. Nodes are
 * changed through the nested Builder, which keeps mutable copies of the children. On Build, the
 * Builder either copies its origin node through Copy or asks TdEmit for a new node, and it turns a
 * missing required child into a missing-member error.
 */
using static Zenletia.Common.AST.BaseBuilder;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using static Zenletia.Common.AST.LocationInfo;
using static Zenletia.Common.AST.Option;
using static Zenletia.Common.AST.Sequence;
using static Miberia.AnsiSql.AST.SqlCompound;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common;


namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// These classes where generated based on the AST Structure.
	/// Each member of these class is readOnly, and expose node information required during the Interpretation.
	/// To maintain the Heredity of the AST use CreateTd{NodeName} Method from TdEmit.
	/// </summary>
	/// <remarks>
	/// T12Data Ast
	/// </remarks>
	public partial class TdRangeNExpression : SqlCompound, IT12DataAst
	{
		public const string NodeName = "RangeNExpression";
		
		public readonly Choice<SqlOperator, SqlExpr> StartExpression;
		
		public readonly Option<TdAndEndExpression> AndEndExpression;
		
		public readonly Option<TdEachRangeSize> EachRangeSize;
		
		// THE FOLLOWING ARE CONSIDERED INTERNAL METHODS
		
		#region Public Constructors
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<SqlOperator, SqlExpr>
			startExpression)
		{
			// A choice that carries no value fails here. Otherwise the method returns true, so it
			// can sit inside a constructor initializer's conditional expression, where the default
			// branch is never reached because the method either returns true or throws.
			if (startExpression.Value == null)
			{
				throw new ArgumentNullException("StartExpression", "TdRangeNExpression must not contain null members.");
			}
			return true;
		}
		
		/// <summary>
		/// Validates the start part, then chains to the constructor that takes a trailing int; the
		/// 0 passed there only selects that overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdRangeNExpression(Choice<SqlOperator, SqlExpr>
			startExpression, Option<TdAndEndExpression>
			andEndExpression, Option<TdEachRangeSize>
			eachRangeSize) : this(MemberValidation(startExpression) ? startExpression : default, andEndExpression, eachRangeSize, 0) { }

		/// <summary>
		/// Same validation as the constructor above, but chains to the constructor that records
		/// source location instead of using base(0).
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdRangeNExpression(Choice<SqlOperator, SqlExpr>
			startExpression, Option<TdAndEndExpression>
			andEndExpression, Option<TdEachRangeSize>
			eachRangeSize, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(startExpression) ? startExpression : default, andEndExpression, eachRangeSize) { }

		/// <summary>
		/// The trailing int exists only to give this constructor a different signature from the
		/// validating one with the same three children; it performs no null check, and CreateObject
		/// in the serializer relies on that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdRangeNExpression(Choice<SqlOperator, SqlExpr>
			startExpression, Option<TdAndEndExpression>
			andEndExpression, Option<TdEachRangeSize>
			eachRangeSize, int __filler) : base(0)
		{
			_ = InitToken;
			StartExpression = startExpression;
			AndEndExpression = andEndExpression;
			EachRangeSize = eachRangeSize;
		}
		
		[ExcludeFromCodeCoverage]
		protected TdRangeNExpression(ref LocationInfo locationInfo, Choice<SqlOperator, SqlExpr>
			startExpression, Option<TdAndEndExpression>
			andEndExpression, Option<TdEachRangeSize>
			eachRangeSize) : base(ref locationInfo, false)
		{
			_ = InitToken;
			StartExpression = startExpression;
			AndEndExpression = andEndExpression;
			EachRangeSize = eachRangeSize;
		}
		
		/// <summary>
		/// Lets derived types choose whether the located node is an error node; no children are
		/// assigned, so the fields keep their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdRangeNExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		#endregion
		
		/// <summary>
		/// Builds a node from raw text; NodeFactory uses this constructor for error nodes made from
		/// text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdRangeNExpression(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
		
		/// <summary>
		/// Always passes true for the error flag; NodeFactory uses this constructor for error nodes
		/// made from a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdRangeNExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected TdRangeNExpression(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.RangeNExpression; } }
		
		/// <summary>
		/// Index 0, 1 and 2 map to the start, end and size children, matching SlotCount of 3; any
		/// other index throws. Reordering these cases changes how walkers see the children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return StartExpression.Fill(ref slot);
				case 1:
					return AndEndExpression.Fill(ref slot);
				case 2:
					return EachRangeSize.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		
		/// <summary>
		/// The factory is created on first access and cached in the factory field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdRangeNExpression, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		private static NodeFactory factory;
		
		/// <summary>
		/// Returned as Serializer.Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723623856236L;
		
		/// <summary>
		/// Creates a copy of this node; and tracks the source node if provided. 
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdRangeNExpression Copy(Choice<SqlOperator, SqlExpr>
			startExpression = default(Choice<SqlOperator, SqlExpr>), Option<TdAndEndExpression>?
			andEndExpression = null, Option<TdEachRangeSize>?
			eachRangeSize = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A default Choice has Kind 0, so omitting startExpression keeps the current one. A
			// null Option? keeps the current option, while an explicitly passed empty Option
			// replaces it. For example, Copy(eachRangeSize: default(Option<TdEachRangeSize>))
			// keeps both the start and end children but gives the copy an empty size.
			var copyInstance = TdEmit.Instance.CreateRangeNExpression(startExpression.Kind == 0 ? StartExpression : startExpression, andEndExpression.HasValue ? andEndExpression.Value : AndEndExpression, eachRangeSize.HasValue ? eachRangeSize.Value : EachRangeSize);
			// Records the link between this node and the copy, using the tracker source when one
			// is given.
			TrackCopy(copyInstance, trackerTokenSource);
			return copyInstance;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the replacer context, and a new node is always emitted
			// from the results, even if no child changed.
			return TdEmit.Instance.CreateRangeNExpression(ctx.Apply(this.StartExpression), ctx.Apply(this.AndEndExpression), ctx.Apply(this.EachRangeSize));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TdLanguageServices.Instance; } }
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdRangeNExpression, Builder>
		{
			
			protected override TdRangeNExpression CreateErrorNode(ref LocationInfo location)
			{
				return new TdRangeNExpression(ref location);
			}
			
			protected override TdRangeNExpression CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdRangeNExpression(text);
			}
			
			public override Builder CreateBuilder(TdRangeNExpression node)
			{
				return new Builder(node);
			}
		}
		
		#region Serialization
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdRangeNExpression>
		{
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// The write order must stay identical to the read order in CreateObject, because
			/// children are read back positionally.
			/// </summary>
			protected override void WriteChildren(TdRangeNExpression node, SerializerContext ctx)
			{
				node.StartExpression.Serialize(ctx);
				node.AndEndExpression.Serialize(ctx);
				node.EachRangeSize.Serialize(ctx);
			}
			
			protected override TdRangeNExpression CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized nodes skip the null check on the
				// start part.
				return new TdRangeNExpression(Choice<SqlOperator, SqlExpr>.Read(ctx), Option<TdAndEndExpression>.Read(ctx), Option<TdEachRangeSize>.Read(ctx), 0);
			}
		}
		#endregion
		
		#region Builder
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdRangeNExpression>
		{
			private Choice<SqlOperator, SqlExpr> startExpression;
			
			private ChoiceBuilder<SqlOperator, SqlExpr> startExpressionBuilder;
			
			private Member<TdAndEndExpression> andEndExpression;
			
			private Member<TdEachRangeSize> eachRangeSize;
			
			/// <summary>
			/// Copies the origin's children into the builder. The optional members are set only
			/// when the origin has them, so absent options leave the members unset.
			/// </summary>
			public Builder(TdRangeNExpression origin = null) : base(origin)
			{
				if (origin != null)
				{
					startExpression = origin.StartExpression;
					if (origin.AndEndExpression.HasValue)
						andEndExpression.Value = origin.AndEndExpression.Value;
					if (origin.EachRangeSize.HasValue)
						eachRangeSize.Value = origin.EachRangeSize.Value;
				}
			}
			
			public override int TypeId { get { return TdConstants.RangeNExpression; } }
			
			/// <summary>
			/// Created lazily from the current start value; BuildImpl prefers this builder's result
			/// over the stored value once it exists.
			/// </summary>
			public ChoiceBuilder<SqlOperator, SqlExpr> StartExpressionBuilder { get { return startExpressionBuilder ?? (startExpressionBuilder = CreateChoiceBuilder(startExpression)); } }
			
			public Choice<SqlOperator, SqlExpr> StartExpression
			{
				get { return startExpression; }
				set
				{
					// The null check applies only to builders without an origin; when an origin
					// exists, a null value is accepted here.
					if (Origin == null && value.Value == null)
						throw new ArgumentNullException("value", "StartExpression value can't be null.");
					startExpression = value;
					SetModified();
					// Drops any existing choice builder so that its stale result cannot override
					// the newly assigned value in BuildImpl.
					startExpressionBuilder = null;
				}
			}
			
			public TdAndEndExpression AndEndExpression
			{
				get { return andEndExpression.Value; }
				set { andEndExpression.SetValue(value, this); }
			}
			
			public TBuilder GetAndEndExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdAndEndExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref andEndExpression);
			}
			
			public TdAndEndExpression.Builder GetAndEndExpressionBuilder()
			{
				return GetAndEndExpressionBuilder(TdAndEndExpression.Factory);
			}
			
			public void SetAndEndExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdAndEndExpression
			{
				andEndExpression.SetBuilder(builder, this);
			}
			
			public MemberProxy<TdAndEndExpression> GetAndEndExpressionSlot()
			{
				// The proxy reaches the member by reference, so writes through it change this
				// builder's field directly.
				return CreateMemberProxy(this, b => ref b.andEndExpression);
			}
			
			public TdEachRangeSize EachRangeSize
			{
				get { return eachRangeSize.Value; }
				set { eachRangeSize.SetValue(value, this); }
			}
			
			public TBuilder GetEachRangeSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdEachRangeSize where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref eachRangeSize);
			}
			
			public void SetEachRangeSizeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdEachRangeSize
			{
				eachRangeSize.SetBuilder(builder, this);
			}
			
			public MemberProxy<TdEachRangeSize> GetEachRangeSizeSlot()
			{
				return CreateMemberProxy(this, b => ref b.eachRangeSize);
			}
			
			/// <summary>
			/// For each child, a pending child builder wins over a stored value. The start
			/// builder's result is also written back into startExpression.
			/// </summary>
			protected override TdRangeNExpression BuildImpl()
			{
				if (Origin != null)
				{
					var origin = Origin;
					// Wrapping each child in Option.New gives Copy non-null arguments, so the
					// built values replace the origin's children instead of falling back to them.
					return origin.Copy(startExpressionBuilder != null ? (startExpression = startExpressionBuilder.Build()) : startExpression, Option.New(andEndExpression.Builder?.Build() ?? andEndExpression.Value), Option.New(eachRangeSize.Builder?.Build() ?? eachRangeSize.Value), CopyTrackerToken);
				}
				
				try
				{
					// Without an origin the node is emitted fresh; a null start part surfaces as
					// ArgumentNullException, which is rethrown as a missing-member exception.
					return TdEmit.Instance.RangeNExpression(startExpressionBuilder != null ? (startExpression = startExpressionBuilder.Build()) : startExpression, andEndExpression.Builder?.Build() ?? andEndExpression.Value, eachRangeSize.Builder?.Build() ?? eachRangeSize.Value);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}

}
