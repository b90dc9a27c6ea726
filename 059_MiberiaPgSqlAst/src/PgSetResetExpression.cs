/*
 * Defines an immutable syntax-tree node that pairs a PgSetResetKeyword with a SqlParenthesizedExpr
 * and can serve as an ISqlAlterStatementAction. The internal constructors check both members for
 * null; the protected ones assign without checks and are used for deserialization and error nodes.
 * Generic tree walkers see the two children as slots 0 and 1. Copy, Replace and the nested Builder
 * never mutate a node: each builds a new one through PgEmit.Instance. Serializer writes and reads
 * the children in the same order, Keyword then Value, so those two methods must change together.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	public class PgSetResetExpression : PgCompound, ISqlAlterStatementAction
	{		
		public readonly PgSetResetKeyword Keyword;
        public readonly SqlParenthesizedExpr Value;
		public const string NodeName = "SetResetExpression";
		/// <summary>
		/// Holds the NodeFactory created on the first read of the Factory property, which returns
		/// the same instance afterwards.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Serializer.Key returns this value to identify the node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723732131420L;

		/// <summary>
		/// MemberValidation runs inside the argument list, so a null member throws before the
		/// chained constructor runs; the ternary always yields keyword, because validation either
		/// returns true or throws.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgSetResetExpression(PgSetResetKeyword keyword, SqlParenthesizedExpr value) : this(MemberValidation(keyword,value)?keyword:null, value, 0)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(PgSetResetKeyword keyword, SqlParenthesizedExpr value)
		{
			if(keyword == null)
				throw new ArgumentNullException("Keyword", String.Format("{0} must not contain null members.", "PgSetResetExpression"));
			if(value == null)
				throw new ArgumentNullException("Value", String.Format("{0} must not contain null members.", "PgSetResetExpression"));
			return true;
		}

		/// <summary>
		/// The unused int only separates this overload from the validating one with the same two
		/// member types; Serializer.CreateObject builds through it, so deserialized nodes skip the
		/// null checks.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgSetResetExpression(PgSetResetKeyword keyword, SqlParenthesizedExpr value, int __filler) : base(0)
		{			
			Keyword = keyword;
			Value = value;
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgSetResetExpression(PgSetResetKeyword keyword, SqlParenthesizedExpr value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword,value)?keyword:null, value)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgSetResetExpression(ref LocationInfo locationInfo, PgSetResetKeyword keyword, SqlParenthesizedExpr value) : base(ref locationInfo, false)
		{			
			Keyword = keyword;
			Value = value;
		}

		/// <summary>
		/// These constructors leave Keyword and Value null; NodeFactory builds error nodes through
		/// the text overload and the single-location overload, and the latter passes isError true
		/// to the base.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgSetResetExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgSetResetExpression(Sequence<PlainAtom> text) : base(text)
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgSetResetExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
		{
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgSetResetExpression(PlainAtom node) : base(node)
		{
		}	
		
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.SetResetExpression; }
		}

		/// <summary>
		/// Index 0 returns Keyword and index 1 returns Value, matching SlotCount of 2; any other
		/// index throws.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0) return slot.Fill(Keyword);
			if(index == 1) return slot.Fill(Value);
			throw new ArgumentException("Index out of bounds");
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount 
		{
			get { return 2; }
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]		
		public static Factory<PgSetResetExpression,Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null argument keeps the current member, so Copy(value: v) keeps Keyword and swaps in
		/// v; Copy can't set a member to null. The new node and the token source are then passed to
		/// TrackCopy.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgSetResetExpression Copy(PgSetResetKeyword keyword = null, SqlParenthesizedExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{		
			PgSetResetExpression node = PgEmit.Instance.CreateSetResetExpression(keyword == null ? Keyword : keyword, value==null ? Value : value);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Each child is passed through ctx.Apply, and a new node is built from the results,
		/// leaving this one unchanged.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateSetResetExpression(ctx.Apply(Keyword), ctx.Apply(Value));	
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgSetResetExpression,Builder>
		{
			protected override PgSetResetExpression CreateErrorNode(ref LocationInfo location)
			{
				return new PgSetResetExpression(ref location);
			}

			protected override PgSetResetExpression CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgSetResetExpression(text);
			}

			public override Builder CreateBuilder(PgSetResetExpression node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The Export attribute publishes this class to MEF composition as an ISerializerDelegate.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgSetResetExpression>
		{
			public override long Key
			{
				get { return PgSetResetExpression.uniqueKey; }
			}

			protected override void WriteChildren(PgSetResetExpression node, SerializerContext ctx)
			{				
				ctx.Write(node.Keyword);
                ctx.Write(node.Value);
			}

			protected override PgSetResetExpression CreateObject(SerializerContext ctx)
			{				
				// The reads must follow the write order in WriteChildren; the casts throw
				// InvalidCastException if the stream holds other node types there.
				return new PgSetResetExpression((PgSetResetKeyword)ctx.Read() ,(SqlParenthesizedExpr)ctx.Read() , 0);
			}
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgSetResetExpression>
		{
            /// <summary>
            /// Keyword is kept as a plain node, while Value uses a Member that can hold either a
            /// node or a nested builder.
            /// </summary>
            private PgSetResetKeyword keyword;

            public Builder(PgSetResetExpression origin=null) : base(origin)
			{
				if(origin != null)
				{	
					keyword = origin.Keyword;
					value.Value = origin.Value;
				}
			}

            public override int TypeId
            {
                get { return PgConstants.SetResetExpression; }
            }
            
            public PgSetResetKeyword Keyword
			{
				get { return keyword; }
				set
				{
                    // Null is rejected only when there is no Origin; with an Origin, a null
                    // Keyword makes BuildImpl pass null to Copy, which keeps the origin's Keyword.
                    if(Origin == null && value == null)
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    keyword = value;
                    SetModified();
				}
			}

            private BaseBuilder.Member<SqlParenthesizedExpr> value;
            public SqlParenthesizedExpr Value
			{
				get { return value.Value; }
				set
				{
                    // Null is always rejected here, unlike Keyword, because Copy would keep the
                    // old Value anyway.
                    this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
				}
			}

			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlParenthesizedExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
                // The value member is passed by reference, so GetBuilder can store the builder it
                // returns in that member.
                return this.GetBuilder(factory, ref value);
            }

			public SqlParenthesizedExpr.Builder GetValueBuilder()
			{
				return GetValueBuilder<SqlParenthesizedExpr,SqlParenthesizedExpr.Builder>(SqlParenthesizedExpr.Factory);
			}

			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr
			{
                value.SetBuilder(builder, this);
            }

			public MemberProxy<SqlParenthesizedExpr> GetValueSlot()
			{
                // The lambda returns a reference to the value field, so the proxy reads and writes
                // the builder's own member.
                return CreateMemberProxy<Builder, SqlParenthesizedExpr>(this, builder => ref builder.value);
            }

			protected override PgSetResetExpression BuildImpl()
			{
				// A nested value builder, if one is set, is built and takes precedence over the
				// stored node; with an Origin, the result comes from Copy, so unchanged members
				// carry over.
				if(Origin != null)
					return Origin.Copy(keyword, value.Builder?.Build()??value.Value, CopyTrackerToken);
				
				try
				{	
					return PgEmit.Instance.SetResetExpression(keyword,value.Builder?.Build()??value.Value);
				} 
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
