/*
 * Abstract base for xor-level nodes that hold one and-level operand, BitwiseAnd, set by the
 * non-error constructors. Copy forwards to the abstract CopyBitwiseXor, so each concrete subclass
 * decides how it is rebuilt around a replacement operand.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.Python.AST
{
	public abstract class PyBitwiseXor: PyCompound
	{
		public new const string NodeName = "BitwiseXor";

		[FirstAttribute()]
		public readonly PyBitwiseAnd BitwiseAnd;

		[ExcludeFromCodeCoverage]
		protected abstract PyBitwiseXor CopyBitwiseXor(PyBitwiseAnd bitwiseAnd, ICopyTrackerTokenSource trackerTokenSource);

		/// <summary>
		/// The __filler argument only separates this overload by signature; this constructor
		/// performs no null check on bitwiseAnd.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyBitwiseXor(PyBitwiseAnd bitwiseAnd, int __filler):
			base(0)
		{
			this.BitwiseAnd = bitwiseAnd;
		}

		[ExcludeFromCodeCoverage]
		protected PyBitwiseXor(ref LocationInfo locationInfo, PyBitwiseAnd bitwiseAnd):
			base(ref locationInfo, false)
		{
			this.BitwiseAnd = bitwiseAnd;
		}

		[ExcludeFromCodeCoverage]
		protected PyBitwiseXor(ref LocationInfo locationInfo, bool isError):
			base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyBitwiseXor(Sequence<PlainAtom> text): base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected PyBitwiseXor(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyBitwiseXor(PlainAtom node): base(node)
		{
		}

		/// <summary>
		/// Both arguments default to null, and they are passed unchanged to the subclass override.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyBitwiseXor Copy(PyBitwiseAnd bitwiseAnd = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			return CopyBitwiseXor(bitwiseAnd, trackerTokenSource);
		}
	}
}
