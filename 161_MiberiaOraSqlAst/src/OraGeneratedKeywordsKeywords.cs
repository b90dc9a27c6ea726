/*
 * Thirteen keyword node classes share one layout. Each stores a value of its own kind type, cast
 * to Keyword, in the OraKeyword base and reports a fixed OraConstants AST type and a per-type node
 * index. A node is built in one of three ways: the constructor taking EmitMetadata, the
 * constructor taking source text and AtomMetadata, or an implicit conversion from the kind that
 * goes through the shared OraEmit.Instance factory. For deserialization, a nested Serializer
 * exported through MEF as ISerializerDelegate creates an instance with the parameterless
 * constructor and identifies the type by a long key. Static initializers run in textual order, so
 * each type reads OraLanguageServices.InitToken before it calls Atom.GetNodeIndex.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Keyword node for CreateTypeOptionsKeywords kinds. Every class below repeats this layout
	/// member for member, so a change to the pattern here usually has to be made in each of them
	/// too.
	/// </summary>
	public class OraCreateTypeOptionKeywords : OraKeyword, IUnfixedAtom
	{
		/// <summary>
		/// Reading OraLanguageServices.InitToken runs that class's static setup if it has not run
		/// yet. This happens before nodeIndex is assigned on the next line, because static field
		/// initializers execute in declaration order. No member of this class reads the field
		/// afterwards.
		/// </summary>
		static Nil InitToken = OraLanguageServices.InitToken;
		/// <summary>
		/// Fetched once, when the type is initialized, and returned unchanged by NodeIndex, so
		/// every instance of this class reports the same index.
		/// </summary>
		static int nodeIndex = Atom.GetNodeIndex();
		/// <summary>
		/// Reported by Serializer.Key to identify this type to serialization. It differs from every
		/// other key in this file.
		/// </summary>
		const long uniqueKey = 639276723781011929L;
		/// <summary>
		/// Private, yet reachable from the nested Serializer, because a nested type may use its
		/// container's private members. It passes nothing on, so OraKeyword's parameterless
		/// constructor does the base setup.
		/// </summary>
		OraCreateTypeOptionKeywords() { }
		/// <summary>
		/// Emit path: the kind is cast to Keyword so that the shared OraKeyword base can take the
		/// kinds of every class here through one parameter type.
		/// </summary>
		internal OraCreateTypeOptionKeywords(CreateTypeOptionsKeywords kind, ref EmitMetadata md): base((Keyword) kind, ref md) { }
		/// <summary>
		/// Source-text path: the text is handed to the base together with the cast kind and the
		/// AtomMetadata.
		/// </summary>
		internal OraCreateTypeOptionKeywords(string text, CreateTypeOptionsKeywords kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }
		/// <summary>
		/// Lets a bare CreateTypeOptionsKeywords value stand where this node is expected. It builds
		/// the node through OraEmit.Instance and passes default(Comments), so the conversion itself
		/// adds no comments.
		/// </summary>
		public static implicit operator OraCreateTypeOptionKeywords(CreateTypeOptionsKeywords kind) { return OraEmit.Instance.CreateTypeOptionKeywords(kind, default(Comments)); }
		[ExcludeFromCodeCoverage] protected override int AstType => OraConstants.CreateTypeOptionKeywords;
		[ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

		/// <summary>
		/// The Export attribute offers this nested class to MEF composition under the
		/// ISerializerDelegate contract. Nothing shown here refers to it directly.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraCreateTypeOptionKeywords>
		{
			/// <summary>
			/// Ignores ctx and uses the parameterless constructor, so this method sets no kind or
			/// text itself.
			/// </summary>
			protected override OraCreateTypeOptionKeywords CreateObject(SerializerContext ctx) { return new OraCreateTypeOptionKeywords(); }
			/// <summary>
			/// Returns the outer class's constant, so the key is the same for every instance of
			/// this serializer.
			/// </summary>
			public override long Key => OraCreateTypeOptionKeywords.uniqueKey;
		}
	}

	/// <summary>
	/// Keyword node for OraCriticalHighLowMediumNone kinds. Unlike the kind types of the other
	/// classes here, this kind type carries the Ora prefix itself.
	/// </summary>
	public class OraCriticalHighLowMediumNoneKeyword : OraKeyword, IUnfixedAtom
	{
		static Nil InitToken = OraLanguageServices.InitToken;
		static int nodeIndex = Atom.GetNodeIndex();
		const long uniqueKey = 639276723781012066L;
		/// <summary>
		/// Protected rather than private, so derived classes can also create an instance without a
		/// kind. The nested Serializer uses it the same way as elsewhere.
		/// </summary>
		protected OraCriticalHighLowMediumNoneKeyword() { }
		internal OraCriticalHighLowMediumNoneKeyword(OraCriticalHighLowMediumNone kind, ref EmitMetadata md): base((Keyword) kind, ref md) { }
		internal OraCriticalHighLowMediumNoneKeyword(string text, OraCriticalHighLowMediumNone kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }
		/// <summary>
		/// Like every implicit conversion in this file, it passes default(Comments), so the
		/// resulting node gets no comments from this conversion.
		/// </summary>
		public static implicit operator OraCriticalHighLowMediumNoneKeyword(OraCriticalHighLowMediumNone kind) { return OraEmit.Instance.CriticalHighLowMediumNoneKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage] protected override int AstType => OraConstants.CriticalHighLowMediumNoneKeyword;
		[ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraCriticalHighLowMediumNoneKeyword>
		{
			protected override OraCriticalHighLowMediumNoneKeyword CreateObject(SerializerContext ctx) { return new OraCriticalHighLowMediumNoneKeyword(); }
			public override long Key => OraCriticalHighLowMediumNoneKeyword.uniqueKey;
		}
	}

	/// <summary>
	/// Keyword node for CurrentUserDefiner kinds, following the same layout as the classes above.
	/// </summary>
	public class OraCurrentUserDefinerKeyword : OraKeyword, IUnfixedAtom
	{
		static Nil InitToken = OraLanguageServices.InitToken;
		static int nodeIndex = Atom.GetNodeIndex();
		const long uniqueKey = 639276723781012178L;
		/// <summary>
		/// Private: only this class and its nested Serializer can create an instance without a
		/// kind.
		/// </summary>
		OraCurrentUserDefinerKeyword() { }
		internal OraCurrentUserDefinerKeyword(CurrentUserDefiner kind, ref EmitMetadata md): base((Keyword) kind, ref md) { }
		internal OraCurrentUserDefinerKeyword(string text, CurrentUserDefiner kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }
		public static implicit operator OraCurrentUserDefinerKeyword(CurrentUserDefiner kind) { return OraEmit.Instance.CurrentUserDefinerKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage] protected override int AstType => OraConstants.CurrentUserDefinerKeyword;
		[ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraCurrentUserDefinerKeyword>
		{
			protected override OraCurrentUserDefinerKeyword CreateObject(SerializerContext ctx) { return new OraCurrentUserDefinerKeyword(); }
			public override long Key => OraCurrentUserDefinerKeyword.uniqueKey;
		}
	}

	/// <summary>
	/// Keyword node for CurrValNextVal kinds. The class name writes Currval with a lower-case v,
	/// unlike the kind type.
	/// </summary>
	public class OraCurrvalNextValKeyword : OraKeyword, IUnfixedAtom
	{
		static Nil InitToken = OraLanguageServices.InitToken;
		static int nodeIndex = Atom.GetNodeIndex();
		const long uniqueKey = 639276723781012329L;
		/// <summary>
		/// Protected, so subclasses as well as the nested Serializer can use this kind-less
		/// constructor.
		/// </summary>
		protected OraCurrvalNextValKeyword() { }
		internal OraCurrvalNextValKeyword(CurrValNextVal kind, ref EmitMetadata md): base((Keyword) kind, ref md) { }
		internal OraCurrvalNextValKeyword(string text, CurrValNextVal kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }
		/// <summary>
		/// Calls OraEmit.Instance.CurrvalNextValKeyword, the factory method named after this class
		/// rather than after the kind type.
		/// </summary>
		public static implicit operator OraCurrvalNextValKeyword(CurrValNextVal kind) { return OraEmit.Instance.CurrvalNextValKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage] protected override int AstType => OraConstants.CurrvalNextValKeyword;
		[ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraCurrvalNextValKeyword>
		{
			protected override OraCurrvalNextValKeyword CreateObject(SerializerContext ctx) { return new OraCurrvalNextValKeyword(); }
			public override long Key => OraCurrvalNextValKeyword.uniqueKey;
		}
	}

	/// <summary>
	/// Keyword node for DatabaseEvents kinds. The class name is singular while the kind type is
	/// plural.
	/// </summary>
	public class OraDatabaseEventKeyword : OraKeyword, IUnfixedAtom
	{
		/// <summary>
		/// As in each class here, this initializer comes before nodeIndex, so OraLanguageServices
		/// is touched before Atom.GetNodeIndex runs.
		/// </summary>
		static Nil InitToken = OraLanguageServices.InitToken;
		static int nodeIndex = Atom.GetNodeIndex();
		const long uniqueKey = 639276723781012495L;
		/// <summary>
		/// Protected kind-less constructor, open to derived classes as well as the Serializer.
		/// </summary>
		protected OraDatabaseEventKeyword() { }
		internal OraDatabaseEventKeyword(DatabaseEvents kind, ref EmitMetadata md): base((Keyword) kind, ref md) { }
		internal OraDatabaseEventKeyword(string text, DatabaseEvents kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }
		public static implicit operator OraDatabaseEventKeyword(DatabaseEvents kind) { return OraEmit.Instance.DatabaseEventKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage] protected override int AstType => OraConstants.DatabaseEventKeyword;
		[ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraDatabaseEventKeyword>
		{
			protected override OraDatabaseEventKeyword CreateObject(SerializerContext ctx) { return new OraDatabaseEventKeyword(); }
			public override long Key => OraDatabaseEventKeyword.uniqueKey;
		}
	}

	/// <summary>
	/// Keyword node for DataNoneMetadata kinds.
	/// </summary>
	public class OraDataNoneMetadataKeyword : OraKeyword, IUnfixedAtom
	{
		static Nil InitToken = OraLanguageServices.InitToken;
		static int nodeIndex = Atom.GetNodeIndex();
		const long uniqueKey = 639276723781012633L;
		/// <summary>
		/// Private; the nested Serializer below is the only other caller it allows.
		/// </summary>
		OraDataNoneMetadataKeyword() { }
		internal OraDataNoneMetadataKeyword(DataNoneMetadata kind, ref EmitMetadata md): base((Keyword) kind, ref md) { }
		internal OraDataNoneMetadataKeyword(string text, DataNoneMetadata kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }
		public static implicit operator OraDataNoneMetadataKeyword(DataNoneMetadata kind) { return OraEmit.Instance.DataNoneMetadataKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage] protected override int AstType => OraConstants.DataNoneMetadataKeyword;
		[ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraDataNoneMetadataKeyword>
		{
			/// <summary>
			/// Creates the empty node without reading ctx, as every serializer in this file does.
			/// </summary>
			protected override OraDataNoneMetadataKeyword CreateObject(SerializerContext ctx) { return new OraDataNoneMetadataKeyword(); }
			public override long Key => OraDataNoneMetadataKeyword.uniqueKey;
		}
	}

	/// <summary>
	/// Keyword node for DatapumpAccessParameters kinds. The class name is singular while the kind
	/// type is plural.
	/// </summary>
	public class OraDatapumpAccessParameterKeyword : OraKeyword, IUnfixedAtom
	{
		static Nil InitToken = OraLanguageServices.InitToken;
		/// <summary>
		/// One value per type, shared by all instances through NodeIndex.
		/// </summary>
		static int nodeIndex = Atom.GetNodeIndex();
		const long uniqueKey = 639276723781012764L;
		OraDatapumpAccessParameterKeyword() { }
		internal OraDatapumpAccessParameterKeyword(DatapumpAccessParameters kind, ref EmitMetadata md): base((Keyword) kind, ref md) { }
		internal OraDatapumpAccessParameterKeyword(string text, DatapumpAccessParameters kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }
		public static implicit operator OraDatapumpAccessParameterKeyword(DatapumpAccessParameters kind) { return OraEmit.Instance.DatapumpAccessParameterKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage] protected override int AstType => OraConstants.DatapumpAccessParameterKeyword;
		[ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraDatapumpAccessParameterKeyword>
		{
			protected override OraDatapumpAccessParameterKeyword CreateObject(SerializerContext ctx) { return new OraDatapumpAccessParameterKeyword(); }
			public override long Key => OraDatapumpAccessParameterKeyword.uniqueKey;
		}
	}

	/// <summary>
	/// Keyword node for DateTimestamp kinds.
	/// </summary>
	public class OraDateTimestampKeyword : OraKeyword, IUnfixedAtom
	{
		static Nil InitToken = OraLanguageServices.InitToken;
		static int nodeIndex = Atom.GetNodeIndex();
		const long uniqueKey = 639276723781012893L;
		OraDateTimestampKeyword() { }
		internal OraDateTimestampKeyword(DateTimestamp kind, ref EmitMetadata md): base((Keyword) kind, ref md) { }
		internal OraDateTimestampKeyword(string text, DateTimestamp kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }
		/// <summary>
		/// Converts a DateTimestamp through the OraEmit factory with no comments attached.
		/// </summary>
		public static implicit operator OraDateTimestampKeyword(DateTimestamp kind) { return OraEmit.Instance.DateTimestampKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage] protected override int AstType => OraConstants.DateTimestampKeyword;
		[ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraDateTimestampKeyword>
		{
			protected override OraDateTimestampKeyword CreateObject(SerializerContext ctx) { return new OraDateTimestampKeyword(); }
			public override long Key => OraDateTimestampKeyword.uniqueKey;
		}
	}

	/// <summary>
	/// Keyword node for DaysMonthsYears kinds.
	/// </summary>
	public class OraDaysMonthsYearsKeyword : OraKeyword, IUnfixedAtom
	{
		static Nil InitToken = OraLanguageServices.InitToken;
		static int nodeIndex = Atom.GetNodeIndex();
		/// <summary>
		/// Distinct from the other keys in this file, like each key here, so the serializer can
		/// tell this type apart.
		/// </summary>
		const long uniqueKey = 639276723781013023L;
		OraDaysMonthsYearsKeyword() { }
		internal OraDaysMonthsYearsKeyword(DaysMonthsYears kind, ref EmitMetadata md): base((Keyword) kind, ref md) { }
		internal OraDaysMonthsYearsKeyword(string text, DaysMonthsYears kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }
		public static implicit operator OraDaysMonthsYearsKeyword(DaysMonthsYears kind) { return OraEmit.Instance.DaysMonthsYearsKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage] protected override int AstType => OraConstants.DaysMonthsYearsKeyword;
		[ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraDaysMonthsYearsKeyword>
		{
			protected override OraDaysMonthsYearsKeyword CreateObject(SerializerContext ctx) { return new OraDaysMonthsYearsKeyword(); }
			public override long Key => OraDaysMonthsYearsKeyword.uniqueKey;
		}
	}

	/// <summary>
	/// Keyword node for DdlEvents kinds. The class name is singular while the kind type is plural.
	/// </summary>
	public class OraDdlEventKeyword : OraKeyword, IUnfixedAtom
	{
		static Nil InitToken = OraLanguageServices.InitToken;
		static int nodeIndex = Atom.GetNodeIndex();
		const long uniqueKey = 639276723781013150L;
		/// <summary>
		/// Protected, so derived classes may build a kind-less instance too.
		/// </summary>
		protected OraDdlEventKeyword() { }
		internal OraDdlEventKeyword(DdlEvents kind, ref EmitMetadata md): base((Keyword) kind, ref md) { }
		internal OraDdlEventKeyword(string text, DdlEvents kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }
		public static implicit operator OraDdlEventKeyword(DdlEvents kind) { return OraEmit.Instance.DdlEventKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage] protected override int AstType => OraConstants.DdlEventKeyword;
		[ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraDdlEventKeyword>
		{
			protected override OraDdlEventKeyword CreateObject(SerializerContext ctx) { return new OraDdlEventKeyword(); }
			public override long Key => OraDdlEventKeyword.uniqueKey;
		}
	}

	/// <summary>
	/// Keyword node for DeduplicateOrKeepDuplicates kinds.
	/// </summary>
	public class OraDeduplicateOrKeepDuplicatesKeyword : OraKeyword, IUnfixedAtom
	{
		static Nil InitToken = OraLanguageServices.InitToken;
		static int nodeIndex = Atom.GetNodeIndex();
		const long uniqueKey = 639276723781013265L;
		/// <summary>
		/// Protected kind-less constructor, used by the nested Serializer and open to subclasses.
		/// </summary>
		protected OraDeduplicateOrKeepDuplicatesKeyword() { }
		internal OraDeduplicateOrKeepDuplicatesKeyword(DeduplicateOrKeepDuplicates kind, ref EmitMetadata md): base((Keyword) kind, ref md) { }
		internal OraDeduplicateOrKeepDuplicatesKeyword(string text, DeduplicateOrKeepDuplicates kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }
		public static implicit operator OraDeduplicateOrKeepDuplicatesKeyword(DeduplicateOrKeepDuplicates kind) { return OraEmit.Instance.DeduplicateOrKeepDuplicatesKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage] protected override int AstType => OraConstants.DeduplicateOrKeepDuplicatesKeyword;
		[ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

		/// <summary>
		/// Exported under the ISerializerDelegate contract so that MEF composition can find this
		/// serializer.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraDeduplicateOrKeepDuplicatesKeyword>
		{
			protected override OraDeduplicateOrKeepDuplicatesKeyword CreateObject(SerializerContext ctx) { return new OraDeduplicateOrKeepDuplicatesKeyword(); }
			public override long Key => OraDeduplicateOrKeepDuplicatesKeyword.uniqueKey;
		}
	}

	/// <summary>
	/// Keyword node for DegreeOrInstances kinds.
	/// </summary>
	public class OraDegreeOrInstancesKeyword : OraKeyword, IUnfixedAtom
	{
		static Nil InitToken = OraLanguageServices.InitToken;
		static int nodeIndex = Atom.GetNodeIndex();
		const long uniqueKey = 639276723781013383L;
		/// <summary>
		/// Protected, unlike the private parameterless constructors of several other classes here.
		/// </summary>
		protected OraDegreeOrInstancesKeyword() { }
		internal OraDegreeOrInstancesKeyword(DegreeOrInstances kind, ref EmitMetadata md): base((Keyword) kind, ref md) { }
		internal OraDegreeOrInstancesKeyword(string text, DegreeOrInstances kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }
		public static implicit operator OraDegreeOrInstancesKeyword(DegreeOrInstances kind) { return OraEmit.Instance.DegreeOrInstancesKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage] protected override int AstType => OraConstants.DegreeOrInstancesKeyword;
		[ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraDegreeOrInstancesKeyword>
		{
			/// <summary>
			/// Returns a fresh, kind-less node built with the protected constructor, without
			/// reading ctx.
			/// </summary>
			protected override OraDegreeOrInstancesKeyword CreateObject(SerializerContext ctx) { return new OraDegreeOrInstancesKeyword(); }
			public override long Key => OraDegreeOrInstancesKeyword.uniqueKey;
		}
	}

	/// <summary>
	/// Keyword node for DeleteDisableEnableAll kinds, the last class in this layout.
	/// </summary>
	public class OraDeleteDisableEnableAllKeyword : OraKeyword, IUnfixedAtom
	{
		static Nil InitToken = OraLanguageServices.InitToken;
		static int nodeIndex = Atom.GetNodeIndex();
		const long uniqueKey = 639276723781013532L;
		/// <summary>
		/// Private, so outside this class only its nested Serializer can create an instance without
		/// a kind.
		/// </summary>
		OraDeleteDisableEnableAllKeyword() { }
		internal OraDeleteDisableEnableAllKeyword(DeleteDisableEnableAll kind, ref EmitMetadata md): base((Keyword) kind, ref md) { }
		internal OraDeleteDisableEnableAllKeyword(string text, DeleteDisableEnableAll kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md) { }
		public static implicit operator OraDeleteDisableEnableAllKeyword(DeleteDisableEnableAll kind) { return OraEmit.Instance.DeleteDisableEnableAllKeyword(kind, default(Comments)); }
		[ExcludeFromCodeCoverage] protected override int AstType => OraConstants.DeleteDisableEnableAllKeyword;
		[ExcludeFromCodeCoverage] protected override int NodeIndex => nodeIndex;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraDeleteDisableEnableAllKeyword>
		{
			protected override OraDeleteDisableEnableAllKeyword CreateObject(SerializerContext ctx) { return new OraDeleteDisableEnableAllKeyword(); }
			/// <summary>
			/// Exposes this type's uniqueKey, which differs from every other key in the file.
			/// </summary>
			public override long Key => OraDeleteDisableEnableAllKeyword.uniqueKey;
		}
	}

}
