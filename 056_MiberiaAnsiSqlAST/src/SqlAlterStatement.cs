/*
 * Serves as the abstract base for ALTER statement nodes, forwarding every constructor to
 * SqlDataDefinitionLanguage. Its defaults are RelationKind.Alter, ElementKind.Alter and a null
 * name, and subclasses such as SqlAlterIndex and SqlAlterSynonym override GetElementKind.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlAlterStatement : SqlDataDefinitionLanguage
    {
		public virtual RelationKind RelationKind => RelationKind.Alter;

		public const string NodeName = "AlterStatement";
		#region IScriptElement
		/// <summary>
		/// Virtual; the subclasses override it with their own kind.
		/// </summary>
		public virtual ElementKind GetElementKind() => ElementKind.Alter;
		public virtual ISqlName GetName() => null;
		#endregion // IScriptElement
		#region Constructors


		/// <summary>
		/// The argument is ignored and 0 is always passed on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlAlterStatement(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlAlterStatement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlAlterStatement(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// This overload always marks the node as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlAlterStatement(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected SqlAlterStatement(PlainAtom node)
			: base(node)
		{ }
		#endregion Constructors

	} // class SqlAlterStatement
} // namespace
