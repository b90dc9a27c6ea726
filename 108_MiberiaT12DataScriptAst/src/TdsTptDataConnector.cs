/*
 * Holds a node with two required children: a keyword stored as DataConnector and a
 * consumer-or-producer keyword. It follows the same constructor pattern as other compound nodes:
 * the internal constructors validate and then chain to protected ones that store the fields, the
 * __filler overload skips validation for deserialization, and the error constructors leave the
 * children unset. Slots 0 and 1, the Serializer and Replace all use the same child order. The
 * Builder exposes only ConsumerOrProducer, and DataConnector comes from the origin node during
 * Copy.
 */
namespace Miberia.T12Data.Script.Ast {
	public class TdsTptDataConnector : TdsTptOperatorTypeOption {
		public readonly TdsKeyword DataConnector;
		public readonly TdsConsumerOrProducerKeyword ConsumerOrProducer;
		public const string NodeName = "TptDataConnector";
		private static NodeFactory? factory;
		private const long uniqueKey = 639276723739153776L;

		/// <summary>
		/// The null check runs in the argument list before chaining, and the ternary always passes
		/// dataConnector on because MemberValidation returns true or throws. DataConnector is
		/// checked first, then ConsumerOrProducer.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTptDataConnector(TdsKeyword dataConnector, TdsConsumerOrProducerKeyword consumerOrProducer) : this(MemberValidation(dataConnector, consumerOrProducer) ? dataConnector : default!, consumerOrProducer, __filler: default) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword dataConnector, TdsConsumerOrProducerKeyword consumerOrProducer) {
			var n = dataConnector is null? nameof(DataConnector) : consumerOrProducer is null? nameof(ConsumerOrProducer) : default;
			if (n is not null) {
				throw new System.ArgumentNullException(n, "TdsTptDataConnector must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The __filler parameter separates this unvalidated constructor from the internal one; the
		/// Serializer calls it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptDataConnector(TdsKeyword dataConnector, TdsConsumerOrProducerKeyword consumerOrProducer, int __filler = default) : base(0) {
			DataConnector = dataConnector;
			ConsumerOrProducer = consumerOrProducer;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsTptDataConnector(TdsKeyword dataConnector, TdsConsumerOrProducerKeyword consumerOrProducer, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dataConnector, consumerOrProducer) ? dataConnector : default!, consumerOrProducer) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptDataConnector(ref Zenletia.Common.AST.LocationInfo locationInfo, TdsKeyword dataConnector, TdsConsumerOrProducerKeyword consumerOrProducer) : base(ref locationInfo, false) {
			DataConnector = dataConnector;
			ConsumerOrProducer = consumerOrProducer;
		}

		/// <summary>
		/// The children keep their default null values here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptDataConnector(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTptDataConnector(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
		}

		/// <summary>
		/// Passing true marks this as an error node at the location; NodeFactory uses it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsTptDataConnector(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsTptDataConnector(Zenletia.Common.AST.PlainAtom node) : base(node) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.TptDataConnector;

		/// <summary>
		/// Index 0 is DataConnector and index 1 is ConsumerOrProducer, the same order the
		/// Serializer writes. Any other index throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
			return index switch {
				0 => slot.Fill(DataConnector),
				1 => slot.Fill(ConsumerOrProducer),
				_ => throw new System.ArgumentException("Index out of bounds"),
			};
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<TdsTptDataConnector, Builder> Factory => factory ??= new NodeFactory();

		/// <summary>
		/// Casting to object makes the null test a plain reference comparison that ignores any
		/// overloaded == on the keyword type. A null argument keeps this node's value, and
		/// DataConnector is always carried over.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsTptDataConnector Copy(TdsConsumerOrProducerKeyword? consumerOrProducer = default, Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = default) {
			var newNode = TdsEmit.Instance.CreateTptDataConnector(DataConnector, (object?)consumerOrProducer == null? this.ConsumerOrProducer : consumerOrProducer);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Both children pass through ctx.Apply in slot order before a new node is emitted.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			return TdsEmit.Instance.CreateTptDataConnector(ctx.Apply(DataConnector)!, ctx.Apply(this.ConsumerOrProducer)!);
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<TdsTptDataConnector, Builder> {
			protected override TdsTptDataConnector CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
				return new TdsTptDataConnector(ref location);
			}

			protected override TdsTptDataConnector CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
				return new TdsTptDataConnector(text);
			}

			public override Builder CreateBuilder(TdsTptDataConnector node) {
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdsTptDataConnector> {
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order must match the two casts in CreateObject.
			/// </summary>
			protected override void WriteChildren(TdsTptDataConnector node, Zenletia.Common.Serialization.SerializerContext ctx) {
				ctx.Write(node.DataConnector);
				ctx.Write(node.ConsumerOrProducer);
			}

			protected override TdsTptDataConnector CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
				return new TdsTptDataConnector((TdsKeyword)ctx.Read(), (TdsConsumerOrProducerKeyword)ctx.Read(), __filler: default);
			}
		}

		/// <summary>
		/// The builder tracks only ConsumerOrProducer, seeded from the origin when one is given.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTptDataConnector> {
			private TdsConsumerOrProducerKeyword? consumerOrProducer;
			public Builder(TdsTptDataConnector? origin = default) : base(origin) {
				if (origin is not null) {
					consumerOrProducer = origin.ConsumerOrProducer;
				}
			}

			public override int TypeId => TdsConstants.TptDataConnector;

			/// <summary>
			/// Null is rejected only when there is no origin. With an origin, null is allowed and
			/// Copy treats it as "keep the origin's keyword". For example, a builder created from
			/// an existing node and then set to null builds a copy with the original keyword. Every
			/// assignment calls SetModified.
			/// </summary>
			public TdsConsumerOrProducerKeyword? ConsumerOrProducer {
				get => consumerOrProducer;
				set {
					if (Origin is null && value is null) {
						throw new System.ArgumentNullException(nameof(value), "ConsumerOrProducer value can't be null.");
					}
					consumerOrProducer = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, the node is built by Copy. Otherwise TdsEmit builds it from the
			/// keyword and the comments alone, and an ArgumentNullException is converted by
			/// GetMissingMemberException.
			/// </summary>
			protected override TdsTptDataConnector BuildImpl() {
				if (Origin is not null) {
					return Origin.Copy(consumerOrProducer: consumerOrProducer, trackerTokenSource: CopyTrackerToken);
				}
				try { return TdsEmit.Instance.TptDataConnector(consumerOrProducer, comments: Comments); } catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
