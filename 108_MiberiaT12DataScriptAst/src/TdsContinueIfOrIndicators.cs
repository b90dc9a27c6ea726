/*
 * Models a node whose single child is one of two alternatives, a keyword or a TdsContinueIf node,
 * held as a Choice. Validation only checks that the Choice's Value is non-null. Like the other
 * node types here, it has validating internal constructors, non-validating protected ones, and
 * error-node constructors. GetSlot, Replace, Copy and the Serializer hand the alternative handling
 * to the Choice value itself. The Builder stores the Choice directly and can lazily wrap it in a
 * ChoiceBuilder; once that wrapper exists, building uses the wrapper's result instead of the
 * stored value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsContinueIfOrIndicators : TdsCompound
	{
		
		/// <summary>
		/// Validated nodes require a non-null Value here. Copy inspects its Kind to tell an omitted
		/// argument from a supplied one.
		/// </summary>
		public readonly Choice<TdsKeyword, TdsContinueIf> ContinueOrIndicators;
		
		

		public const string NodeName = "ContinueIfOrIndicators";
		
		private static NodeFactory factory;
		private const long uniqueKey = 639276723738870238L;

		
		/// <summary>
		/// Throws with the name "ContinueOrIndicators" when the Choice holds no node, that is, when
		/// its Value is null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			Choice<TdsKeyword, TdsContinueIf> continueOrIndicators)
		{
			string nullArgumentName =
				(continueOrIndicators.Value == null) ? "ContinueOrIndicators"
				: null;
			if (nullArgumentName != null) throw new ArgumentNullException(nullArgumentName, "TdsContinueIfOrIndicators must not contain null members.");
			return true;
		}

		/// <summary>
		/// The default branch is never taken, because MemberValidation returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsContinueIfOrIndicators(Choice<TdsKeyword, TdsContinueIf> continueOrIndicators) : this(MemberValidation(continueOrIndicators) ? continueOrIndicators : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdsContinueIfOrIndicators(Choice<TdsKeyword, TdsContinueIf> continueOrIndicators, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(continueOrIndicators) ? continueOrIndicators : default) { }

		/// <summary>
		/// Non-validating store of the Choice. The int parameter only selects this overload, and
		/// the Serializer rebuilds nodes through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsContinueIfOrIndicators(Choice<TdsKeyword, TdsContinueIf> continueOrIndicators, int __filler)
			: base(0)
		{
			ContinueOrIndicators = continueOrIndicators;

		}

		
		/// <summary>
		/// Stores the Choice with a location. Passing false marks the node as a non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsContinueIfOrIndicators(ref LocationInfo locationInfo, Choice<TdsKeyword, TdsContinueIf> continueOrIndicators)
			: base(ref locationInfo, false) 
		{
			ContinueOrIndicators = continueOrIndicators;
		}
		
		[ExcludeFromCodeCoverage]
		protected TdsContinueIfOrIndicators(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal TdsContinueIfOrIndicators(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Error node at a location. The Choice field stays at its default value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsContinueIfOrIndicators(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected TdsContinueIfOrIndicators(PlainAtom node)
			: base(node) { }
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.ContinueIfOrIndicators; }
		}

		/// <summary>
		/// The Choice fills slot 0 itself, so the slot reflects whichever alternative it holds.
		/// SlotCount is 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return ContinueOrIndicators.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		
		[ExcludeFromCodeCoverage]
		public static Factory<TdsContinueIfOrIndicators, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsContinueIfOrIndicators, Builder>
		{
			protected override TdsContinueIfOrIndicators CreateErrorNode(ref LocationInfo location) { return new TdsContinueIfOrIndicators(ref location); }
			protected override TdsContinueIfOrIndicators CreateErrorNode(Sequence<PlainAtom> text) { return new TdsContinueIfOrIndicators(text); }
			public override Builder CreateBuilder(TdsContinueIfOrIndicators node) { return new Builder(node); }
		}
		
		/// <summary>
		/// A Choice whose Kind is default counts as "not supplied" and keeps the current child. For
		/// example, Copy() reuses ContinueOrIndicators unchanged, while any Choice with a
		/// non-default Kind replaces it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsContinueIfOrIndicators Copy(
			Choice<TdsKeyword, TdsContinueIf> continueOrIndicators = default(Choice<TdsKeyword, TdsContinueIf>), 
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsContinueIfOrIndicators tdsContinueIfOrIndicators = TdsEmit.Instance.CreateContinueIfOrIndicators(
				continueOrIndicators:continueOrIndicators.Kind == default
					? this.ContinueOrIndicators
					: continueOrIndicators);
			TrackCopy(tdsContinueIfOrIndicators, trackerTokenSource);
			return tdsContinueIfOrIndicators;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer is applied to the Choice as a whole, not to each alternative
			// separately.
			return TdsEmit.Instance.CreateContinueIfOrIndicators(
				continueOrIndicators:ctx.Apply(this.ContinueOrIndicators));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsContinueIfOrIndicators>
		{
			public override long Key { get { return TdsContinueIfOrIndicators.uniqueKey; } }
			/// <summary>
			/// The Choice writes itself, and CreateObject restores it with Choice.Read, so the two
			/// must stay symmetric.
			/// </summary>
			protected override void WriteChildren(TdsContinueIfOrIndicators node, SerializerContext ctx)
			{
				node.ContinueOrIndicators.Serialize(ctx);
			}
			protected override TdsContinueIfOrIndicators CreateObject(SerializerContext ctx)
			{
				return new TdsContinueIfOrIndicators(continueOrIndicators:Choice<TdsKeyword, TdsContinueIf>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsContinueIfOrIndicators>
		{
			/// <summary>
			/// Seeds only the stored Choice. The ChoiceBuilder is not created until
			/// ContinueOrIndicatorsBuilder is first read.
			/// </summary>
			public Builder(
				TdsContinueIfOrIndicators origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.continueOrIndicators = origin.ContinueOrIndicators;
				}
			}

			public override int TypeId
			{
				get
				{
					return TdsConstants.ContinueIfOrIndicators;
				}
			}
			
			/// <summary>
			/// Plain stored value. When continueOrIndicatorsBuilder below is non-null, that builder
			/// takes precedence at build time.
			/// </summary>
			private Choice<TdsKeyword, TdsContinueIf> continueOrIndicators;
			private ChoiceBuilder<TdsKeyword, TdsContinueIf> continueOrIndicatorsBuilder;

			public ChoiceBuilder<TdsKeyword, TdsContinueIf> ContinueOrIndicatorsBuilder 
			{ 
				// Created on first access from the currently stored Choice and cached. Assigning
				// ContinueOrIndicators discards it.
				get { return this.continueOrIndicatorsBuilder ?? (this.continueOrIndicatorsBuilder = this.CreateChoiceBuilder<TdsKeyword, TdsContinueIf>(this.continueOrIndicators)); }
			}

			public Choice<TdsKeyword, TdsContinueIf> ContinueOrIndicators
			{
				get
				{
					return this.continueOrIndicators;
				}
				set
				{
					// The null check applies only without an origin. With an origin, assigning
					// default(Choice) is accepted, and because its Kind is default, Copy then
					// keeps the origin's child.
					if (this.Origin == null)
					{
						if (value.Value == null) throw new ArgumentNullException("value", "ContinueOrIndicators value can't be null.");
					}
					this.continueOrIndicators = value;
					this.SetModified();
					// Dropping the cached wrapper lets the newly assigned value win at build time.
					// Otherwise the older ChoiceBuilder's result would replace it.
					this.continueOrIndicatorsBuilder = null;
				}
			}

			/// <summary>
			/// In both branches, when a ChoiceBuilder exists, its Build result is also written back
			/// to the stored field, so later reads of ContinueOrIndicators see it. Without an
			/// origin, an ArgumentNullException from validation becomes the missing-member
			/// exception.
			/// </summary>
			protected override TdsContinueIfOrIndicators BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						continueOrIndicators:this.continueOrIndicatorsBuilder != null ? this.continueOrIndicators = this.continueOrIndicatorsBuilder.Build() : this.continueOrIndicators, 
						trackerTokenSource:CopyTrackerToken);
				}

				try
				{
					return TdsEmit.Instance.ContinueIfOrIndicators(
						continueOrIndicators:this.continueOrIndicatorsBuilder != null ? this.continueOrIndicators = this.continueOrIndicatorsBuilder.Build() : this.continueOrIndicators);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
