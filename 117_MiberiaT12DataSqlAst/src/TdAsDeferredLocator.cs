/*
 * Holds a keyword node followed by a Choice between a TdDeferredByName node and a second keyword,
 * as an immutable compound node. The public constructors reject a null keyword or a Choice whose
 * Value is null, and the Serializer rebuilds nodes through an unvalidated overload. The nested
 * Builder keeps the Choice either directly or through a lazily created ChoiceBuilder, and
 * BuildImpl either copies its origin or asks TdEmit.Instance for a new node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdAsDeferredLocator : SqlCompound
	{
		public const string NodeName = "AsDeferredLocator";
		private static readonly Nil InitToken;

		public readonly SqlKeyword Aas;
		public readonly Choice<TdDeferredByName, SqlKeyword> DeferredOrLocator;

		#region Construction get-only properties and factories
		private static NodeFactory factory;
		private const long uniqueKey = 639276723623935115L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdAsDeferredLocator(SqlKeyword aas, Choice<TdDeferredByName, SqlKeyword> deferredOrLocator)
			: this(MemberValidation(aas, deferredOrLocator) ? aas : null, deferredOrLocator, 0)
		{
		}

		/// <summary>
		/// Runs from the constructor initializers, so a missing member throws before the base
		/// constructor runs; the keyword is checked first, and the Choice counts as missing when
		/// its Value is null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword aas, Choice<TdDeferredByName, SqlKeyword> deferredOrLocator)
		{
			string key = null;
			if (aas == null) key = nameof(Aas);
			else if (deferredOrLocator.Value == null) key = nameof(DeferredOrLocator);

			if (key != null) throw new System.ArgumentNullException(key, "TdAsDeferredLocator must not contain null members.");
			return true;
		}

		/// <summary>
		/// Unvalidated overload used by the validating constructor and by the Serializer; the int
		/// parameter only separates its signature from the other two-member constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdAsDeferredLocator(SqlKeyword aas, Choice<TdDeferredByName, SqlKeyword> deferredOrLocator, int __filler) : base(0)
		{
			_ = InitToken;
			this.Aas = aas;
			this.DeferredOrLocator = deferredOrLocator;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdAsDeferredLocator(SqlKeyword aas, Choice<TdDeferredByName, SqlKeyword> deferredOrLocator, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(aas, deferredOrLocator) ? aas : null, deferredOrLocator)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdAsDeferredLocator(ref LocationInfo locationInfo, SqlKeyword aas, Choice<TdDeferredByName, SqlKeyword> deferredOrLocator)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Aas = aas;
			this.DeferredOrLocator = deferredOrLocator;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdAsDeferredLocator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdAsDeferredLocator(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdAsDeferredLocator(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdAsDeferredLocator(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.AsDeferredLocator;

		/// <summary>
		/// Index 0 is the keyword and index 1 is the Choice, which fills the slot itself; this
		/// matches SlotCount of 2, and any other index throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Aas);
				case 1: return DeferredOrLocator.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TdAsDeferredLocator, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A default Choice has Kind None and acts as "not given", so Copy() keeps the current
		/// Choice while any set Choice replaces it; the keyword is always taken from this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdAsDeferredLocator Copy(Choice<TdDeferredByName, SqlKeyword> deferredOrLocator = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdAsDeferredLocator copy = TdEmit.Instance.CreateAsDeferredLocator(Aas, deferredOrLocator.Kind == ChoiceKind.None ? this.DeferredOrLocator : deferredOrLocator);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateAsDeferredLocator(ctx.Apply(Aas), ctx.Apply(DeferredOrLocator));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdAsDeferredLocator, Builder>
		{
			protected override TdAsDeferredLocator CreateErrorNode(ref LocationInfo location)
			{
				return new TdAsDeferredLocator(ref location);
			}
			protected override TdAsDeferredLocator CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdAsDeferredLocator(text);
			}
			public override Builder CreateBuilder(TdAsDeferredLocator node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdAsDeferredLocator>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes the keyword and then the Choice, and CreateObject reads them back in the same
			/// order through the unvalidated constructor.
			/// </summary>
			protected override void WriteChildren(TdAsDeferredLocator node, SerializerContext ctx)
			{
				ctx.Write(node.Aas);
				node.DeferredOrLocator.Serialize(ctx);
			}

			protected override TdAsDeferredLocator CreateObject(SerializerContext ctx)
			{
				return new TdAsDeferredLocator((SqlKeyword)ctx.Read(), Choice<TdDeferredByName, SqlKeyword>.Read(ctx), 0);
			}
		}

		#endregion // Construction get-only properties and factories
		#region Builder

		/// <summary>
		/// Holds the Choice as a value and, once DeferredOrLocatorBuilder has been read, also as a
		/// ChoiceBuilder seeded from that value; the keyword is not held here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdAsDeferredLocator>
		{
			private Choice<TdDeferredByName, SqlKeyword> deferredOrLocator;
			private ChoiceBuilder<TdDeferredByName, SqlKeyword> deferredOrLocatorBuilder;

			public Builder(TdAsDeferredLocator origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.deferredOrLocator = origin.DeferredOrLocator;
				}
			}

			public override int TypeId => TdConstants.AsDeferredLocator;

			/// <summary>
			/// Created on first read from the current Choice and reused until DeferredOrLocator is
			/// set again.
			/// </summary>
			public ChoiceBuilder<TdDeferredByName, SqlKeyword> DeferredOrLocatorBuilder => deferredOrLocatorBuilder ?? (deferredOrLocatorBuilder = CreateChoiceBuilder(deferredOrLocator));
			public Choice<TdDeferredByName, SqlKeyword> DeferredOrLocator { 
				get => deferredOrLocator;
				set
				{
					// An empty Choice is rejected only when there is no origin. Every set marks
					// the builder modified and drops any ChoiceBuilder, so a later build uses this
					// value instead of stale builder state.
					if (Origin == null && value.Value == null) throw new System.ArgumentNullException(nameof(value), $"{nameof(DeferredOrLocator)} value can't be null.");
					deferredOrLocator = value;
					SetModified();
					deferredOrLocatorBuilder = null;
				}
			}

			/// <summary>
			/// When a ChoiceBuilder exists, its result is built and stored back into
			/// deferredOrLocator, so the DeferredOrLocator getter then returns the built Choice.
			/// With an origin, Origin.Copy keeps the origin's keyword; without one,
			/// TdEmit.Instance.AsDeferredLocator builds the node from the Choice and Comments.
			/// </summary>
			protected override TdAsDeferredLocator BuildImpl()
			{
				if (Origin != null)
				{
					TdAsDeferredLocator origin = Origin;
					return origin.Copy(deferredOrLocator: deferredOrLocatorBuilder != null ? deferredOrLocator = deferredOrLocatorBuilder.Build() : deferredOrLocator,
					                   trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						TdEmit factory = TdEmit.Instance;
						return factory.AsDeferredLocator(deferredOrLocatorBuilder != null ? deferredOrLocator = deferredOrLocatorBuilder.Build() : deferredOrLocator,
						                                 Comments);
					}
					catch (System.ArgumentNullException e)
					{
						// Reports a null member rejected by the emitter as the builder's
						// missing-member exception.
						throw GetMissingMemberException(e);
					}
				}
			}
		}
		#endregion // Builder
				/// <summary>
				/// Copies TdLanguageServices.InitToken into InitToken, which each constructor
				/// reads, so TdLanguageServices is initialized before any node of this type is
				/// created.
				/// </summary>
				static TdAsDeferredLocator()
		{
			InitToken = TdLanguageServices.InitToken;

		}
	}
}
