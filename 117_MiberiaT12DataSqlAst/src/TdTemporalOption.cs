using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.Diagnostics.CodeAnalysis;
using Action=System.Action;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Abstract base for the temporal option nodes. It also serves as a trigger clause, so any
	/// subclass can appear where ISqlTriggerClause is expected.
	/// </summary>
	public abstract class TdTemporalOption : TdCompound, ISqlTriggerClause, IAst
	{
		public const string NodeName = "TemporalOption";
		/// <summary>
		/// Initializes a new immutable TdTemporalOption node internally.
		/// </summary>
		/// <remarks>This constructor is used by the Emit methods, which always construct valid nodes and as such do not need to undergo member validation</remarks>
		[ExcludeFromCodeCoverage]
		protected TdTemporalOption(int __filler): base(default(int))
		{}

		/// <summary>
		/// The isError flag goes straight to TdCompound and marks a node whose children may be
		/// missing.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTemporalOption(ref LocationInfo locationInfo,bool isError): base(ref locationInfo,isError)
		{}

		[ExcludeFromCodeCoverage]
		protected TdTemporalOption(Sequence<PlainAtom> text): base(text)
		{}

		/// <summary>
		/// A location with no children always yields an error node, because true is passed to the
		/// base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdTemporalOption(ref LocationInfo locationInfo): base(ref locationInfo,true)
		{}

		[ExcludeFromCodeCoverage]
		protected TdTemporalOption(PlainAtom node):base(node)
		{}
	}
}
