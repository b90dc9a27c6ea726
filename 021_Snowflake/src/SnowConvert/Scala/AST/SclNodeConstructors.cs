/*
 * Builds five Scala AST nodes from their members through three constructor overloads per class.
 * The validating overloads evaluate MemberValidation inside an argument of the base or chained
 * call, or in the body, before they store any member. The protected overload with an int only
 * assigns fields and performs no checks. Members that the base class holds, such as brackets or
 * RightArrow, are handed to the base constructor, and the rest become this class's fields.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

// The member constructors of five nodes whose generated files hold only their error constructors
// (the emitter, the serializers and the parsers call these), written as the other nodes of this
// part have them: validated (members), validated (members, ref LocationInfo), and unvalidated
// (members, int) for the serializer.
namespace Snowflake.SnowConvert.Scala.AST;

public partial class SclAccessQualifierThis
{
    /// <summary>
    /// Validation is evaluated as an argument of the chained call, so a null member is rejected
    /// before the unvalidated overload, selected by the trailing 0, assigns anything.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclAccessQualifierThis(SclPunctuator lbracket, SclKeyword @this, SclPunctuator rbracket)
        : this(MemberValidation(lbracket, @this, rbracket) ? lbracket : null, @this, rbracket, 0)
    {
    }

    /// <summary>
    /// Both brackets go to the base constructor, so This is the only member stored here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclAccessQualifierThis(SclPunctuator lbracket, SclKeyword @this, SclPunctuator rbracket, int __filler)
        : base(lbracket, rbracket, 0)
    {
        This = @this;
    }

    /// <summary>
    /// Validation happens inside the base-call arguments, so a null member is rejected before the
    /// base records the location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclAccessQualifierThis(SclPunctuator lbracket, SclKeyword @this, SclPunctuator rbracket, ref LocationInfo locationInfo)
        : base(ref locationInfo, MemberValidation(lbracket, @this, rbracket) ? lbracket : null, rbracket)
    {
        This = @this;
    }
}

public partial class SclSelfInvocation
{
    [ExcludeFromCodeCoverage]
    internal SclSelfInvocation(SclKeyword @this, Sequence<SclArgumentExprs> argumentExprs)
        : this(MemberValidation(@this, argumentExprs) ? @this : null, argumentExprs, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclSelfInvocation(SclKeyword @this, Sequence<SclArgumentExprs> argumentExprs, int __filler)
        : base(0)
    {
        This = @this;
        ArgumentExprs = argumentExprs;
    }

    /// <summary>
    /// Passes false for isError. Here validation runs in the body after the base constructor, and
    /// only an exception from MemberValidation stops construction.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclSelfInvocation(SclKeyword @this, Sequence<SclArgumentExprs> argumentExprs, ref LocationInfo locationInfo)
        : base(ref locationInfo, false)
    {
        MemberValidation(@this, argumentExprs);
        This = @this;
        ArgumentExprs = argumentExprs;
    }
}

public partial class SclSelfTypeThis
{
    [ExcludeFromCodeCoverage]
    internal SclSelfTypeThis(SclKeyword @this, SclPunctuator colon, SclType type, SclOperator rightArrow)
        : this(MemberValidation(@this, colon, type, rightArrow) ? @this : null, colon, type, rightArrow, 0)
    {
    }

    /// <summary>
    /// RightArrow is passed to the base, which exposes it, so only This, Colon and Type are stored
    /// here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclSelfTypeThis(SclKeyword @this, SclPunctuator colon, SclType type, SclOperator rightArrow, int __filler)
        : base(rightArrow, 0)
    {
        This = @this;
        Colon = colon;
        Type = type;
    }

    [ExcludeFromCodeCoverage]
    internal SclSelfTypeThis(SclKeyword @this, SclPunctuator colon, SclType type, SclOperator rightArrow, ref LocationInfo locationInfo)
        : base(ref locationInfo, MemberValidation(@this, colon, type, rightArrow) ? rightArrow : null)
    {
        This = @this;
        Colon = colon;
        Type = type;
    }
}

public partial class SclFunDefConstr
{
    /// <summary>
    /// The optional paramClauses is left out of validation, so an empty Option is accepted.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclFunDefConstr(SclKeyword @this, SclParamClause paramClause, Option<SclParamClauses> paramClauses, SclFunDefConstrClause funDefConstrClause)
        : this(MemberValidation(@this, paramClause, funDefConstrClause) ? @this : null, paramClause, paramClauses, funDefConstrClause, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclFunDefConstr(SclKeyword @this, SclParamClause paramClause, Option<SclParamClauses> paramClauses, SclFunDefConstrClause funDefConstrClause, int __filler)
        : base(0)
    {
        This = @this;
        ParamClause = paramClause;
        ParamClauses = paramClauses;
        FunDefConstrClause = funDefConstrClause;
    }

    [ExcludeFromCodeCoverage]
    internal SclFunDefConstr(SclKeyword @this, SclParamClause paramClause, Option<SclParamClauses> paramClauses, SclFunDefConstrClause funDefConstrClause, ref LocationInfo locationInfo)
        : base(ref locationInfo, false)
    {
        MemberValidation(@this, paramClause, funDefConstrClause);
        This = @this;
        ParamClause = paramClause;
        ParamClauses = paramClauses;
        FunDefConstrClause = funDefConstrClause;
    }
}

public partial class SclPath1This
{
    [ExcludeFromCodeCoverage]
    internal SclPath1This(SclKeyword @this)
        : this(MemberValidation(@this) ? @this : null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclPath1This(SclKeyword @this, int __filler)
        : base(0)
    {
        This = @this;
    }

    [ExcludeFromCodeCoverage]
    internal SclPath1This(SclKeyword @this, ref LocationInfo locationInfo)
        : base(ref locationInfo, false)
    {
        MemberValidation(@this);
        This = @this;
    }
}
