/*
 * A syntax-tree node wrapping one sleep child, with the construction checks, slot access, copying,
 * serialization and builder the tree framework expects. Public constructors reject a null child
 * before storing it, and deserialization goes through the unchecked filler constructor. The
 * Builder keeps the child in a Member that can hold a node or a nested builder. Its BuildImpl
 * always builds through TdsEmit, whether or not there is an origin.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsTPumpSleep : TdsCompound, ITPump
	{
		public readonly TdsCommonSleep Sleep;
		const long uniqueKey = 639276723739504812L;
		/// <summary>
		/// MemberValidation throws on null or returns true, so sleep is always forwarded unchanged;
		/// the call only makes the check run first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTPumpSleep(TdsCommonSleep sleep)
			:this(MemberValidation(sleep) ? sleep : null, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsCommonSleep sleep)
		{
			string emptyMemberName = null;
			if (sleep is null) emptyMemberName = "Sleep"; else
			return true;
			throw new System.ArgumentNullException(emptyMemberName, "TdsTPumpSleep must not contain null members.");
		}

		/// <summary>
		/// Skips the null check; the int filler exists to pick this overload, and the Serializer
		/// passes 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTPumpSleep(TdsCommonSleep sleep, int __filler)
			: base(0)
		{
			this.Sleep = sleep;
		}
		[ExcludeFromCodeCoverage]
		internal TdsTPumpSleep(TdsCommonSleep sleep, ref LocationInfo locationInfo)
			:this(ref locationInfo,
                MemberValidation(sleep) ? sleep : null
            )
		{
		}
		[ExcludeFromCodeCoverage]
		protected TdsTPumpSleep(ref LocationInfo locationInfo, TdsCommonSleep sleep)
			: base(ref locationInfo, false)
		{
			this.Sleep = sleep;
		}
		[ExcludeFromCodeCoverage]
		protected TdsTPumpSleep(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpSleep(Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpSleep(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected TdsTPumpSleep(PlainAtom node) : base(node) { }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.TPumpSleep; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Only slot 0 exists, matching SlotCount of 1; any other index throws
				// ArgumentException.
				case 0: return slot.Fill(this.Sleep);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		public const string NodeName = "TPumpSleep";
		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdsTPumpSleep, TdsTPumpSleep.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		/// <summary>
		/// minutes and the token source are passed on to Sleep.Copy, so the sleep child is copied
		/// too, not shared. TrackCopy then records this node against its copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTPumpSleep Copy(TdsLiteralExpr minutes = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdsEmit.Instance.CreateTPumpSleep(Sleep.Copy(minutes, trackerTokenSource));
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateTPumpSleep(ctx.Apply(Sleep));
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdsTPumpSleep, TdsTPumpSleep.Builder>
		{
			protected override TdsTPumpSleep CreateErrorNode(ref LocationInfo location)
			{
				return new TdsTPumpSleep(ref location);
			}

			protected override TdsTPumpSleep CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsTPumpSleep(text);
			}

			public override TdsTPumpSleep.Builder CreateBuilder(TdsTPumpSleep node)
			{
				return new TdsTPumpSleep.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsTPumpSleep>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The single child is written, then read back and cast to TdsCommonSleep; that read
			/// path skips the null check.
			/// </summary>
			protected override void WriteChildren(TdsTPumpSleep node, SerializerContext ctx)
			{
				ctx.Write(node.Sleep);
			}
			protected override TdsTPumpSleep CreateObject(SerializerContext ctx) =>
				new TdsTPumpSleep((TdsCommonSleep)ctx.Read(), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTPumpSleep>
		{
			/// <summary>
			/// Seeded from origin.Sleep when an origin is given, otherwise left unset until Sleep
			/// or a sleep builder is assigned.
			/// </summary>
			Zenletia.Common.AST.BaseBuilder.Member<Miberia.T12Data.Script.Ast.TdsCommonSleep> sleep;
			public Builder(TdsTPumpSleep origin = null) : base(origin)
			{
				if (!(origin is null))
				{
					this.sleep.Value = origin.Sleep;
				}
			}
			public override int TypeId { get { return TdsConstants.TPumpSleep; } }

			public TdsCommonSleep Sleep
			{
				 get{ return this.sleep.Value;}
				 // A null value is rejected here with ArgumentNullException, so this setter cannot
				 // clear the child.
				 set
				{
					this.sleep.SetValue(value ?? throw new System.ArgumentNullException("value", "Sleep value can't be null."), this);
				}
			}
			/// <summary>
			/// Gets a builder for the sleep child from the given factory, bound to this builder's
			/// member; SetSleepBuilder installs one directly after casting it to the base sleep
			/// builder type.
			/// </summary>
			public TBuilder GetSleepBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.T12Data.Script.Ast.TdsCommonSleep where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return GetBuilder<Miberia.T12Data.Script.Ast.TdsCommonSleep, TNode, TBuilder>(factory, ref this.sleep);
			}
			public void SetSleepBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.T12Data.Script.Ast.TdsCommonSleep
			{
				this.sleep.SetBuilder((Zenletia.Common.AST.IAstBuilder<Miberia.T12Data.Script.Ast.TdsCommonSleep>)builder, this);
			}
			public MemberProxy<TdsCommonSleep> GetSleepSlot() => CreateMemberProxy<TdsTPumpSleep.Builder, TdsCommonSleep>(this, accessor);
			/// <summary>
			/// Shared by every builder instance: the lambda returns a reference to the given
			/// builder's sleep field, which GetSleepSlot's proxy uses.
			/// </summary>
			static Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.T12Data.Script.Ast.TdsCommonSleep, Miberia.T12Data.Script.Ast.TdsTPumpSleep.Builder> accessor = new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.T12Data.Script.Ast.TdsCommonSleep, Miberia.T12Data.Script.Ast.TdsTPumpSleep.Builder>(builder => ref builder.sleep);

			/// <summary>
			/// The origin's Copy path is not used here; a new node is always made from the member's
			/// GetValue result. A null-argument failure becomes the builder's missing-member
			/// exception.
			/// </summary>
			protected override TdsTPumpSleep BuildImpl()
			{
				try
				{
					return TdsEmit.Instance.TPumpSleep(this.sleep.GetValue());
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
