/*
 * Represents a comma-separated list of starred or named expressions, together with an optional
 * trailing comma and an optional backslash punctuator. It gives the AST framework three slots,
 * copying, replacement, serialization and a builder. Only the element sequence is null-checked on
 * construction; the two tokens are Option values passed through as given. Copy and the Builder
 * share a three-state encoding for the tokens: null keeps what the node has, true makes a new
 * token and false clears it. The Builder holds either the sequence itself or a lazily made
 * sequence builder, and it prefers the builder's output when one exists.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Linq;
using System.ComponentModel.Composition;
namespace Snowflake.SnowConvert.Python.AST {
	public class PyStarNamedExprs : PyCompound {
		public readonly Zenletia.Common.AST.Sequence<PyStarNamedExpr,PyComma> StarNamedExpr;
		public readonly Zenletia.Common.AST.Option<PyComma> Comma;
		public readonly Zenletia.Common.AST.Option<PyPunctuator> BackSlash;
		public const string NodeName = "StarNamedExprs";
		
		/// <summary>
		/// Takes the first element's name, or null when the list is empty.
		/// </summary>
		public override string GetName() => StarNamedExpr.FirstOrDefault()?.GetName();
		/// <summary>
		/// One name per element, in sequence order; an empty list gives an empty array.
		/// </summary>
		public override string[] GetNames() => StarNamedExpr.Select(n => n.GetName()).ToArray();
		[ExcludeFromCodeCoverage]
		internal PyStarNamedExprs(Zenletia.Common.AST.Sequence<PyStarNamedExpr,PyComma> starNamedExpr, Zenletia.Common.AST.Option<PyComma> comma, Zenletia.Common.AST.Option<PyPunctuator> backSlash) : this((MemberValidation(starNamedExpr) ?  starNamedExpr: null), comma, backSlash, 0) {}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Zenletia.Common.AST.Sequence<PyStarNamedExpr,PyComma> starNamedExpr) {
			if (starNamedExpr == null) throw new  ArgumentNullException("StarNamedExpr", "PyStarNamedExprs must not contain null members.");
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected PyStarNamedExprs(Zenletia.Common.AST.Sequence<PyStarNamedExpr,PyComma> starNamedExpr, Zenletia.Common.AST.Option<PyComma> comma, Zenletia.Common.AST.Option<PyPunctuator> backSlash, int __filler) : base(0) {
			this.StarNamedExpr = starNamedExpr;
			this.Comma = comma;
			this.BackSlash = backSlash;
		}
		[ExcludeFromCodeCoverage]
		internal PyStarNamedExprs(Zenletia.Common.AST.Sequence<PyStarNamedExpr,PyComma> starNamedExpr, Zenletia.Common.AST.Option<PyComma> comma, Zenletia.Common.AST.Option<PyPunctuator> backSlash, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(starNamedExpr) ?  starNamedExpr: null), comma, backSlash) {}
		[ExcludeFromCodeCoverage]
		protected PyStarNamedExprs(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<PyStarNamedExpr,PyComma> starNamedExpr, Zenletia.Common.AST.Option<PyComma> comma, Zenletia.Common.AST.Option<PyPunctuator> backSlash) : base(ref locationInfo) {
			this.StarNamedExpr = starNamedExpr;
			this.Comma = comma;
			this.BackSlash = backSlash;
		}
		[ExcludeFromCodeCoverage]
		protected PyStarNamedExprs(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		[ExcludeFromCodeCoverage]
		protected internal PyStarNamedExprs(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {}
		[ExcludeFromCodeCoverage]
		protected internal PyStarNamedExprs(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {}
		[ExcludeFromCodeCoverage]
		protected PyStarNamedExprs(Zenletia.Common.AST.PlainAtom node) : base(node) { }
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.StarNamedExprs; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
			switch (index) {
				// Slots run in the order elements, trailing comma, backslash. Each member fills
				// the slot through its own Fill(ref slot), so an empty Option or sequence decides
				// for itself what it contributes.
				case 0: return StarNamedExpr.Fill(ref slot);
				case 1: return Comma.Fill(ref slot);
				case 2: return BackSlash.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		private const long uniqueKey = 638309936253236960L;
		private static PyStarNamedExprs.Factory369 factory;
		[ExcludeFromCodeCoverage]
		public static Factory<PyStarNamedExprs, PyStarNamedExprs.Builder> Factory { 
			get {
				// Lazily created on first access and reused after that.
				return factory ?? (factory = new Factory369());
			}
		}
		[ExcludeFromCodeCoverage]
		public PyStarNamedExprs Copy(Zenletia.Common.AST.Sequence<PyStarNamedExpr,PyComma> starNamedExpr = null, bool? comma = null, bool? backSlash = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			// For each token, null keeps the node's current Option, true builds a fresh one, and
			// false yields Option.Empty. A fresh comma comes from PyEmit Comma(), and a fresh
			// backslash is Punctuator.BackSlash cast to PyPunctuator. For example, Copy(comma:
			// false) drops the trailing comma but keeps the elements and the backslash.
			var node = PyEmit.Instance.CreateStarNamedExprs(starNamedExpr ?? StarNamedExpr, comma.HasValue ? (comma.Value ? PyEmit.Instance.Comma() : Zenletia.Common.AST.Option.Empty) : Comma, backSlash.HasValue ? (backSlash.Value ? (PyPunctuator)(Punctuator.BackSlash) : Zenletia.Common.AST.Option.Empty) : BackSlash);
			TrackCopy(node,trackerTokenSource);
			return node;
		}
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
			// All three members go through the replacer context, including the optional tokens.
			return PyEmit.Instance.CreateStarNamedExprs(ctx.Apply(StarNamedExpr), ctx.Apply(Comma), ctx.Apply(BackSlash));
		}
		[ExcludeFromCodeCoverage]
		private class Factory369 : Factory<PyStarNamedExprs, PyStarNamedExprs.Builder> {
			protected override PyStarNamedExprs CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
				return new PyStarNamedExprs(ref location);
			}
			protected override PyStarNamedExprs CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
				return new PyStarNamedExprs(text);
			}
			public override PyStarNamedExprs.Builder CreateBuilder(PyStarNamedExprs node) {
				return new PyStarNamedExprs.Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyStarNamedExprs> {
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// Writes the members in slot order; CreateObject reads them back in the same order, so
			/// the two methods must change together.
			/// </summary>
			protected override void WriteChildren(PyStarNamedExprs node, SerializerContext ctx) {
				// Write StarNamedExpr
				node.StarNamedExpr.Serialize(ctx);

				// Write Comma
				node.Comma.Serialize(ctx);

				// Write BackSlash
				node.BackSlash.Serialize(ctx);
			}
			protected override PyStarNamedExprs CreateObject(SerializerContext ctx) {
				// Read StarNamedExpr
				Zenletia.Common.AST.Sequence<PyStarNamedExpr,PyComma> starNamedExpr = Zenletia.Common.AST.Sequence<PyStarNamedExpr,PyComma>.Read(ctx);

				// Read Comma
				Zenletia.Common.AST.Option<PyComma> comma = Zenletia.Common.AST.Option<PyComma>.Read(ctx);

				// Read BackSlash
				Zenletia.Common.AST.Option<PyPunctuator> backSlash = Zenletia.Common.AST.Option<PyPunctuator>.Read(ctx);
				// Built through the unchecked constructor, so the sequence read back is not
				// null-checked.
				return new PyStarNamedExprs(starNamedExpr, comma, backSlash, 0);
			}
		}
		
		
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<PyStarNamedExprs> {
			/// <summary>
			/// The plain sequence; when starNamedExprBuilder exists, its built result replaces this
			/// value at build time.
			/// </summary>
			private Zenletia.Common.AST.Sequence<PyStarNamedExpr,PyComma> starNamedExpr;
			private Zenletia.Common.AST.SequenceBuilder<PyStarNamedExpr,PyComma> starNamedExprBuilder;
			/// <summary>
			/// Null means unset, and Copy then keeps the origin's token; true or false force the
			/// token on or off.
			/// </summary>
			private bool? comma;
			private bool? backSlash;
			public Builder(PyStarNamedExprs origin = null) : base(origin) {
				if (origin != null) {
					starNamedExpr = origin.StarNamedExpr;
					// Only a present token is recorded, as true. An absent one stays null rather
					// than false, and Copy then keeps the origin's empty Option, which has the
					// same effect.
					if (origin.Comma.HasValue) { comma = origin.Comma.HasValue; }
					if (origin.BackSlash.HasValue) { backSlash = origin.BackSlash.HasValue; }
				}
			}
			public override int TypeId { get { return PyConstants.StarNamedExprs; } }
			public Zenletia.Common.AST.SequenceBuilder<PyStarNamedExpr,PyComma> StarNamedExprBuilder { 
				get { 
					// Made on first access from the current sequence and then kept, so edits made
					// through it accumulate until StarNamedExpr is reassigned.
					return starNamedExprBuilder ?? (starNamedExprBuilder = CreateSequenceBuilder<PyStarNamedExpr,PyComma>(starNamedExpr)); 
				} 
			}
			public Zenletia.Common.AST.Sequence<PyStarNamedExpr,PyComma> StarNamedExpr { 
				get { 
					return starNamedExpr; 
				} 
				set { 
					starNamedExpr = value; 
					SetModified();
					// Drops any sequence builder; otherwise its older contents would take
					// precedence over the newly assigned sequence in BuildImpl.
					starNamedExprBuilder = null;
				} 
			}
			public bool? Comma { 
				get { 
					return comma; 
				} 
				set { 
					comma = value; 
					SetModified();
				} 
			}
			public bool? BackSlash { 
				get { 
					return backSlash; 
				} 
				set { 
					backSlash = value; 
					SetModified();
				} 
			}

			protected override PyStarNamedExprs BuildImpl() {
				if (Origin != null) {
					// With an origin, the result is a Copy built from the sequence builder's
					// output if one was made, or else the stored sequence. It uses the tri-state
					// tokens and the builder's copy tracker token.
					return Origin.Copy(starNamedExprBuilder?.Build() ?? starNamedExpr, comma, backSlash, CopyTrackerToken);
				}
				try {
				// Without an origin, PyEmit gets the same values plus the builder's Comments. An
				// ArgumentNullException it throws is rethrown as the missing-member exception.
				return PyEmit.Instance.StarNamedExprs(starNamedExprBuilder?.Build() ?? starNamedExpr, comma, backSlash, Comments);
				} catch (ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
