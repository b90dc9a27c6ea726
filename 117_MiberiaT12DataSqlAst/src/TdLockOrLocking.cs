using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;


namespace Miberia.T12Data.Sql.Ast {
/// <summary>
/// This class was automatically generated, do not edit
/// </summary>
public abstract class TdLockOrLocking : SqlCompound, IT12DataAst, IAst, IVisitable<IAst>, ILocatable {


public readonly TdKeyword Keyword ;

public const string NodeName = "LockOrLocking";

private static readonly Zenletia.Common.Nil InitToken;

[ExcludeFromCodeCoverage]
protected abstract TdLockOrLocking CopyLockOrLocking(ICopyTrackerTokenSource 
trackerTokenSource);

[SuppressMessage("Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
[ExcludeFromCodeCoverage]
protected TdLockOrLocking(TdKeyword keyword,int __filler) : base(0) {
_ = InitToken;
this.Keyword = keyword;
}

[SuppressMessage("Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
[ExcludeFromCodeCoverage]
protected TdLockOrLocking(ref LocationInfo locationInfo,TdKeyword keyword) : 
base(ref locationInfo, false) {
_ = InitToken;
this.Keyword = keyword;
}

/// <summary>
/// Constructor for the LockOrLocking node (Error cases)
/// </summary>
[SuppressMessage("Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
[SuppressMessage("Minercast", "RR1001")]
[ExcludeFromCodeCoverage]
protected TdLockOrLocking(ref LocationInfo locationInfo, bool isError) : 
base(ref locationInfo, isError) {
_ = InitToken;
}

/// <summary>
/// Constructor for the LockOrLocking node (Error cases)
/// </summary>
[SuppressMessage("Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
[ExcludeFromCodeCoverage]
protected TdLockOrLocking(Sequence<PlainAtom> text) : base(text) {
_ = InitToken;
}

/// <summary>
/// Constructor for the LockOrLocking node (Error cases)
/// </summary>
[SuppressMessage("Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
[SuppressMessage("Minercast", "RR1001")]
[ExcludeFromCodeCoverage]
protected TdLockOrLocking(ref LocationInfo locationInfo) : base(
    ref locationInfo,
    true) {
_ = InitToken;
}

/// <summary>
/// Constructor for the LockOrLocking node (Error cases)
/// </summary>
[SuppressMessage("Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
[ExcludeFromCodeCoverage]
protected TdLockOrLocking(PlainAtom node) : base(node) {
_ = InitToken;
}

#region TreeCopy Methods

/// <summary>
/// Creates a deep copy of this tree
/// </summary>
[ExcludeFromCodeCoverage]
public TdLockOrLocking Copy(ICopyTrackerTokenSource trackerTokenSource=null) {
return CopyLockOrLocking(trackerTokenSource);
}

#endregion
[ExcludeFromCodeCoverage]
public override LanguageServices Services {get{return TdLanguageServices.Instance;}}

#region Initialization Methods
static TdLockOrLocking() {
InitToken = TdLanguageServices.InitToken;
}
#endregion
}
}
