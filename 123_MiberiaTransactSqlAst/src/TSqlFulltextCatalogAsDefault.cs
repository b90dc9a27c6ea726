/*
 * Models a full-text catalog AS DEFAULT clause as a syntax node with two keyword children, Aas and
 * Default. The validating constructors reject null children before a protected constructor stores
 * them. The error constructors create childless nodes from a location or from raw text. The
 * children are listed through GetSlot, rebuilt by Copy and Replace, and written and read in the
 * same order by the nested Serializer. The nested Builder has no editable fields: it either copies
 * an origin node or asks TSqlEmit for a new node that carries only the builder's comments.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast{
	public class TSqlFulltextCatalogAsDefault: TSqlCompound  {
		public readonly SqlKeyword Aas;
		public readonly SqlKeyword Default;
		public const string NodeName = "FulltextCatalogAsDefault";
		#region Constructors
		/// <summary>
		/// MemberValidation runs in the initializer and throws before any field is set if either
		/// keyword is null. On success it returns true, so aas passes through, and the 0 picks the
		/// storing overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlFulltextCatalogAsDefault(SqlKeyword aas, SqlKeyword @default)
			: this((MemberValidation(aas, @default) ? aas : null), @default, 0) {
		}

		/// <summary>
		/// Checks aas first, so when both are null the exception names Aas. It either throws or
		/// returns true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword aas, SqlKeyword @default) { 
			string paramName =
				(aas == null) ? "Aas" :
				(@default == null) ? "Default" :
				null;
			if (paramName != null) {
				throw new System.ArgumentNullException(paramName, $"{nameof(TSqlFulltextCatalogAsDefault)} must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// Stores the keywords without checks. __filler only separates this signature from the
		/// validating one, and the serializer relies on it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlFulltextCatalogAsDefault(SqlKeyword aas, SqlKeyword @default, int __filler)
			: base(0) {
			Aas = aas;
			Default = @default;
		}
		/// <summary>
		/// Validates like the first constructor and also keeps the source location, passing isError
		/// false to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlFulltextCatalogAsDefault(SqlKeyword aas, SqlKeyword @default, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(aas, @default) ? aas : null), @default) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlFulltextCatalogAsDefault( ref LocationInfo locationInfo, SqlKeyword aas, SqlKeyword @default)
			: base(ref locationInfo, false) {
			Aas = aas;
			Default = @default;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlFulltextCatalogAsDefault(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
		}
		/// <summary>
		/// Builds an error node from raw text, with both keywords left null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlFulltextCatalogAsDefault(Sequence<PlainAtom> text)
			: base(text) {
		}
		/// <summary>
		/// Builds an error node at a location with no children.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlFulltextCatalogAsDefault(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlFulltextCatalogAsDefault(PlainAtom node)
			: base(node) {
		}
		#endregion Constructors
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType{
			get {
				return TSqlConstants.FulltextCatalogAsDefault;
			}
		}
		/// <summary>
		/// Slot 0 is Aas and slot 1 is Default, which matches SlotCount of 2. Any other index
		/// throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
			case 0: return slot.Fill(Aas);
			case 1: return slot.Fill(Default);
			default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 2;
			}
		}
	#region Factory
		#pragma warning disable
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TSqlFulltextCatalogAsDefault, Builder> {
			protected override TSqlFulltextCatalogAsDefault CreateErrorNode(ref LocationInfo location) {
				return new TSqlFulltextCatalogAsDefault(ref location);
			}
			protected override TSqlFulltextCatalogAsDefault CreateErrorNode(Sequence<PlainAtom> text) {
				return new TSqlFulltextCatalogAsDefault(text);
			}
			public override Builder CreateBuilder(TSqlFulltextCatalogAsDefault node) {
				return new Builder(node);
			}
		}
		#pragma warning restore
		
		private static NodeFactory factory = null;
		/// <summary>
		///   Gets the factory specific for <see cref="TSqlFulltextCatalogAsDefault"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TSqlFulltextCatalogAsDefault,Builder> Factory {
			get {
				// Creates the factory on first read and reuses it after that.
				return factory ?? (factory = new NodeFactory());
			}
		}
		#endregion
		/// <summary>
		/// Takes no member overrides because the node has no value to vary. Both keywords are
		/// reused, and the result is registered with TrackCopy.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlFulltextCatalogAsDefault Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TSqlEmit.Instance.CreateFulltextCatalogAsDefault(Aas, Default);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Passes each keyword through ctx.Apply in slot order and emits a new node from the
		/// results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return TSqlEmit.Instance.CreateFulltextCatalogAsDefault(
				ctx.Apply(Aas),
				ctx.Apply(Default)
			);
		}
		#region Builder
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TSqlFulltextCatalogAsDefault> {
			/// <summary>
			/// Reads nothing from origin; the base builder keeps it for BuildImpl.
			/// </summary>
			public Builder(TSqlFulltextCatalogAsDefault origin = null)
				: base(origin) {

			}

			public override int TypeId { get { return TSqlConstants.FulltextCatalogAsDefault; } }

			protected override TSqlFulltextCatalogAsDefault BuildImpl() {
				if (Origin != null) {
					// With an origin, the result is a tracked copy of that node.
					return Origin.Copy(CopyTrackerToken);
				}
				else {
					try {
						// Without an origin, only Comments is passed, and TSqlEmit supplies both
						// keywords.
						return TSqlEmit.Instance.FulltextCatalogAsDefault(
							Comments
						);
					}
					catch (System.ArgumentNullException e) {
						// Converts a null member reported by TSqlEmit into the builder's
						// missing-member exception.
						throw GetMissingMemberException(e);
					}
				}
			}
		}
		#endregion
		#region Serializer
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<TSqlFulltextCatalogAsDefault> {
			public override long Key {
				get {
					return uniqueKey;
				}
			}

			/// <summary>
			/// The write order must match the reads in CreateObject.
			/// </summary>
			protected override void WriteChildren(TSqlFulltextCatalogAsDefault node, Zenletia.Common.Serialization.SerializerContext ctx) {
				ctx.Write(node.Aas);
				ctx.Write(node.Default);
			}
			
			/// <summary>
			/// Reads the two keywords in write order and stores them through the non-validating
			/// constructor.
			/// </summary>
			protected override TSqlFulltextCatalogAsDefault CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
				return new TSqlFulltextCatalogAsDefault(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					0
				);
			}
		}
		/// <summary>
		/// The value that Key returns for this serializer; it differs from the accent-sensitivity
		/// serializer's key.
		/// </summary>
		const long uniqueKey = 639312164147752833L;
		#endregion
	}
}
