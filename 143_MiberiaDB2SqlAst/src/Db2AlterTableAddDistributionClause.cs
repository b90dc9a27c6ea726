/*
 * Defines the syntax-tree node for the DB2 ALTER TABLE action made of an ADD keyword followed by a
 * distribution clause. Both members are required: the internal constructors throw
 * ArgumentNullException for a null one, while error constructors leave them unset for nodes that
 * failed to parse. GetSlot exposes the keyword at index 0 and the clause at index 1, and the
 * nested Serializer writes and reads them in that order. The nested Builder edits only the
 * distribution clause and rebuilds either by copying its origin node or by calling Db2Emit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;

using System.ComponentModel.Composition;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2AlterTableAddDistributionClause : SqlAlterTableAction,IDb2Ast
    {
		public readonly SqlKeyword Add;
		public readonly Db2DistributionClauseOption DistributionClause;

		private static readonly Nil InitToken;

		#region Constructors
		/// <summary>
		/// MemberValidation runs inside the ternary before chaining. It throws or returns true, so
		/// add always reaches the filler constructor unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2AlterTableAddDistributionClause(
				SqlKeyword add,
				Db2DistributionClauseOption distributionClause)
			: this(
				MemberValidation(add, distributionClause) ? add : null,
				distributionClause,
				0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword add,Db2DistributionClauseOption distributionClause)
		{
			// Add is tested first, so if both are null the exception names Add.
			var memberName = add == null ? "Add" : distributionClause == null ? "DistributionClause" : null;
			if (memberName != null)
			{
				throw new System.ArgumentNullException(memberName, "Db2AlterTableAddDistributionClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only sets this overload apart from the validating one. Calls to it,
		/// such as the Serializer's CreateObject, skip the null checks.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2AlterTableAddDistributionClause(
				SqlKeyword add,
				Db2DistributionClauseOption distributionClause,
				int __filler)
			: base(0)
		{
			_ = InitToken; // Fake InitToken usage.
			this.Add = add;
			this.DistributionClause = distributionClause;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2AlterTableAddDistributionClause(
				SqlKeyword add,
				Db2DistributionClauseOption distributionClause,
				ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(add, distributionClause) ? add : null,
				distributionClause) { }

		/// <summary>
		/// Assigns the members and records the source location, marking the node as not an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2AlterTableAddDistributionClause(
				ref LocationInfo locationInfo,
				SqlKeyword add,
				Db2DistributionClauseOption distributionClause)
			: base(ref locationInfo, isError: false)
		{
			_ = InitToken; // Fake InitToken usage.
			this.Add = add;
			this.DistributionClause = distributionClause;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	    protected Db2AlterTableAddDistributionClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken; // Fake InitToken usage.
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2AlterTableAddDistributionClause(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken; // Fake InitToken usage.
		}
		/// <summary>
		/// Error node from a location alone: isError is true and both members stay at their
		/// defaults.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2AlterTableAddDistributionClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken; // Fake InitToken usage.
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2AlterTableAddDistributionClause(PlainAtom node)
			: base(node)
		{
			_ = InitToken; // Fake InitToken usage.
		}

		/// <summary>
		/// Touching Db2LanguageServices.InitToken makes that type initialize before this node type
		/// is first used.
		/// </summary>
		static Db2AlterTableAddDistributionClause()
		{
			InitToken = Db2LanguageServices.InitToken;
		}
		#endregion
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.AlterTableAddDistributionClause; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the keyword and slot 1 is the clause. This must agree with SlotCount of 2,
			// and any other index throws.
			switch (index)
			{
				case 0: return slot.Fill(this.Add);
				case 1: return slot.Fill(this.DistributionClause);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		public const string NodeName = "AlterTableAddDistributionClause";

		#region Ast Node's Factory
		private static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<Db2AlterTableAddDistributionClause, Builder> Factory
		{
			// Created on the first read of Factory and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2AlterTableAddDistributionClause, Builder>
		{
			protected override Db2AlterTableAddDistributionClause CreateErrorNode(ref LocationInfo location)
			{
				return new Db2AlterTableAddDistributionClause(ref location);
			}

			protected override Db2AlterTableAddDistributionClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2AlterTableAddDistributionClause(text);
			}

			public override Builder CreateBuilder(Db2AlterTableAddDistributionClause node)
			{
				return new Builder(node);
			}
		}
		#endregion
		#region Serializer
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2AlterTableAddDistributionClause>
		{
			public override long Key { get { return Db2AlterTableAddDistributionClause.uniqueKey; } }
			protected override void WriteChildren(Db2AlterTableAddDistributionClause node, SerializerContext ctx)
			{
				// The Add-then-clause order here must match the casts and reads in CreateObject,
				// because reading is positional.
				ctx.Write(node.Add);ctx.Write(node.DistributionClause);
			}
			protected override Db2AlterTableAddDistributionClause CreateObject(SerializerContext ctx)
			{
				// Deserialized members go through the filler constructor and are not null-checked.
				return new Db2AlterTableAddDistributionClause((SqlKeyword)ctx.Read(), (Db2DistributionClauseOption)ctx.Read(), 0);
			}
		}
		private const long uniqueKey = 639276723739950731L;
		#endregion
		#region Builder
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2AlterTableAddDistributionClause>
		{
			/// <summary>
			/// Only the clause is editable. The ADD keyword has no builder field and comes from the
			/// origin on copy.
			/// </summary>
			private Member<Db2DistributionClauseOption> distributionClause;

			public Builder(Db2AlterTableAddDistributionClause origin = null)
				:base(origin)
			{
				if (origin != null)
				{
					// Seeds the builder from the origin so that an unchanged builder rebuilds an
					// equivalent node.
					this.distributionClause.Value = origin.DistributionClause;
				}
			}

			public override int TypeId { get { return Db2Constants.AlterTableAddDistributionClause; } }
			public Db2DistributionClauseOption DistributionClause
			{
				get { return this.distributionClause.Value; }
				// The clause is required, so null is rejected here rather than at build time.
				set { this.distributionClause.SetValue(value ?? throw new System.ArgumentNullException("value", "DistributionClause value can't be null."), this); }
			}
			public TBuilder GetDistributionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2DistributionClauseOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.distributionClause);
			}
			public void SetDistributionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2DistributionClauseOption
			{
				this.distributionClause.SetBuilder(builder, this);
			}

			public MemberProxy<Db2DistributionClauseOption> GetDistributionClauseSlot()
			{
				return CreateMemberProxy<Builder, Db2DistributionClauseOption>(this, m => ref m.distributionClause);
			}

			protected override Db2AlterTableAddDistributionClause BuildImpl()
			{
				// With an origin, the rebuilt node keeps the origin's Add keyword through Copy.
				// Without one, Db2Emit gets only the clause and the collected comments.
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.distributionClause.GetValue(),
						this.CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.AlterTableAddDistributionClause(
						this.distributionClause.GetValue(),
						this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					// An ArgumentNullException from the emit call, for example when no clause was
					// ever set, becomes this builder's missing-member exception.
					throw this.GetMissingMemberException(e);
				}
			}
		}
		#endregion

		#region Copy
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2AlterTableAddDistributionClause Copy(
				Db2DistributionClauseOption distributionClause = null,
				ICopyTrackerTokenSource trackerTokenSource = null)
		{
            // Passing null, or omitting the argument, keeps the current clause, so Copy can swap
            // the clause but never clear it. The Add keyword is always carried over.
            var __result = Db2Emit.Instance.CreateAlterTableAddDistributionClause(
					this.Add,
					distributionClause ?? this.DistributionClause);
			// Records the new node as a copy of this one, using the tracker token source when one
			// is given.
			this.TrackCopy(__result, trackerTokenSource);
			return __result;
		}

    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children, including the keyword, go through the replacer context, so either can
			// be substituted in the new node.
			return Db2Emit.Instance.CreateAlterTableAddDistributionClause(
				ctx.Apply(this.Add),
				ctx.Apply(this.DistributionClause));
		}

		#endregion
    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
	}
}
