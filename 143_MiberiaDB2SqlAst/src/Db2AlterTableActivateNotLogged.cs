/*
 * Defines the syntax-tree node for the DB2 ALTER TABLE action that holds an ACTIVATE keyword, a
 * NOT LOGGED INITIALLY part and an optional WITH EMPTY TABLE part. Public entry points go through
 * a validating constructor, while error constructors keep the members unset for nodes that failed
 * to parse. GetSlot and SlotCount expose the three children in a fixed order. The nested
 * Serializer writes and reads the children in that same order. The nested Builder edits the two
 * non-keyword members and rebuilds either by copying an origin node or by calling Db2Emit.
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
    public class Db2AlterTableActivateNotLogged : SqlAlterTableAction,IDb2Ast
    {
		public readonly Db2Keyword ACTIVATE;
		public readonly Db2NotLoggedInitially NotLogged;
		/// <summary>
		/// Held in an Option and skipped by MemberValidation, so this member may be absent while
		/// the other two may not.
		/// </summary>
		public readonly Option<Db2WithEmptyTable> WithEmpty;

		private static readonly Nil InitToken;

		#region Constructors
		/// <summary>
		/// The ternary runs MemberValidation before chaining. It either throws or yields true, so
		/// the aCTIVATE value is always passed through unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2AlterTableActivateNotLogged(
				Db2Keyword aCTIVATE,
				Db2NotLoggedInitially notLogged,
				Option<Db2WithEmptyTable> withEmpty)
			: this(
				MemberValidation(aCTIVATE, notLogged) ? aCTIVATE : null,
				notLogged,
				withEmpty,
				0) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword aCTIVATE,Db2NotLoggedInitially notLogged)
		{
			// ACTIVATE is tested first, so when both members are null the exception names
			// ACTIVATE.
			var memberName = aCTIVATE == null ? "ACTIVATE" : notLogged == null ? "NotLogged" : null;
			if (memberName != null)
			{
				throw new System.ArgumentNullException(memberName, "Db2AlterTableActivateNotLogged must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int only sets this overload apart from the internal one with the same three
		/// members. Calls to it skip MemberValidation, as the Serializer's CreateObject does.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2AlterTableActivateNotLogged(
				Db2Keyword aCTIVATE,
				Db2NotLoggedInitially notLogged,
				Option<Db2WithEmptyTable> withEmpty,
				int __filler)
			: base(0)
		{
			_ = InitToken; // Fake InitToken usage.
			this.ACTIVATE = aCTIVATE;
			this.NotLogged = notLogged;
			this.WithEmpty = withEmpty;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal Db2AlterTableActivateNotLogged(
				Db2Keyword aCTIVATE,
				Db2NotLoggedInitially notLogged,
				Option<Db2WithEmptyTable> withEmpty,
				ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(aCTIVATE, notLogged) ? aCTIVATE : null,
				notLogged,
				withEmpty) { }

		/// <summary>
		/// Same member assignment as the filler overload, but it also records source location and
		/// marks the node as not an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2AlterTableActivateNotLogged(
				ref LocationInfo locationInfo,
				Db2Keyword aCTIVATE,
				Db2NotLoggedInitially notLogged,
				Option<Db2WithEmptyTable> withEmpty)
			: base(ref locationInfo, isError: false)
		{
			_ = InitToken; // Fake InitToken usage.
			this.ACTIVATE = aCTIVATE;
			this.NotLogged = notLogged;
			this.WithEmpty = withEmpty;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	    protected Db2AlterTableActivateNotLogged(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken; // Fake InitToken usage.
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2AlterTableActivateNotLogged(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken; // Fake InitToken usage.
		}
		/// <summary>
		/// An error node built from a location alone, with isError true and every member left at
		/// its default. The NodeFactory uses it for failed parses.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal Db2AlterTableActivateNotLogged(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken; // Fake InitToken usage.
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected Db2AlterTableActivateNotLogged(PlainAtom node)
			: base(node)
		{
			_ = InitToken; // Fake InitToken usage.
		}

		/// <summary>
		/// Reading Db2LanguageServices.InitToken makes that type initialize before this node type
		/// is first used.
		/// </summary>
		static Db2AlterTableActivateNotLogged()
		{
			InitToken = Db2LanguageServices.InitToken;
		}
		#endregion
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.AlterTableActivateNotLogged; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order 0 ACTIVATE, 1 NotLogged, 2 WithEmpty must match SlotCount and the
			// Serializer order. Any index outside 0 to 2 throws.
			switch (index)
			{
				case 0: return slot.Fill(this.ACTIVATE);
				case 1: return slot.Fill(this.NotLogged);
				// The Option fills the slot itself, so an absent WithEmpty is still reported
				// through index 2.
				case 2: return this.WithEmpty.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		public const string NodeName = "AlterTableActivateNotLogged";

		#region Ast Node's Factory
		private static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<Db2AlterTableActivateNotLogged, Builder> Factory
		{
			// The factory is created on first access and then reused.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2AlterTableActivateNotLogged, Builder>
		{
			protected override Db2AlterTableActivateNotLogged CreateErrorNode(ref LocationInfo location)
			{
				return new Db2AlterTableActivateNotLogged(ref location);
			}

			protected override Db2AlterTableActivateNotLogged CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2AlterTableActivateNotLogged(text);
			}

			public override Builder CreateBuilder(Db2AlterTableActivateNotLogged node)
			{
				return new Builder(node);
			}
		}
		#endregion
		#region Serializer
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2AlterTableActivateNotLogged>
		{
			public override long Key { get { return Db2AlterTableActivateNotLogged.uniqueKey; } }
			protected override void WriteChildren(Db2AlterTableActivateNotLogged node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject, because the reads are
				// positional.
				ctx.Write(node.ACTIVATE);ctx.Write(node.NotLogged);node.WithEmpty.Serialize(ctx);
			}
			protected override Db2AlterTableActivateNotLogged CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so deserialized members are not null-checked.
				return new Db2AlterTableActivateNotLogged((Db2Keyword)ctx.Read(), (Db2NotLoggedInitially)ctx.Read(), Option<Db2WithEmptyTable>.Read(ctx),0);
			}
		}
		private const long uniqueKey = 639276723739948309L;
		#endregion
		#region Builder
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2AlterTableActivateNotLogged>
		{
			/// <summary>
			/// The builder has no field for the ACTIVATE keyword. Only these two members can be
			/// changed through it.
			/// </summary>
			private Member<Db2NotLoggedInitially> notLogged;
			private Member<Db2WithEmptyTable> withEmpty;

			public Builder(Db2AlterTableActivateNotLogged origin = null)
				:base(origin)
			{
				if (origin != null)
				{
					this.notLogged.Value = origin.NotLogged;
					// An absent WithEmpty on the origin leaves the member unset rather than
					// storing null.
					if(origin.WithEmpty.HasValue)this.withEmpty.Value = origin.WithEmpty.Value;
				}
			}

			public override int TypeId { get { return Db2Constants.AlterTableActivateNotLogged; } }
			public Db2NotLoggedInitially NotLogged
			{
				get { return this.notLogged.Value; }
				// NotLogged is required and rejects null here, while the WithEmpty setter accepts
				// null because that member is optional.
				set { this.notLogged.SetValue(value ?? throw new System.ArgumentNullException("value", "NotLogged value can't be null."), this); }
			}
			public TBuilder GetNotLoggedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2NotLoggedInitially where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.notLogged);
			}
			public void SetNotLoggedBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2NotLoggedInitially
			{
				this.notLogged.SetBuilder(builder, this);
			}

			public MemberProxy<Db2NotLoggedInitially> GetNotLoggedSlot()
			{
				return CreateMemberProxy<Builder, Db2NotLoggedInitially>(this, m => ref m.notLogged);
			}
			public Db2WithEmptyTable WithEmpty
			{
				get { return this.withEmpty.Value; }
				set { this.withEmpty.SetValue(value, this); }
			}
			public TBuilder GetWithEmptyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2WithEmptyTable where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.withEmpty);
			}
			public void SetWithEmptyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2WithEmptyTable
			{
				this.withEmpty.SetBuilder(builder, this);
			}

			public MemberProxy<Db2WithEmptyTable> GetWithEmptySlot()
			{
				return CreateMemberProxy<Builder, Db2WithEmptyTable>(this, m => ref m.withEmpty);
			}

			protected override Db2AlterTableActivateNotLogged BuildImpl()
			{
				// With an origin, Copy keeps the origin's ACTIVATE keyword. For each member, a
				// child builder's Build result takes priority over the stored Value.
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.notLogged.Builder?.Build()??this.notLogged.Value,
						Option.New(this.withEmpty.Builder?.Build()??this.withEmpty.Value),
						this.CopyTrackerToken);
				}
				try
				{
					return Db2Emit.Instance.AlterTableActivateNotLogged(
						this.notLogged.Builder?.Build()??this.notLogged.Value,
						this.withEmpty.Builder?.Build()??this.withEmpty.Value,
						this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					// A null required member reported by the emit call becomes this builder's
					// missing-member exception.
					throw this.GetMissingMemberException(e);
				}
			}
		}
		#endregion

		#region Copy
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public Db2AlterTableActivateNotLogged Copy(
				Db2NotLoggedInitially notLogged = null,
				Option<Db2WithEmptyTable>? withEmpty = null,
				ICopyTrackerTokenSource trackerTokenSource = null)
		{
            // A null NotLogged keeps the current one, so Copy cannot clear it. WithEmpty is a
            // nullable Option: passing any Option, even one with no value, replaces the member,
            // while leaving it null keeps this node's value.
            var __result = Db2Emit.Instance.CreateAlterTableActivateNotLogged(
					this.ACTIVATE,
					notLogged ?? this.NotLogged,
					withEmpty.HasValue ? withEmpty.Value : this.WithEmpty);
			this.TrackCopy(__result, trackerTokenSource);
			return __result;
		}

    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, the keyword is also passed through the replacer context, so all three
			// children can be swapped.
			return Db2Emit.Instance.CreateAlterTableActivateNotLogged(
				ctx.Apply(this.ACTIVATE),
				ctx.Apply(this.NotLogged),
				ctx.Apply(this.WithEmpty));
		}

		#endregion
    	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
	}
}
