/*
 * Models a FEIEItem element as an AST node holding a list of DtsxFeieiItemValue children. ReadFrom
 * maps each FEIEItemValue child through DtsxFeieiItemValue.ReadFrom and passes the array to
 * DtsxEmit.Instance.Feiei. WriteTo puts the children's output back inside a FEIEItem element,
 * which is the element name that DtsxFeieiItems looks for when it reads. Checking constructors
 * throw on a null sequence before chaining to storing ones, and the Serializer restores nodes
 * without that check. The nested Builder either copies an Origin with the edited sequence or emits
 * a fresh node.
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
///   Description of DtsxFeiei
/// </summary>

public class DtsxFeiei : DtsxCompound {
	/// <summary>
	/// Null only on nodes made by the error constructors or by the unchecked storing constructor.
	/// </summary>
	public readonly Sequence<DtsxFeieiItemValue> FeieiItemValues;
	public const string NodeName = "Feiei";

	private static NodeFactory factory;
	private const long uniqueKey = 639276723910208440L;
	public static DtsxFeiei ReadFrom (XElement element) {
		// Only direct FEIEItemValue children count and other children are skipped; with no
		// matches, an empty array is passed on.
		var feieiItemValues = element.Elements("FEIEItemValue").Select(DtsxFeieiItemValue.ReadFrom).ToArray();
		return DtsxEmit.Instance.Feiei(feieiItemValues);
	}
	public override void WriteTo(XmlWriter writer) {
		writer.WriteStartElement("FEIEItem");

		  // Each value writes its own element nested inside FEIEItem, in the order of the
		  // sequence.
		  foreach (var item in FeieiItemValues) item.WriteTo(writer);

		writer.WriteEndElement();
	}

	/// <summary>
	/// The ternary always yields the original sequence, because MemberValidation throws instead of
	/// returning false; the 0 argument picks the storing overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal DtsxFeiei(Zenletia.Common.AST.Sequence<DtsxFeieiItemValue> feieiItemValues) : this ((MemberValidation(feieiItemValues) ? feieiItemValues : null), 0) {
	}

	/// <summary>
	/// Throws ArgumentNullException with FeieiItemValues as the parameter name when the sequence is
	/// null, and otherwise returns true.
	/// </summary>
	[ExcludeFromCodeCoverage]
	static bool MemberValidation(Zenletia.Common.AST.Sequence<DtsxFeieiItemValue> feieiItemValues) {
		string memberName = (null == feieiItemValues)? nameof(FeieiItemValues) : null;
		if (null != memberName)
		  throw new System.ArgumentNullException(memberName, "DtsxFeiei must not contain null members.");

		return true;
	}

	/// <summary>
	/// Does not validate; Serializer.CreateObject uses this constructor, so a deserialized null
	/// sequence would be accepted.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected DtsxFeiei(Zenletia.Common.AST.Sequence<DtsxFeieiItemValue> feieiItemValues, int __filler) : base(0) {
		this.FeieiItemValues = feieiItemValues;
	}

	/// <summary>
	/// Validates as the first constructor does, then records the location and passes false for the
	/// error flag.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal DtsxFeiei(Zenletia.Common.AST.Sequence<DtsxFeieiItemValue> feieiItemValues, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(feieiItemValues) ? feieiItemValues : null) {
	}

	[ExcludeFromCodeCoverage]
	protected DtsxFeiei(ref LocationInfo locationInfo, Zenletia.Common.AST.Sequence<DtsxFeieiItemValue> feieiItemValues) : base(ref locationInfo, false) {
		this.FeieiItemValues = feieiItemValues;
	}

	/// <summary>
	/// The remaining constructors leave FeieiItemValues unset; NodeFactory's CreateErrorNode builds
	/// error nodes through the location form and the raw-text form.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected DtsxFeiei(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
	}

	[ExcludeFromCodeCoverage]
	protected internal DtsxFeiei(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
	}

	[ExcludeFromCodeCoverage]
	protected internal DtsxFeiei(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
	}

	[ExcludeFromCodeCoverage]
	protected DtsxFeiei(Zenletia.Common.AST.PlainAtom node) : base(node) {
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return DtsxConstants.Feiei; } }

	/// <summary>
	/// Exposes FeieiItemValues as slot 0, the only slot, in line with SlotCount; any other index
	/// raises ArgumentException.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
		switch (index) {
			case 0: return this.FeieiItemValues.Fill(ref slot);
		}
		throw new System.ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 1; } }

	/// <summary>
	/// The NodeFactory is made on the first read and kept for later reads.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Zenletia.Common.AST.Factory<DtsxFeiei, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Zenletia.Common.AST.Factory<DtsxFeiei, Builder> {
		protected override DtsxFeiei CreateErrorNode(ref LocationInfo location) {
			return new DtsxFeiei(ref location);
		}

		protected override DtsxFeiei CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
			return new DtsxFeiei(text);
		}

		public override Builder CreateBuilder (DtsxFeiei node) {
			return new Builder (node);
		}
	}

	/// <summary>
	/// Exported as an ISerializerDelegate; WriteChildren writes the one sequence and CreateObject
	/// reads it back in the same order.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<DtsxFeiei> {
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(DtsxFeiei node, SerializerContext ctx) {
			node.FeieiItemValues.Serialize(ctx);
		}
		protected override DtsxFeiei CreateObject(SerializerContext ctx) {
			return new DtsxFeiei (Zenletia.Common.AST.Sequence<DtsxFeieiItemValue>.Read(ctx), 0);
		}
	}
	/// <summary>
	/// Passing null for feieiItemValues keeps this node's sequence. For example, Copy() with no
	/// arguments yields a node with the same values, linked through TrackCopy.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public DtsxFeiei Copy(Zenletia.Common.AST.Sequence<DtsxFeieiItemValue> feieiItemValues = default, 
								Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default) {
		var node = DtsxEmit.Instance.CreateFeiei(feieiItemValues?? this.FeieiItemValues);
		TrackCopy(node, trackerTokenSource);
		return node;
	}

	/// <summary>
	/// Creates a new node from the sequence after the replacer context has been applied to it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace (ReplacerContext ctx) {
		return DtsxEmit.Instance.CreateFeiei(ctx.Apply(FeieiItemValues));
	}

	[ExcludeFromCodeCoverage]
	public class Builder : Zenletia.Common.AST.CompoundBuilder<DtsxFeiei> {
		Zenletia.Common.AST.Sequence<DtsxFeieiItemValue> feieiItemValues;
		Zenletia.Common.AST.SequenceBuilder<DtsxFeieiItemValue> feieiItemValuesBuilder;

		public Builder(DtsxFeiei origin = null) : base(origin) {
			if (null != origin) {
				this.feieiItemValues = origin.FeieiItemValues;
			}
		}
		public override int TypeId { get { return DtsxConstants.Feiei; } }

		/// <summary>
		/// Lazily wraps the current field; after first use, the built result from this builder
		/// overrides the field in BuildImpl.
		/// </summary>
		public Zenletia.Common.AST.SequenceBuilder<DtsxFeieiItemValue> FeieiItemValuesBuilder {
			get {
				return feieiItemValuesBuilder ?? (feieiItemValuesBuilder = CreateSequenceBuilder(feieiItemValues));
			}
		}
		public Zenletia.Common.AST.Sequence<DtsxFeieiItemValue> FeieiItemValues {
			get { return this.feieiItemValues; }
			// Nulling the sequence builder means earlier builder edits are dropped in favour of
			// the newly assigned sequence.
			set { this.feieiItemValues = value; SetModified(); feieiItemValuesBuilder = null; }
		}

		/// <summary>
		/// An existing Origin is copied with the chosen sequence and the tracker token; if Origin
		/// is null, Feiei is emitted, and an ArgumentNullException becomes a missing-member
		/// exception.
		/// </summary>
		protected override DtsxFeiei BuildImpl() {
			if (null != Origin)
			  return Origin.Copy(feieiItemValuesBuilder?.Build() ?? this.feieiItemValues, CopyTrackerToken);

			try {
				return DtsxEmit.Instance.Feiei(feieiItemValuesBuilder?.Build() ?? this.feieiItemValues);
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
