/*
 * Defines an immutable syntax-tree node holding an offset expression and its comma punctuator, the
 * two children it exposes through numbered slots. Nodes are normally created through validating
 * internal constructors that reject null children, while the error and raw-text constructors build
 * placeholder nodes whose children stay unset. Copy and Replace rebuild the node through the
 * shared emitter. The nested serializer writes and reads the two children in a fixed order, and
 * the nested builder lets callers change only the offset value before producing a node, either
 * from an origin or from scratch.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST {
	public class SqlOffsetWithinLimitClause : SqlCompound {
		#region Members

		/// <summary>
		/// Slot 0. It is non-null when the node is built through the validating constructors; the
		/// error and text constructors leave it unset.
		/// </summary>
		public readonly SqlExpr OffsetValue;

		public readonly SqlPunctuator Comma;

		public const string NodeName = "OffsetWithinLimitClause";
		#endregion // Members

		#region Constructors and Factory

		private static SqlOffsetWithinLimitClause.NodeFactory factory;

		/// <summary>
		/// Returned by the nested serializer as its Key.
		/// </summary>
		private const long uniqueKey = 639276723486185800L;

		/// <summary>
		/// MemberValidation runs inside the chained call, so the null checks happen before the
		/// field-setting constructor. It either throws or returns true, so the ternary always
		/// passes offsetValue through unchanged. The trailing 0 selects the filler overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlOffsetWithinLimitClause(SqlExpr offsetValue, SqlPunctuator comma) : 
				this(MemberValidation(offsetValue, comma) ? offsetValue : null, comma, 0) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr offsetValue, SqlPunctuator comma) {
			// Checks run in member order and only the first null is reported: with both arguments
			// null, the exception names OffsetValue, not Comma.
			string paramName =
				(offsetValue == null) ? "OffsetValue" :
				(comma == null) ? "Comma" : null;
			if (paramName != null) throw new ArgumentNullException(paramName, "SqlOffsetWithinLimitClause must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int parameter only keeps this signature apart from the validating internal one. The
		/// children are assigned here without null checks.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlOffsetWithinLimitClause(SqlExpr offsetValue, SqlPunctuator comma, int __filler) : base(0) {
			this.OffsetValue = offsetValue;
			this.Comma = comma;
		}

		/// <summary>
		/// Same validate-then-chain pattern as the plain internal constructor, but it also records
		/// the source location and passes false for the error flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlOffsetWithinLimitClause(SqlExpr offsetValue, SqlPunctuator comma, ref LocationInfo locationInfo) :
				this(ref locationInfo, MemberValidation(offsetValue, comma) ? offsetValue : null, comma) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlOffsetWithinLimitClause(ref LocationInfo locationInfo, SqlExpr offsetValue, SqlPunctuator comma) : 
				base(ref locationInfo, false) {
			this.OffsetValue = offsetValue;
			this.Comma = comma;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlOffsetWithinLimitClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		/// <summary>
		/// Builds a node from raw atom text. NodeFactory uses it for error nodes, and both children
		/// stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlOffsetWithinLimitClause(Sequence<PlainAtom> text) : base(text) {
		}

		/// <summary>
		/// The location-only form always marks the node as an error and leaves both children null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlOffsetWithinLimitClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlOffsetWithinLimitClause(PlainAtom node) : base(node) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return SqlConstants.OffsetWithinLimitClause;
			}
		}

		/// <summary>
		/// Slot indexes follow child order: 0 is the offset and 1 is the comma. SlotCount must stay
		/// at 2 to match, since index 2 throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
			case 0: return slot.Fill(this.OffsetValue);
			case 1: return slot.Fill(this.Comma);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 2;
			}
		}

		/// <summary>
		/// The factory is created on first access and cached in the static field, so later reads
		/// return the same instance.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SqlOffsetWithinLimitClause, SqlOffsetWithinLimitClause.Builder> Factory {
			get {
				if (factory == null) factory = new NodeFactory();
				return factory;
			}
		}
		#endregion

		#region Copy method

		/// <summary>
		/// A null offsetValue means keep the current child, so Copy cannot clear it, and the comma
		/// is always reused. TrackCopy links the new node to this one using the optional token
		/// source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlOffsetWithinLimitClause Copy(SqlExpr offsetValue = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var node = SqlEmit.Instance.CreateOffsetWithinLimitClause(
				offsetValue ?? this.OffsetValue, this.Comma);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// The replacer context is applied to each child in slot order, offset then comma, and a
		/// new node is emitted from the results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return SqlEmit.Instance.CreateOffsetWithinLimitClause(
				ctx.Apply<SqlExpr>(this.OffsetValue),
				ctx.Apply<SqlPunctuator>(this.Comma));
		}
		#endregion

		#region NodeFactory

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlOffsetWithinLimitClause, SqlOffsetWithinLimitClause.Builder> {
			protected override SqlOffsetWithinLimitClause CreateErrorNode(ref LocationInfo location) {
				return new SqlOffsetWithinLimitClause(ref location);
			}

			protected override SqlOffsetWithinLimitClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new SqlOffsetWithinLimitClause(text);
			}

			public override SqlOffsetWithinLimitClause.Builder CreateBuilder(SqlOffsetWithinLimitClause node) {
				return new SqlOffsetWithinLimitClause.Builder(node);
			}
		}
		#endregion

		#region Serializer

		/// <summary>
		/// The MEF Export attribute makes this delegate discoverable through composition as an
		/// ISerializerDelegate.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlOffsetWithinLimitClause> {
			public override long Key {
				get {
					return SqlOffsetWithinLimitClause.uniqueKey;
				}
			}

			/// <summary>
			/// The write order, offset then comma, is the order CreateObject must read back.
			/// </summary>
			protected override void WriteChildren(SqlOffsetWithinLimitClause node, SerializerContext ctx) {
				ctx.Write(node.OffsetValue);
				ctx.Write(node.Comma);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the two Read calls consume the offset first
			/// and the comma second, matching WriteChildren. This path uses the filler constructor,
			/// so no null check runs.
			/// </summary>
			protected override SqlOffsetWithinLimitClause CreateObject(SerializerContext ctx) {
				return new SqlOffsetWithinLimitClause(
					(SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}
		#endregion

		#region Builder

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlOffsetWithinLimitClause> {
			/// <summary>
			/// Holds either a value or a child builder for the offset expression. The comma has no
			/// builder member.
			/// </summary>
			private Member<SqlExpr> offsetValue;

			/// <summary>
			/// Seeds the offset value from origin, so an untouched builder rebuilds the same child.
			/// </summary>
			public Builder(SqlOffsetWithinLimitClause origin = null) : base(origin) {
				if (origin != null) {
					this.offsetValue.Value = origin.OffsetValue;
				}
			}

			public override int TypeId {
				get {
					return SqlConstants.OffsetWithinLimitClause;
				}
			}

			public SqlExpr OffsetValue {
				get {
					return this.offsetValue.Value;
				}

				set {
					// The throw expression rejects null before SetValue runs, leaving the member
					// unchanged.
					this.offsetValue.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OffsetValue value can't be null."), this);
				}
			}

			/// <summary>
			/// Returns a child builder of the requested type, obtained through the factory and
			/// bound to the offset member by reference.
			/// </summary>
			public TBuilder GetOffsetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref this.offsetValue);
			}

			public void SetOffsetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
				this.offsetValue.SetBuilder(builder, this);
			}

			/// <summary>
			/// The lambda returns the field by reference, so the proxy reads and writes the
			/// builder's own member rather than a copy.
			/// </summary>
			public MemberProxy<SqlExpr> GetOffsetValueSlot() {
				return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.offsetValue);
			}

			/// <summary>
			/// With an origin, the builder copies it; if GetValue yields null, Copy keeps the
			/// origin's offset. Without an origin, the emitter builds a node from the value and the
			/// collected comments, and any ArgumentNullException it throws is turned into the
			/// builder's missing-member exception.
			/// </summary>
			protected override SqlOffsetWithinLimitClause BuildImpl() {
				if (this.Origin != null) {
					return this.Origin.Copy(
						this.offsetValue.GetValue(), this.CopyTrackerToken);
				} else {
					try {
						return SqlEmit.Instance.OffsetWithinLimitClause(
							this.offsetValue.GetValue(), this.Comments);
					} catch (ArgumentNullException e) {
						throw GetMissingMemberException(e);
					}
				}
			}
		}
		#endregion
	}
}
