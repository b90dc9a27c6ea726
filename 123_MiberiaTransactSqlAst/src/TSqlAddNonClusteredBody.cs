/*
 * Represents the NONCLUSTERED form of the body an add-index clause can carry, wrapping one
 * required TSqlNonClusteredClause as its only child. Internal constructors check for null before
 * storing the clause, while the protected ones used by deserialization and error recovery do not.
 * Copy, Replace and the nested Builder all create their results through TSqlEmit.Instance, and the
 * Serializer writes and reads the single child.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast {
	/*
	 * AST Node: TSqlAddNonClusteredBody
	 */
    public class TSqlAddNonClusteredBody : TSqlAddIndexBody
	{
		/// <summary>
		/// This field is required: the checked constructors throw if it is null, but error nodes
		/// leave it at its default.
		/// </summary>
		public readonly TSqlNonClusteredClause NonClusteredClause;
		new public const string NodeName = "AddNonClusteredBody";
		/// <summary>
		/// Returned as the Serializer's Key, which identifies this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723842022728L;
		
		

		#region Constructor
		[ExcludeFromCodeCoverage]
		internal TSqlAddNonClusteredBody(TSqlNonClusteredClause nonClusteredClause) : this(MemberValidation(nonClusteredClause) ? nonClusteredClause : default, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(TSqlNonClusteredClause nonClusteredClause)
		{
			// With a single member, the exception always names "NonClusteredClause" whenever it
			// throws.
			var _arg = nonClusteredClause == null ? "NonClusteredClause" : null;
			if (_arg != null)
				throw new ArgumentNullException(_arg, "TSqlAddNonClusteredBody must not contain null members.");
			
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlAddNonClusteredBody(TSqlNonClusteredClause nonClusteredClause, int __filler) : base(default(int))
		{
			
			this.NonClusteredClause = nonClusteredClause;
		}
		#endregion
		#region Constructor LocationInfo
		[ExcludeFromCodeCoverage]
		internal TSqlAddNonClusteredBody(TSqlNonClusteredClause nonClusteredClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(nonClusteredClause) ? nonClusteredClause : default)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlAddNonClusteredBody(ref LocationInfo locationInfo, TSqlNonClusteredClause nonClusteredClause) : base(ref locationInfo, false)
		{
			this.NonClusteredClause = nonClusteredClause;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlAddNonClusteredBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlAddNonClusteredBody(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlAddNonClusteredBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlAddNonClusteredBody(PlainAtom node) : base(node)
		{
		}
		#endregion
		#region Abstract Members Implementations
		[ExcludeFromCodeCoverage]
		protected sealed override int AstType { get { return TSqlConstants.AddNonClusteredBody; } }
		[ExcludeFromCodeCoverage]
		protected sealed override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the only child, matching a SlotCount of 1; any other index, such as 1,
			// throws ArgumentException.
			switch (index)
			{
				case 0:
					return slot.Fill(NonClusteredClause);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected sealed override int SlotCount { get { return 1; } }
		#endregion
		
		/*
		 * NodeFactory Class
		 */
		
		#region NodeFactory
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlAddNonClusteredBody, TSqlAddNonClusteredBody.Builder>
		{
			protected sealed override TSqlAddNonClusteredBody CreateErrorNode(ref LocationInfo location) { return new TSqlAddNonClusteredBody(ref location);}
			protected sealed override TSqlAddNonClusteredBody CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlAddNonClusteredBody(text);}

			public override Builder CreateBuilder(TSqlAddNonClusteredBody node) { return new Builder(node); }
			
		}
		#endregion
		
		#region Factory
		[ExcludeFromCodeCoverage]
		public static new Factory<TSqlAddNonClusteredBody, TSqlAddNonClusteredBody.Builder> Factory
		{
			// The factory is created on first access, and the same instance is reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#endregion
		
		/*
		 * NodeCopy Implementations
		 */
		
		#region Copy
		[ExcludeFromCodeCoverage]
		public TSqlAddNonClusteredBody Copy(TSqlNonClusteredClause nonClusteredClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current clause, so Copy() with no arguments yields a new
			// node holding the same clause, linked to this one.
			var copy = TSqlEmit.Instance.CreateAddNonClusteredBody(nonClusteredClause ?? NonClusteredClause);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		#endregion
		
		#region Replace
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The clause passes through the replacer context, so a replacement anywhere inside it
			// produces a new body node.
			return TSqlEmit.Instance.CreateAddNonClusteredBody(ctx.Apply(NonClusteredClause));
		}
		#endregion

		
		/*
		 * Serializer Class
		 */
		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlAddNonClusteredBody>
		{
			public sealed override long Key { get { return uniqueKey; } }

			protected sealed override void WriteChildren(TSqlAddNonClusteredBody node, SerializerContext ctx)
			{
				// Writes the single child; CreateObject must read exactly one value back.
				ctx.Write(node.NonClusteredClause);
			}
			protected sealed override TSqlAddNonClusteredBody CreateObject(SerializerContext ctx)
			{
				// Uses the unchecked constructor, so a null read from the stream is stored without
				// an exception.
				return new TSqlAddNonClusteredBody((TSqlNonClusteredClause)ctx.Read(),0);
			}
		}
		#endregion
		
		/*
		 * Builder Class
		 */
		
		#region Builder
		[ExcludeFromCodeCoverage]
		new public class Builder : CompoundBuilder<TSqlAddNonClusteredBody>
		{
			Member<TSqlNonClusteredClause> nonClusteredClause;

			public Builder(TSqlAddNonClusteredBody origin = null) : base(origin)
			{
				if (origin != null)
				{
					// The origin's clause is copied into the member, so building without changes
					// reproduces it.
					nonClusteredClause.Value = origin.NonClusteredClause;
				}
			}
			public override int TypeId { get { return TSqlConstants.AddNonClusteredBody; } }

			
			/// <summary>
			/// The setter rejects null, so a cleared clause can only arise from a builder that was
			/// never given one.
			/// </summary>
			public TSqlNonClusteredClause NonClusteredClause { get { return nonClusteredClause.Value; } set { nonClusteredClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NonClusteredClause value can't be null."), this); } }
			public TBuilder GetNonClusteredClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TSqlNonClusteredClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref nonClusteredClause);
			}
			public void SetNonClusteredClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlNonClusteredClause
			{
				nonClusteredClause.SetBuilder(builder, this);
			}
			public MemberProxy<TSqlNonClusteredClause> GetNonClusteredClauseSlot()
			{
				// The static accessor returns a reference to this builder's field, so the proxy
				// edits the same storage as the property.
				return CreateMemberProxy(this, new MemberAccessor<TSqlNonClusteredClause, Builder>(static builder => ref builder.nonClusteredClause));
			}

			protected override TSqlAddNonClusteredBody BuildImpl()
			{
				// A nested builder takes precedence over a set value. If both are null, Copy falls
				// back to the origin's clause, so building from an origin never clears it.
				if (Origin != null)
					return Origin.Copy(nonClusteredClause.Builder?.Build() ?? nonClusteredClause.Value, CopyTrackerToken);
				try
				{
					// Without an origin, a missing clause makes TSqlEmit throw
					// ArgumentNullException, which is converted into the builder's missing-member
					// error.
					return TSqlEmit.Instance.AddNonClusteredBody(nonClusteredClause.Builder?.Build() ?? nonClusteredClause.Value);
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
