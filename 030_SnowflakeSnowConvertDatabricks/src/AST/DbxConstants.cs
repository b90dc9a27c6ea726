/*
 * Assigns the integer type ids that tell Dbx syntax node kinds apart. The numbering runs in bands:
 * 0 to 12 for compound node kinds, closed by LastCompoundValue; 13 to 15 for leaf kinds, closed by
 * _LastLeafValue; and 16 to 19 after that, closed by _LastValue. The internal constants are
 * mirrored by public readonly fields. A second class derives a tagged form of each id by OR-ing in
 * one high bit.
 */
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

/*************************************************************
 * The content of this file has been automatically generated *
 *************************************************************/

namespace Snowflake.SnowConvert.Databricks.AST
{
	/// <summary>
	/// Node classes return these ids from AstType and from the builder's TypeId, as
	/// DbxStringSqlElement does with StringSqlElement.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class DbxConstants
	{
		/// <summary>
		/// Each id must stay unique and each band contiguous, because LastCompoundValue,
		/// _LastLeafValue and _LastValue each equal the highest id in their band. A new kind must
		/// keep its band's marker equal to that band's highest id.
		/// </summary>
		internal const int _MagicCommand                   =    0;
		internal const int _MagicPythonCommand             =    1;
		internal const int _MagicScalaCommand              =    2;
		internal const int _MagicSqlCommand                =    3;
		internal const int _MagicOtherElement              =    4;
		internal const int _MagicPythonElement             =    5;
		internal const int _MagicScalaElement              =    6;
		internal const int _MagicSqlElement                =    7;
		internal const int _PythonImplicitImportsElement   =    8;
		internal const int _ScalaImplicitImportsElement    =    9;
		internal const int _StringPythonElement            =   10;
		internal const int _StringScalaElement             =   11;
		internal const int _StringSqlElement               =   12;
		/// <summary>
		/// Shares the value 12 with _StringSqlElement instead of taking a new id, so it marks where
		/// the band ends and is not a node kind of its own.
		/// </summary>
		internal const int LastCompoundValue               =   12;
		internal const int _Name                           =   13;
		internal const int _Punctuator                     =   14;
		internal const int _Text                           =   15;
		internal const int _LastLeafValue                  =   15;
		internal const int _Atom                           =   16;
		internal const int _Compound                       =   17;
		internal const int _MagicCommandBase               =   18;
		internal const int _Element                        =   19;
		/// <summary>
		/// Equals _Element, the highest id, so every valid id lies in 0..19.
		/// </summary>
		internal const int _LastValue                      =   19;
	
		/// <summary>
		/// Public readonly copies of the internal constants. Unlike public const fields, their
		/// values are read at run time, so other assemblies see a renumbering without being
		/// rebuilt. The band markers have no public copy.
		/// </summary>
		public static readonly int MagicCommand                  = _MagicCommand;
		public static readonly int MagicPythonCommand            = _MagicPythonCommand;
		public static readonly int MagicScalaCommand             = _MagicScalaCommand;
		public static readonly int MagicSqlCommand               = _MagicSqlCommand;
		public static readonly int MagicOtherElement             = _MagicOtherElement;
		public static readonly int MagicPythonElement            = _MagicPythonElement;
		public static readonly int MagicScalaElement             = _MagicScalaElement;
		public static readonly int MagicSqlElement               = _MagicSqlElement;
		public static readonly int PythonImplicitImportsElement  = _PythonImplicitImportsElement;
		public static readonly int ScalaImplicitImportsElement   = _ScalaImplicitImportsElement;
		public static readonly int StringPythonElement           = _StringPythonElement;
		public static readonly int StringScalaElement            = _StringScalaElement;
		public static readonly int StringSqlElement              = _StringSqlElement;
		public static readonly int Name                          = _Name;
		public static readonly int Punctuator                    = _Punctuator;
		public static readonly int Text                          = _Text;
		public static readonly int Atom                          = _Atom;
		public static readonly int Compound                      = _Compound;
		public static readonly int MagicCommandBase              = _MagicCommandBase;
		public static readonly int Element                       = _Element;
	}

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class DbxTaggedConstants
	{
		/// <summary>
		/// 0x00000100 &lt;&lt; 8 is 0x00010000, or 65536. That is a single bit above every plain id
		/// (the largest is 19), so OR-ing it in leaves the low bits intact.
		/// </summary>
		const int ExtentMask                        = 0x00000100 << 8;
		/// <summary>
		/// Each tagged id is the plain id with that bit set. For example, StringSqlElement 12
		/// becomes 65536 | 12 = 65548, and masking with 0xFFFF gives 12 back.
		/// </summary>
		public static readonly int MagicCommand                 = ExtentMask | DbxConstants.MagicCommand;
		public static readonly int MagicPythonCommand           = ExtentMask | DbxConstants.MagicPythonCommand;
		public static readonly int MagicScalaCommand            = ExtentMask | DbxConstants.MagicScalaCommand;
		public static readonly int MagicSqlCommand              = ExtentMask | DbxConstants.MagicSqlCommand;
		public static readonly int MagicOtherElement            = ExtentMask | DbxConstants.MagicOtherElement;
		public static readonly int MagicPythonElement           = ExtentMask | DbxConstants.MagicPythonElement;
		public static readonly int MagicScalaElement            = ExtentMask | DbxConstants.MagicScalaElement;
		public static readonly int MagicSqlElement              = ExtentMask | DbxConstants.MagicSqlElement;
		public static readonly int PythonImplicitImportsElement = ExtentMask | DbxConstants.PythonImplicitImportsElement;
		public static readonly int ScalaImplicitImportsElement  = ExtentMask | DbxConstants.ScalaImplicitImportsElement;
		public static readonly int StringPythonElement          = ExtentMask | DbxConstants.StringPythonElement;
		public static readonly int StringScalaElement           = ExtentMask | DbxConstants.StringScalaElement;
		public static readonly int StringSqlElement             = ExtentMask | DbxConstants.StringSqlElement;
		public static readonly int Name                         = ExtentMask | DbxConstants.Name;
		public static readonly int Punctuator                   = ExtentMask | DbxConstants.Punctuator;
		public static readonly int Text                         = ExtentMask | DbxConstants.Text;
		public static readonly int Atom                         = ExtentMask | DbxConstants.Atom;
		public static readonly int Compound                     = ExtentMask | DbxConstants.Compound;
		public static readonly int MagicCommandBase             = ExtentMask | DbxConstants.MagicCommandBase;
		public static readonly int Element                      = ExtentMask | DbxConstants.Element;
	}
}
