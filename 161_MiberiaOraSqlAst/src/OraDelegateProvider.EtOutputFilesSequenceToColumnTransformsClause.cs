/*
 * Routes visitor callbacks for eighteen Oracle SQL AST node types to shared category handlers, so
 * each type gets its own overridable hooks without duplicating logic. Every node type has five
 * virtual methods, one per VisitorRequest value (Visit, BeforeChildren, AfterChildren, EnterNode,
 * ExitNode), and each is tagged with a DelegateRequest attribute whose first two arguments are the
 * same for all five hooks of that type. Each hook passes its node and context unchanged to the
 * matching hook of a broader category: eleven types forward to the RecordSpecItem handlers and
 * seven to the Compound handlers. Nothing here keeps state or imposes an order among the hooks.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Hooks for OraEtOutputFilesSequence, tagged 191, forward to the RecordSpecItem handlers. The
    /// node is passed where the RecordSpecItem method expects its own parameter type, so these
    /// calls compile only while OraEtOutputFilesSequence converts to that type. Overriding any one
    /// of the five replaces the shared handling for this type alone. An override that still wants
    /// the shared behaviour must call the forwarded method itself.
    /// </summary>
    [DelegateRequest(1, 191, VisitorRequest.Visit)]
    protected virtual void VisitEtOutputFilesSequence(OraEtOutputFilesSequence node, TContext ctx) => VisitRecordSpecItem(node, ctx);
    [DelegateRequest(1, 191, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenEtOutputFilesSequence(OraEtOutputFilesSequence node, TContext ctx) => BeforeChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 191, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenEtOutputFilesSequence(OraEtOutputFilesSequence node, TContext ctx) => AfterChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 191, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeEtOutputFilesSequence(OraEtOutputFilesSequence node, TContext ctx) => EnterNodeRecordSpecItem(node, ctx);
    [DelegateRequest(1, 191, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeEtOutputFilesSequence(OraEtOutputFilesSequence node, TContext ctx) => ExitNodeRecordSpecItem(node, ctx);
    /// <summary>
    /// OraNameColon, tagged 192, forwards to the Compound handlers instead. This shows that the
    /// choice of category is made per type and does not follow the tag numbers. Neighbouring tags
    /// 191 and 192 go to different handler families.
    /// </summary>
    [DelegateRequest(1, 192, VisitorRequest.Visit)]
    protected virtual void VisitNameColon(OraNameColon node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(1, 192, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNameColon(OraNameColon node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 192, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNameColon(OraNameColon node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(1, 192, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNameColon(OraNameColon node, TContext ctx) => EnterNodeCompound(node, ctx);
    [DelegateRequest(1, 192, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNameColon(OraNameColon node, TContext ctx) => ExitNodeCompound(node, ctx);
    /// <summary>
    /// The second attribute argument rises by one per node type through this file, from 191 to 208,
    /// with no gaps. It is repeated unchanged on all five hooks of one type, here 193 for
    /// OraRecordSpecAllFiles, which goes to Compound.
    /// </summary>
    [DelegateRequest(1, 193, VisitorRequest.Visit)]
    protected virtual void VisitRecordSpecAllFiles(OraRecordSpecAllFiles node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(1, 193, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRecordSpecAllFiles(OraRecordSpecAllFiles node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 193, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRecordSpecAllFiles(OraRecordSpecAllFiles node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(1, 193, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRecordSpecAllFiles(OraRecordSpecAllFiles node, TContext ctx) => EnterNodeCompound(node, ctx);
    [DelegateRequest(1, 193, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRecordSpecAllFiles(OraRecordSpecAllFiles node, TContext ctx) => ExitNodeCompound(node, ctx);
    /// <summary>
    /// OraRecordSpecByteorder, tagged 194, goes to RecordSpecItem. OraRecoredSpecByteorder further
    /// down is a separate node type with its own tag, 205, and its own five hooks. Overriding a
    /// hook here leaves that other type untouched.
    /// </summary>
    [DelegateRequest(1, 194, VisitorRequest.Visit)]
    protected virtual void VisitRecordSpecByteorder(OraRecordSpecByteorder node, TContext ctx) => VisitRecordSpecItem(node, ctx);
    [DelegateRequest(1, 194, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRecordSpecByteorder(OraRecordSpecByteorder node, TContext ctx) => BeforeChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 194, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRecordSpecByteorder(OraRecordSpecByteorder node, TContext ctx) => AfterChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 194, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRecordSpecByteorder(OraRecordSpecByteorder node, TContext ctx) => EnterNodeRecordSpecItem(node, ctx);
    [DelegateRequest(1, 194, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRecordSpecByteorder(OraRecordSpecByteorder node, TContext ctx) => ExitNodeRecordSpecItem(node, ctx);
    /// <summary>
    /// ctx arrives and leaves as the same reference, since nothing here reads or replaces it. Any
    /// state a traversal builds up therefore has to live in the TContext object or the node. This
    /// holds for OraRecordSpecCredential, tagged 195, which forwards to RecordSpecItem.
    /// </summary>
    [DelegateRequest(1, 195, VisitorRequest.Visit)]
    protected virtual void VisitRecordSpecCredential(OraRecordSpecCredential node, TContext ctx) => VisitRecordSpecItem(node, ctx);
    [DelegateRequest(1, 195, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRecordSpecCredential(OraRecordSpecCredential node, TContext ctx) => BeforeChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 195, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRecordSpecCredential(OraRecordSpecCredential node, TContext ctx) => AfterChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 195, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRecordSpecCredential(OraRecordSpecCredential node, TContext ctx) => EnterNodeRecordSpecItem(node, ctx);
    [DelegateRequest(1, 195, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRecordSpecCredential(OraRecordSpecCredential node, TContext ctx) => ExitNodeRecordSpecItem(node, ctx);
    /// <summary>
    /// Every hook is void, so a traversal can carry results only through ctx or the node itself.
    /// Here that applies to OraRecordSpecDataIs, tagged 196, which goes to RecordSpecItem.
    /// </summary>
    [DelegateRequest(1, 196, VisitorRequest.Visit)]
    protected virtual void VisitRecordSpecDataIs(OraRecordSpecDataIs node, TContext ctx) => VisitRecordSpecItem(node, ctx);
    [DelegateRequest(1, 196, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRecordSpecDataIs(OraRecordSpecDataIs node, TContext ctx) => BeforeChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 196, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRecordSpecDataIs(OraRecordSpecDataIs node, TContext ctx) => AfterChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 196, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRecordSpecDataIs(OraRecordSpecDataIs node, TContext ctx) => EnterNodeRecordSpecItem(node, ctx);
    [DelegateRequest(1, 196, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRecordSpecDataIs(OraRecordSpecDataIs node, TContext ctx) => ExitNodeRecordSpecItem(node, ctx);
    /// <summary>
    /// No hook checks node or ctx for null. Whatever the RecordSpecItem handler does with a null
    /// argument applies unchanged to OraRecordSpecDNFSDisableDirectory, tagged 197.
    /// </summary>
    [DelegateRequest(1, 197, VisitorRequest.Visit)]
    protected virtual void VisitRecordSpecDNFSDisableDirectory(OraRecordSpecDNFSDisableDirectory node, TContext ctx) => VisitRecordSpecItem(node, ctx);
    [DelegateRequest(1, 197, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRecordSpecDNFSDisableDirectory(OraRecordSpecDNFSDisableDirectory node, TContext ctx) => BeforeChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 197, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRecordSpecDNFSDisableDirectory(OraRecordSpecDNFSDisableDirectory node, TContext ctx) => AfterChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 197, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRecordSpecDNFSDisableDirectory(OraRecordSpecDNFSDisableDirectory node, TContext ctx) => EnterNodeRecordSpecItem(node, ctx);
    [DelegateRequest(1, 197, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRecordSpecDNFSDisableDirectory(OraRecordSpecDNFSDisableDirectory node, TContext ctx) => ExitNodeRecordSpecItem(node, ctx);
    /// <summary>
    /// Each hook keeps its kind when forwarding. The VisitorRequest in the attribute matches the
    /// prefix of both the method's own name and the method it calls, so Visit calls Visit and
    /// AfterChildren calls AfterChildren. Any new or edited hook, such as these for
    /// OraRecordSpecFieldNames at tag 198, should keep that three-way match.
    /// </summary>
    [DelegateRequest(1, 198, VisitorRequest.Visit)]
    protected virtual void VisitRecordSpecFieldNames(OraRecordSpecFieldNames node, TContext ctx) => VisitRecordSpecItem(node, ctx);
    [DelegateRequest(1, 198, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRecordSpecFieldNames(OraRecordSpecFieldNames node, TContext ctx) => BeforeChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 198, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRecordSpecFieldNames(OraRecordSpecFieldNames node, TContext ctx) => AfterChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 198, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRecordSpecFieldNames(OraRecordSpecFieldNames node, TContext ctx) => EnterNodeRecordSpecItem(node, ctx);
    [DelegateRequest(1, 198, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRecordSpecFieldNames(OraRecordSpecFieldNames node, TContext ctx) => ExitNodeRecordSpecItem(node, ctx);
    /// <summary>
    /// OraRecordSpecFirstFile, tagged 199, goes to Compound, like OraRecordSpecAllFiles. These two
    /// therefore get the generic compound handling rather than the RecordSpecItem handling used by
    /// most record-spec types in this file.
    /// </summary>
    [DelegateRequest(1, 199, VisitorRequest.Visit)]
    protected virtual void VisitRecordSpecFirstFile(OraRecordSpecFirstFile node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(1, 199, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRecordSpecFirstFile(OraRecordSpecFirstFile node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 199, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRecordSpecFirstFile(OraRecordSpecFirstFile node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(1, 199, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRecordSpecFirstFile(OraRecordSpecFirstFile node, TContext ctx) => EnterNodeCompound(node, ctx);
    [DelegateRequest(1, 199, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRecordSpecFirstFile(OraRecordSpecFirstFile node, TContext ctx) => ExitNodeCompound(node, ctx);
    /// <summary>
    /// For example, EnterNodeRecordSpecIoOptions(node, ctx) does nothing but call
    /// EnterNodeRecordSpecItem(node, ctx) with the same two arguments. The observable effect of
    /// each tag-200 hook is therefore exactly that of its RecordSpecItem counterpart, until a
    /// subclass overrides it.
    /// </summary>
    [DelegateRequest(1, 200, VisitorRequest.Visit)]
    protected virtual void VisitRecordSpecIoOptions(OraRecordSpecIoOptions node, TContext ctx) => VisitRecordSpecItem(node, ctx);
    [DelegateRequest(1, 200, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRecordSpecIoOptions(OraRecordSpecIoOptions node, TContext ctx) => BeforeChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 200, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRecordSpecIoOptions(OraRecordSpecIoOptions node, TContext ctx) => AfterChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 200, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRecordSpecIoOptions(OraRecordSpecIoOptions node, TContext ctx) => EnterNodeRecordSpecItem(node, ctx);
    [DelegateRequest(1, 200, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRecordSpecIoOptions(OraRecordSpecIoOptions node, TContext ctx) => ExitNodeRecordSpecItem(node, ctx);
    /// <summary>
    /// The hooks are protected virtual, so subclasses of this abstract provider can override them
    /// but outside callers cannot invoke them directly. OraRecordSpecLoadWhen, tagged 201, uses the
    /// RecordSpecItem handlers.
    /// </summary>
    [DelegateRequest(1, 201, VisitorRequest.Visit)]
    protected virtual void VisitRecordSpecLoadWhen(OraRecordSpecLoadWhen node, TContext ctx) => VisitRecordSpecItem(node, ctx);
    [DelegateRequest(1, 201, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRecordSpecLoadWhen(OraRecordSpecLoadWhen node, TContext ctx) => BeforeChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 201, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRecordSpecLoadWhen(OraRecordSpecLoadWhen node, TContext ctx) => AfterChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 201, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRecordSpecLoadWhen(OraRecordSpecLoadWhen node, TContext ctx) => EnterNodeRecordSpecItem(node, ctx);
    [DelegateRequest(1, 201, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRecordSpecLoadWhen(OraRecordSpecLoadWhen node, TContext ctx) => ExitNodeRecordSpecItem(node, ctx);
    /// <summary>
    /// OraRecordSpecOption, tagged 202, is the last record-spec type here to forward to Compound.
    /// It sits among types that otherwise use RecordSpecItem, so changing its target would change
    /// its default handling to the item family.
    /// </summary>
    [DelegateRequest(1, 202, VisitorRequest.Visit)]
    protected virtual void VisitRecordSpecOption(OraRecordSpecOption node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(1, 202, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRecordSpecOption(OraRecordSpecOption node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 202, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRecordSpecOption(OraRecordSpecOption node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(1, 202, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRecordSpecOption(OraRecordSpecOption node, TContext ctx) => EnterNodeCompound(node, ctx);
    [DelegateRequest(1, 202, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRecordSpecOption(OraRecordSpecOption node, TContext ctx) => ExitNodeCompound(node, ctx);
    /// <summary>
    /// OraRecordSpecPreprocessor, tagged 203, forwards all five hooks to RecordSpecItem. Its
    /// default behaviour therefore matches OraRecordSpecIoOptions and the other item types.
    /// </summary>
    [DelegateRequest(1, 203, VisitorRequest.Visit)]
    protected virtual void VisitRecordSpecPreprocessor(OraRecordSpecPreprocessor node, TContext ctx) => VisitRecordSpecItem(node, ctx);
    [DelegateRequest(1, 203, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRecordSpecPreprocessor(OraRecordSpecPreprocessor node, TContext ctx) => BeforeChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 203, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRecordSpecPreprocessor(OraRecordSpecPreprocessor node, TContext ctx) => AfterChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 203, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRecordSpecPreprocessor(OraRecordSpecPreprocessor node, TContext ctx) => EnterNodeRecordSpecItem(node, ctx);
    [DelegateRequest(1, 203, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRecordSpecPreprocessor(OraRecordSpecPreprocessor node, TContext ctx) => ExitNodeRecordSpecItem(node, ctx);
    /// <summary>
    /// OraRecordSpecStringSize, tagged 204, is the last OraRecordSpec-prefixed type in the file. It
    /// forwards to RecordSpecItem in the same five-way pattern.
    /// </summary>
    [DelegateRequest(1, 204, VisitorRequest.Visit)]
    protected virtual void VisitRecordSpecStringSize(OraRecordSpecStringSize node, TContext ctx) => VisitRecordSpecItem(node, ctx);
    [DelegateRequest(1, 204, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRecordSpecStringSize(OraRecordSpecStringSize node, TContext ctx) => BeforeChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 204, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRecordSpecStringSize(OraRecordSpecStringSize node, TContext ctx) => AfterChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 204, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRecordSpecStringSize(OraRecordSpecStringSize node, TContext ctx) => EnterNodeRecordSpecItem(node, ctx);
    [DelegateRequest(1, 204, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRecordSpecStringSize(OraRecordSpecStringSize node, TContext ctx) => ExitNodeRecordSpecItem(node, ctx);
    /// <summary>
    /// OraRecoredSpecByteorder, tagged 205, forwards to RecordSpecItem just as
    /// OraRecordSpecByteorder does. Both types are handled alike by default, yet each can be
    /// overridden apart through its own five methods.
    /// </summary>
    [DelegateRequest(1, 205, VisitorRequest.Visit)]
    protected virtual void VisitRecoredSpecByteorder(OraRecoredSpecByteorder node, TContext ctx) => VisitRecordSpecItem(node, ctx);
    [DelegateRequest(1, 205, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRecoredSpecByteorder(OraRecoredSpecByteorder node, TContext ctx) => BeforeChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 205, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRecoredSpecByteorder(OraRecoredSpecByteorder node, TContext ctx) => AfterChildrenRecordSpecItem(node, ctx);
    [DelegateRequest(1, 205, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRecoredSpecByteorder(OraRecoredSpecByteorder node, TContext ctx) => EnterNodeRecordSpecItem(node, ctx);
    [DelegateRequest(1, 205, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRecoredSpecByteorder(OraRecoredSpecByteorder node, TContext ctx) => ExitNodeRecordSpecItem(node, ctx);
    /// <summary>
    /// From here to the end, every type goes to Compound. OraBlobClobClause, tagged 206, is the
    /// first of these.
    /// </summary>
    [DelegateRequest(1, 206, VisitorRequest.Visit)]
    protected virtual void VisitBlobClobClause(OraBlobClobClause node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(1, 206, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBlobClobClause(OraBlobClobClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 206, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBlobClobClause(OraBlobClobClause node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(1, 206, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBlobClobClause(OraBlobClobClause node, TContext ctx) => EnterNodeCompound(node, ctx);
    [DelegateRequest(1, 206, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBlobClobClause(OraBlobClobClause node, TContext ctx) => ExitNodeCompound(node, ctx);
    /// <summary>
    /// OraCharacterSetClause, tagged 207, forwards to Compound in the same five-way pattern.
    /// Overriding its hooks affects no other clause type.
    /// </summary>
    [DelegateRequest(1, 207, VisitorRequest.Visit)]
    protected virtual void VisitCharacterSetClause(OraCharacterSetClause node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(1, 207, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCharacterSetClause(OraCharacterSetClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 207, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCharacterSetClause(OraCharacterSetClause node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(1, 207, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCharacterSetClause(OraCharacterSetClause node, TContext ctx) => EnterNodeCompound(node, ctx);
    [DelegateRequest(1, 207, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCharacterSetClause(OraCharacterSetClause node, TContext ctx) => ExitNodeCompound(node, ctx);
    /// <summary>
    /// OraColumnTransformsClause, tagged 208, carries the highest tag in this file and forwards to
    /// Compound. Keeping its five tags equal and its VisitorRequest values matched to the called
    /// methods preserves the pattern the other seventeen types follow.
    /// </summary>
    [DelegateRequest(1, 208, VisitorRequest.Visit)]
    protected virtual void VisitColumnTransformsClause(OraColumnTransformsClause node, TContext ctx) => VisitCompound(node, ctx);
    [DelegateRequest(1, 208, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenColumnTransformsClause(OraColumnTransformsClause node, TContext ctx) => BeforeChildrenCompound(node, ctx);
    [DelegateRequest(1, 208, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenColumnTransformsClause(OraColumnTransformsClause node, TContext ctx) => AfterChildrenCompound(node, ctx);
    [DelegateRequest(1, 208, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeColumnTransformsClause(OraColumnTransformsClause node, TContext ctx) => EnterNodeCompound(node, ctx);
    [DelegateRequest(1, 208, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeColumnTransformsClause(OraColumnTransformsClause node, TContext ctx) => ExitNodeCompound(node, ctx);
}
