/*
 * Abstract base for session characteristic nodes such as SqlSessionTransactionCharacteristics; it
 * adds only a NodeName and forwards each constructor form unchanged to SqlCompound.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public abstract class SqlSessionCharacteristic
		: SqlCompound
	{
		
		public const string NodeName = "SessionCharacteristic";
		
		[ExcludeFromCodeCoverage]
		protected SqlSessionCharacteristic(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlSessionCharacteristic(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}
		
		[ExcludeFromCodeCoverage]
		protected SqlSessionCharacteristic(Sequence<PlainAtom> text)
			: base(text)
		{}
		
		/// <summary>
		/// Always passes true as the error flag, so nodes made through this constructor are error
		/// nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlSessionCharacteristic(
			ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}
		
		[ExcludeFromCodeCoverage]
		protected SqlSessionCharacteristic(PlainAtom node)
			: base(node)
		{}
		
	}
}
