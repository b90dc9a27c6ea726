/*
 * Models one FEIEItem entry as an AST node holding a list of DtsxFeiei children, read from and
 * written back to XML. ReadFrom turns each FEIEItem child of the given element into a DtsxFeiei
 * and hands the array to DtsxEmit.Instance.FeieiItems. WriteTo wraps every child's own output in a
 * FEIEItems element. The checking constructors reject a null sequence before chaining to protected
 * ones that only store it, while the Serializer restores nodes through the unchecked filler
 * constructor. Builder gathers edits and produces a node either by copying its Origin or by
 * emitting a new one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Xml;
using System.Collections.Immutable;
using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Dtsx.AST {
/// <summary>
///   Description of DtsxFeieiItems
/// </summary>

public class DtsxFeieiItems : DtsxBaseForEachEnumeratorObjectDataElement {
	public readonly Sequence<DtsxFeiei> FeieiItems;
	public const string NodeName = "FeieiItems";

	private static NodeFactory factory;
	private const long uniqueKey = 639276723910209985L;
	public static DtsxFeieiItems ReadFrom (XElement element) {
		// Only direct FEIEItem children are taken and other child elements are ignored; an element
		// with none yields an empty array, not null.
		var feieiItems = element.Elements("FEIEItem").Select(DtsxFeiei.ReadFrom).ToArray();
		return DtsxEmit.Instance.FeieiItems(feieiItems.ToArray());
	}
	public override void WriteTo(XmlWriter writer) {
		writer.WriteStartElement("FEIEItems");

		  // Each child writes its own FEIEItem element inside this wrapper, in the order of the
		  // sequence.
		  foreach (var item in FeieiItems) item.WriteTo(writer);

		writer.WriteEndElement();
	}

	/// <summary>
	/// MemberValidation either throws or returns true, so the ternary always passes the original
	/// sequence on; the trailing 0 only selects the storing overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal DtsxFeieiItems(Zenletia.Common.AST.Sequence<DtsxFeiei> feieiItems) : this ((MemberValidation(feieiItems) ? feieiItems : null), 0) {
	}

	/// <summary>
	/// A null sequence raises ArgumentNullException naming FeieiItems; BuildImpl catches this
	/// exception and turns it into a missing-member error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	static bool MemberValidation(Zenletia.Common.AST.Sequence<DtsxFeiei> feieiItems) {
		string memberName = (null == feieiItems)? nameof(FeieiItems) : null;
		if (null != memberName)
		  throw new System.ArgumentNullException(memberName, "DtsxFeieiItems must not contain null members.");

		return true;
	}

	/// <summary>
	/// Stores the sequence without any check; the Serializer's CreateObject comes through here, so
	/// deserialized nodes skip the null test.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected DtsxFeieiItems(Zenletia.Common.AST.Sequence<DtsxFeiei> feieiItems, int __filler) : base(0) {
		this.FeieiItems = feieiItems;
	}

	/// <summary>
	/// Same null check as the first constructor, but it also records the source location and marks
	/// the node as not being an error.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal DtsxFeieiItems(Zenletia.Common.AST.Sequence<DtsxFeiei> feieiItems, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(feieiItems) ? feieiItems : null) {
	}

	[ExcludeFromCodeCoverage]
	protected DtsxFeieiItems(ref LocationInfo locationInfo, Zenletia.Common.AST.Sequence<DtsxFeiei> feieiItems) : base(ref locationInfo, false) {
		this.FeieiItems = feieiItems;
	}

	/// <summary>
	/// This constructor and the ones after it never set FeieiItems, leaving it null; NodeFactory
	/// uses the location and text forms for error nodes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected DtsxFeieiItems(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
	}

	[ExcludeFromCodeCoverage]
	protected internal DtsxFeieiItems(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
	}

	[ExcludeFromCodeCoverage]
	protected internal DtsxFeieiItems(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
	}

	[ExcludeFromCodeCoverage]
	protected DtsxFeieiItems(Zenletia.Common.AST.PlainAtom node) : base(node) {
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return DtsxConstants.FeieiItems; } }

	/// <summary>
	/// Slot 0 is the only child, which matches SlotCount of 1; any other index throws
	/// ArgumentException.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
		switch (index) {
			case 0: return this.FeieiItems.Fill(ref slot);
		}
		throw new System.ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 1; } }

	/// <summary>
	/// Built on first access and reused on every later access.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Zenletia.Common.AST.Factory<DtsxFeieiItems, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Zenletia.Common.AST.Factory<DtsxFeieiItems, Builder> {
		protected override DtsxFeieiItems CreateErrorNode(ref LocationInfo location) {
			return new DtsxFeieiItems(ref location);
		}

		protected override DtsxFeieiItems CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
			return new DtsxFeieiItems(text);
		}

		public override Builder CreateBuilder (DtsxFeieiItems node) {
			return new Builder (node);
		}
	}

	/// <summary>
	/// Key tags this node type in serialized data, and CreateObject reads back exactly the single
	/// sequence that WriteChildren wrote.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<DtsxFeieiItems> {
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(DtsxFeieiItems node, SerializerContext ctx) {
			node.FeieiItems.Serialize(ctx);
		}
		protected override DtsxFeieiItems CreateObject(SerializerContext ctx) {
			return new DtsxFeieiItems (Zenletia.Common.AST.Sequence<DtsxFeiei>.Read(ctx), 0);
		}
	}
	/// <summary>
	/// A null argument keeps the current sequence, so Copy can never clear it; the new node is
	/// registered through TrackCopy with the given token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public DtsxFeieiItems Copy(Zenletia.Common.AST.Sequence<DtsxFeiei> feieiItems = default, 
								Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default) {
		var node = DtsxEmit.Instance.CreateFeieiItems(feieiItems?? this.FeieiItems);
		TrackCopy(node, trackerTokenSource);
		return node;
	}

	/// <summary>
	/// The replacer context is applied to the child sequence, and the node is recreated from the
	/// result.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace (ReplacerContext ctx) {
		return DtsxEmit.Instance.CreateFeieiItems(ctx.Apply(FeieiItems));
	}

	[ExcludeFromCodeCoverage]
	public class Builder : Zenletia.Common.AST.CompoundBuilder<DtsxFeieiItems> {
		Zenletia.Common.AST.Sequence<DtsxFeiei> feieiItems;
		Zenletia.Common.AST.SequenceBuilder<DtsxFeiei> feieiItemsBuilder;

		public Builder(DtsxFeieiItems origin = null) : base(origin) {
			if (null != origin) {
				this.feieiItems = origin.FeieiItems;
			}
		}
		public override int TypeId { get { return DtsxConstants.FeieiItems; } }

		public Zenletia.Common.AST.SequenceBuilder<DtsxFeiei> FeieiItemsBuilder {
			get {
				// Created lazily from the current sequence; once it exists, BuildImpl uses its
				// result in place of the plain field.
				return feieiItemsBuilder ?? (feieiItemsBuilder = CreateSequenceBuilder(feieiItems));
			}
		}
		public Zenletia.Common.AST.Sequence<DtsxFeiei> FeieiItems {
			get { return this.feieiItems; }
			// Resetting the sequence builder discards its earlier edits, so the value just
			// assigned is what gets built.
			set { this.feieiItems = value; SetModified(); feieiItemsBuilder = null; }
		}

		/// <summary>
		/// With an Origin set, the result is a copy of that Origin. For example, if nothing was
		/// set, Copy receives null and keeps the Origin's own sequence. Without an Origin, a new
		/// node is emitted, and any ArgumentNullException is rethrown as a missing-member
		/// exception.
		/// </summary>
		protected override DtsxFeieiItems BuildImpl() {
			if (null != Origin)
			  return Origin.Copy(feieiItemsBuilder?.Build() ?? this.feieiItems, CopyTrackerToken);

			try {
				return DtsxEmit.Instance.FeieiItems(feieiItemsBuilder?.Build() ?? this.feieiItems);
			} catch (System.ArgumentNullException missingMember) {
				throw GetMissingMemberException(missingMember);
			}
		}
	}
}


}

namespace Snowflake.SnowConvert.Dtsx.AST {
	// Suppress warnings about methods or properties that hide others.
	#pragma warning disable 0108
	#pragma warning disable 0114

}
