/*
 * Abstract base shared by the locking-access and locking-read nodes. It adds no members, and each
 * constructor passes its arguments straight to TdCompound. This gives subclasses the normal,
 * error-location, raw-text and PlainAtom forms.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast
{
	[Miberia.Assessment.AssessmentMode.Attributes.Category("DML", true, false)]
	[Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("ACCESS", true, false)]
	public abstract class TdLockingType : TdCompound
	{
		public const string NodeName = "LockingType";

		/// <summary>
		/// The int parameter only separates this overload. The subclasses' value-storing filler
		/// constructors call it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdLockingType(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLockingType(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLockingType(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLockingType(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLockingType(PlainAtom node)
			: base(node)
		{
		}
	}
}
