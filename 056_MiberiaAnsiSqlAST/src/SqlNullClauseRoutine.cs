namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;

    /// <summary>
    /// Represents a null clause routine grammar element.
    /// </summary>
    public abstract class SqlNullClauseRoutine : SqlCompound, ISqlRoutineCharacteristic
    {
        /// <summary>
        /// Hides nothing in a base class; each concrete variant declares its own NodeName with the
        /// same pattern.
        /// </summary>
        public const string NodeName = "NullClauseRoutine";

        /// <summary>
        /// C# requires a protected constructor else it will not be able to generate
        /// the default base creator when inheriting one of its variants.
        /// Should never be used elsewhere.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNullClauseRoutine(int __filler) : 
            base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlNullClauseRoutine(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlNullClauseRoutine(Sequence<PlainAtom> text) : 
            base(text)
        {
        }

        /// <summary>
        /// Error-node form: the base is always called with isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNullClauseRoutine(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlNullClauseRoutine(PlainAtom node) : 
            base(node)
        {
        }

    }
}
