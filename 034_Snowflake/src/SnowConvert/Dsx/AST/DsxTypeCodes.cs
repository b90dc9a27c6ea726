// Added: DsxDelegateProvider names the Dsx language extent and node kinds through LanguageExtent and TypeCode
// ([DelegateProviderRoot(LanguageExtent.Dsx, TypeCode.DsxAtom)], [DelegateRequest(LanguageExtent.Dsx,
// TypeCode.DsxIdent, ...)]), and the node classes implement IDsxAtom, IDsxCompound and IDsxRecordMember; the
// first commit holds none of them. Written from those callers, with the values of DsxConstants and the
// extent of DsxLanguageServices (0).
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dsx.AST
{
	/// <summary>The language extents of the Dsx grammar.</summary>
	public static class LanguageExtent
	{
		public const int Dsx = 0;
	}

	/// <summary>The node kinds of the Dsx grammar (the values of <see cref="DsxConstants"/>).</summary>
	public static class TypeCode
	{
		public const int DsxBpBinary = DsxConstants._BpBinary;
		public const int DsxBpSource = DsxConstants._BpSource;
		public const int DsxComment = DsxConstants._Comment;
		public const int DsxExecJob = DsxConstants._ExecJob;
		public const int DsxHeader = DsxConstants._Header;
		public const int DsxJob = DsxConstants._Job;
		public const int DsxParameterSets = DsxConstants._ParameterSets;
		public const int DsxProperty = DsxConstants._Property;
		public const int DsxRecord = DsxConstants._Record;
		public const int DsxRoutines = DsxConstants._Routines;
		public const int DsxScript = DsxConstants._Script;
		public const int DsxSharedContainer = DsxConstants._SharedContainer;
		public const int DsxStageTypes = DsxConstants._StageTypes;
		public const int DsxSubRecord = DsxConstants._SubRecord;
		public const int DsxTableDefs = DsxConstants._TableDefs;
		public const int DsxTerminatorBlock = DsxConstants._TerminatorBlock;
		public const int DsxUnit = DsxConstants._Unit;
		public const int DsxIdent = DsxConstants._Ident;
		public const int DsxKeyword = DsxConstants._Keyword;
		public const int DsxLiteral = DsxConstants._Literal;
		public const int DsxPunctuator = DsxConstants._Punctuator;
		/// <summary>The first category kind; it is also the number of concrete node kinds.</summary>
		public const int DsxAtom = DsxConstants._Atom;
		public const int DsxCompound = DsxConstants._Compound;
		public const int DsxTopLevelElement = DsxConstants._TopLevelElement;
	}

	/// <summary>A token of a Dsx file.</summary>
	public interface IDsxAtom : IAtom
	{
	}

	/// <summary>A Dsx node made of child members.</summary>
	public interface IDsxCompound : ICompound
	{
	}

	/// <summary>A member of a Dsx record (a property or a sub-record).</summary>
	public interface IDsxRecordMember : IDsxCompound
	{
	}
}
