/*
 * Exposes the same node kind codes as DsxConstants, each combined by bitwise OR with a mask; with
 * the mask at zero every tagged code equals its plain code, so Unit stays 16.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Dsx.AST
{
	[ExcludeFromCodeCoverage]
	public class DsxTaggedConstants
	{
		/// <summary>
		/// Bits ORed into every code below; zero leaves each value unchanged, so tagged and plain
		/// codes compare equal.
		/// </summary>
		private const int ExtentMask = 0;

		/// <summary>
		/// Built from the public readonly fields of DsxConstants rather than its internal
		/// constants, so the values are computed when this class is initialized; every public kind
		/// has a tagged copy here, and the range markers have none.
		/// </summary>
		public static readonly int BpBinary = ExtentMask | DsxConstants.BpBinary;
		public static readonly int BpSource = ExtentMask | DsxConstants.BpSource;
		public static readonly int Comment = ExtentMask | DsxConstants.Comment;
		public static readonly int ExecJob = ExtentMask | DsxConstants.ExecJob;
		public static readonly int Header = ExtentMask | DsxConstants.Header;
		public static readonly int Job = ExtentMask | DsxConstants.Job;
		public static readonly int ParameterSets = ExtentMask | DsxConstants.ParameterSets;
		public static readonly int Property = ExtentMask | DsxConstants.Property;
		public static readonly int Record = ExtentMask | DsxConstants.Record;
		public static readonly int Routines = ExtentMask | DsxConstants.Routines;
		public static readonly int Script = ExtentMask | DsxConstants.Script;
		public static readonly int SharedContainer = ExtentMask | DsxConstants.SharedContainer;
		public static readonly int StageTypes = ExtentMask | DsxConstants.StageTypes;
		public static readonly int SubRecord = ExtentMask | DsxConstants.SubRecord;
		public static readonly int TableDefs = ExtentMask | DsxConstants.TableDefs;
		public static readonly int TerminatorBlock = ExtentMask | DsxConstants.TerminatorBlock;
		public static readonly int Unit = ExtentMask | DsxConstants.Unit;
		public static readonly int Ident = ExtentMask | DsxConstants.Ident;
		public static readonly int Keyword = ExtentMask | DsxConstants.Keyword;
		public static readonly int Literal = ExtentMask | DsxConstants.Literal;
		public static readonly int Punctuator = ExtentMask | DsxConstants.Punctuator;
		public static readonly int Atom = ExtentMask | DsxConstants.Atom;
		public static readonly int Compound = ExtentMask | DsxConstants.Compound;
		public static readonly int TopLevelElement = ExtentMask | DsxConstants.TopLevelElement;
	}
}
