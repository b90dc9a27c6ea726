global using Zenletia.Common.Tools;

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST;

#pragma warning disable CS1591
public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
private partial class NoMaxValueNoSpacesDelegate : AstDelegate<SqlNoMaxValueNoSpaces, TContext>
{
/// <summary>
/// The override's parameter is already SqlNoMaxValueNoSpaces, so the owner method gets the concrete
/// node type with no cast here. ctx is the same value the base received, so if TContext is a
/// reference type, anything the owner writes to it is seen by later hooks and by other delegates
/// given that context.
/// </summary>
protected override void Visit(SqlNoMaxValueNoSpaces node, TContext ctx) => owner.VisitNoMaxValueNoSpaces(node, ctx);
/// <summary>
/// BeforeChildren and AfterChildren go to separate owner methods. A handler that opens something in
/// the first, such as a scope or a buffer, must close it in the second itself; nothing here pairs
/// the two calls or runs the second if the first throws.
/// </summary>
protected override void BeforeChildren(SqlNoMaxValueNoSpaces node, TContext ctx) => owner.BeforeChildrenNoMaxValueNoSpaces(node, ctx);
protected override void AfterChildren(SqlNoMaxValueNoSpaces node, TContext ctx) => owner.AfterChildrenNoMaxValueNoSpaces(node, ctx);
/// <summary>
/// EnterNode and ExitNode also get their own owner methods, apart from the
/// BeforeChildren/AfterChildren pair. The delegate treats all five hooks alike and leaves their
/// relative timing to the base class.
/// </summary>
protected override void EnterNode(SqlNoMaxValueNoSpaces node, TContext ctx) => owner.EnterNodeNoMaxValueNoSpaces(node, ctx);
protected override void ExitNode(SqlNoMaxValueNoSpaces node, TContext ctx) => owner.ExitNodeNoMaxValueNoSpaces(node, ctx);
}
/// <summary>
/// Private and nested, so only code inside SqlDelegateProvider&lt;TContext&gt; can create this
/// delegate. It shares the provider's TContext instead of declaring its own type parameter, so a
/// provider closed over one context type builds delegates for that same type.
/// </summary>
private class NoMinValueDelegate : AstDelegate<SqlNoMinValue, TContext>
{
/// <summary>
/// Set once in the constructor and readonly afterwards, so the delegate stays bound for its whole
/// life to the provider that built it. A nested type may call the containing type's members
/// whatever their accessibility, so these forwarders compile even if the owner's handlers are
/// private or protected.
/// </summary>
private readonly SqlDelegateProvider<TContext> owner;
/// <summary>
/// base(request) runs before the assignment to owner, as C# constructor order requires. There is no
/// null check, so a null owner is accepted here and only shows up as a NullReferenceException when
/// the first hook is forwarded.
/// </summary>
public NoMinValueDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
/// <summary>
/// No try/catch wraps the call, so an exception thrown by the owner's handler passes through this
/// override unchanged and reaches whatever code invoked the hook.
/// </summary>
protected override void Visit(SqlNoMinValue node, TContext ctx) => owner.VisitNoMinValue(node, ctx);
protected override void BeforeChildren(SqlNoMinValue node, TContext ctx) => owner.BeforeChildrenNoMinValue(node, ctx);
protected override void AfterChildren(SqlNoMinValue node, TContext ctx) => owner.AfterChildrenNoMinValue(node, ctx);
protected override void EnterNode(SqlNoMinValue node, TContext ctx) => owner.EnterNodeNoMinValue(node, ctx);
protected override void ExitNode(SqlNoMinValue node, TContext ctx) => owner.ExitNodeNoMinValue(node, ctx);
}
/// <summary>
/// Same shape as the delegate above, but the overrides only accept SqlNoMinValueNoSpaces. The
/// handling for this type therefore lives in its own set of owner methods, apart from those for
/// SqlNoMinValue.
/// </summary>
private class NoMinValueNoSpacesDelegate : AstDelegate<SqlNoMinValueNoSpaces, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
/// <summary>
/// To add a delegate for a new node type, copy this shape: derive from AstDelegate&lt;TNode,
/// TContext&gt;, store the owner, pass the request to base, and forward each hook to an owner
/// method named after the hook plus the node type. The compiler rejects the class until every named
/// owner method exists.
/// </summary>
public NoMinValueNoSpacesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlNoMinValueNoSpaces node, TContext ctx) => owner.VisitNoMinValueNoSpaces(node, ctx);
protected override void BeforeChildren(SqlNoMinValueNoSpaces node, TContext ctx) => owner.BeforeChildrenNoMinValueNoSpaces(node, ctx);
protected override void AfterChildren(SqlNoMinValueNoSpaces node, TContext ctx) => owner.AfterChildrenNoMinValueNoSpaces(node, ctx);
protected override void EnterNode(SqlNoMinValueNoSpaces node, TContext ctx) => owner.EnterNodeNoMinValueNoSpaces(node, ctx);
protected override void ExitNode(SqlNoMinValueNoSpaces node, TContext ctx) => owner.ExitNodeNoMinValueNoSpaces(node, ctx);
}
/// <summary>
/// Owner methods are bound by name at compile time. Renaming VisitNoOrderNoSpaces or one of its
/// siblings on the provider, or changing its signature, breaks this class at build time rather than
/// silently dropping the hook.
/// </summary>
private class NoOrderNoSpacesDelegate : AstDelegate<SqlNoOrderNoSpaces, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public NoOrderNoSpacesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlNoOrderNoSpaces node, TContext ctx) => owner.VisitNoOrderNoSpaces(node, ctx);
protected override void BeforeChildren(SqlNoOrderNoSpaces node, TContext ctx) => owner.BeforeChildrenNoOrderNoSpaces(node, ctx);
protected override void AfterChildren(SqlNoOrderNoSpaces node, TContext ctx) => owner.AfterChildrenNoOrderNoSpaces(node, ctx);
protected override void EnterNode(SqlNoOrderNoSpaces node, TContext ctx) => owner.EnterNodeNoOrderNoSpaces(node, ctx);
protected override void ExitNode(SqlNoOrderNoSpaces node, TContext ctx) => owner.ExitNodeNoOrderNoSpaces(node, ctx);
}
/// <summary>
/// SqlOrder gets its own delegate and owner methods, separate from SqlNoOrderNoSpaces above.
/// Nothing here links the two, so behaviour meant for both must be written in both sets of owner
/// methods.
/// </summary>
private class OrderDelegate : AstDelegate<SqlOrder, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public OrderDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
/// <summary>
/// SqlDelegateProvider is abstract, so a non-null owner is at run time an instance of some derived
/// provider. If the owner's per-node methods are virtual, the derived type's overrides are what
/// these forwarders end up running.
/// </summary>
protected override void Visit(SqlOrder node, TContext ctx) => owner.VisitOrder(node, ctx);
protected override void BeforeChildren(SqlOrder node, TContext ctx) => owner.BeforeChildrenOrder(node, ctx);
protected override void AfterChildren(SqlOrder node, TContext ctx) => owner.AfterChildrenOrder(node, ctx);
protected override void EnterNode(SqlOrder node, TContext ctx) => owner.EnterNodeOrder(node, ctx);
protected override void ExitNode(SqlOrder node, TContext ctx) => owner.ExitNodeOrder(node, ctx);
}
/// <summary>
/// The delegate keeps no per-node state, only the owner reference, so one instance can handle any
/// number of SqlSequenceGeneratorIncrement nodes in any order. Anything that must persist between
/// nodes has to live in the owner or in ctx.
/// </summary>
private class SequenceGeneratorIncrementDelegate : AstDelegate<SqlSequenceGeneratorIncrement, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public SequenceGeneratorIncrementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlSequenceGeneratorIncrement node, TContext ctx) => owner.VisitSequenceGeneratorIncrement(node, ctx);
protected override void BeforeChildren(SqlSequenceGeneratorIncrement node, TContext ctx) => owner.BeforeChildrenSequenceGeneratorIncrement(node, ctx);
protected override void AfterChildren(SqlSequenceGeneratorIncrement node, TContext ctx) => owner.AfterChildrenSequenceGeneratorIncrement(node, ctx);
protected override void EnterNode(SqlSequenceGeneratorIncrement node, TContext ctx) => owner.EnterNodeSequenceGeneratorIncrement(node, ctx);
protected override void ExitNode(SqlSequenceGeneratorIncrement node, TContext ctx) => owner.ExitNodeSequenceGeneratorIncrement(node, ctx);
}
/// <summary>
/// Every hook here returns void, so an owner handler cannot hand a result back through this
/// delegate. Output from visiting a SqlSequenceGeneratorIncrementByOption node has to be written to
/// ctx or to the owner's own fields.
/// </summary>
private class SequenceGeneratorIncrementByOptionDelegate : AstDelegate<SqlSequenceGeneratorIncrementByOption, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public SequenceGeneratorIncrementByOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlSequenceGeneratorIncrementByOption node, TContext ctx) => owner.VisitSequenceGeneratorIncrementByOption(node, ctx);
protected override void BeforeChildren(SqlSequenceGeneratorIncrementByOption node, TContext ctx) => owner.BeforeChildrenSequenceGeneratorIncrementByOption(node, ctx);
protected override void AfterChildren(SqlSequenceGeneratorIncrementByOption node, TContext ctx) => owner.AfterChildrenSequenceGeneratorIncrementByOption(node, ctx);
protected override void EnterNode(SqlSequenceGeneratorIncrementByOption node, TContext ctx) => owner.EnterNodeSequenceGeneratorIncrementByOption(node, ctx);
protected override void ExitNode(SqlSequenceGeneratorIncrementByOption node, TContext ctx) => owner.ExitNodeSequenceGeneratorIncrementByOption(node, ctx);
}
/// <summary>
/// The request passed to the constructor goes only to the AstDelegate base. This class never keeps
/// or reads it, so whatever the request controls is handled by the base.
/// </summary>
private class SequenceGeneratorMaxValueDelegate : AstDelegate<SqlSequenceGeneratorMaxValue, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public SequenceGeneratorMaxValueDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
/// <summary>
/// Each expression-bodied override is a single call with no branching. A
/// SqlSequenceGeneratorMaxValue node therefore reaches the owner for every hook this class
/// overrides, with no filtering by node content.
/// </summary>
protected override void Visit(SqlSequenceGeneratorMaxValue node, TContext ctx) => owner.VisitSequenceGeneratorMaxValue(node, ctx);
protected override void BeforeChildren(SqlSequenceGeneratorMaxValue node, TContext ctx) => owner.BeforeChildrenSequenceGeneratorMaxValue(node, ctx);
protected override void AfterChildren(SqlSequenceGeneratorMaxValue node, TContext ctx) => owner.AfterChildrenSequenceGeneratorMaxValue(node, ctx);
protected override void EnterNode(SqlSequenceGeneratorMaxValue node, TContext ctx) => owner.EnterNodeSequenceGeneratorMaxValue(node, ctx);
protected override void ExitNode(SqlSequenceGeneratorMaxValue node, TContext ctx) => owner.ExitNodeSequenceGeneratorMaxValue(node, ctx);
}
/// <summary>
/// Mirrors the max-value delegate above for SqlSequenceGeneratorMinValue. Because the two are
/// separate classes with separate owner handlers, changing one pair of handlers does not affect the
/// other.
/// </summary>
private class SequenceGeneratorMinValueDelegate : AstDelegate<SqlSequenceGeneratorMinValue, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public SequenceGeneratorMinValueDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlSequenceGeneratorMinValue node, TContext ctx) => owner.VisitSequenceGeneratorMinValue(node, ctx);
protected override void BeforeChildren(SqlSequenceGeneratorMinValue node, TContext ctx) => owner.BeforeChildrenSequenceGeneratorMinValue(node, ctx);
protected override void AfterChildren(SqlSequenceGeneratorMinValue node, TContext ctx) => owner.AfterChildrenSequenceGeneratorMinValue(node, ctx);
protected override void EnterNode(SqlSequenceGeneratorMinValue node, TContext ctx) => owner.EnterNodeSequenceGeneratorMinValue(node, ctx);
protected override void ExitNode(SqlSequenceGeneratorMinValue node, TContext ctx) => owner.ExitNodeSequenceGeneratorMinValue(node, ctx);
}
/// <summary>
/// This delegate does not inspect the SqlAlwaysOrDefault node. Any branching on its content belongs
/// in the owner's handlers, where the node arrives already typed as SqlAlwaysOrDefault.
/// </summary>
private class AlwaysOrDefaultDelegate : AstDelegate<SqlAlwaysOrDefault, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public AlwaysOrDefaultDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlAlwaysOrDefault node, TContext ctx) => owner.VisitAlwaysOrDefault(node, ctx);
protected override void BeforeChildren(SqlAlwaysOrDefault node, TContext ctx) => owner.BeforeChildrenAlwaysOrDefault(node, ctx);
protected override void AfterChildren(SqlAlwaysOrDefault node, TContext ctx) => owner.AfterChildrenAlwaysOrDefault(node, ctx);
protected override void EnterNode(SqlAlwaysOrDefault node, TContext ctx) => owner.EnterNodeAlwaysOrDefault(node, ctx);
protected override void ExitNode(SqlAlwaysOrDefault node, TContext ctx) => owner.ExitNodeAlwaysOrDefault(node, ctx);
}
/// <summary>
/// Forwarding targets are distinct method names per node type, not overloads of one name. The owner
/// method that runs for a SqlCommonSequenceGeneratorOptions node is therefore fixed here by name.
/// </summary>
private class CommonSequenceGeneratorOptionsDelegate : AstDelegate<SqlCommonSequenceGeneratorOptions, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public CommonSequenceGeneratorOptionsDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlCommonSequenceGeneratorOptions node, TContext ctx) => owner.VisitCommonSequenceGeneratorOptions(node, ctx);
protected override void BeforeChildren(SqlCommonSequenceGeneratorOptions node, TContext ctx) => owner.BeforeChildrenCommonSequenceGeneratorOptions(node, ctx);
protected override void AfterChildren(SqlCommonSequenceGeneratorOptions node, TContext ctx) => owner.AfterChildrenCommonSequenceGeneratorOptions(node, ctx);
protected override void EnterNode(SqlCommonSequenceGeneratorOptions node, TContext ctx) => owner.EnterNodeCommonSequenceGeneratorOptions(node, ctx);
protected override void ExitNode(SqlCommonSequenceGeneratorOptions node, TContext ctx) => owner.ExitNodeCommonSequenceGeneratorOptions(node, ctx);
}
/// <summary>
/// The owner's EnterNode and ExitNode handlers for SqlGeneratedAsIdentity are called from separate
/// overrides. State that the enter handler sets in ctx must be undone by the exit handler; this
/// delegate does nothing between them.
/// </summary>
private class GeneratedAsIdentityDelegate : AstDelegate<SqlGeneratedAsIdentity, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public GeneratedAsIdentityDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlGeneratedAsIdentity node, TContext ctx) => owner.VisitGeneratedAsIdentity(node, ctx);
protected override void BeforeChildren(SqlGeneratedAsIdentity node, TContext ctx) => owner.BeforeChildrenGeneratedAsIdentity(node, ctx);
protected override void AfterChildren(SqlGeneratedAsIdentity node, TContext ctx) => owner.AfterChildrenGeneratedAsIdentity(node, ctx);
protected override void EnterNode(SqlGeneratedAsIdentity node, TContext ctx) => owner.EnterNodeGeneratedAsIdentity(node, ctx);
protected override void ExitNode(SqlGeneratedAsIdentity node, TContext ctx) => owner.ExitNodeGeneratedAsIdentity(node, ctx);
}
/// <summary>
/// Constructed like the rest, with an owner and a VisitorRequest. Nothing here stops two delegates
/// from sharing one owner, and because each only calls methods on it, any state they share lives in
/// that owner.
/// </summary>
private class GeneratedAsRowDelegate : AstDelegate<SqlGeneratedAsRow, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public GeneratedAsRowDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlGeneratedAsRow node, TContext ctx) => owner.VisitGeneratedAsRow(node, ctx);
protected override void BeforeChildren(SqlGeneratedAsRow node, TContext ctx) => owner.BeforeChildrenGeneratedAsRow(node, ctx);
protected override void AfterChildren(SqlGeneratedAsRow node, TContext ctx) => owner.AfterChildrenGeneratedAsRow(node, ctx);
protected override void EnterNode(SqlGeneratedAsRow node, TContext ctx) => owner.EnterNodeGeneratedAsRow(node, ctx);
protected override void ExitNode(SqlGeneratedAsRow node, TContext ctx) => owner.ExitNodeGeneratedAsRow(node, ctx);
}
/// <summary>
/// The delegate adds no ordering of its own. The sequence in which the owner's GeneratedClause
/// handlers run is exactly the sequence in which the base fires the hooks for a SqlGeneratedClause
/// node.
/// </summary>
private class GeneratedClauseDelegate : AstDelegate<SqlGeneratedClause, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public GeneratedClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlGeneratedClause node, TContext ctx) => owner.VisitGeneratedClause(node, ctx);
protected override void BeforeChildren(SqlGeneratedClause node, TContext ctx) => owner.BeforeChildrenGeneratedClause(node, ctx);
protected override void AfterChildren(SqlGeneratedClause node, TContext ctx) => owner.AfterChildrenGeneratedClause(node, ctx);
protected override void EnterNode(SqlGeneratedClause node, TContext ctx) => owner.EnterNodeGeneratedClause(node, ctx);
protected override void ExitNode(SqlGeneratedClause node, TContext ctx) => owner.ExitNodeGeneratedClause(node, ctx);
}
/// <summary>
/// ctx is passed as a plain TContext parameter, not by ref. If TContext is a value type, changes an
/// owner handler makes to its parameter are not seen by later hooks.
/// </summary>
private class SequenceGeneratorRenameOptionDelegate : AstDelegate<SqlSequenceGeneratorRenameOption, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public SequenceGeneratorRenameOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlSequenceGeneratorRenameOption node, TContext ctx) => owner.VisitSequenceGeneratorRenameOption(node, ctx);
protected override void BeforeChildren(SqlSequenceGeneratorRenameOption node, TContext ctx) => owner.BeforeChildrenSequenceGeneratorRenameOption(node, ctx);
protected override void AfterChildren(SqlSequenceGeneratorRenameOption node, TContext ctx) => owner.AfterChildrenSequenceGeneratorRenameOption(node, ctx);
protected override void EnterNode(SqlSequenceGeneratorRenameOption node, TContext ctx) => owner.EnterNodeSequenceGeneratorRenameOption(node, ctx);
protected override void ExitNode(SqlSequenceGeneratorRenameOption node, TContext ctx) => owner.ExitNodeSequenceGeneratorRenameOption(node, ctx);
}
/// <summary>
/// Being private, this delegate cannot be built outside the provider. Custom handling of
/// SqlSequenceGeneratorSetSchemaOption hooks is therefore written in the provider's SetSchemaOption
/// handlers, not by replacing this class.
/// </summary>
private class SequenceGeneratorSetSchemaOptionDelegate : AstDelegate<SqlSequenceGeneratorSetSchemaOption, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public SequenceGeneratorSetSchemaOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlSequenceGeneratorSetSchemaOption node, TContext ctx) => owner.VisitSequenceGeneratorSetSchemaOption(node, ctx);
protected override void BeforeChildren(SqlSequenceGeneratorSetSchemaOption node, TContext ctx) => owner.BeforeChildrenSequenceGeneratorSetSchemaOption(node, ctx);
protected override void AfterChildren(SqlSequenceGeneratorSetSchemaOption node, TContext ctx) => owner.AfterChildrenSequenceGeneratorSetSchemaOption(node, ctx);
protected override void EnterNode(SqlSequenceGeneratorSetSchemaOption node, TContext ctx) => owner.EnterNodeSequenceGeneratorSetSchemaOption(node, ctx);
protected override void ExitNode(SqlSequenceGeneratorSetSchemaOption node, TContext ctx) => owner.ExitNodeSequenceGeneratorSetSchemaOption(node, ctx);
}
/// <summary>
/// SqlSequenceGeneratorStartValue and SqlSequenceGeneratorStartWithOption below each get their own
/// delegate and handler set. The delegates do not call each other, so any link between the two is
/// up to the owner handlers.
/// </summary>
private class SequenceGeneratorStartValueDelegate : AstDelegate<SqlSequenceGeneratorStartValue, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public SequenceGeneratorStartValueDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlSequenceGeneratorStartValue node, TContext ctx) => owner.VisitSequenceGeneratorStartValue(node, ctx);
protected override void BeforeChildren(SqlSequenceGeneratorStartValue node, TContext ctx) => owner.BeforeChildrenSequenceGeneratorStartValue(node, ctx);
protected override void AfterChildren(SqlSequenceGeneratorStartValue node, TContext ctx) => owner.AfterChildrenSequenceGeneratorStartValue(node, ctx);
protected override void EnterNode(SqlSequenceGeneratorStartValue node, TContext ctx) => owner.EnterNodeSequenceGeneratorStartValue(node, ctx);
protected override void ExitNode(SqlSequenceGeneratorStartValue node, TContext ctx) => owner.ExitNodeSequenceGeneratorStartValue(node, ctx);
}
/// <summary>
/// Hooks are forwarded in the form the base passes them, node first and ctx second, which is the
/// parameter order every owner handler called in this file takes.
/// </summary>
private class SequenceGeneratorStartWithOptionDelegate : AstDelegate<SqlSequenceGeneratorStartWithOption, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public SequenceGeneratorStartWithOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlSequenceGeneratorStartWithOption node, TContext ctx) => owner.VisitSequenceGeneratorStartWithOption(node, ctx);
protected override void BeforeChildren(SqlSequenceGeneratorStartWithOption node, TContext ctx) => owner.BeforeChildrenSequenceGeneratorStartWithOption(node, ctx);
protected override void AfterChildren(SqlSequenceGeneratorStartWithOption node, TContext ctx) => owner.AfterChildrenSequenceGeneratorStartWithOption(node, ctx);
protected override void EnterNode(SqlSequenceGeneratorStartWithOption node, TContext ctx) => owner.EnterNodeSequenceGeneratorStartWithOption(node, ctx);
protected override void ExitNode(SqlSequenceGeneratorStartWithOption node, TContext ctx) => owner.ExitNodeSequenceGeneratorStartWithOption(node, ctx);
}
/// <summary>
/// From here the same forwarding pattern covers the column-constraint node types, with owner
/// methods named after each of those types.
/// </summary>
private class CheckColumnConstraintDelegate : AstDelegate<SqlCheckColumnConstraint, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public CheckColumnConstraintDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlCheckColumnConstraint node, TContext ctx) => owner.VisitCheckColumnConstraint(node, ctx);
protected override void BeforeChildren(SqlCheckColumnConstraint node, TContext ctx) => owner.BeforeChildrenCheckColumnConstraint(node, ctx);
protected override void AfterChildren(SqlCheckColumnConstraint node, TContext ctx) => owner.AfterChildrenCheckColumnConstraint(node, ctx);
protected override void EnterNode(SqlCheckColumnConstraint node, TContext ctx) => owner.EnterNodeCheckColumnConstraint(node, ctx);
protected override void ExitNode(SqlCheckColumnConstraint node, TContext ctx) => owner.ExitNodeCheckColumnConstraint(node, ctx);
}
/// <summary>
/// This delegate only calls the owner's ColumnConstraint handlers. The more specific constraint
/// types around it each have their own delegate and their own handlers.
/// </summary>
private class ColumnConstraintDelegate : AstDelegate<SqlColumnConstraint, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public ColumnConstraintDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlColumnConstraint node, TContext ctx) => owner.VisitColumnConstraint(node, ctx);
protected override void BeforeChildren(SqlColumnConstraint node, TContext ctx) => owner.BeforeChildrenColumnConstraint(node, ctx);
protected override void AfterChildren(SqlColumnConstraint node, TContext ctx) => owner.AfterChildrenColumnConstraint(node, ctx);
protected override void EnterNode(SqlColumnConstraint node, TContext ctx) => owner.EnterNodeColumnConstraint(node, ctx);
protected override void ExitNode(SqlColumnConstraint node, TContext ctx) => owner.ExitNodeColumnConstraint(node, ctx);
}
/// <summary>
/// Because owner is readonly and has no setter, swapping the handler set for
/// SqlConstraintNameDefinition nodes means building a new delegate with a different provider.
/// </summary>
private class ConstraintNameDefinitionDelegate : AstDelegate<SqlConstraintNameDefinition, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public ConstraintNameDefinitionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlConstraintNameDefinition node, TContext ctx) => owner.VisitConstraintNameDefinition(node, ctx);
protected override void BeforeChildren(SqlConstraintNameDefinition node, TContext ctx) => owner.BeforeChildrenConstraintNameDefinition(node, ctx);
protected override void AfterChildren(SqlConstraintNameDefinition node, TContext ctx) => owner.AfterChildrenConstraintNameDefinition(node, ctx);
protected override void EnterNode(SqlConstraintNameDefinition node, TContext ctx) => owner.EnterNodeConstraintNameDefinition(node, ctx);
protected override void ExitNode(SqlConstraintNameDefinition node, TContext ctx) => owner.ExitNodeConstraintNameDefinition(node, ctx);
}
/// <summary>
/// The delegate does not check ctx for null. Whether a null context is allowed for
/// SqlDefaultColumnConstraint hooks is decided by the base and the owner's handlers.
/// </summary>
private class DefaultColumnConstraintDelegate : AstDelegate<SqlDefaultColumnConstraint, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public DefaultColumnConstraintDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlDefaultColumnConstraint node, TContext ctx) => owner.VisitDefaultColumnConstraint(node, ctx);
protected override void BeforeChildren(SqlDefaultColumnConstraint node, TContext ctx) => owner.BeforeChildrenDefaultColumnConstraint(node, ctx);
protected override void AfterChildren(SqlDefaultColumnConstraint node, TContext ctx) => owner.AfterChildrenDefaultColumnConstraint(node, ctx);
protected override void EnterNode(SqlDefaultColumnConstraint node, TContext ctx) => owner.EnterNodeDefaultColumnConstraint(node, ctx);
protected override void ExitNode(SqlDefaultColumnConstraint node, TContext ctx) => owner.ExitNodeDefaultColumnConstraint(node, ctx);
}
/// <summary>
/// The owner's identity-column-option handlers receive exactly the arguments the base passes, with
/// nothing added. Any information they need beyond the node and ctx must come from the owner's own
/// fields.
/// </summary>
private class IdentityColumnOptionDelegate : AstDelegate<SqlIdentityColumnOption, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public IdentityColumnOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlIdentityColumnOption node, TContext ctx) => owner.VisitIdentityColumnOption(node, ctx);
protected override void BeforeChildren(SqlIdentityColumnOption node, TContext ctx) => owner.BeforeChildrenIdentityColumnOption(node, ctx);
protected override void AfterChildren(SqlIdentityColumnOption node, TContext ctx) => owner.AfterChildrenIdentityColumnOption(node, ctx);
protected override void EnterNode(SqlIdentityColumnOption node, TContext ctx) => owner.EnterNodeIdentityColumnOption(node, ctx);
protected override void ExitNode(SqlIdentityColumnOption node, TContext ctx) => owner.ExitNodeIdentityColumnOption(node, ctx);
}
/// <summary>
/// As a private nested class it has no public surface of its own. Code outside the provider works
/// with the provider's SqlNullColumnConstraint handlers, never with this type.
/// </summary>
private class NullColumnConstraintDelegate : AstDelegate<SqlNullColumnConstraint, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public NullColumnConstraintDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlNullColumnConstraint node, TContext ctx) => owner.VisitNullColumnConstraint(node, ctx);
protected override void BeforeChildren(SqlNullColumnConstraint node, TContext ctx) => owner.BeforeChildrenNullColumnConstraint(node, ctx);
protected override void AfterChildren(SqlNullColumnConstraint node, TContext ctx) => owner.AfterChildrenNullColumnConstraint(node, ctx);
protected override void EnterNode(SqlNullColumnConstraint node, TContext ctx) => owner.EnterNodeNullColumnConstraint(node, ctx);
protected override void ExitNode(SqlNullColumnConstraint node, TContext ctx) => owner.ExitNodeNullColumnConstraint(node, ctx);
}
/// <summary>
/// Hooks for SqlReferencesColumnConstraint map one-to-one onto owner handlers. Forwarding a further
/// hook for this node type needs both a new override here and a matching owner method.
/// </summary>
private class ReferencesColumnConstraintDelegate : AstDelegate<SqlReferencesColumnConstraint, TContext>
{
private readonly SqlDelegateProvider<TContext> owner;
public ReferencesColumnConstraintDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
protected override void Visit(SqlReferencesColumnConstraint node, TContext ctx) => owner.VisitReferencesColumnConstraint(node, ctx);
protected override void BeforeChildren(SqlReferencesColumnConstraint node, TContext ctx) => owner.BeforeChildrenReferencesColumnConstraint(node, ctx);
protected override void AfterChildren(SqlReferencesColumnConstraint node, TContext ctx) => owner.AfterChildrenReferencesColumnConstraint(node, ctx);
protected override void EnterNode(SqlReferencesColumnConstraint node, TContext ctx) => owner.EnterNodeReferencesColumnConstraint(node, ctx);
protected override void ExitNode(SqlReferencesColumnConstraint node, TContext ctx) => owner.ExitNodeReferencesColumnConstraint(node, ctx);
}
private partial class UniqueColumnConstraintDelegate : AstDelegate<SqlUniqueColumnConstraint, TContext>
{
/// <summary>
/// Holds the provider that the unique-column-constraint forwarders call. Like the other owner
/// fields, it is readonly and assigned in the constructor below.
/// </summary>
private readonly SqlDelegateProvider<TContext> owner;
/// <summary>
/// Same constructor shape as the other delegates: the request goes to the AstDelegate base first,
/// then the owner is stored, with no null check on owner here.
/// </summary>
public UniqueColumnConstraintDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request) => this.owner = owner;
/// <summary>
/// The owner's Visit handler receives the node already typed as SqlUniqueColumnConstraint, so it
/// can read that type's members without a cast.
/// </summary>
protected override void Visit(SqlUniqueColumnConstraint node, TContext ctx) => owner.VisitUniqueColumnConstraint(node, ctx);
protected override void BeforeChildren(SqlUniqueColumnConstraint node, TContext ctx) => owner.BeforeChildrenUniqueColumnConstraint(node, ctx);
protected override void AfterChildren(SqlUniqueColumnConstraint node, TContext ctx) => owner.AfterChildrenUniqueColumnConstraint(node, ctx);
/// <summary>
/// Enter forwarding mirrors the other delegates, passing the same node and ctx that the base
/// supplied.
/// </summary>
protected override void EnterNode(SqlUniqueColumnConstraint node, TContext ctx) => owner.EnterNodeUniqueColumnConstraint(node, ctx);
}
}
