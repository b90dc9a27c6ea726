/*
 * Defines an immutable expression node with two children: a keyword F and a literal Literal.
 * Public constructors reject a null child. Serialization, Copy and Replace create nodes through
 * PyEmit or through a constructor that does no checking. Tree walkers read the children through
 * numbered slots in the fixed order F then Literal, and the serializer uses that same order. The
 * nested Builder edits only Literal and builds either by copying its origin or through
 * PyEmit.FString.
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

public partial class PyFString : PyExpr {
	public readonly PyKeyword F;
	public readonly PyLiteral Literal;
	new public const string NodeName = "FString";
	static NodeFactory factory = null;
	const long uniqueKey = 637825055560441227L;
	[ExcludeFromCodeCoverage]
	internal PyFString(PyKeyword f, PyLiteral literal) : this(MemberValidation(f, literal) ? f : null, literal, 0) {}
	[ExcludeFromCodeCoverage]
	static bool MemberValidation(PyKeyword f, PyLiteral literal) {
		// F is checked first, so when both children are null the exception names "F".
		var param = f == null ? "F" : literal == null ? "Literal" : null;
		if (param != null) throw new ArgumentNullException(param, $"{nameof(PyFString)} must not contain null members.");
		return true;
	}
	[ExcludeFromCodeCoverage]
	protected PyFString(PyKeyword f, PyLiteral literal, int __filler) : base(0)	{
		F = f;
		Literal = literal;
	}
	[ExcludeFromCodeCoverage]
	internal PyFString(PyKeyword f, PyLiteral literal, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(f, literal) ? f : null, literal) {}
	[ExcludeFromCodeCoverage]
	protected PyFString(ref LocationInfo locationInfo, PyKeyword f, PyLiteral literal) : base(ref locationInfo, false) {
		F = f;
		Literal = literal;
	}
	[ExcludeFromCodeCoverage]
	protected PyFString(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
	[ExcludeFromCodeCoverage]
	protected internal PyFString(Sequence<PlainAtom> text) : base(text) {}
	[ExcludeFromCodeCoverage]
	protected internal PyFString(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
	[ExcludeFromCodeCoverage]
	protected PyFString(PlainAtom node) : base(node) {}

	[ExcludeFromCodeCoverage]
	protected override int AstType { get => PyConstants.FString; }
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		// Slot order must match SlotCount and WriteChildren: index 0 is F, index 1 is Literal, and
		// any other index throws.
		if (index == 0) return slot.Fill((Atom)F);
		if (index == 1) return slot.Fill((Atom)Literal);
		throw new ArgumentException("Index out of bounds");
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get => 2; }
	[ExcludeFromCodeCoverage]
	new public static Factory<PyFString, Builder> Factory => factory ?? (factory = new NodeFactory());
	[ExcludeFromCodeCoverage]
	public PyFString Copy(PyLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null) {
		var result = PyEmit.Instance.CreateFString(F, literal ?? Literal);
		TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateFString(ctx.Apply(F), ctx.Apply(Literal));

	[ExcludeFromCodeCoverage]
	class NodeFactory : Factory<PyFString, Builder> {
		protected override PyFString CreateErrorNode(ref LocationInfo location) => new PyFString(ref location);
		protected override PyFString CreateErrorNode(Sequence<PlainAtom> text) => new PyFString(text);
		public override Builder CreateBuilder(PyFString node) => new Builder(node);
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<PyFString> {
		public override long Key => uniqueKey;
		protected override void WriteChildren(PyFString node, SerializerContext ctx) {
			// The order F then Literal must match the Read order in CreateObject.
			ctx.Write<PyKeyword>(node.F);
			ctx.Write<PyLiteral>(node.Literal);
		}
		protected override PyFString CreateObject(SerializerContext ctx) {
			var result =  new PyFString(
				(PyKeyword)ctx.Read(),
				(PyLiteral)ctx.Read(),
				0);
			return result;
		}
	}

	[ExcludeFromCodeCoverage]
	new public class Builder : Zenletia.Common.AST.CompoundBuilder<PyFString> {
		PyLiteral literal;
		public Builder(PyFString origin = null) : base(origin) {
			if (origin != null) {
				literal = origin.Literal;
			}
		}
		public override Int32 TypeId { get => PyConstants.FString; }
		public PyLiteral Literal {
			get => literal;
			set {
				// Null is refused only for a fresh builder; with an origin, null is allowed and
				// Copy falls back to the origin's Literal.
				if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), $"{nameof(Literal)} value can't be null.");
				literal = value;
				SetModified();
			}
		}
		protected override PyFString BuildImpl() {
			// With an origin, F comes from that node. From scratch, PyEmit.FString gets only the
			// literal and Comments, and any ArgumentNullException it throws is rethrown as a
			// missing-member exception.
			if (Origin != null) return Origin.Copy(literal, CopyTrackerToken);
			try {
				var result = PyEmit.Instance.FString(literal, Comments);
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
