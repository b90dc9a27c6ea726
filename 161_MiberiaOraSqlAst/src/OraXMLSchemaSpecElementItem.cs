/*
 * Defines a syntax-tree node with a single member, ElementItem, which holds either a SqlName or an
 * OraXmlSchemaURLNumeralElement. The internal constructors check that the chosen value is not null
 * and then delegate to protected constructors that store it. Error-node constructors leave the
 * member unset. Tree walkers reach the member through slot 0, Copy and Replace build new nodes
 * through OraEmit.Instance, and the nested Serializer writes and reads the member as a Choice. The
 * nested Builder edits either a fresh node or a copy of an existing one, and builds any pending
 * choice builder before producing its result.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.Ora.Sql.Ast
{
	public class OraXMLSchemaSpecElementItem : OraCompound
	{
		/// <summary>
		/// Only member of the node; it stays at its default on error nodes made by the location,
		/// text or PlainAtom constructors.
		/// </summary>
		public readonly global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.Ora.Sql.Ast.OraXmlSchemaURLNumeralElement> ElementItem;

		public const string NodeName = "XMLSchemaSpecElementItem";

		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static OraXMLSchemaSpecElementItem.NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to tie serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723779115369L;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.Ora.Sql.Ast.OraXmlSchemaURLNumeralElement> elementItem)
		{
			// Only the chosen Value is checked, so a choice whose Value is null is rejected and
			// the exception names ElementItem.
			string parameterName = null != elementItem.Value ? null : "ElementItem";
			if (null != parameterName) {
				throw new global::System.ArgumentNullException(parameterName, "OraXMLSchemaSpecElementItem must not contain null members.");
			}

			// Reached only when the check passes, so callers put it in a conditional just to run
			// the check before chaining to another constructor.
			return true;
		}

		/// <summary>
		/// Validation runs in the constructor initializer, before the storing constructor, so an
		/// invalid argument throws before any field is set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraXMLSchemaSpecElementItem(global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.Ora.Sql.Ast.OraXmlSchemaURLNumeralElement> elementItem) : this(MemberValidation(elementItem) ? elementItem : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraXMLSchemaSpecElementItem(global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.Ora.Sql.Ast.OraXmlSchemaURLNumeralElement> elementItem, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(elementItem) ? elementItem : default) { }

		/// <summary>
		/// The unused int only selects this overload; it stores the value without validation and is
		/// the constructor Serializer.CreateObject uses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraXMLSchemaSpecElementItem(global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.Ora.Sql.Ast.OraXmlSchemaURLNumeralElement> elementItem, int __filler) : base(0)
		{
			ElementItem = elementItem;
		}

		[ExcludeFromCodeCoverage]
		protected OraXMLSchemaSpecElementItem(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.Ora.Sql.Ast.OraXmlSchemaURLNumeralElement> elementItem) : base(ref locationInfo, false)
		{
			ElementItem = elementItem;
		}

		/// <summary>
		/// Error-node constructor with an explicit flag; ElementItem keeps its default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraXMLSchemaSpecElementItem(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraXMLSchemaSpecElementItem(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Builds an error node at a location by passing true as the error flag; NodeFactory uses
		/// it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraXMLSchemaSpecElementItem(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraXMLSchemaSpecElementItem(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.XMLSchemaSpecElementItem;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the only valid slot, matching SlotCount of 1, and the choice itself fills
			// the slot.
			if (0 == index) {
				return ElementItem.Fill(ref slot);
			}

			throw new global::System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraXMLSchemaSpecElementItem, OraXMLSchemaSpecElementItem.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new OraXMLSchemaSpecElementItem.NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public OraXMLSchemaSpecElementItem Copy(global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.Ora.Sql.Ast.OraXmlSchemaURLNumeralElement> elementItem = default(global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.Ora.Sql.Ast.OraXmlSchemaURLNumeralElement>), global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A Kind of 0 is treated as no replacement given, so the current ElementItem is
			// reused. Copy() rebuilds the node with the same member, while Copy(x) swaps in x.
			global::Miberia.Ora.Sql.Ast.OraXMLSchemaSpecElementItem copiedElement = global::Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateXMLSchemaSpecElementItem(((elementItem.Kind == 0) ? ElementItem : elementItem));
			// Records the new node as a copy of this one through TrackCopy before returning it.
			TrackCopy(copiedElement, trackerTokenSource);
			return copiedElement;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to the member and builds a new node from the result,
			// because the field of this node is readonly.
			return OraEmit.Instance.CreateXMLSchemaSpecElementItem(ctx.Apply<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.Ora.Sql.Ast.OraXmlSchemaURLNumeralElement>(ElementItem));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraXMLSchemaSpecElementItem, OraXMLSchemaSpecElementItem.Builder>
		{
			protected override OraXMLSchemaSpecElementItem CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
			{
				return new OraXMLSchemaSpecElementItem(ref location);
			}

			protected override OraXMLSchemaSpecElementItem CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraXMLSchemaSpecElementItem(text);
			}

			public override OraXMLSchemaSpecElementItem.Builder CreateBuilder(OraXMLSchemaSpecElementItem node)
			{
				return new OraXMLSchemaSpecElementItem.Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so a composition container can discover
		/// it.
		/// </summary>
		[Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraXMLSchemaSpecElementItem>
		{
			public override long Key
			{
				get
				{
					return OraXMLSchemaSpecElementItem.uniqueKey;
				}
			}

			protected override void WriteChildren(OraXMLSchemaSpecElementItem node, SerializerContext ctx)
			{
				// Writes only the member; CreateObject must read back the same single Choice.
				node.ElementItem.Serialize(ctx);
			}

			protected override OraXMLSchemaSpecElementItem CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so the value read back is stored without the null
				// check.
				return new OraXMLSchemaSpecElementItem(global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.Ora.Sql.Ast.OraXmlSchemaURLNumeralElement>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraXMLSchemaSpecElementItem>
		{
			/// <summary>
			/// Current member value; it is seeded from the origin node when an existing node is
			/// being edited.
			/// </summary>
			private global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.Ora.Sql.Ast.OraXmlSchemaURLNumeralElement> elementItem;

			/// <summary>
			/// Created on demand by ElementItemBuilder; when it exists, BuildImpl builds from it
			/// instead of from elementItem.
			/// </summary>
			private ChoiceBuilder<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.Ora.Sql.Ast.OraXmlSchemaURLNumeralElement> elementItemBuilder;

			public Builder(OraXMLSchemaSpecElementItem origin = null) : base(origin)
			{
				if (null != origin) {
					elementItem = origin.ElementItem;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.XMLSchemaSpecElementItem;
				}
			}

			public global::Zenletia.Common.AST.ChoiceBuilder<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.Ora.Sql.Ast.OraXmlSchemaURLNumeralElement> ElementItemBuilder
			{
				get
				{
					return elementItemBuilder ?? (elementItemBuilder = CreateChoiceBuilder<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.Ora.Sql.Ast.OraXmlSchemaURLNumeralElement>(elementItem));
				}
			}

			public global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.Ora.Sql.Ast.OraXmlSchemaURLNumeralElement> ElementItem
			{
				get
				{
					return elementItem;
				}
				set
				{
					// A null value is refused only for a new node; with an origin, a value whose
					// Kind is 0 later makes Copy keep the origin's member.
					if (null == Origin && null == value.Value) {
						throw new global::System.ArgumentNullException("value", "ElementItem value can't be null.");
					}

					elementItem = value;
					SetModified();
					// Drops any pending choice builder so that BuildImpl uses the value just set.
					elementItemBuilder = null;
				}
			}

			protected override OraXMLSchemaSpecElementItem BuildImpl()
			{
				// With an origin the result is a tracked copy of it; otherwise a new node is
				// emitted.
				if (null != Origin) {
					global::Miberia.Ora.Sql.Ast.OraXMLSchemaSpecElementItem origin = Origin;
					global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.Ora.Sql.Ast.OraXmlSchemaURLNumeralElement> node;
					if (null != elementItemBuilder) {
						// The built choice is written back to elementItem so later reads of
						// ElementItem and later builds see it.
						node = (elementItem = elementItemBuilder.Build());
					} else {
						node = elementItem;
					}

					return origin.Copy(node, CopyTrackerToken);
				}

				try {
					OraEmit instance = OraEmit.Instance;
					global::Zenletia.Common.AST.Choice<global::Miberia.AnsiSql.AST.SqlName, global::Miberia.Ora.Sql.Ast.OraXmlSchemaURLNumeralElement> node2;
					if (null != elementItemBuilder) {
						node2 = (elementItem = elementItemBuilder.Build());
					} else {
						node2 = elementItem;
					}

					return instance.XMLSchemaSpecElementItem(node2);
				} catch (global::System.ArgumentNullException parameterException) {
					// Turns an ArgumentNullException raised while emitting into the builder's
					// missing-member exception.
					throw GetMissingMemberException(parameterException);
				}
			}
		}
	}
}
