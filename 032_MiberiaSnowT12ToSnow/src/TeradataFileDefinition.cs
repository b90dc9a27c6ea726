/*
 * Maps Teradata source file paths to file types for the assessment. A static extension table is
 * handed to the base class, while GetFileExtension checks script naming before that table. The
 * class also reports two supported file kinds and seven file languages.
 */
using System.Collections.Generic;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.T12ToSnow
{
	public class TeradataFileDefinition : FileDefinition
    {
		/// <summary>
		/// Several extensions share one type; for example .ml, .mld and .mload all give MultiLoad.
		/// The keys include the leading dot.
		/// </summary>
		private static Dictionary<string, FileExtensions> fileExtensions = new Dictionary<string, FileExtensions>
		{
			{ ".sql", FileExtensions.Sql },
			{ ".ddl", FileExtensions.Sql },
			{ ".dml", FileExtensions.Sql },
			{ ".bteq", FileExtensions.BTEQ },
			{ ".btq", FileExtensions.BTEQ },
			{ ".fl", FileExtensions.FastLoad },
			{ ".fload", FileExtensions.FastLoad },
			{ ".ml", FileExtensions.MultiLoad },
			{ ".mld", FileExtensions.MultiLoad },
			{ ".mload", FileExtensions.MultiLoad },
			{ ".tp", FileExtensions.TPump },
			{ ".tpump", FileExtensions.TPump },
			{ ".tpt", FileExtensions.TPT },
		};

        public TeradataFileDefinition() : base(fileExtensions)
		{
		}

		public override FileExtensions GetFileExtension(string path)
		{
			// This check runs before the extension table, so a path that ScriptFileNaming reports
			// as a script yields ScriptSQL even when its extension, such as .sql, is in the table.
			if (ScriptFileNaming.IsScriptFile(path))
			{
				return FileExtensions.ScriptSQL;
			}

			return base.GetFileExtension(path);
		}

		public override IEnumerable<FileKind> SupportedFileKinds
		{
			get

			{
				yield return FileKind.Sql;
				yield return FileKind.Script;
			}
		}

		public override IEnumerable<IFileLanguage> FileLanguages
		{
			get
			{
				// New language instances are created each time this sequence is enumerated.
				yield return new SqlFileLanguage();
				yield return new ScriptSqlFileLanguage();
				yield return new BteqFileLanguage();
				yield return new FastLoadFileLanguage();
				yield return new MultiLoadFileLanguage();
				yield return new TptFileLanguage();
				yield return new TPumpFileLanguage();
			}
		}
	}
}
