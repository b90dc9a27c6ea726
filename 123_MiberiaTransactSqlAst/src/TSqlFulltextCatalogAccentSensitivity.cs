/*
 * Models the accent-sensitivity option of a full-text catalog as a syntax node with four child
 * tokens: a WITH keyword, the option keyword, an equals operator and an ON/OFF keyword. The public
 * constructors check that no child is null, then a protected constructor stores them. The error
 * constructors create nodes without children. The children are exposed in a fixed order through
 * GetSlot, rebuilt by Copy and Replace, and written and read back in that same order by the nested
 * Serializer. The nested Builder edits only the ON/OFF value and either copies an origin node or
 * emits a new one through TSqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast{
	public class TSqlFulltextCatalogAccentSensitivity: TSqlCompound  {
		public readonly SqlKeyword With;
		public readonly TSqlKeyword Accent_Sensitivity;
		public readonly SqlOperator Equal;
		public readonly SqlOnOffKeyword OnOff;
		public const string NodeName = "FulltextCatalogAccentSensitivity";
		#region Constructors
		/// <summary>
		/// Validation runs inside the constructor initializer, so a null member throws before any
		/// field is assigned. MemberValidation returns true, so with passes through unchanged. The
		/// trailing 0 selects the protected storing overload, whose parameter list would otherwise
		/// be the same as this one.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlFulltextCatalogAccentSensitivity(SqlKeyword with, TSqlKeyword accent_Sensitivity, SqlOperator equal, SqlOnOffKeyword onOff)
			: this((MemberValidation(with, accent_Sensitivity, equal, onOff) ? with : null), accent_Sensitivity, equal, onOff, 0) {
		}

		/// <summary>
		/// Reports only the first null member in declaration order: if both with and onOff are
		/// null, the exception names With. It never returns false; it either throws
		/// ArgumentNullException or returns true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword with, TSqlKeyword accent_Sensitivity, SqlOperator equal, SqlOnOffKeyword onOff) { 
			string paramName =
				(with == null) ? "With" :
				(accent_Sensitivity == null) ? "Accent_Sensitivity" :
				(equal == null) ? "Equal" :
				(onOff == null) ? "OnOff" :
				null;
			if (paramName != null) {
				throw new System.ArgumentNullException(paramName, $"{nameof(TSqlFulltextCatalogAccentSensitivity)} must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// Stores the members without checking them. The unused __filler argument only tells this
		/// overload apart from the validating internal one, and the serializer calls it directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlFulltextCatalogAccentSensitivity(SqlKeyword with, TSqlKeyword accent_Sensitivity, SqlOperator equal, SqlOnOffKeyword onOff, int __filler)
			: base(0) {
			With = with;
			Accent_Sensitivity = accent_Sensitivity;
			Equal = equal;
			OnOff = onOff;
		}
		/// <summary>
		/// Validates the same way as the first constructor, but also records the given source
		/// location and tells the base that this is not an error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TSqlFulltextCatalogAccentSensitivity(SqlKeyword with, TSqlKeyword accent_Sensitivity, SqlOperator equal, SqlOnOffKeyword onOff, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(with, accent_Sensitivity, equal, onOff) ? with : null), accent_Sensitivity, equal, onOff) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlFulltextCatalogAccentSensitivity( ref LocationInfo locationInfo, SqlKeyword with, TSqlKeyword accent_Sensitivity, SqlOperator equal, SqlOnOffKeyword onOff)
			: base(ref locationInfo, false) {
			With = with;
			Accent_Sensitivity = accent_Sensitivity;
			Equal = equal;
			OnOff = onOff;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlFulltextCatalogAccentSensitivity(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
		}
		/// <summary>
		/// Builds an error node from raw text, with all four fields left null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlFulltextCatalogAccentSensitivity(Sequence<PlainAtom> text)
			: base(text) {
		}
		/// <summary>
		/// Builds an error node at a location with no children, passing isError true to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TSqlFulltextCatalogAccentSensitivity(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlFulltextCatalogAccentSensitivity(PlainAtom node)
			: base(node) {
		}
		#endregion Constructors
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType{
			get {
				return TSqlConstants.FulltextCatalogAccentSensitivity;
			}
		}
		/// <summary>
		/// Exposes the children by index as 0 With, 1 Accent_Sensitivity, 2 Equal and 3 OnOff. This
		/// must agree with SlotCount of 4, and any other index throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
			case 0: return slot.Fill(With);
			case 1: return slot.Fill(Accent_Sensitivity);
			case 2: return slot.Fill(Equal);
			case 3: return slot.Fill(OnOff);
			default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 4;
			}
		}
	#region Factory
		#pragma warning disable
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TSqlFulltextCatalogAccentSensitivity, Builder> {
			protected override TSqlFulltextCatalogAccentSensitivity CreateErrorNode(ref LocationInfo location) {
				return new TSqlFulltextCatalogAccentSensitivity(ref location);
			}
			protected override TSqlFulltextCatalogAccentSensitivity CreateErrorNode(Sequence<PlainAtom> text) {
				return new TSqlFulltextCatalogAccentSensitivity(text);
			}
			public override Builder CreateBuilder(TSqlFulltextCatalogAccentSensitivity node) {
				return new Builder(node);
			}
		}
		#pragma warning restore
		
		private static NodeFactory factory = null;
		/// <summary>
		///   Gets the factory specific for <see cref="TSqlFulltextCatalogAccentSensitivity"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TSqlFulltextCatalogAccentSensitivity,Builder> Factory {
			get {
				// Creates the factory on first access and reuses the cached instance after that.
				return factory ?? (factory = new NodeFactory());
			}
		}
		#endregion
		/// <summary>
		/// Reuses With, Accent_Sensitivity and Equal as they are. When onOff is given, a new ON/OFF
		/// keyword is emitted for that value with default comments; otherwise the existing OnOff
		/// node is kept. The result is registered with the tracker source through TrackCopy.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TSqlFulltextCatalogAccentSensitivity Copy(OnOffKeyword? onOff = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TSqlEmit.Instance.CreateFulltextCatalogAccentSensitivity(With, Accent_Sensitivity, Equal, onOff.HasValue ? SqlEmit.Instance.OnOffKeyword(onOff.Value, default(Comments)) : OnOff);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Builds a new node from each child after passing it through ctx.Apply, in slot order.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return TSqlEmit.Instance.CreateFulltextCatalogAccentSensitivity(
				ctx.Apply(With),
				ctx.Apply(Accent_Sensitivity),
				ctx.Apply(Equal),
				ctx.Apply(OnOff)
			);
		}
		#region Builder
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TSqlFulltextCatalogAccentSensitivity> {
			/// <summary>
			/// Holds the only value the builder can edit; the other three tokens come from the
			/// origin or from TSqlEmit.
			/// </summary>
			private OnOffKeyword onOff;

			public Builder(TSqlFulltextCatalogAccentSensitivity origin = null)
				: base(origin) {
				if (origin != null) {
					// Takes the enum value from the kind of the origin's keyword, so an unchanged
					// builder rebuilds the same setting.
					onOff = (OnOffKeyword)origin.OnOff.Kind;
				}
			}

			public override int TypeId { get { return TSqlConstants.FulltextCatalogAccentSensitivity; } }

			public OnOffKeyword OnOff {
				get {
					return onOff;
				}
				// Marks the builder as modified on every assignment, even when the value does not
				// change.
				set {
					onOff = value;
					SetModified();
				}
			}

			protected override TSqlFulltextCatalogAccentSensitivity BuildImpl() {
				if (Origin != null) {
					// onOff converts to a nullable that has a value, so Copy always emits a fresh
					// ON/OFF keyword here instead of reusing the origin's node.
					return Origin.Copy(onOff, CopyTrackerToken);
				}
				else {
					try {
						return TSqlEmit.Instance.FulltextCatalogAccentSensitivity(
							onOff,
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
		internal class Serializer: CompoundSerializer<TSqlFulltextCatalogAccentSensitivity> {
			public override long Key {
				get {
					return uniqueKey;
				}
			}

			/// <summary>
			/// Writes the four children in slot order. CreateObject reads them back in exactly this
			/// order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(TSqlFulltextCatalogAccentSensitivity node, Zenletia.Common.Serialization.SerializerContext ctx) {
				ctx.Write(node.With);
				ctx.Write(node.Accent_Sensitivity);
				ctx.Write(node.Equal);
				ctx.Write(node.OnOff);
			}
			
			protected override TSqlFulltextCatalogAccentSensitivity CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
				// Uses the non-validating constructor, so the values read are stored as they come.
				return new TSqlFulltextCatalogAccentSensitivity(
					(SqlKeyword)ctx.Read(),
					(TSqlKeyword)ctx.Read(),
					(SqlOperator)ctx.Read(),
					(SqlOnOffKeyword)ctx.Read(),
					0
				);
			}
		}
		/// <summary>
		/// The value that Key returns for this serializer.
		/// </summary>
		const long uniqueKey = 639311350049936964L;
		#endregion
	}
}
