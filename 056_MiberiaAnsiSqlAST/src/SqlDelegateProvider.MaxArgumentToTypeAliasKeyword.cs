/*
 * Provides overridable hooks for each kind of SQL syntax-tree node, and by default each hook
 * passes the node and context unchanged to the hook of the same kind for a broader category, such
 * as data types, expressions, compounds, atoms or date-time types. A subclass gets behavior for a
 * whole category by overriding the category hook, and behavior for one node by overriding the
 * specific hook. A specific override that never calls its base cuts that node off from the
 * category hook. Every method carries a DelegateRequestAttribute that pairs it with a
 * VisitorRequest value and a number, and all the hooks of one node type share that number. No
 * state is kept here; anything the hooks share travels in the TContext argument.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;

    public abstract partial class SqlDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
    {
        /// <summary>
        /// SqlMaxArgument hooks go to the DataTypeSizeArgument family rather than straight to the
        /// DataType family. A subclass that wants to handle every size argument in one place
        /// overrides those general hooks, and overrides these only when the max form needs its own
        /// handling. Each forwarding call compiles only because a SqlMaxArgument converts to the
        /// node type the general hook accepts.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 840, (global::Zenletia.Common.Visitor.VisitorRequest)(2))]
        protected virtual void VisitMaxArgument(SqlMaxArgument node, TContext ctx) { VisitDataTypeSizeArgument(node, ctx); }
        /// <summary>
        /// The node and ctx are forwarded as they are. If a subclass overrides only
        /// BeforeChildrenDataTypeSizeArgument, a SqlMaxArgument still reaches it through this
        /// default. An override here that leaves out base.BeforeChildrenMaxArgument(node, ctx)
        /// stops that for this node type only, and other size-argument nodes are unaffected.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 840, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaxArgument(SqlMaxArgument node, TContext ctx) { BeforeChildrenDataTypeSizeArgument(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 840, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaxArgument(SqlMaxArgument node, TContext ctx) { AfterChildrenDataTypeSizeArgument(node, ctx); }
        /// <summary>
        /// A subclass that sets something up in ctx in an EnterNode hook and undoes it in the
        /// matching ExitNode hook should override both at the same level, either here or at the
        /// category. Otherwise a node could run one half without the other.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 840, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaxArgument(SqlMaxArgument node, TContext ctx) { EnterNodeDataTypeSizeArgument(node, ctx); }
        /// <summary>
        /// If an override of this method returns without calling base, ExitNodeDataTypeSizeArgument
        /// is not run for a SqlMaxArgument, and any work that hook does with ctx for the node is
        /// lost.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 840, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaxArgument(SqlMaxArgument node, TContext ctx) { ExitNodeDataTypeSizeArgument(node, ctx); }
        /// <summary>
        /// The national large-object type falls back to the DataType hooks, like most type nodes
        /// here. For example, a subclass that counts data types by overriding VisitDataType also
        /// counts this node, with no change to this file.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 841, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitNationalCharacterLargeObjectType(SqlNationalCharacterLargeObjectType node, TContext ctx) { VisitDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 841, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNationalCharacterLargeObjectType(SqlNationalCharacterLargeObjectType node, TContext ctx) { BeforeChildrenDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 841, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNationalCharacterLargeObjectType(SqlNationalCharacterLargeObjectType node, TContext ctx) { AfterChildrenDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 841, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNationalCharacterLargeObjectType(SqlNationalCharacterLargeObjectType node, TContext ctx) { EnterNodeDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 841, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNationalCharacterLargeObjectType(SqlNationalCharacterLargeObjectType node, TContext ctx) { ExitNodeDataType(node, ctx); }
        /// <summary>
        /// Suppose VisitNationalCharCharacterType is overridden to record the node and then call
        /// base.VisitNationalCharCharacterType(node, ctx). That runs the specific logic first and
        /// the DataType logic second. Putting the base call first reverses the order, which matters
        /// when both write to the same ctx.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 842, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitNationalCharCharacterType(SqlNationalCharCharacterType node, TContext ctx) { VisitDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 842, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNationalCharCharacterType(SqlNationalCharCharacterType node, TContext ctx) { BeforeChildrenDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 842, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNationalCharCharacterType(SqlNationalCharCharacterType node, TContext ctx) { AfterChildrenDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 842, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNationalCharCharacterType(SqlNationalCharCharacterType node, TContext ctx) { EnterNodeDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 842, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNationalCharCharacterType(SqlNationalCharCharacterType node, TContext ctx) { ExitNodeDataType(node, ctx); }
        /// <summary>
        /// SqlNLiteral goes to the Atom hooks, not the DataType hooks. Atom overrides see it and
        /// DataType overrides do not, even though the surrounding nodes are data types. Its
        /// attribute number is not in sequence with its neighbors, so a method's position in this
        /// file does not tell you its number.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 990, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitNLiteral(SqlNLiteral node, TContext ctx) { VisitAtom(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 990, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNLiteral(SqlNLiteral node, TContext ctx) { BeforeChildrenAtom(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 990, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNLiteral(SqlNLiteral node, TContext ctx) { AfterChildrenAtom(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 990, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNLiteral(SqlNLiteral node, TContext ctx) { EnterNodeAtom(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 990, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNLiteral(SqlNLiteral node, TContext ctx) { ExitNodeAtom(node, ctx); }
        /// <summary>
        /// Each of the five hooks of the simple data type forwards to a hook of the same kind:
        /// Visit to Visit, BeforeChildren to BeforeChildren, and so on. Request kinds never cross
        /// over when a node moves up to its category.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 843, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitSimpleDataType(SqlSimpleDataType node, TContext ctx) { VisitDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 843, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSimpleDataType(SqlSimpleDataType node, TContext ctx) { BeforeChildrenDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 843, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSimpleDataType(SqlSimpleDataType node, TContext ctx) { AfterChildrenDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 843, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSimpleDataType(SqlSimpleDataType node, TContext ctx) { EnterNodeDataType(node, ctx); }
        /// <summary>
        /// An override placed here affects only SqlSimpleDataType. An override of ExitNodeDataType
        /// would also reach every other node in this file that forwards to the DataType hooks.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 843, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSimpleDataType(SqlSimpleDataType node, TContext ctx) { ExitNodeDataType(node, ctx); }
        /// <summary>
        /// A struct body goes to the Compound hooks, the same category as a struct definition, so
        /// one Compound override covers both. A struct type goes to DataType and a struct literal
        /// goes to Expr, so logic that must touch every struct-related node needs overrides in all
        /// three categories.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 844, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStructBody(SqlStructBody node, TContext ctx) { VisitCompound(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 844, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStructBody(SqlStructBody node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 844, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStructBody(SqlStructBody node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 844, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStructBody(SqlStructBody node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 844, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStructBody(SqlStructBody node, TContext ctx) { ExitNodeCompound(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 845, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStructDefinition(SqlStructDefinition node, TContext ctx) { VisitCompound(node, ctx); }
        /// <summary>
        /// SqlStructDefinition reaches the Compound hooks in exactly the same way as SqlStructBody.
        /// Put an override meant for only one of them here or in the body hooks. An override in the
        /// Compound hooks changes both, and every other compound node as well.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 845, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStructDefinition(SqlStructDefinition node, TContext ctx) { BeforeChildrenCompound(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 845, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStructDefinition(SqlStructDefinition node, TContext ctx) { AfterChildrenCompound(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 845, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStructDefinition(SqlStructDefinition node, TContext ctx) { EnterNodeCompound(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 845, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStructDefinition(SqlStructDefinition node, TContext ctx) { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// A struct literal is treated as an expression. Overrides of VisitExpr and the related
        /// hooks see it, while overrides of the DataType or Compound hooks do not.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 846, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStructLiteralExpr(SqlStructLiteralExpr node, TContext ctx) { VisitExpr(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 846, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStructLiteralExpr(SqlStructLiteralExpr node, TContext ctx) { BeforeChildrenExpr(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 846, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStructLiteralExpr(SqlStructLiteralExpr node, TContext ctx) { AfterChildrenExpr(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 846, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStructLiteralExpr(SqlStructLiteralExpr node, TContext ctx) { EnterNodeExpr(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 846, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStructLiteralExpr(SqlStructLiteralExpr node, TContext ctx) { ExitNodeExpr(node, ctx); }
        /// <summary>
        /// SqlStructType, unlike the struct body and definition above, uses the DataType hooks. A
        /// subclass that changes VisitDataType therefore changes how struct types are handled,
        /// unless VisitStructType is overridden without a base call.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 847, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStructType(SqlStructType node, TContext ctx) { VisitDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 847, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStructType(SqlStructType node, TContext ctx) { BeforeChildrenDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 847, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStructType(SqlStructType node, TContext ctx) { AfterChildrenDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 847, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStructType(SqlStructType node, TContext ctx) { EnterNodeDataType(node, ctx); }
        /// <summary>
        /// An override of ExitNodeStructType that calls base still runs ExitNodeDataType
        /// afterwards. Skipping base leaves out the shared data-type work for struct types only.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 847, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStructType(SqlStructType node, TContext ctx) { ExitNodeDataType(node, ctx); }
        /// <summary>
        /// SqlTableType forwards to the DataType hooks, while SqlTableTypeColumnDefinition below
        /// forwards to TableTypeOptions. To handle a table type together with its column
        /// definitions, a subclass needs overrides in both categories.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 848, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTableType(SqlTableType node, TContext ctx) { VisitDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 848, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableType(SqlTableType node, TContext ctx) { BeforeChildrenDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 848, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableType(SqlTableType node, TContext ctx) { AfterChildrenDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 848, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableType(SqlTableType node, TContext ctx) { EnterNodeDataType(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 848, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableType(SqlTableType node, TContext ctx) { ExitNodeDataType(node, ctx); }
        /// <summary>
        /// Column definitions of a table type move up to the TableTypeOptions hooks. Whatever those
        /// hooks do with ctx also applies to column definitions, unless the matching hook here is
        /// overridden without a base call.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 849, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTableTypeColumnDefinition(SqlTableTypeColumnDefinition node, TContext ctx) { VisitTableTypeOptions(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 849, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableTypeColumnDefinition(SqlTableTypeColumnDefinition node, TContext ctx) { BeforeChildrenTableTypeOptions(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 849, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableTypeColumnDefinition(SqlTableTypeColumnDefinition node, TContext ctx) { AfterChildrenTableTypeOptions(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 849, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableTypeColumnDefinition(SqlTableTypeColumnDefinition node, TContext ctx) { EnterNodeTableTypeOptions(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 849, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableTypeColumnDefinition(SqlTableTypeColumnDefinition node, TContext ctx) { ExitNodeTableTypeOptions(node, ctx); }
        /// <summary>
        /// SqlTime forwards straight to the DateTime hooks, while the LTZ and NTZ timestamp nodes
        /// below go through TimestampTime first. An override of TimestampTime therefore sees those
        /// two nodes but not SqlTime.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 850, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTime(SqlTime node, TContext ctx) { VisitDateTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 850, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTime(SqlTime node, TContext ctx) { BeforeChildrenDateTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 850, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTime(SqlTime node, TContext ctx) { AfterChildrenDateTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 850, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTime(SqlTime node, TContext ctx) { EnterNodeDateTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 850, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTime(SqlTime node, TContext ctx) { ExitNodeDateTime(node, ctx); }
        /// <summary>
        /// SqlTimestamp also goes straight to the DateTime hooks. For example, overriding
        /// VisitDateTime handles SqlTime, SqlTimestamp, SqlTimestamptzType and SqlTimetzType
        /// directly, and handles the LTZ and NTZ nodes only if the TimestampTime hooks pass them
        /// on.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 851, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTimestamp(SqlTimestamp node, TContext ctx) { VisitDateTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 851, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimestamp(SqlTimestamp node, TContext ctx) { BeforeChildrenDateTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 851, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimestamp(SqlTimestamp node, TContext ctx) { AfterChildrenDateTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 851, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimestamp(SqlTimestamp node, TContext ctx) { EnterNodeDateTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 851, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimestamp(SqlTimestamp node, TContext ctx) { ExitNodeDateTime(node, ctx); }
        /// <summary>
        /// SqlTimestampLTZ moves up one level to the TimestampTime hooks, and their own forwarding
        /// decides what happens next. For example, a subclass that overrides only
        /// VisitTimestampTime handles both SqlTimestampLTZ and SqlTimestampNTZ with a single
        /// method.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 852, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTimestampLTZ(SqlTimestampLTZ node, TContext ctx) { VisitTimestampTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 852, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimestampLTZ(SqlTimestampLTZ node, TContext ctx) { BeforeChildrenTimestampTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 852, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimestampLTZ(SqlTimestampLTZ node, TContext ctx) { AfterChildrenTimestampTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 852, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimestampLTZ(SqlTimestampLTZ node, TContext ctx) { EnterNodeTimestampTime(node, ctx); }
        /// <summary>
        /// A subclass that must tell LTZ and NTZ apart should override this method and its NTZ
        /// counterpart. Inside a TimestampTime override, the two arrive through the same hook.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 852, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimestampLTZ(SqlTimestampLTZ node, TContext ctx) { ExitNodeTimestampTime(node, ctx); }
        /// <summary>
        /// SqlTimestampNTZ uses the same TimestampTime route as SqlTimestampLTZ, so any change to
        /// the TimestampTime hooks affects both node types the same way.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 853, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTimestampNTZ(SqlTimestampNTZ node, TContext ctx) { VisitTimestampTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 853, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimestampNTZ(SqlTimestampNTZ node, TContext ctx) { BeforeChildrenTimestampTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 853, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimestampNTZ(SqlTimestampNTZ node, TContext ctx) { AfterChildrenTimestampTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 853, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimestampNTZ(SqlTimestampNTZ node, TContext ctx) { EnterNodeTimestampTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 853, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimestampNTZ(SqlTimestampNTZ node, TContext ctx) { ExitNodeTimestampTime(node, ctx); }
        /// <summary>
        /// SqlTimestamptzType skips TimestampTime and goes straight to DateTime, unlike the LTZ and
        /// NTZ nodes. Code that must see every timestamp node in this file has to cover both
        /// routes.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 854, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTimestamptzType(SqlTimestamptzType node, TContext ctx) { VisitDateTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 854, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimestamptzType(SqlTimestamptzType node, TContext ctx) { BeforeChildrenDateTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 854, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimestamptzType(SqlTimestamptzType node, TContext ctx) { AfterChildrenDateTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 854, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimestamptzType(SqlTimestamptzType node, TContext ctx) { EnterNodeDateTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 854, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimestamptzType(SqlTimestamptzType node, TContext ctx) { ExitNodeDateTime(node, ctx); }
        /// <summary>
        /// SqlTimetzType follows the same direct DateTime route as SqlTime. A DateTime override
        /// reaches it, and a TimestampTime override does not.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 855, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTimetzType(SqlTimetzType node, TContext ctx) { VisitDateTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 855, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimetzType(SqlTimetzType node, TContext ctx) { BeforeChildrenDateTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 855, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimetzType(SqlTimetzType node, TContext ctx) { AfterChildrenDateTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 855, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimetzType(SqlTimetzType node, TContext ctx) { EnterNodeDateTime(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 855, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimetzType(SqlTimetzType node, TContext ctx) { ExitNodeDateTime(node, ctx); }
        /// <summary>
        /// SqlTimeZone forwards to the TimeZoneOption hooks, a category separate from the date-time
        /// types above, so an override of the DateTime hooks does not see it.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 856, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTimeZone(SqlTimeZone node, TContext ctx) { VisitTimeZoneOption(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 856, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeZone(SqlTimeZone node, TContext ctx) { BeforeChildrenTimeZoneOption(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 856, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeZone(SqlTimeZone node, TContext ctx) { AfterChildrenTimeZoneOption(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 856, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeZone(SqlTimeZone node, TContext ctx) { EnterNodeTimeZoneOption(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 856, global::Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeZone(SqlTimeZone node, TContext ctx) { ExitNodeTimeZoneOption(node, ctx); }
        /// <summary>
        /// SqlTypeAliasKeyword forwards to the TypeAliasKeywordBase hooks. Overriding those Base
        /// hooks changes how this node is handled, unless the hooks here are overridden without
        /// calling base.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 991, global::Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitTypeAliasKeyword(SqlTypeAliasKeyword node, TContext ctx) { VisitTypeAliasKeywordBase(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 991, global::Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeAliasKeyword(SqlTypeAliasKeyword node, TContext ctx) { BeforeChildrenTypeAliasKeywordBase(node, ctx); }
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 991, global::Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeAliasKeyword(SqlTypeAliasKeyword node, TContext ctx) { AfterChildrenTypeAliasKeywordBase(node, ctx); }
        /// <summary>
        /// As with the other groups, the EnterNode hook passes the same node and ctx to its
        /// category hook, so state set in ctx by EnterNodeTypeAliasKeywordBase is visible to later
        /// hooks for this node.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(0, 991, global::Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeAliasKeyword(SqlTypeAliasKeyword node, TContext ctx) { EnterNodeTypeAliasKeywordBase(node, ctx); }
    }
}
