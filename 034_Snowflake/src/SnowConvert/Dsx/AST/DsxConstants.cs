/*
 * Assigns each DSX syntax node kind a fixed integer code in three groups: compound kinds take 0 to
 * 16, leaf kinds 17 to 20, and the three broader categories 21 to 23.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Dsx.AST
{
	[ExcludeFromCodeCoverage]
	public class DsxConstants
	{
		/// <summary>
		/// The compound kinds are numbered in alphabetical order, and that order defines the ranges
		/// marked below.
		/// </summary>
		internal const int _BpBinary = 0;
		internal const int _BpSource = 1;
		internal const int _Comment = 2;
		internal const int _ExecJob = 3;
		internal const int _Header = 4;
		internal const int _Job = 5;
		internal const int _ParameterSets = 6;
		internal const int _Property = 7;
		internal const int _Record = 8;
		internal const int _Routines = 9;
		internal const int _Script = 10;
		internal const int _SharedContainer = 11;
		internal const int _StageTypes = 12;
		internal const int _SubRecord = 13;
		internal const int _TableDefs = 14;
		internal const int _TerminatorBlock = 15;
		internal const int _Unit = 16;
		/// <summary>
		/// Marks the last compound code, so any code from 0 up to this value, such as Unit at 16,
		/// falls in the compound group.
		/// </summary>
		internal const int LastCompoundValue = 16;
		internal const int _Ident = 17;
		internal const int _Keyword = 18;
		internal const int _Literal = 19;
		internal const int _Punctuator = 20;
		/// <summary>
		/// Upper bound of the leaf group, which runs from Ident at 17 through Punctuator at 20.
		/// </summary>
		internal const int _LastLeafValue = 20;
		internal const int _Atom = 21;
		internal const int _Compound = 22;
		internal const int _TopLevelElement = 23;
		/// <summary>
		/// Highest assigned code, equal to TopLevelElement.
		/// </summary>
		internal const int _LastValue = 23;

		/// <summary>
		/// These are public read-only copies of the internal constants. As static readonly fields,
		/// their values are read at run time rather than copied into callers at compile time, and
		/// the range markers have no public copy.
		/// </summary>
		public static readonly int BpBinary = _BpBinary;
		public static readonly int BpSource = _BpSource;
		public static readonly int Comment = _Comment;
		public static readonly int ExecJob = _ExecJob;
		public static readonly int Header = _Header;
		public static readonly int Job = _Job;
		public static readonly int ParameterSets = _ParameterSets;
		public static readonly int Property = _Property;
		public static readonly int Record = _Record;
		public static readonly int Routines = _Routines;
		public static readonly int Script = _Script;
		public static readonly int SharedContainer = _SharedContainer;
		public static readonly int StageTypes = _StageTypes;
		public static readonly int SubRecord = _SubRecord;
		public static readonly int TableDefs = _TableDefs;
		public static readonly int TerminatorBlock = _TerminatorBlock;
		public static readonly int Unit = _Unit;
		public static readonly int Ident = _Ident;
		public static readonly int Keyword = _Keyword;
		public static readonly int Literal = _Literal;
		public static readonly int Punctuator = _Punctuator;
		public static readonly int Atom = _Atom;
		public static readonly int Compound = _Compound;
		public static readonly int TopLevelElement = _TopLevelElement;
	}
}
