/*
 * Maps keyword and literal enum values to their text. Both overloads cast the value to int, index
 * VtKeywordExt.Values with it, and throw InvalidOperationException when that entry is null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;

namespace Miberia.Vt.Sql.Ast
{
	public class VtEnumValuesUtils : EnumValuesUtils
	{
		/// <summary>
		/// Shared instance; the constructor is protected, so other code uses this or a subclass.
		/// </summary>
		public static readonly VtEnumValuesUtils Instance = new VtEnumValuesUtils();

		protected VtEnumValuesUtils()
		{ }
	
		public override string GetText(LiteralKind kw)
		{
			// try vtx keywords
			var text = VtKeywordExt.Values[(int)kw];
			if (text == null) { throw new InvalidOperationException("Missing Keyword"); }
			return text;
		}

		public override string GetText(Miberia.AnsiSql.AST.Keyword kw)
		{
			// try vtx keywords
			var text = VtKeywordExt.Values[(int)kw];
			if (text == null) { throw new InvalidOperationException("Missing Keyword"); }
			return text;
		}
	}
	
}
