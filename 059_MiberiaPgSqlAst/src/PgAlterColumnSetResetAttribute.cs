/*
 * Models the ALTER COLUMN ... SET/RESET attribute-options action as a syntax-tree node with a
 * single readonly PgSetResetExpression child. Validated constructors reject a null child,
 * error-node constructors leave it null, and the serializer writes and reads that one child. Copy
 * changes the node by copying the child expression with a new keyword or parenthesized value.
 * Replace and the nested Builder produce new nodes through PgEmit.
 */
namespace Miberia.Pg.Sql.Ast
{
	using System;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	using static PgConstants;
    
	/// <summary> 
	/// Node for PostgreSQL ALTER COLUMN ... SET/RESET ( attribute_options ). 
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class PgAlterColumnSetResetAttribute : SqlAlterColumnAction, IPgAst
	{
		public readonly PgSetResetExpression NodeValue;
		public const string NodeName = "AlterColumnSetResetAttribute";
		/// <summary>
		/// Reading this field in every constructor makes this class's static initializer, and so
		/// the read of PgLanguageServices.InitToken, run before any instance is created.
		/// </summary>
		private static readonly Nil InitToken = PgLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723731436341L;
		/// <summary>
		/// MemberValidation throws ArgumentNullException naming "NodeValue" when the child is null.
		/// Otherwise it returns true, so the child is passed on unchanged to the chained
		/// constructor.
		/// </summary>
		internal PgAlterColumnSetResetAttribute(PgSetResetExpression nodeValue) :
			this(MemberValidation(nodeValue) ? nodeValue : null, 0) { }
		private static bool MemberValidation(PgSetResetExpression nodeValue)
		{
			string param = nodeValue == null ? "NodeValue" : null;
			if (param != null)
			{
				throw new ArgumentNullException(param, "PgAlterColumnSetResetAttribute must not contain null members.");
			}

			return true;
		}
		/// <summary>
		/// The int parameter only picks this unvalidated overload, which the serializer uses when
		/// reading a node.
		/// </summary>
		protected PgAlterColumnSetResetAttribute(PgSetResetExpression nodeValue, int __filler) :
			base(0)
		{
			GC.KeepAlive(InitToken);
			NodeValue = nodeValue;
		}
		internal PgAlterColumnSetResetAttribute(PgSetResetExpression nodeValue, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(nodeValue) ? nodeValue : null) { }
		protected PgAlterColumnSetResetAttribute(ref LocationInfo locationInfo, PgSetResetExpression nodeValue) :
			base(ref locationInfo, false)
		{
			GC.KeepAlive(InitToken);
			NodeValue = nodeValue;
		}
		protected PgAlterColumnSetResetAttribute(ref LocationInfo locationInfo, bool isError) :
			base(ref locationInfo, isError)
		{
			GC.KeepAlive(InitToken);
		}
		protected internal PgAlterColumnSetResetAttribute(Sequence<PlainAtom> text) : base(text)
		{
			GC.KeepAlive(InitToken);
		}
		/// <summary>
		/// Error nodes built here or from text have a null NodeValue. NodeFactory.CreateErrorNode
		/// uses these two constructors.
		/// </summary>
		protected internal PgAlterColumnSetResetAttribute(ref LocationInfo locationInfo) :
			base(ref locationInfo, true)
		{
			GC.KeepAlive(InitToken);
		}
		protected PgAlterColumnSetResetAttribute(PlainAtom node) : base(node)
		{
			GC.KeepAlive(InitToken);
		}
        
		protected override int AstType { get { return PgConstants.AlterColumnSetResetAttribute; } }

		/// <summary>
		/// The node has exactly one slot, index 0, which must agree with SlotCount; any other index
		/// throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(NodeValue);
			else throw new ArgumentException("Index out of bounds");
		}

		protected override int SlotCount { get { return 1; } }

		public static Factory<PgAlterColumnSetResetAttribute, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
        
