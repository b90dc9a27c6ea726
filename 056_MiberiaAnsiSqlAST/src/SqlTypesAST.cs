/*
 * Defines AST node types for SQL keywords. Seven sealed-pattern keyword atoms each wrap a value of
 * their own kind enum. Each is built either from emit metadata or from source text with atom
 * metadata, and each gets an implicit conversion from its enum through SqlEmit.Instance. Each atom
 * also exposes a nested serializer exported for composition discovery and a per-type AST constant
 * and node index. The abstract SqlTimeZoneFieldKeyword and its concrete compound SqlTimeZoneHour
 * wrap a single SqlKeyword child. Callers copy, replace, serialize, enumerate slots and build that
 * child through SqlEmit.Instance.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST {
/// <summary>
/// Keyword atom whose kind comes from RoutineKeywordEnum; the kind is stored in the base as a
/// Keyword value.
/// </summary>
public class SqlRoutineKeyword : SqlKeyword, IUnfixedAtom {
	/// <summary>
	/// Returned by the nested Serializer's Key; every class in this file carries a different
	/// constant here.
	/// </summary>
	private const long uniqueKey = 639276723486648337L;

	/// <summary>
	/// Gives the nested serializer's CreateObject an instance to return before any kind or metadata
	/// is known.
	/// </summary>
	protected SqlRoutineKeyword() { }
	/// <summary>
	/// The enum-to-Keyword cast keeps the numeric value unchanged, so the base sees the routine
	/// kind under the shared Keyword type.
	/// </summary>
	internal SqlRoutineKeyword(RoutineKeywordEnum kind, ref EmitMetadata md) : base((Keyword)kind, ref md) {
	}

	/// <summary>
	/// Variant that also passes an explicit text spelling to the base, paired with atom metadata
	/// instead of emit metadata.
	/// </summary>
	internal SqlRoutineKeyword(string text, RoutineKeywordEnum kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) {
	}

	/// <summary>
	/// The Export attribute lets a System.ComponentModel.Composition container discover this
	/// serializer as an ISerializerDelegate, so no manual registration list is needed.
	/// </summary>
	[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
	protected class Serializer : global::Zenletia.Common.AST.Atom.Serializer<SqlRoutineKeyword> {

		protected override SqlRoutineKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			=> new SqlRoutineKeyword();

		/// <summary>
		/// The key ties serialized data to this type; changing the constant would stop previously
		/// written data from matching this serializer.
		/// </summary>
		public override long Key { get { return uniqueKey; } }
	}
	/// <summary>
	/// Lets a bare RoutineKeywordEnum value be used wherever a SqlRoutineKeyword is expected; the
	/// node comes from the shared emitter rather than a constructor.
	/// </summary>
	public static implicit operator SqlRoutineKeyword(RoutineKeywordEnum kind) => SqlEmit.Instance.RoutineKeyword(kind);
	/// <summary>
	/// Static readonly, so GetNodeIndex runs once when the type is initialized and NodeIndex
	/// returns that cached value afterwards.
	/// </summary>
	private static readonly int nodeIndex = GetNodeIndex();
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType { get { return SqlConstants.RoutineKeyword; } }
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
}
/// <summary>
/// Same pattern as SqlRoutineKeyword; only the kind enum RowRowsKeyword, the emitter method, the
/// SqlConstants entry and the key differ.
/// </summary>
public class SqlRowRowsKeyword : SqlKeyword, IUnfixedAtom {
	private const long uniqueKey = 639276723486648454L;

	protected SqlRowRowsKeyword() { }
	/// <summary>
	/// The RowRowsKeyword value is reinterpreted numerically as Keyword for the base.
	/// </summary>
	internal SqlRowRowsKeyword(RowRowsKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) {
	}

	internal SqlRowRowsKeyword(string text, RowRowsKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) {
	}

	[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
	protected class Serializer : global::Zenletia.Common.AST.Atom.Serializer<SqlRowRowsKeyword> {

		protected override SqlRowRowsKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			=> new SqlRowRowsKeyword();

		public override long Key { get { return uniqueKey; } }
	}
	/// <summary>
	/// Implicit conversion from RowRowsKeyword goes through SqlEmit.Instance.RowRowsKeyword.
	/// </summary>
	public static implicit operator SqlRowRowsKeyword(RowRowsKeyword kind) => SqlEmit.Instance.RowRowsKeyword(kind);
	private static readonly int nodeIndex = GetNodeIndex();
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType { get { return SqlConstants.RowRowsKeyword; } }
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
}
/// <summary>
/// Keyword atom for RowStatementKeyword kinds, following the same constructor, serializer and
/// conversion layout as the atoms above.
/// </summary>
public class SqlRowStatementKeyword : SqlKeyword, IUnfixedAtom {
	private const long uniqueKey = 639276723486648567L;

	protected SqlRowStatementKeyword() { }
	/// <summary>
	/// Emit-side construction; the text-bearing overload below is used when source spelling must be
	/// kept.
	/// </summary>
	internal SqlRowStatementKeyword(RowStatementKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) {
	}

	internal SqlRowStatementKeyword(string text, RowStatementKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) {
	}

	[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
	protected class Serializer : global::Zenletia.Common.AST.Atom.Serializer<SqlRowStatementKeyword> {

		protected override SqlRowStatementKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			=> new SqlRowStatementKeyword();

		public override long Key { get { return uniqueKey; } }
	}
	/// <summary>
	/// Conversion from RowStatementKeyword delegates to the emitter, so callers never pass metadata
	/// themselves.
	/// </summary>
	public static implicit operator SqlRowStatementKeyword(RowStatementKeyword kind) => SqlEmit.Instance.RowStatementKeyword(kind);
	private static readonly int nodeIndex = GetNodeIndex();
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType { get { return SqlConstants.RowStatementKeyword; } }
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
}
/// <summary>
/// Keyword atom for StartEndKeyword kinds.
/// </summary>
public class SqlStartEndKeyword : SqlKeyword, IUnfixedAtom {
	private const long uniqueKey = 639276723486648681L;

	protected SqlStartEndKeyword() { }
	/// <summary>
	/// Kind is cast to Keyword before reaching the base constructor.
	/// </summary>
	internal SqlStartEndKeyword(StartEndKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) {
	}

	internal SqlStartEndKeyword(string text, StartEndKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) {
	}

	[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
	protected class Serializer : global::Zenletia.Common.AST.Atom.Serializer<SqlStartEndKeyword> {

		protected override SqlStartEndKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			=> new SqlStartEndKeyword();

		public override long Key { get { return uniqueKey; } }
	}
	/// <summary>
	/// An enum value converts to this node through SqlEmit.Instance.StartEndKeyword.
	/// </summary>
	public static implicit operator SqlStartEndKeyword(StartEndKeyword kind) => SqlEmit.Instance.StartEndKeyword(kind);
	private static readonly int nodeIndex = GetNodeIndex();
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType { get { return SqlConstants.StartEndKeyword; } }
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
}
/// <summary>
/// Keyword atom for SystemBusinessTimeKeyword kinds.
/// </summary>
public class SqlSystemBusinessTimeKeyword : SqlKeyword, IUnfixedAtom {
	private const long uniqueKey = 639276723486648786L;

	protected SqlSystemBusinessTimeKeyword() { }
	internal SqlSystemBusinessTimeKeyword(SystemBusinessTimeKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) {
	}

	internal SqlSystemBusinessTimeKeyword(string text, SystemBusinessTimeKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) {
	}

	[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
	protected class Serializer : global::Zenletia.Common.AST.Atom.Serializer<SqlSystemBusinessTimeKeyword> {

		protected override SqlSystemBusinessTimeKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			=> new SqlSystemBusinessTimeKeyword();

		public override long Key { get { return uniqueKey; } }
	}
	/// <summary>
	/// The emitter method name mirrors the enum name, as in the other atoms.
	/// </summary>
	public static implicit operator SqlSystemBusinessTimeKeyword(SystemBusinessTimeKeyword kind) => SqlEmit.Instance.SystemBusinessTimeKeyword(kind);
	private static readonly int nodeIndex = GetNodeIndex();
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType { get { return SqlConstants.SystemBusinessTimeKeyword; } }
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
}
/// <summary>
/// Keyword atom for TargetSourceKeyword kinds.
/// </summary>
public class SqlTargetSourceKeyword : SqlKeyword, IUnfixedAtom {
	private const long uniqueKey = 639276723486648896L;

	protected SqlTargetSourceKeyword() { }
	internal SqlTargetSourceKeyword(TargetSourceKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) {
	}

	/// <summary>
	/// Text overload: the given string goes to the base along with the kind and atom metadata.
	/// </summary>
	internal SqlTargetSourceKeyword(string text, TargetSourceKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) {
	}

	[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
	protected class Serializer : global::Zenletia.Common.AST.Atom.Serializer<SqlTargetSourceKeyword> {

		protected override SqlTargetSourceKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			=> new SqlTargetSourceKeyword();

		public override long Key { get { return uniqueKey; } }
	}
	/// <summary>
	/// Implicit conversion from TargetSourceKeyword uses the shared emitter instance.
	/// </summary>
	public static implicit operator SqlTargetSourceKeyword(TargetSourceKeyword kind) => SqlEmit.Instance.TargetSourceKeyword(kind);
	private static readonly int nodeIndex = GetNodeIndex();
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType { get { return SqlConstants.TargetSourceKeyword; } }
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
}
/// <summary>
/// Keyword atom for TempOrTemporaryKeyword kinds.
/// </summary>
public class SqlTempOrTemporaryKeyword : SqlKeyword, IUnfixedAtom {
	private const long uniqueKey = 639276723486649002L;

	/// <summary>
	/// Unlike the other atoms, this parameterless constructor is private; the nested Serializer can
	/// still call it because nested types can reach private members.
	/// </summary>
	private SqlTempOrTemporaryKeyword() { }
	internal SqlTempOrTemporaryKeyword(TempOrTemporaryKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) {
	}

	internal SqlTempOrTemporaryKeyword(string text, TempOrTemporaryKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) {
	}

	[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
	protected class Serializer : global::Zenletia.Common.AST.Atom.Serializer<SqlTempOrTemporaryKeyword> {

		protected override SqlTempOrTemporaryKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			=> new SqlTempOrTemporaryKeyword();

		public override long Key { get { return uniqueKey; } }
	}
	/// <summary>
	/// Conversion from TempOrTemporaryKeyword goes through SqlEmit.Instance.TempOrTemporaryKeyword.
	/// </summary>
	public static implicit operator SqlTempOrTemporaryKeyword(TempOrTemporaryKeyword kind) => SqlEmit.Instance.TempOrTemporaryKeyword(kind);
	private static readonly int nodeIndex = GetNodeIndex();
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType { get { return SqlConstants.TempOrTemporaryKeyword; } }
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; } }
}
/// <summary>
/// Abstract compound base for time-zone field keywords, placed under SqlExtractFieldKeyword so
/// these fields can stand wherever an extract field keyword is accepted.
/// </summary>
public abstract class SqlTimeZoneFieldKeyword: SqlExtractFieldKeyword {
	public const string NodeName = @"TimeZoneFieldKeyword";
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected abstract SqlTimeZoneFieldKeyword CopyTimeZoneFieldKeyword(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource);
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected SqlTimeZoneFieldKeyword(SqlKeyword keyword, int __filler)
	: base(keyword, 0){
	}
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected SqlTimeZoneFieldKeyword(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword keyword) : base(ref locationInfo, keyword) { }
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected SqlTimeZoneFieldKeyword(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected SqlTimeZoneFieldKeyword(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text) { }
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected SqlTimeZoneFieldKeyword(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected SqlTimeZoneFieldKeyword(global::Zenletia.Common.AST.PlainAtom node) : base(node) { }
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public SqlTimeZoneFieldKeyword Copy(global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
		return CopyTimeZoneFieldKeyword(trackerTokenSource);
	}
}
	/// <summary>
	/// Concrete time-zone field holding one SqlKeyword child, which is exposed as slot 0 and as
	/// Timezone_Hour.
	/// </summary>
	public class SqlTimeZoneHour : SqlTimeZoneFieldKeyword {
		public const string NodeName = @"TimeZoneHour";
		private const long uniqueKey = 639276723485184722L;

		/// <summary>
		/// Returns the inherited Keyword stored by the base.
		/// </summary>
		public SqlKeyword Timezone_Hour { get { return  Keyword; } }

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlTimeZoneHour(SqlKeyword keyword)
		: this(MemberValidation(keyword) ? keyword : null, 0){
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword keyword) {
			string paramName = (null == (object)keyword) ? @"Keyword" : null;
			if(null != paramName)
				throw new System.ArgumentNullException(paramName, "SqlTimeZoneHour must not contain null members.");
			return true;
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlTimeZoneHour(SqlKeyword keyword, int __filler)
		: base(keyword, 0){
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlTimeZoneHour(SqlKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : null) { 
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlTimeZoneHour(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword keyword) : base(ref locationInfo, keyword) { 	}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlTimeZoneHour(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlTimeZoneHour(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text) { }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlTimeZoneHour(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlTimeZoneHour(global::Zenletia.Common.AST.PlainAtom node) : base(node) { }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.TimeZoneHour; } }
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot) {
			if(0 == index)
				 return slot.Fill(Keyword);
			throw new System.ArgumentException(@"Index out of bounds");
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 1;
			}
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : global::Zenletia.Common.AST.Factory<SqlTimeZoneHour, SqlTimeZoneHour.Builder> {
			protected override SqlTimeZoneHour CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) {
				return new SqlTimeZoneHour(ref location);
			}
			protected override SqlTimeZoneHour CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) {
				return new SqlTimeZoneHour(text);
			}
			public override SqlTimeZoneHour.Builder CreateBuilder(SqlTimeZoneHour node) {
				return new Builder(node);
			}
		}
		/// <summary>
		/// Created on first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static global::Zenletia.Common.AST.Factory<SqlTimeZoneHour, SqlTimeZoneHour.Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override SqlTimeZoneFieldKeyword CopyTimeZoneFieldKeyword(  global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource ) {
			return Copy(trackerTokenSource);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<SqlTimeZoneHour> {
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SqlTimeZoneHour node, global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Keyword);
			}
			protected override SqlTimeZoneHour CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
				return new SqlTimeZoneHour((SqlKeyword) ctx.Read(), 
					0);
			}
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override SqlExtractFieldKeyword CopyExtractFieldKeyword(  global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource ) {
			return Copy(trackerTokenSource);
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlTimeZoneHour Copy(global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
			var copy = SqlEmit.Instance.CreateTimeZoneHour(Keyword);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlTimeZoneHour> {
			public Builder(SqlTimeZoneHour origin = null)
			: base(origin) { }
			public override int TypeId => SqlConstants.TimeZoneHour;
			/// <summary>
			/// An origin takes precedence over any builder state. An ArgumentNullException from the
			/// emitter is turned into the base's missing-member exception, so callers learn which
			/// member was not set.
			/// </summary>
			protected override SqlTimeZoneHour BuildImpl() {
				if((object)Origin != null)
					return Origin.Copy(CopyTrackerToken);
				try 
				{
					return  SqlEmit.Instance.TimeZoneHour(Comments);
				}
				catch(System.ArgumentNullException exc) {
					throw GetMissingMemberException(exc);
				}
			}
		}
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx) {
			return SqlEmit.Instance.CreateTimeZoneHour( ctx.Apply(Keyword) );
		}
	}		
}
