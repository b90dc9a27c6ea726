/*
 * Abstract base for the target part of a from-import. By default it reports no alias names, and
 * its constructors pass straight through to PyCompound.
 */
using Serializer = Zenletia.Common.Serialization.Serializer;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
	public abstract class PyImportFromTargets : PyCompound
    {
		public const string NodeName = "ImportFromTargets";

        /// <summary>
        /// Returns an empty array rather than null, so callers can iterate without a null check.
        /// </summary>
        public virtual string[] GetAliasNames()
        {
            return new string[0];
        }

        #region Constructors
        /// <summary>
        /// The int parameter matches the unchecked-constructor convention used by concrete nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyImportFromTargets(int __filler)
			: base(0)
		{
			return;
		}

		[ExcludeFromCodeCoverage]
		protected PyImportFromTargets(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			return;
		}

		[ExcludeFromCodeCoverage]
		protected PyImportFromTargets(Sequence<PlainAtom> text)
			: base(text)
		{
			return;
		}

		[ExcludeFromCodeCoverage]
		protected PyImportFromTargets(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			return;
		}

		[ExcludeFromCodeCoverage]
		protected PyImportFromTargets(PlainAtom node)
			: base(node)
		{
			return;
		}
		#endregion Constructors
    }
}