		/// <summary>
		/// Both arguments, plus the tracker source, go to NodeValue.Copy, so the child is copied
		/// too. The wrapper copy is then tracked with the same source.
		/// </summary>
		public PgAlterColumnSetResetAttribute Copy(PgSetResetKeyword keyword = null, SqlParenthesizedExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PgEmit.Instance.CreateAlterColumnSetResetAttribute(NodeValue.Copy(keyword, value, trackerTokenSource));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		protected override Compound Replace(ReplacerContext ctx)
		{
			// The context is applied to the child expression, and the result is wrapped in a new
			// node from PgEmit.
			return PgEmit.Instance.CreateAlterColumnSetResetAttribute(ctx.Apply<PgSetResetExpression>(NodeValue));
		}

		public override LanguageServices Services
		{
			get { return PgLanguageServices.Instance; }
		}

		private class NodeFactory : Factory<PgAlterColumnSetResetAttribute, Builder>
		{
			protected override PgAlterColumnSetResetAttribute CreateErrorNode(ref LocationInfo location)
			{
				return new PgAlterColumnSetResetAttribute(ref location);
			}

			protected override PgAlterColumnSetResetAttribute CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgAlterColumnSetResetAttribute(text);
			}

			public override Builder CreateBuilder(PgAlterColumnSetResetAttribute node)
			{
				return new Builder(node);
			}
		}

		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgAlterColumnSetResetAttribute>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PgAlterColumnSetResetAttribute node, SerializerContext ctx)
			{
				ctx.Write<PgSetResetExpression>(node.NodeValue);
			}

			protected override PgAlterColumnSetResetAttribute CreateObject(SerializerContext ctx)
			{
				// The single child read here is passed to the filler constructor, skipping null
				// validation.
				return new PgAlterColumnSetResetAttribute((PgSetResetExpression)ctx.Read(), 0);
			}
		}

		public class Builder : CompoundBuilder<PgAlterColumnSetResetAttribute>
		{
			private Member<PgSetResetExpression> nodeValue;

			/// <summary>
			/// When editing an existing node, the builder starts from that node's child expression.
			/// </summary>
			public Builder(PgAlterColumnSetResetAttribute origin = null) : base(origin) 
			{
				if (!ReferenceEquals(origin, null))
				{
					nodeValue.Value = origin.NodeValue;
				}
			}

			public override int TypeId { get { return PgConstants.AlterColumnSetResetAttribute; } }

			public PgSetResetExpression NodeValue
			{
				get { return nodeValue.Value; }
				// Setting null throws at once, so an assigned child can never be cleared through
				// this property.
				set { nodeValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NodeValue value can't be null."), this); }
			}

			public TBuilder GetNodeValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PgSetResetExpression
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<PgSetResetExpression, TNode, TBuilder>(factory, ref nodeValue);
			}

			public PgSetResetExpression.Builder GetNodeValueBuilder()
			{
				// This is a shorthand that uses PgSetResetExpression.Factory to get a child
				// builder of the base expression type.
				return this.GetNodeValueBuilder<PgSetResetExpression, PgSetResetExpression.Builder>(PgSetResetExpression.Factory);
			}

			public void SetNodeValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PgSetResetExpression
			{
				nodeValue.SetBuilder(builder, this);
			}

			public MemberProxy<PgSetResetExpression> GetNodeValueSlot()
			{
                // The returned proxy accesses the nodeValue member by reference, so changes made
                // through it apply to this builder.
                return CreateMemberProxy(this, b => ref b.nodeValue);
            }

			/// <summary>
			/// Unlike a copy path, this never checks Origin. The node always comes from PgEmit with
			/// the current child value.
			/// </summary>
			protected override PgAlterColumnSetResetAttribute BuildImpl()
			{
				try
				{
					// Any ArgumentNullException from this call is turned into the exception from
					// GetMissingMemberException.
					return PgEmit.Instance.AlterColumnSetResetAttribute(nodeValue.GetValue());
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
