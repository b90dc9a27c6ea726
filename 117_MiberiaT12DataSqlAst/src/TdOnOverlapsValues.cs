using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    ///<summary>
/// SEL TOP 1 WITH TIES * ON (NULL, 1) OVERLAPS (DATE '2022-02-01', 1);```<br/>
/// </summary>
    public abstract class TdOnOverlapsValues : SqlCompound, IT12DataAst
    {
        #region Members

        /// <summary>
        /// Shared by every ON ... OVERLAPS form; set by the member constructors and left null by
        /// the error and text constructors.
        /// </summary>
        public readonly SqlKeyword On;

        public const string NodeName = "OnOverlapsValues";
        #endregion

        /// <summary>
        ///     Defines the eager initialization barrier for the current type.
        ///     Referencing this static field will force the initialization of the barrier,
        ///     meaning it will prevent reaching instance constructors until its deffinition is
        ///     evaluated.
        /// </summary>
        private static readonly Nil InitToken;

        [ExcludeFromCodeCoverage]
        protected abstract TdOnOverlapsValues CopyOnOverlapsValues(ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
	protected TdOnOverlapsValues(SqlKeyword on, int __filler)
		: base(0)
	{
			// Touching the barrier forces the static constructor to run before any instance can be
			// built; keep this first in every constructor.
			_ = InitToken;
		On = on;
	}

        [ExcludeFromCodeCoverage]
	protected TdOnOverlapsValues(ref LocationInfo locationInfo, SqlKeyword on)
		: base(ref locationInfo, false)
	{
			_ = InitToken;
		On = on;
	}

        [ExcludeFromCodeCoverage]
	protected TdOnOverlapsValues(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
			_ = InitToken;
		
	}

        [ExcludeFromCodeCoverage]
	protected TdOnOverlapsValues(Sequence<PlainAtom> text)
		: base(text)
	{
			_ = InitToken;
		
	}

        [ExcludeFromCodeCoverage]
	protected TdOnOverlapsValues(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
	{
			_ = InitToken;
		
	}

        [ExcludeFromCodeCoverage]
	protected TdOnOverlapsValues(PlainAtom node)
		: base(node)
	{
			_ = InitToken;
		
	}

        [ExcludeFromCodeCoverage]
	new public TdOnOverlapsValues Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	{
	    // Dispatches to the subclass so a base-typed reference still copies as its concrete node
	    // type.
	    return CopyOnOverlapsValues(trackerTokenSource);
	}

        [ExcludeFromCodeCoverage]
	public override LanguageServices  Services { get { return TdLanguageServices.Instance; } }
	
	/// <summary>
	///     Initializes the static eager initialization barrier.
	/// </summary>
	static TdOnOverlapsValues()
	{
		// Chains onto the language services barrier, so that type initializes before any node of
		// this type exists.
		InitToken = TdLanguageServices.InitToken;
	}

    }
}
