using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST 
{
	/// <summary>
	/// <para>Grammar rule: routineBodyStart : 'AS' | statement ;</para>
	/// </summary>
	public abstract class SqlRoutineBodyStart : SqlCompound
	{
		/// <summary>Defines the constant node name, for abstract class and concrete classes.</summary>
		public new const string NodeName = "RoutineBodyStart";


		#region constructors

		/// <summary>
		///  Creates an instance of SqlRoutineBodyStart, represents the routineBodyStart rule.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlRoutineBodyStart(int __filler): base (0) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineBodyStart"/> class.
		/// </summary>
		/// <param name="locationInfo"><see cref="LocationInfo"/> of the node.</param>
		/// <param name="isError">Whether it is an Error Node</param>
		[ExcludeFromCodeCoverage]
		protected SqlRoutineBodyStart(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
		} 

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineBodyStart"/> class.
		/// </summary>
		/// <param name="text"><see cref="Sequence{PlainAtom}"/> of the node.</param>
		[ExcludeFromCodeCoverage]
		protected SqlRoutineBodyStart(Sequence<PlainAtom> text): base(text) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineBodyStart"/> class.
		/// </summary>
		/// <param name="locationInfo"><see cref="LocationInfo"/> of the node.</param>
		[ExcludeFromCodeCoverage]
		protected SqlRoutineBodyStart(ref LocationInfo locationInfo): base(ref locationInfo, true) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineBodyStart"/> class.
		/// </summary>
		/// <param name="node"><see cref="PlainAtom"/> of the node.</param>
		[ExcludeFromCodeCoverage]
		protected SqlRoutineBodyStart(PlainAtom node): base(node) {
		}
		#endregion
	}
}
