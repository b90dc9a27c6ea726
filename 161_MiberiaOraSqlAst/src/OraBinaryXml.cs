/*
 * Represents an AST node made of a SqlKeyword and an OraKeyword, with paths to construct, copy,
 * expose slots, rewrite, serialize and build it. Public construction goes through the internal
 * constructors, which reject null members before the protected constructors store them. Error
 * nodes carry only a location or raw text. Copy and Replace both rebuild through OraEmit.Instance
 * rather than calling a constructor, and the Builder either copies an origin node or asks OraEmit
 * for a new one. The Serializer writes the two members in slot order and reads them back in that
 * same order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using static Miberia.Ora.Sql.Ast.OraConstants;
#nullable enable

namespace Miberia.Ora.Sql.Ast {
	/// <summary>
	/// This AST node was created from the Grammar Rule: BINARYXML.
	/// </summary>
	public class OraBinaryXml : OraCompound {
		public readonly SqlKeyword Binary;
		public readonly OraKeyword Xml;
		public const string NodeName = "BinaryXml";
		[ExcludeFromCodeCoverage]
		internal OraBinaryXml(SqlKeyword binary, OraKeyword xml) : this(MemberValidation(binary, xml) ? binary : null, xml, 0) { }
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword binary, OraKeyword xml) {
			// Members are tested in declaration order and the first null one is reported: with
			// binary set and xml null, argName becomes "Xml".
			var argName = binary == null ? nameof(Binary) : xml == null ? nameof(Xml) : default;
			if (argName != null) throw new ArgumentNullException(argName, $"{nameof(OraBinaryXml)} must not contain null members.");
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected OraBinaryXml(SqlKeyword binary, OraKeyword xml, int __filler) : base(0) {
			Binary = binary;
			Xml = xml;
		}
		[ExcludeFromCodeCoverage]
		internal OraBinaryXml(SqlKeyword binary, OraKeyword xml, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(binary, xml) ? binary : null, xml) { }
		[ExcludeFromCodeCoverage]
		protected OraBinaryXml(ref LocationInfo locationInfo, SqlKeyword binary, OraKeyword xml) : base(ref locationInfo, false) {
			Binary = binary;
			Xml = xml;
		}
		[ExcludeFromCodeCoverage]
		protected OraBinaryXml(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		protected internal OraBinaryXml(Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal OraBinaryXml(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected OraBinaryXml(PlainAtom node) : base(node) { }
		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.BinaryXml;
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) => index switch {
			0 => slot.Fill(Binary),
			1 => slot.Fill(Xml),
			_ => throw new ArgumentException("Index out of bounds"),
		};
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		static NodeFactory? factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<OraBinaryXml, Builder> Factory => factory ?? (factory = new NodeFactory());
		[ExcludeFromCodeCoverage]
		public OraBinaryXml Copy(ICopyTrackerTokenSource? trackerTokenSource = null) {
			var result = OraEmit.Instance.CreateBinaryXml(Binary, Xml);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			OraEmit.Instance.CreateBinaryXml(ctx.Apply(Binary), ctx.Apply(Xml));

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraBinaryXml, Builder> {
			protected override sealed OraBinaryXml CreateErrorNode(ref LocationInfo location) => new OraBinaryXml(ref location);

			protected override sealed OraBinaryXml CreateErrorNode(Sequence<PlainAtom> text) => new OraBinaryXml(text);

			public override sealed Builder CreateBuilder(OraBinaryXml node) => new Builder(node);

		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraBinaryXml> {
			public override long Key => uniqueKey;
			/// <summary>
			/// Members are read back by position in CreateObject, so this write order must match
			/// the read order there.
			/// </summary>
			protected override sealed void WriteChildren(OraBinaryXml node, SerializerContext ctx) {
				ctx.Write(node.Binary);
				ctx.Write(node.Xml);
			}
			protected override sealed OraBinaryXml CreateObject(SerializerContext ctx) =>
				new OraBinaryXml((SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);

		}
		const long uniqueKey = 639276723778624650;

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraBinaryXml> {
			public Builder(OraBinaryXml? origin = null) : base(origin) { }
			public override int TypeId => OraConstants.BinaryXml;
			protected override sealed OraBinaryXml BuildImpl() {
				// A builder seeded from an existing node returns a copy of it. Otherwise OraEmit
				// supplies a new node, and a null-argument failure is rethrown as the
				// missing-member exception.
				if (Origin != null) return Origin.Copy(CopyTrackerToken);
				try {
					return OraEmit.Instance.BinaryXml(Comments);
				}
				catch (ArgumentNullException exception) {
					throw GetMissingMemberException(exception);
				}
			}
		}

	}
}
