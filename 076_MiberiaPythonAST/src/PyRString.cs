/*
 * Defines an immutable expression node that pairs a keyword child R with a literal child Literal.
 * It has the same construction, slot, copy and serialization layout as its sibling node types. The
 * internal constructors validate both children. The serializer rebuilds a node in the order R then
 * Literal without that check. The nested Builder can change only Literal. When it has an origin
 * node, it copies that node and keeps R. Otherwise it asks PyEmit.RString for a new node built
 * from the literal and the builder's comments.
 */
#pragma warning disable 1591

namespace Miberia.Python.AST {
	using System;
	using System.Collections.Immutable;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;

public partial class PyRString : PyExpr {
	public readonly PyKeyword R;
	public readonly PyLiteral Literal;
	new public const string NodeName = "RString";
	static NodeFactory factory = null;
	const long uniqueKey = 637825057198491453L;
	[ExcludeFromCodeCoverage]
	internal PyRString(PyKeyword r, PyLiteral literal) : this(MemberValidation(r, literal) ? r : null, literal, 0) {}
	[ExcludeFromCodeCoverage]
	static bool MemberValidation(PyKeyword r, PyLiteral literal) {
		// R is tested before Literal, so when both are null the exception names "R".
		var param = r == null ? "R" : literal == null ? "Literal" : null;
		if (param != null) throw new ArgumentNullException(param, $"{nameof(PyRString)} must not contain null members.");
		return true;
	}
	[ExcludeFromCodeCoverage]
	protected PyRString(PyKeyword r, PyLiteral literal, int __filler) : base(0)	{
		R = r;
		Literal = literal;
	}
	[ExcludeFromCodeCoverage]
	internal PyRString(PyKeyword r, PyLiteral literal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(r, literal) ? r : null, literal) {}
	[ExcludeFromCodeCoverage]
	protected PyRString(ref LocationInfo locationInfo, PyKeyword r, PyLiteral literal) : base(ref locationInfo, false) {
		R = r;
		Literal = literal;
	}
	[ExcludeFromCodeCoverage]
	protected PyRString(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
	[ExcludeFromCodeCoverage]
	protected internal PyRString(Sequence<PlainAtom> text) : base(text) {}
	[ExcludeFromCodeCoverage]
	protected internal PyRString(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
	[ExcludeFromCodeCoverage]
	protected PyRString(PlainAtom node) : base(node) {}

	[ExcludeFromCodeCoverage]
	protected override int AstType { get => PyConstants.RString; }
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		// Index 0 is R and index 1 is Literal, matching SlotCount of 2; any other index throws
		// ArgumentException.
		if (index == 0) return slot.Fill((Atom)R);
		if (index == 1) return slot.Fill((Atom)Literal);
		throw new ArgumentException("Index out of bounds");
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get => 2; }
	[ExcludeFromCodeCoverage]
	new public static Factory<PyRString, Builder> Factory => factory ?? (factory = new NodeFactory());
	[ExcludeFromCodeCoverage]
	public PyRString Copy(PyLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null) {
		// A null literal argument keeps the node's current Literal; R is always reused.
		var result = PyEmit.Instance.CreateRString(R, literal ?? Literal);
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateRString(ctx.Apply(R), ctx.Apply(Literal));

	[ExcludeFromCodeCoverage]
	class NodeFactory : Factory<PyRString, Builder> {
		protected override PyRString CreateErrorNode(ref LocationInfo location) => new PyRString(ref location);
		protected override PyRString CreateErrorNode(Sequence<PlainAtom> text) => new PyRString(text);
		public override Builder CreateBuilder(PyRString node) => new Builder(node);
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<PyRString> {
		public override long Key => uniqueKey;
		protected override void WriteChildren(PyRString node, SerializerContext ctx) {
			ctx.Write<PyKeyword>(node.R);
			ctx.Write<PyLiteral>(node.Literal);
		}
		protected override PyRString CreateObject(SerializerContext ctx) {
			// Children are read back in the written order, and the filler constructor means no
			// null check runs here.
			var result =  new PyRString(
				(PyKeyword)ctx.Read(),
				(PyLiteral)ctx.Read(),
				0);
			return result;
		}
	}

	[ExcludeFromCodeCoverage]
	new public class Builder : Zenletia.Common.AST.CompoundBuilder<PyRString> {
		PyLiteral literal;
		public Builder(PyRString origin = null) : base(origin) {
			if (origin != null) {
				literal = origin.Literal;
			}
		}
		public override Int32 TypeId { get => PyConstants.RString; }
		public PyLiteral Literal {
			get => literal;
			set {
				// A null Literal is allowed only when an origin exists, because Copy then keeps
				// the origin's literal.
				if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), $"{nameof(Literal)} value can't be null.");
				literal = value;
				SetModified();
			}
		}
		protected override PyRString BuildImpl() {
			// Any ArgumentNullException from PyEmit.RString is rethrown as the builder's
			// missing-member exception.
			if (Origin != null) return Origin.Copy(literal, CopyTrackerToken);
			try {
				var result = PyEmit.Instance.RString(literal, Comments);
				return result;
			}
			catch (ArgumentNullException ex) {
				throw GetMissingMemberException(ex);
			}
		}
	}
}
}

#pragma warning restore 1591
