/*
 * Defines the syntax-tree node for a SET statement whose right side is a direct invocation held in
 * Value, next to the inherited Set keyword. Public internal constructors check both members and
 * then hand off to protected constructors that store them. Error-node constructors and the cached
 * NodeFactory build placeholder nodes. Copy, Replace and Builder.BuildImpl all create new nodes
 * through TSqlEmit.Instance instead of changing an existing node. The nested Serializer writes Set
 * then Value, and reads them back in that order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlSetVariableMethod : TSqlSetStatement
	{
		public readonly SqlDirectInvocation Value;
		
		public const string NodeName = "SetVariableMethod";
		
		[ExcludeFromCodeCoverage]
		internal TSqlSetVariableMethod(SqlKeyword set, SqlDirectInvocation value) : this(MemberValidation(set, value) ? set : null, value, 0)
		{ }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword set, SqlDirectInvocation value)
		{
			// Set is checked before Value, so if both are null the exception names Set.
			var definedVar = set is null ? nameof(Set) : value is null ? nameof(Value) : null;
			if (!(definedVar is null))
			{
				throw new ArgumentNullException(definedVar, "TSqlSetVariableMethod must not contain null members.");
			}
			return true;
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlSetVariableMethod(SqlKeyword set, SqlDirectInvocation value, int __filler): base(set, 0)
		{
			Value = value;
		}
		
		[ExcludeFromCodeCoverage]
		internal TSqlSetVariableMethod(SqlKeyword set, SqlDirectInvocation value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(set, value) ? set : null, value)
		{ }
		[ExcludeFromCodeCoverage]
		protected TSqlSetVariableMethod(ref LocationInfo locationInfo, SqlKeyword set, SqlDirectInvocation value) : base(ref locationInfo, set)
		{
			Value = value;
		}
		[ExcludeFromCodeCoverage]
		protected TSqlSetVariableMethod(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TSqlSetVariableMethod(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TSqlSetVariableMethod(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlSetVariableMethod(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TSqlConstants.SetVariableMethod;
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Set);
				case 1:
					return slot.Fill(Value);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public new static Factory<TSqlSetVariableMethod, Builder> Factory => factory ?? (factory = new NodeFactory());
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlSetVariableMethod, Builder>
		{
			protected override TSqlSetVariableMethod CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlSetVariableMethod(ref location);
			}
			protected override TSqlSetVariableMethod CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlSetVariableMethod(text);
			}
			public override Builder CreateBuilder(TSqlSetVariableMethod node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		protected override TSqlSetStatement CopySetStatement(ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(trackerTokenSource: trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public TSqlSetVariableMethod Copy(SqlDirectInvocation value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null value argument keeps the current Value; Set is always taken from this node.
			var result = TSqlEmit.Instance.CreateSetVariableMethod(Set, value ?? Value);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context, and a new node is built from the
			// results.
			return TSqlEmit.Instance.CreateSetVariableMethod(ctx.Apply(Set), ctx.Apply(Value));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlSetVariableMethod>
		{
			public override long Key
			{
				// Returns the uniqueKey constant declared with the node.
				get { return uniqueKey; }
			}
			protected override void WriteChildren(TSqlSetVariableMethod node, SerializerContext ctx)
			{
				// CreateObject reads children in this same order, so the two methods must change
				// together.
				ctx.Write(node.Set);
				ctx.Write(node.Value);
			}
			protected override TSqlSetVariableMethod CreateObject(SerializerContext ctx)
			{
				return new TSqlSetVariableMethod((SqlKeyword)ctx.Read(), (SqlDirectInvocation)ctx.Read(), 0);
			}
		}

		private const long uniqueKey = 639276723842590086L;

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TSqlSetVariableMethod>
		{
			Member<SqlDirectInvocation> value;

			/// <summary>
			/// With an origin node, the builder starts from its Value; without one, Value stays
			/// unset until assigned.
			/// </summary>
			public Builder(TSqlSetVariableMethod origin = null)
				: base(origin)
			{
				if (origin is not null)
				{
					value.Value = origin.Value;
				}
			}

			public override int TypeId => TSqlConstants.SetVariableMethod;

			public SqlDirectInvocation Value
			{
				get
				{
					return value.Value;
				}
				set
				{
					this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
				}
			}
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDirectInvocation where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref value);
			}
			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDirectInvocation
			{
				value.SetBuilder(builder, this);
			}
			/// <summary>
			/// The static lambda returns a reference to the builder's value field, so the proxy
			/// reads and writes that member in place.
			/// </summary>
			public MemberProxy<SqlDirectInvocation> GetValueSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.value);
			protected override TSqlSetVariableMethod BuildImpl()
			{
				// When editing an existing node, the result is a copy of Origin with the builder's
				// current value.
				if (Origin is not null)
				{
					return Origin.Copy(value.GetValue(), CopyTrackerToken);
				}
				try
				{
					return TSqlEmit.Instance.SetVariableMethod(value.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					// An ArgumentNullException from TSqlEmit, such as for an unset Value, becomes
					// the builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
