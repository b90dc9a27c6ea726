/*
 * Represents an Oracle optimize clause node: an Optimize keyword followed by a condition clause,
 * held in two child slots in that order. The validated constructors throw ArgumentNullException
 * naming the first null member. Copy and Replace rebuild the node through OraEmit.Instance, and
 * the nested Serializer writes and reads both children in slot order. The Builder tracks only the
 * condition clause; the keyword comes from an origin node when one is given.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
	public class OraOptimizeClause : OraCompound
	{
		private static NodeFactory factory;
		private const long uniqueKey = 639276723779929194L;

		[ExcludeFromCodeCoverage]
		internal OraOptimizeClause(
		    	OraKeyword optimize
		    ,	OraConditionClause conditionClause) : this(MemberValidation(optimize, conditionClause) ? optimize : null, conditionClause, 0) { }

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OraKeyword optimize, OraConditionClause conditionClause)
		{
			// Checks Optimize before ConditionClause, so when both are null the exception names
			// "Optimize".
			var missingMember = optimize is null ? "Optimize" : conditionClause is null ? "ConditionClause" : null;
			if (missingMember != null) throw new ArgumentNullException(missingMember, "OraOptimizeClause must not contain null members.");
			return true;
		}

		/// <summary>
		/// This overload skips validation; its int only separates its signature from the validated
		/// internal constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraOptimizeClause(OraKeyword optimize, OraConditionClause conditionClause, int __filler) : base(0)
		{
			Optimize = optimize;
			ConditionClause = conditionClause;
		}

		public readonly OraKeyword Optimize;
		public readonly OraConditionClause ConditionClause;

		[ExcludeFromCodeCoverage]
		internal OraOptimizeClause(
		    	OraKeyword optimize
		    ,	OraConditionClause conditionClause
		    , ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(optimize, conditionClause) ? optimize : null, conditionClause) { }

		[ExcludeFromCodeCoverage]
		protected OraOptimizeClause(ref LocationInfo locationInfo, OraKeyword optimize, OraConditionClause conditionClause) : base(ref locationInfo, false)
		{
			Optimize = optimize;
			ConditionClause = conditionClause;
		}

		[ExcludeFromCodeCoverage]
		protected OraOptimizeClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraOptimizeClause(Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal OraOptimizeClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected OraOptimizeClause(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.OptimizeClause;

	    /// <summary>
	    /// Slot 0 is the keyword and slot 1 the condition clause; indices 0 and 1 match SlotCount
	    /// of 2, and any other index throws.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(Optimize);
			if (index == 1)
				return slot.Fill(ConditionClause);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Factory<OraOptimizeClause, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Always reuses this node's keyword; a non-null conditionClause replaces the current one,
		/// while null keeps it. The new node is then linked to this one through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraOptimizeClause Copy(
		     OraConditionClause conditionClause = null
		    ,ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
		    var node = OraEmit.Instance.CreateOptimizeClause(
		     	Optimize
		    , 	conditionClause ?? ConditionClause
		    );
			base.TrackCopy(node, trackerTokenSource);
		    return node;
		}

		/// <summary>
		/// Applies ctx to each child in slot order and builds a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateOptimizeClause(
				ctx.Apply(Optimize)
				,ctx.Apply(ConditionClause)
			);
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraOptimizeClause, Builder>
		{
			protected override OraOptimizeClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraOptimizeClause(ref location);
			}

			protected override OraOptimizeClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraOptimizeClause(text);
			}

			public override Builder CreateBuilder(OraOptimizeClause node)
			{
				return new Builder(node);
			}

		}
		public const string NodeName = "OptimizeClause";
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraOptimizeClause>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The order matters: CreateObject reads the keyword first and the condition clause
			/// second, matching these writes.
			/// </summary>
			protected override void WriteChildren(OraOptimizeClause node, SerializerContext ctx)
			{
				ctx.Write(node.Optimize);
				ctx.Write(node.ConditionClause);
			}

			protected override OraOptimizeClause CreateObject(SerializerContext ctx)
			{
				// Casts each value read to its member type and goes through the filler
				// constructor, so MemberValidation is skipped.
				return new OraOptimizeClause((OraKeyword)ctx.Read(), (OraConditionClause)ctx.Read(), 0);
			}
		}
		

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraOptimizeClause>
		{
			/// <summary>
			/// Only the condition clause is a builder member; this builder offers no setter for the
			/// Optimize keyword.
			/// </summary>
			private Member<OraConditionClause> conditionClause;

			public Builder(OraOptimizeClause origin = null)
			    : base(origin)
			{
				// Copies the condition clause from origin; the keyword stays reachable through
				// Origin for BuildImpl.
				if (origin != null)
				{
					conditionClause.Value = origin.ConditionClause;
				}
			}
			public override int TypeId { get { return OraConstants.OptimizeClause; } }

			public OraConditionClause ConditionClause
			{
				get { return this.conditionClause.Value; }
				// Rejects null, so this property can replace the member but cannot clear it.
				set { this.conditionClause.SetValue(value ?? throw new ArgumentNullException("value", "ConditionClause value can't be null."), this); }
			}

			public TBuilder GetConditionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			    where TNode : OraConditionClause
			    where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref this.conditionClause);
			}

			/// <summary>
			/// Shortcut that uses OraConditionClause.Factory as the builder factory.
			/// </summary>
			public OraConditionClause.Builder GetConditionClauseBuilder()
			{
				return GetConditionClauseBuilder(OraConditionClause.Factory);
			}

			/// <summary>
			/// Attaches an external child builder in place of a plain value.
			/// </summary>
			public void SetConditionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraConditionClause
			{
				this.conditionClause.SetBuilder(builder, this);
			}

			/// <summary>
			/// Exposes the member through a proxy; the static lambda returns it by ref, so edits
			/// made through the proxy reach this builder's field.
			/// </summary>
			public MemberProxy<OraConditionClause> GetConditionClauseSlot()
			{
				return CreateMemberProxy(this, new MemberAccessor<OraConditionClause, Builder>(static builder => ref builder.conditionClause));
			}

			protected override OraOptimizeClause BuildImpl()
			{
				// With an origin node, building is a Copy that keeps the origin's keyword, swaps
				// in the current condition clause and passes CopyTrackerToken to track the copy.
				if (Origin != null)
				return Origin.Copy(conditionClause.GetValue()
                     , CopyTrackerToken
                     );
				try
				{
					// Without an origin, a new clause is emitted from the condition clause and the
					// builder's Comments; an ArgumentNullException from this call becomes a
					// missing-member exception.
					return OraEmit.Instance.OptimizeClause(
                     	conditionClause.GetValue()
                     	,base.Comments
                     );
				}
				catch (ArgumentNullException x)
				{
					throw GetMissingMemberException(x);
				}
			}
		}
	}
}
