/*
 * Maps Snowflake-specific syntax tree node types onto the handlers of the ANSI SQL node types they
 * reuse, so that a visitor built on SfDelegateProvider treats each Snowflake node like that
 * general node unless a subclass overrides it. Each region covers one node kind. Its methods carry
 * a DelegateRequest attribute with a numeric id (56 through 72 here) and a VisitorRequest phase,
 * and each body only calls the inherited handler for the same phase. No state is read or written
 * in this part of the class: the node and the caller's TContext pass straight through, so whatever
 * the called handler does with ctx is the whole effect. Because every method is protected virtual,
 * a subclass can replace one phase for one Snowflake node kind while the other phases keep
 * forwarding.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region Visitor for ScriptCommandSetMultipleVariables
        /// <summary>
        /// The second attribute argument, 56, matches the trailing comment and is shared by the
        /// ExitNode handler below. The first argument is 1 in every request in this file. Both
        /// handlers route SfSetMultipleVariables to the generic Set handlers.
        /// </summary>
        [DelegateRequest(1, 56, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] // 56
        protected virtual void EnterNodeSetMultipleVariables(SfSetMultipleVariables node, TContext ctx)
        {
            // SfSetSingleVariable (id 57) lands in the same EnterNodeSet call, so changing
            // EnterNodeSet changes how both the single- and multiple-variable nodes are handled.
            this.EnterNodeSet(node, ctx);
        }
        /// <summary>
        /// Mirrors the EnterNode handler above. If only one of the two is overridden, the other
        /// phase still goes through the generic Set code with the same ctx.
        /// </summary>
        [DelegateRequest(1, 56, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] // 56
        protected virtual void ExitNodeSetMultipleVariables(SfSetMultipleVariables node, TContext ctx)
        {
            // The node keeps its runtime type SfSetMultipleVariables when passed as the base type,
            // so a type test inside ExitNodeSet can still tell it apart from the single-variable
            // form.
            this.ExitNodeSet(node, ctx);
        }
        #endregion
        #region Visitor for ScriptCommandSetSingleVariable
        /// <summary>
        /// All five phases for id 57 call the Set handler with the matching phase name. No phase is
        /// swapped or dropped, so a single-variable SET behaves like the base Set node unless a
        /// subclass overrides these.
        /// </summary>
        [DelegateRequest(1, 57, Zenletia.Common.Visitor.VisitorRequest.Visit)] // 57
        protected virtual void VisitSetSingleVariable(SfSetSingleVariable node, TContext ctx)
        {
            this.VisitSet(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren keep their phase when forwarded: BeforeChildrenSet and
        /// AfterChildrenSet are called, never each other.
        /// </summary>
        [DelegateRequest(1, 57, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] // 57
        protected virtual void BeforeChildrenSetSingleVariable(SfSetSingleVariable node, TContext ctx)
        {
            this.BeforeChildrenSet(node, ctx);
        }

        [DelegateRequest(1, 57, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] // 57
        protected virtual void AfterChildrenSetSingleVariable(SfSetSingleVariable node, TContext ctx)
        {
            this.AfterChildrenSet(node, ctx);
        }

        /// <summary>
        /// EnterNode for id 57 reaches the same EnterNodeSet as id 56, so the two node kinds share
        /// any bookkeeping that handler keeps in ctx.
        /// </summary>
        [DelegateRequest(1, 57, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] // 57
        protected virtual void EnterNodeSetSingleVariable(SfSetSingleVariable node, TContext ctx)
        {
            this.EnterNodeSet(node, ctx);
        }

        [DelegateRequest(1, 57, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] // 57
        protected virtual void ExitNodeSetSingleVariable(SfSetSingleVariable node, TContext ctx)
        {
            this.ExitNodeSet(node, ctx);
        }
        #endregion
        #region Visitor for CopyGrants
        /// <summary>
        /// CopyGrants (id 58) and CopyTags (id 59) both fall back to the generic compound handlers,
        /// so their children are handled the same way as for any SqlCompound.
        /// </summary>
        [DelegateRequest(1, 58, Zenletia.Common.Visitor.VisitorRequest.Visit)] // 58
        protected virtual void VisitCopyGrants(SfCopyGrants node, TContext ctx)
        {
            // The explicit (SqlCompound) cast pins overload resolution to the VisitCompound that
            // takes SqlCompound. The CopyTags handlers make the same calls without a cast and rely
            // on the implicit conversion instead.
            this.VisitCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// Each of the five CopyGrants handlers carries the same cast. Keep them consistent if one
        /// is edited, so every phase reaches the same overload family.
        /// </summary>
        [DelegateRequest(1, 58, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] // 58
        protected virtual void BeforeChildrenCopyGrants(SfCopyGrants node, TContext ctx)
        {
            this.BeforeChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 58, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] // 58
        protected virtual void AfterChildrenCopyGrants(SfCopyGrants node, TContext ctx)
        {
            this.AfterChildrenCompound((SqlCompound)node, ctx);
        }

        [DelegateRequest(1, 58, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] // 58
        protected virtual void EnterNodeCopyGrants(SfCopyGrants node, TContext ctx)
        {
            this.EnterNodeCompound((SqlCompound)node, ctx);
        }

        /// <summary>
        /// ExitNodeCompound gets the node as SqlCompound. Its runtime type stays SfCopyGrants, so a
        /// base handler that checks types can still tell it apart.
        /// </summary>
        [DelegateRequest(1, 58, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] // 58
        protected virtual void ExitNodeCopyGrants(SfCopyGrants node, TContext ctx)
        {
            this.ExitNodeCompound((SqlCompound)node, ctx);
        }
        #endregion
        #region Visitor for CopyTags
        /// <summary>
        /// Same shape as the CopyGrants region. If CopyTags needs its own treatment, override one
        /// of these methods rather than the Compound handlers, because those handlers are shared by
        /// every compound node.
        /// </summary>
        [DelegateRequest(1, 59, Zenletia.Common.Visitor.VisitorRequest.Visit)] // 59
        protected virtual void VisitCopyTags(SfCopyTags node, TContext ctx)
        {
            // Here node converts implicitly to the compound type. The call reaches the same
            // handler as the cast form above as long as only one VisitCompound overload is
            // applicable.
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 59, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] // 59
        protected virtual void BeforeChildrenCopyTags(SfCopyTags node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 59, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] // 59
        protected virtual void AfterChildrenCopyTags(SfCopyTags node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 59, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] // 59
        protected virtual void EnterNodeCopyTags(SfCopyTags node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 59, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] // 59
        protected virtual void ExitNodeCopyTags(SfCopyTags node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        #endregion
        #region Visitor for DdlIdentConfigurationValue
        /// <summary>
        /// Ids 60, 61 and 62 cover three configuration-value node types, all routed to the shared
        /// DdlConfigurationValue handlers. Code that must tell them apart has to override here or
        /// check the node's runtime type inside the base handler.
        /// </summary>
        [DelegateRequest(1, 60, Zenletia.Common.Visitor.VisitorRequest.Visit)] // 60
        protected virtual void VisitDdlIdentConfigurationValue(SfDdlIdentConfigurationValue node, TContext ctx)
        {
            // The derived node is passed unchanged, so inside VisitDdlConfigurationValue its
            // runtime type is still SfDdlIdentConfigurationValue.
            this.VisitDdlConfigurationValue(node, ctx);
        }

        [DelegateRequest(1, 60, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] // 60
        protected virtual void BeforeChildrenDdlIdentConfigurationValue(SfDdlIdentConfigurationValue node, TContext ctx)
        {
            this.BeforeChildrenDdlConfigurationValue(node, ctx);
        }

        [DelegateRequest(1, 60, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] // 60
        protected virtual void AfterChildrenDdlIdentConfigurationValue(SfDdlIdentConfigurationValue node, TContext ctx)
        {
            this.AfterChildrenDdlConfigurationValue(node, ctx);
        }

        [DelegateRequest(1, 60, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] // 60
        protected virtual void EnterNodeDdlIdentConfigurationValue(SfDdlIdentConfigurationValue node, TContext ctx)
        {
            this.EnterNodeDdlConfigurationValue(node, ctx);
        }

        [DelegateRequest(1, 60, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] // 60
        protected virtual void ExitNodeDdlIdentConfigurationValue(SfDdlIdentConfigurationValue node, TContext ctx)
        {
            this.ExitNodeDdlConfigurationValue(node, ctx);
        }
        #endregion
        #region Visitor for DdlIdentSequenceConfigurationValue
        /// <summary>
        /// Id 61 forwards to exactly the same five base handlers as id 60. Only the attribute id
        /// and the parameter type differ between the two regions.
        /// </summary>
        [DelegateRequest(1, 61, Zenletia.Common.Visitor.VisitorRequest.Visit)] // 61
        protected virtual void VisitDdlIdentSequenceConfigurationValue(SfDdlIdentSequenceConfigurationValue node, TContext ctx)
        {
            this.VisitDdlConfigurationValue(node, ctx);
        }

        [DelegateRequest(1, 61, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] // 61
        protected virtual void BeforeChildrenDdlIdentSequenceConfigurationValue(SfDdlIdentSequenceConfigurationValue node, TContext ctx)
        {
            this.BeforeChildrenDdlConfigurationValue(node, ctx);
        }

        [DelegateRequest(1, 61, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] // 61
        protected virtual void AfterChildrenDdlIdentSequenceConfigurationValue(SfDdlIdentSequenceConfigurationValue node, TContext ctx)
        {
            this.AfterChildrenDdlConfigurationValue(node, ctx);
        }

        /// <summary>
        /// EnterNodeDdlConfigurationValue is reached here and from the id 60 and 62 regions, so any
        /// change to it affects all three value kinds.
        /// </summary>
        [DelegateRequest(1, 61, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] // 61
        protected virtual void EnterNodeDdlIdentSequenceConfigurationValue(SfDdlIdentSequenceConfigurationValue node, TContext ctx)
        {
            this.EnterNodeDdlConfigurationValue(node, ctx);
        }

        [DelegateRequest(1, 61, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] // 61
        protected virtual void ExitNodeDdlIdentSequenceConfigurationValue(SfDdlIdentSequenceConfigurationValue node, TContext ctx)
        {
            this.ExitNodeDdlConfigurationValue(node, ctx);
        }
        #endregion
        #region Visitor for DdlLiteralConfigurationValue
        /// <summary>
        /// The literal variant (id 62) is the third value type sharing the DdlConfigurationValue
        /// path. Its five handlers follow the same one-to-one phase mapping.
        /// </summary>
        [DelegateRequest(1, 62, Zenletia.Common.Visitor.VisitorRequest.Visit)] // 62
        protected virtual void VisitDdlLiteralConfigurationValue(SfDdlLiteralConfigurationValue node, TContext ctx)
        {
            this.VisitDdlConfigurationValue(node, ctx);
        }

        [DelegateRequest(1, 62, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] // 62
        protected virtual void BeforeChildrenDdlLiteralConfigurationValue(SfDdlLiteralConfigurationValue node, TContext ctx)
        {
            this.BeforeChildrenDdlConfigurationValue(node, ctx);
        }

        [DelegateRequest(1, 62, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] // 62
        protected virtual void AfterChildrenDdlLiteralConfigurationValue(SfDdlLiteralConfigurationValue node, TContext ctx)
        {
            this.AfterChildrenDdlConfigurationValue(node, ctx);
        }

        [DelegateRequest(1, 62, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] // 62
        protected virtual void EnterNodeDdlLiteralConfigurationValue(SfDdlLiteralConfigurationValue node, TContext ctx)
        {
            this.EnterNodeDdlConfigurationValue(node, ctx);
        }

        [DelegateRequest(1, 62, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] // 62
        protected virtual void ExitNodeDdlLiteralConfigurationValue(SfDdlLiteralConfigurationValue node, TContext ctx)
        {
            this.ExitNodeDdlConfigurationValue(node, ctx);
        }
        #endregion
        #region Visitor for SimpleDdlConfigurationElement
        /// <summary>
        /// Unlike the configuration values above, a simple configuration element (id 63) goes to
        /// the compound handlers, not to DdlConfigurationValue.
        /// </summary>
        [DelegateRequest(1, 63, Zenletia.Common.Visitor.VisitorRequest.Visit)] // 63
        protected virtual void VisitSimpleDdlConfigurationElement(SfSimpleDdlConfigurationElement node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// BeforeChildrenCompound receives the element unchanged. Any per-child work is left to
        /// that handler and the children's own handlers.
        /// </summary>
        [DelegateRequest(1, 63, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] // 63
        protected virtual void BeforeChildrenSimpleDdlConfigurationElement(SfSimpleDdlConfigurationElement node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 63, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] // 63
        protected virtual void AfterChildrenSimpleDdlConfigurationElement(SfSimpleDdlConfigurationElement node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 63, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] // 63
        protected virtual void EnterNodeSimpleDdlConfigurationElement(SfSimpleDdlConfigurationElement node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 63, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] // 63
        protected virtual void ExitNodeSimpleDdlConfigurationElement(SfSimpleDdlConfigurationElement node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        #endregion
        #region Visitor for WithProvision
        /// <summary>
        /// WithProvision (id 64) also forwards every phase to the compound handlers, with no cast,
        /// in the same way as CopyTags.
        /// </summary>
        [DelegateRequest(1, 64, Zenletia.Common.Visitor.VisitorRequest.Visit)] // 64
        protected virtual void VisitWithProvision(SfWithProvision node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 64, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] // 64
        protected virtual void BeforeChildrenWithProvision(SfWithProvision node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 64, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] // 64
        protected virtual void AfterChildrenWithProvision(SfWithProvision node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 64, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] // 64
        protected virtual void EnterNodeWithProvision(SfWithProvision node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 64, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] // 64
        protected virtual void ExitNodeWithProvision(SfWithProvision node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        #endregion
        #region Visitor for CreateDatabase
        /// <summary>
        /// The region is labelled CreateDatabase, but its handlers take SfCreateStandardDatabase
        /// and forward to the CreateDatabase handlers. A standard database creation therefore
        /// reaches the general create-database code.
        /// </summary>
        [DelegateRequest(1, 65, Zenletia.Common.Visitor.VisitorRequest.Visit)] // 65
        protected virtual void VisitCreateStandardDatabase(SfCreateStandardDatabase node, TContext ctx)
        {
            // The method names differ (CreateStandardDatabase versus CreateDatabase), so this call
            // cannot bind back to this method and needs no cast, unlike the CreateSchema region
            // below.
            this.VisitCreateDatabase(node, ctx);
        }

        [DelegateRequest(1, 65, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] // 65
        protected virtual void BeforeChildrenCreateStandardDatabase(SfCreateStandardDatabase node, TContext ctx)
        {
            this.BeforeChildrenCreateDatabase(node, ctx);
        }

        [DelegateRequest(1, 65, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] // 65
        protected virtual void AfterChildrenCreateStandardDatabase(SfCreateStandardDatabase node, TContext ctx)
        {
            this.AfterChildrenCreateDatabase(node, ctx);
        }

        [DelegateRequest(1, 65, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] // 65
        protected virtual void EnterNodeCreateStandardDatabase(SfCreateStandardDatabase node, TContext ctx)
        {
            this.EnterNodeCreateDatabase(node, ctx);
        }

        [DelegateRequest(1, 65, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] // 65
        protected virtual void ExitNodeCreateStandardDatabase(SfCreateStandardDatabase node, TContext ctx)
        {
            this.ExitNodeCreateDatabase(node, ctx);
        }
        #endregion
        #region Visitor for CreateSchema
        /// <summary>
        /// These handlers have the same names as the inherited ones they call, so only the argument
        /// type decides which overload runs.
        /// </summary>
        [DelegateRequest(1, 66, Zenletia.Common.Visitor.VisitorRequest.Visit)] // 66
        protected virtual void VisitCreateSchema(SfCreateSchema node, TContext ctx)
        {
            // The cast stops this call from binding to this same method. With an SfCreateSchema
            // argument, the overload declared in this class applies and is preferred, so the
            // method would call itself endlessly. Typed as SqlCreateSchema, only the inherited
            // overload fits.
            this.VisitCreateSchema((SqlCreateSchema)node, ctx);
        }

        [DelegateRequest(1, 66, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] // 66
        protected virtual void BeforeChildrenCreateSchema(SfCreateSchema node, TContext ctx)
        {
            // The same cast is needed here. Dropping it from any one of the five CreateSchema
            // phases makes that phase call itself.
            this.BeforeChildrenCreateSchema((SqlCreateSchema)node, ctx);
        }

        [DelegateRequest(1, 66, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] // 66
        protected virtual void AfterChildrenCreateSchema(SfCreateSchema node, TContext ctx)
        {
            this.AfterChildrenCreateSchema((SqlCreateSchema)node, ctx);
        }

        [DelegateRequest(1, 66, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] // 66
        protected virtual void EnterNodeCreateSchema(SfCreateSchema node, TContext ctx)
        {
            this.EnterNodeCreateSchema((SqlCreateSchema)node, ctx);
        }

        [DelegateRequest(1, 66, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] // 66
        protected virtual void ExitNodeCreateSchema(SfCreateSchema node, TContext ctx)
        {
            // ExitNodeCreateSchema with the SqlCreateSchema argument is the inherited handler.
            // Overriding it in a subclass changes this path for both SqlCreateSchema and
            // SfCreateSchema nodes.
            this.ExitNodeCreateSchema((SqlCreateSchema)node, ctx);
        }
        #endregion
        #region Visitor for DataRetentionTime
        /// <summary>
        /// DataRetentionTime (id 67) is routed to the compound handlers rather than to a handler of
        /// its own.
        /// </summary>
        [DelegateRequest(1, 67, Zenletia.Common.Visitor.VisitorRequest.Visit)] // 67
        protected virtual void VisitDataRetentionTime(SfDataRetentionTime node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 67, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] // 67
        protected virtual void BeforeChildrenDataRetentionTime(SfDataRetentionTime node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 67, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] // 67
        protected virtual void AfterChildrenDataRetentionTime(SfDataRetentionTime node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 67, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] // 67
        protected virtual void EnterNodeDataRetentionTime(SfDataRetentionTime node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 67, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] // 67
        protected virtual void ExitNodeDataRetentionTime(SfDataRetentionTime node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        #endregion
        #region Visitor for DropSchema
        /// <summary>
        /// DropSchema (id 68) forwards to the general DataDefinitionLanguage handlers, so it gets
        /// the handling shared by DDL statements unless a subclass overrides these methods.
        /// </summary>
        [DelegateRequest(1, 68, Zenletia.Common.Visitor.VisitorRequest.Visit)] // 68
        protected virtual void VisitDropSchema(SfDropSchema node, TContext ctx)
        {
            // VisitDataDefinitionLanguage sees the node with runtime type SfDropSchema. A base
            // handler that branches on statement type can still identify it.
            this.VisitDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 68, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] // 68
        protected virtual void BeforeChildrenDropSchema(SfDropSchema node, TContext ctx)
        {
            this.BeforeChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 68, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] // 68
        protected virtual void AfterChildrenDropSchema(SfDropSchema node, TContext ctx)
        {
            this.AfterChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 68, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] // 68
        protected virtual void EnterNodeDropSchema(SfDropSchema node, TContext ctx)
        {
            this.EnterNodeDataDefinitionLanguage(node, ctx);
        }

        [DelegateRequest(1, 68, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] // 68
        protected virtual void ExitNodeDropSchema(SfDropSchema node, TContext ctx)
        {
            this.ExitNodeDataDefinitionLanguage(node, ctx);
        }
        #endregion
        #region Visitor for TimestampTZ
        /// <summary>
        /// TimestampTZ (id 69) reuses the TimestampTime handlers for every phase, with no handler
        /// of its own in between.
        /// </summary>
        [DelegateRequest(1, 69, Zenletia.Common.Visitor.VisitorRequest.Visit)] // 69
        protected virtual void VisitTimestampTZ(SfTimestampTZ node, TContext ctx)
        {
            this.VisitTimestampTime(node, ctx);
        }

        [DelegateRequest(1, 69, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] // 69
        protected virtual void BeforeChildrenTimestampTZ(SfTimestampTZ node, TContext ctx)
        {
            this.BeforeChildrenTimestampTime(node, ctx);
        }

        [DelegateRequest(1, 69, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] // 69
        protected virtual void AfterChildrenTimestampTZ(SfTimestampTZ node, TContext ctx)
        {
            this.AfterChildrenTimestampTime(node, ctx);
        }

        [DelegateRequest(1, 69, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] // 69
        protected virtual void EnterNodeTimestampTZ(SfTimestampTZ node, TContext ctx)
        {
            this.EnterNodeTimestampTime(node, ctx);
        }

        [DelegateRequest(1, 69, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] // 69
        protected virtual void ExitNodeTimestampTZ(SfTimestampTZ node, TContext ctx)
        {
            this.ExitNodeTimestampTime(node, ctx);
        }
        #endregion
        #region Visitor for DoubleType
        /// <summary>
        /// Ids 70, 71 and 72 map the double, number and array type nodes onto the generic DataType
        /// handlers. To treat one differently, override its handler here or check the runtime type
        /// in the base handler.
        /// </summary>
        [DelegateRequest(1, 70, Zenletia.Common.Visitor.VisitorRequest.Visit)] // 70
        protected virtual void VisitDoubleType(SfDoubleType node, TContext ctx)
        {
            this.VisitDataType(node, ctx);
        }

        [DelegateRequest(1, 70, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] // 70
        protected virtual void BeforeChildrenDoubleType(SfDoubleType node, TContext ctx)
        {
            this.BeforeChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 70, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] // 70
        protected virtual void AfterChildrenDoubleType(SfDoubleType node, TContext ctx)
        {
            this.AfterChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 70, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] // 70
        protected virtual void EnterNodeDoubleType(SfDoubleType node, TContext ctx)
        {
            this.EnterNodeDataType(node, ctx);
        }

        [DelegateRequest(1, 70, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] // 70
        protected virtual void ExitNodeDoubleType(SfDoubleType node, TContext ctx)
        {
            this.ExitNodeDataType(node, ctx);
        }
        #endregion
        #region Visitor for NumberType
        [DelegateRequest(1, 71, Zenletia.Common.Visitor.VisitorRequest.Visit)] // 71
        protected virtual void VisitNumberType(SfNumberType node, TContext ctx)
        {
            // VisitDataType is reached from the double, number and array regions alike, so a
            // change there affects all three type nodes.
            this.VisitDataType(node, ctx);
        }

        [DelegateRequest(1, 71, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] // 71
        protected virtual void BeforeChildrenNumberType(SfNumberType node, TContext ctx)
        {
            this.BeforeChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 71, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] // 71
        protected virtual void AfterChildrenNumberType(SfNumberType node, TContext ctx)
        {
            this.AfterChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 71, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] // 71
        protected virtual void EnterNodeNumberType(SfNumberType node, TContext ctx)
        {
            this.EnterNodeDataType(node, ctx);
        }

        [DelegateRequest(1, 71, Zenletia.Common.Visitor.VisitorRequest.ExitNode)] // 71
        protected virtual void ExitNodeNumberType(SfNumberType node, TContext ctx)
        {
            this.ExitNodeDataType(node, ctx);
        }
        #endregion
        #region Visitor for ArrayType
        /// <summary>
        /// This region declares Visit, BeforeChildren, AfterChildren and EnterNode handlers for id
        /// 72. Each one forwards to the DataType handler of the same phase.
        /// </summary>
        [DelegateRequest(1, 72, Zenletia.Common.Visitor.VisitorRequest.Visit)] // 72
        protected virtual void VisitArrayType(SfArrayType node, TContext ctx)
        {
            this.VisitDataType(node, ctx);
        }

        [DelegateRequest(1, 72, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)] // 72
        protected virtual void BeforeChildrenArrayType(SfArrayType node, TContext ctx)
        {
            this.BeforeChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 72, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)] // 72
        protected virtual void AfterChildrenArrayType(SfArrayType node, TContext ctx)
        {
            this.AfterChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 72, Zenletia.Common.Visitor.VisitorRequest.EnterNode)] // 72
        protected virtual void EnterNodeArrayType(SfArrayType node, TContext ctx)
        {
            // EnterNodeDataType receives the array node unchanged, so its runtime type stays
            // SfArrayType for any type check there.
            this.EnterNodeDataType(node, ctx);
        }
        #endregion
    }
}
