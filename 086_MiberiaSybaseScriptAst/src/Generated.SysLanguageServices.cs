/*
 * Describes the scripting language to the shared language services: its name, comment markers,
 * line endings, template reader, pretty printer, and the node-kind tables registered for it. The
 * static constructor creates the single Instance and then runs Init, which registers the
 * non-compound count. CreateLanguageSetup fills a setup whose Parent is the parent language's
 * instance, which chains this language to that one.
 */
#pragma warning disable 108
#pragma warning disable 0164
#pragma warning disable 0219
#pragma warning disable 162
#pragma warning disable 114
#pragma warning disable 1591
#pragma warning disable 0472
namespace Miberia.Sybase.Script.Ast
{
	using Zenletia.Common.AST;
	using Zenletia.Common;
	using Zenletia.Common.Text;
	using Zenletia.Common.Tools.PrettyPrinter;
	using Miberia.Common.Text;
	using M2Miberia = Miberia.Sybase.Script.Ast;
	using System.Collections.Generic;
	using System.Collections.Immutable;
	using System.Diagnostics.CodeAnalysis;
	
	public class SysLanguageServices : LanguageServices
	{
		protected override string InitName
		{
			get
			{ 
				return "SysScripts";
			}
		}
		
		protected override ImmutableArray<string> InitLineCommentMarks()
		{
			return ImmutableArray.Create<string>(new string[]{
				"--"
			});
		}
		
		protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
		{
			return ImmutableArray.Create<(string, string)>(new (string, string)[]{
				("/*", "*/")
			});
		}
		
		protected override (string, string, string) InitCommentedAstMarks()
		{
			return ("--", "--", null);
		}
		
		protected override EolFinder CreateEolFinder()
		{
			// Line breaks are CR, LF, and the Unicode next-line, line-separator and
			// paragraph-separator characters.
			return new EolFinder(true, false, new char[]{
				'\r',
				'\n',
				'\u0085',
				'\u2028',
				'\u2029'
			});
		}
		
		/// <summary>
		/// UnscopedRef lets the method return a ref to its own out parameter, so the caller gets a
		/// reference to the very variable it passed in, now filled.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static ref LanguageSetup CreateLanguageSetup([UnscopedRef] out LanguageSetup setup)
		{ 
			var empty = new int[]{};
			// Each entry lists the tagged node kinds of one set. The empty entries have no
			// members, and the grouped entries collect the atom kinds and the two statement kinds.
			var compoundSets = new int[][]{
				new int[]{SysTaggedConstants.EmptyStat},
				new int[]{SysTaggedConstants.StatWithTermination},
				new int[]{SysTaggedConstants.Unit},
				new int[]{SysTaggedConstants.Comma},
				new int[]{SysTaggedConstants.Ident},
				new int[]{SysTaggedConstants.Keyword},
				new int[]{SysTaggedConstants.Literal},
				new int[]{SysTaggedConstants.Operator},
				new int[]{SysTaggedConstants.Punctuator},
				new int[]{SysTaggedConstants.Whitespace},
				empty,
				new int[]{
					SysTaggedConstants.Punctuator,
					SysTaggedConstants.Comma,
					SysTaggedConstants.Ident,
					SysTaggedConstants.Keyword,
					SysTaggedConstants.Literal,
					SysTaggedConstants.Operator
				},
				empty,
				new int[]{
					SysTaggedConstants.EmptyStat,
					SysTaggedConstants.StatWithTermination
				},
				new int[]{
					SysTaggedConstants.EmptyStat,
					SysTaggedConstants.StatWithTermination
				}
			};
			var descendantsInfo = new int[]{
				Transact.Script.Ast.TSqlsTaggedConstants.Unit,
				1,
				SysTaggedConstants.Unit,
				Transact.Script.Ast.TSqlsTaggedConstants.Compound,
				1,
				SysTaggedConstants.Unit
			};
			// Names and map must agree: each name's array index equals its map value, 0 through 2.
			var compoundNames = new string[]{
				"EmptyStat",
				"StatWithTermination",
				"Unit"
			};
			var compoundMap = new Dictionary<string, int>(){
				{ "EmptyStat", 0 },
				{ "StatWithTermination", 1 },
				{ "Unit", 2 }
			};
			setup = new LanguageServices.LanguageSetup();
			setup.Parent = Transact.Script.Ast.TSqlsLanguageServices.Instance;
			setup.Extent = 2;
			setup.LastNodeType = 9;
			setup.CompoundSets = compoundSets;
			setup.DescendantsInfo = descendantsInfo;
			setup.CompoundNames = compoundNames;
			setup.CompoundMap = compoundMap;
			setup.Prefix = "Sys";
			return ref setup;
		}
		
		[ExcludeFromCodeCoverage]
		static Nil Init()
		{
			LanguageServices.RegisterNonCompoundCount(7);
            return default;
		}

		[ExcludeFromCodeCoverage]
		protected override TemplateReader GetTemplateReader()
		{
			return new SysTemplateReader();
		}
		
		[ExcludeFromCodeCoverage]
		public override SingleLanguageTemplate GetPrettyPrinterTemplate()
		{
			// The template is read on the first call and cached in template; later calls return
			// the cached one.
			return template ?? (template = ReadTemplate<Miberia.Sybase.Script.Tools.PrettyPrinter.SysPrettyPrinter>("SysTemplate.pp"));
		}
		
		[ExcludeFromCodeCoverage]
		protected override void OnLanguageSetUpdated()
		{
			// Clears the pretty printer's state whenever the language set changes.
			Miberia.Sybase.Script.Tools.PrettyPrinter.SysPrettyPrinter.Reset();
		}
		
		[ExcludeFromCodeCoverage]
		public override IPrettyPrinter PrettyPrinter
		{
			get
			{
				return Miberia.Sybase.Script.Tools.PrettyPrinter.SysPrettyPrinter.Instance;
			}
		}
		
		// Added: the callers (node classes, SysEmit, the parser) read Instance and InitToken, which the
		// first commit's static constructor assigns but does not declare (the form of TSqlsLanguageServices).
		public static SysLanguageServices Instance;
		internal static Nil InitToken;

		static SysLanguageServices()
		{ 
			// Instance is created before Init runs. The static constructor runs once, on first use
			// of the type, so the registration also happens once.
			Instance = new SysLanguageServices();
			InitToken = Init();
		}
	}
}
