/*
 * Routes visitor callbacks for T-SQL nodes to shared handlers of a broader node category. The
 * nodes covered are database snapshot clauses, external data sources and file formats, external
 * table options and full-text catalogs. Each node type gets up to five virtual hooks, one per
 * VisitorRequest value, and each hook carries a DelegateRequest attribute whose second argument is
 * the same for every hook of that type. Every hook body only forwards the node and the context to
 * the hook of the same request in the compound, data definition language or table option category.
 * A subclass can therefore override one node type's hook, or the category hook to reach every type
 * routed to it. The context passes through untouched, and this part of the class keeps no state of
 * its own.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public abstract partial class TSqlDelegateProvider<TContext>
        : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Enter and exit hooks for the database snapshot clause share attribute number 146 and go
        /// to the compound handlers. The explicit cast to SqlCompound fixes the argument's static
        /// type, so the call binds to the EnterNodeCompound overload that takes SqlCompound. It
        /// would not bind to any overload more specific to this node type.
        /// </summary>
        [DelegateRequest(1, 146, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDatabaseSnapshotClause ( TSqlDatabaseSnapshotClause node, TContext ctx ) { EnterNodeCompound(( SqlCompound )node, ctx ); }
        /// <summary>
        /// Overriding this exit hook without calling base means ExitNodeCompound is not reached for
        /// snapshot clauses. Any shared exit handling put in the compound handler would then be
        /// skipped for this node type only.
        /// </summary>
        [DelegateRequest(1, 146, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDatabaseSnapshotClause ( TSqlDatabaseSnapshotClause node, TContext ctx ) { ExitNodeCompound(( SqlCompound )node, ctx ); }
        /// <summary>
        /// Statements creating an external data source, number 147, go to the data definition
        /// language handlers rather than the compound ones. No cast is written here, so each call
        /// binds by ordinary overload resolution on the static type TSqlCreateExternalDataSource.
        /// That type must convert implicitly to the DDL handler's parameter for these forwarders to
        /// compile.
        /// </summary>
        [DelegateRequest(1, 147, VisitorRequest.Visit)]
        protected virtual void VisitCreateExternalDataSource ( TSqlCreateExternalDataSource node, TContext ctx ) { VisitDataDefinitionLanguage(node, ctx ); }
        /// <summary>
        /// Each request maps to the DDL hook of the same request and never to a different one.
        /// BeforeChildren here reaches BeforeChildrenDataDefinitionLanguage, and AfterChildren
        /// below reaches its own counterpart, so paired work done across the two category hooks
        /// stays balanced by default.
        /// </summary>
        [DelegateRequest(1, 147, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateExternalDataSource ( TSqlCreateExternalDataSource node, TContext ctx ) { BeforeChildrenDataDefinitionLanguage(node, ctx ); }
        [DelegateRequest(1, 147, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateExternalDataSource ( TSqlCreateExternalDataSource node, TContext ctx ) { AfterChildrenDataDefinitionLanguage(node, ctx ); }
        /// <summary>
        /// EnterNode and ExitNode follow the same one-to-one mapping. A subclass that overrides
        /// only the DDL enter and exit hooks still sees this node type through them, with no change
        /// needed in this file.
        /// </summary>
        [DelegateRequest(1, 147, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateExternalDataSource ( TSqlCreateExternalDataSource node, TContext ctx ) { EnterNodeDataDefinitionLanguage(node, ctx ); }
        [DelegateRequest(1, 147, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateExternalDataSource ( TSqlCreateExternalDataSource node, TContext ctx ) { ExitNodeDataDefinitionLanguage(node, ctx ); }
        /// <summary>
        /// External file format creation, number 148, uses the same DDL routing as 147. Example: a
        /// subclass overriding VisitDataDefinitionLanguage once receives both statement kinds, plus
        /// full-text catalog creation at 161. The exception is a case where one of these specific
        /// Visit hooks is overridden without calling base.
        /// </summary>
        [DelegateRequest(1, 148, VisitorRequest.Visit)]
        protected virtual void VisitCreateExternalFileFormat ( TSqlCreateExternalFileFormat node, TContext ctx ) { VisitDataDefinitionLanguage(node, ctx ); }
        [DelegateRequest(1, 148, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateExternalFileFormat ( TSqlCreateExternalFileFormat node, TContext ctx ) { BeforeChildrenDataDefinitionLanguage(node, ctx ); }
        [DelegateRequest(1, 148, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateExternalFileFormat ( TSqlCreateExternalFileFormat node, TContext ctx ) { AfterChildrenDataDefinitionLanguage(node, ctx ); }
        [DelegateRequest(1, 148, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateExternalFileFormat ( TSqlCreateExternalFileFormat node, TContext ctx ) { EnterNodeDataDefinitionLanguage(node, ctx ); }
        [DelegateRequest(1, 148, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateExternalFileFormat ( TSqlCreateExternalFileFormat node, TContext ctx ) { ExitNodeDataDefinitionLanguage(node, ctx ); }
        /// <summary>
        /// Numbers 149 through 155 cover the pieces of external data source and file format
        /// definitions: credential, location, pushdown, type, options, file format type and option
        /// item. Each piece is treated as a plain compound node, and all five of its hooks upcast
        /// to SqlCompound before forwarding.
        /// </summary>
        [DelegateRequest(1, 149, VisitorRequest.Visit)]
        protected virtual void VisitExternalDataSourceCredential ( TSqlExternalDataSourceCredential node, TContext ctx ) { VisitCompound(( SqlCompound )node, ctx ); }
        /// <summary>
        /// As with every compound-routed hook in this file, the upcast happens before the call. A
        /// BeforeChildrenCompound override therefore sees the node only as SqlCompound and must
        /// test or cast to reach credential-specific members.
        /// </summary>
        [DelegateRequest(1, 149, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalDataSourceCredential ( TSqlExternalDataSourceCredential node, TContext ctx ) { BeforeChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 149, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalDataSourceCredential ( TSqlExternalDataSourceCredential node, TContext ctx ) { AfterChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 149, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalDataSourceCredential ( TSqlExternalDataSourceCredential node, TContext ctx ) { EnterNodeCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 149, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalDataSourceCredential ( TSqlExternalDataSourceCredential node, TContext ctx ) { ExitNodeCompound(( SqlCompound )node, ctx ); }
        /// <summary>
        /// The location node, number 150, adds no behaviour of its own. By default it gets exactly
        /// whatever the compound hooks do for a generic compound node.
        /// </summary>
        [DelegateRequest(1, 150, VisitorRequest.Visit)]
        protected virtual void VisitExternalDataSourceLocation ( TSqlExternalDataSourceLocation node, TContext ctx ) { VisitCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 150, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalDataSourceLocation ( TSqlExternalDataSourceLocation node, TContext ctx ) { BeforeChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 150, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalDataSourceLocation ( TSqlExternalDataSourceLocation node, TContext ctx ) { AfterChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 150, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalDataSourceLocation ( TSqlExternalDataSourceLocation node, TContext ctx ) { EnterNodeCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 150, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalDataSourceLocation ( TSqlExternalDataSourceLocation node, TContext ctx ) { ExitNodeCompound(( SqlCompound )node, ctx ); }
        /// <summary>
        /// Example for number 151: a subclass overriding only VisitCompound still receives
        /// TSqlExternalDataSourcePushdown nodes through this forwarder. Overriding
        /// VisitExternalDataSourcePushdown instead intercepts just this type and leaves every other
        /// compound on the shared path.
        /// </summary>
        [DelegateRequest(1, 151, VisitorRequest.Visit)]
        protected virtual void VisitExternalDataSourcePushdown ( TSqlExternalDataSourcePushdown node, TContext ctx ) { VisitCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 151, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalDataSourcePushdown ( TSqlExternalDataSourcePushdown node, TContext ctx ) { BeforeChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 151, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalDataSourcePushdown ( TSqlExternalDataSourcePushdown node, TContext ctx ) { AfterChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 151, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalDataSourcePushdown ( TSqlExternalDataSourcePushdown node, TContext ctx ) { EnterNodeCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 151, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalDataSourcePushdown ( TSqlExternalDataSourcePushdown node, TContext ctx ) { ExitNodeCompound(( SqlCompound )node, ctx ); }
        /// <summary>
        /// The data source type node, number 152, is routed the same way as location and pushdown.
        /// Changing its category would mean editing all five hooks together, or the request kinds
        /// would end up split between two handler families.
        /// </summary>
        [DelegateRequest(1, 152, VisitorRequest.Visit)]
        protected virtual void VisitExternalDataSourceType ( TSqlExternalDataSourceType node, TContext ctx ) { VisitCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 152, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalDataSourceType ( TSqlExternalDataSourceType node, TContext ctx ) { BeforeChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 152, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalDataSourceType ( TSqlExternalDataSourceType node, TContext ctx ) { AfterChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 152, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalDataSourceType ( TSqlExternalDataSourceType node, TContext ctx ) { EnterNodeCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 152, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalDataSourceType ( TSqlExternalDataSourceType node, TContext ctx ) { ExitNodeCompound(( SqlCompound )node, ctx ); }
        /// <summary>
        /// File format options, number 153, are a compound container. This file only forwards the
        /// container itself; any visiting of its child items happens through the traversal that
        /// invokes these hooks, not here.
        /// </summary>
        [DelegateRequest(1, 153, VisitorRequest.Visit)]
        protected virtual void VisitExternalFileFormatOptions ( TSqlExternalFileFormatOptions node, TContext ctx ) { VisitCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 153, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalFileFormatOptions ( TSqlExternalFileFormatOptions node, TContext ctx ) { BeforeChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 153, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalFileFormatOptions ( TSqlExternalFileFormatOptions node, TContext ctx ) { AfterChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 153, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalFileFormatOptions ( TSqlExternalFileFormatOptions node, TContext ctx ) { EnterNodeCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 153, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalFileFormatOptions ( TSqlExternalFileFormatOptions node, TContext ctx ) { ExitNodeCompound(( SqlCompound )node, ctx ); }
        /// <summary>
        /// The file format type node, number 154, is distinct from the data source type at 152.
        /// Although both forward to the same compound hooks, each keeps its own attribute number,
        /// so the two can be overridden separately.
        /// </summary>
        [DelegateRequest(1, 154, VisitorRequest.Visit)]
        protected virtual void VisitExternalFileFormatType ( TSqlExternalFileFormatType node, TContext ctx ) { VisitCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 154, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalFileFormatType ( TSqlExternalFileFormatType node, TContext ctx ) { BeforeChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 154, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalFileFormatType ( TSqlExternalFileFormatType node, TContext ctx ) { AfterChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 154, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalFileFormatType ( TSqlExternalFileFormatType node, TContext ctx ) { EnterNodeCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 154, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalFileFormatType ( TSqlExternalFileFormatType node, TContext ctx ) { ExitNodeCompound(( SqlCompound )node, ctx ); }
        /// <summary>
        /// A single file format option item, number 155, goes to the compound handlers in the same
        /// way as its containing options node. Handlers that need to tell item from container must
        /// check the runtime type.
        /// </summary>
        [DelegateRequest(1, 155, VisitorRequest.Visit)]
        protected virtual void VisitFileFormatOptionItem ( TSqlFileFormatOptionItem node, TContext ctx ) { VisitCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 155, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFileFormatOptionItem ( TSqlFileFormatOptionItem node, TContext ctx ) { BeforeChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 155, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFileFormatOptionItem ( TSqlFileFormatOptionItem node, TContext ctx ) { AfterChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 155, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFileFormatOptionItem ( TSqlFileFormatOptionItem node, TContext ctx ) { EnterNodeCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 155, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFileFormatOptionItem ( TSqlFileFormatOptionItem node, TContext ctx ) { ExitNodeCompound(( SqlCompound )node, ctx ); }
        /// <summary>
        /// Numbers 156 to 160 cover table options for data source, external location, file format,
        /// reject type and reject value. These hooks forward to the generic table option hooks
        /// without a cast. They share any handling a subclass gives to table options at large,
        /// rather than going straight to the compound handlers.
        /// </summary>
        [DelegateRequest(1, 156, VisitorRequest.Visit)]
        protected virtual void VisitTableOptionDataSource ( TSqlTableOptionDataSource node, TContext ctx ) { VisitTableOption( node, ctx ); }
        /// <summary>
        /// BeforeChildrenTableOption is reached here with the node's static type unchanged. If
        /// several BeforeChildrenTableOption overloads exist, the most specific applicable one is
        /// chosen at compile time.
        /// </summary>
        [DelegateRequest(1, 156, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableOptionDataSource ( TSqlTableOptionDataSource node, TContext ctx ) { BeforeChildrenTableOption( node, ctx ); }
        [DelegateRequest(1, 156, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableOptionDataSource ( TSqlTableOptionDataSource node, TContext ctx ) { AfterChildrenTableOption( node, ctx ); }
        [DelegateRequest(1, 156, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableOptionDataSource ( TSqlTableOptionDataSource node, TContext ctx ) { EnterNodeTableOption( node, ctx ); }
        [DelegateRequest(1, 156, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableOptionDataSource ( TSqlTableOptionDataSource node, TContext ctx ) { ExitNodeTableOption( node, ctx ); }
        /// <summary>
        /// The external location table option, number 157, is separate from the external data
        /// source location compound at 150. Overriding one does not affect the other, because they
        /// forward to different category hooks.
        /// </summary>
        [DelegateRequest(1, 157, VisitorRequest.Visit)]
        protected virtual void VisitTableOptionExternalLocation ( TSqlTableOptionExternalLocation node, TContext ctx ) { VisitTableOption( node, ctx ); }
        [DelegateRequest(1, 157, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableOptionExternalLocation ( TSqlTableOptionExternalLocation node, TContext ctx ) { BeforeChildrenTableOption( node, ctx ); }
        [DelegateRequest(1, 157, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableOptionExternalLocation ( TSqlTableOptionExternalLocation node, TContext ctx ) { AfterChildrenTableOption( node, ctx ); }
        [DelegateRequest(1, 157, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableOptionExternalLocation ( TSqlTableOptionExternalLocation node, TContext ctx ) { EnterNodeTableOption( node, ctx ); }
        [DelegateRequest(1, 157, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableOptionExternalLocation ( TSqlTableOptionExternalLocation node, TContext ctx ) { ExitNodeTableOption( node, ctx ); }
        /// <summary>
        /// The file format table option, number 158, refers to a format by use within a table
        /// definition. Creating the format itself is the DDL node at 148, so the two never share a
        /// handler by default.
        /// </summary>
        [DelegateRequest(1, 158, VisitorRequest.Visit)]
        protected virtual void VisitTableOptionFileFormat ( TSqlTableOptionFileFormat node, TContext ctx ) { VisitTableOption( node, ctx ); }
        [DelegateRequest(1, 158, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableOptionFileFormat ( TSqlTableOptionFileFormat node, TContext ctx ) { BeforeChildrenTableOption( node, ctx ); }
        [DelegateRequest(1, 158, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableOptionFileFormat ( TSqlTableOptionFileFormat node, TContext ctx ) { AfterChildrenTableOption( node, ctx ); }
        [DelegateRequest(1, 158, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableOptionFileFormat ( TSqlTableOptionFileFormat node, TContext ctx ) { EnterNodeTableOption( node, ctx ); }
        [DelegateRequest(1, 158, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableOptionFileFormat ( TSqlTableOptionFileFormat node, TContext ctx ) { ExitNodeTableOption( node, ctx ); }
        /// <summary>
        /// The reject type option, number 159, and the reject value option at 160 are separate node
        /// types with separate numbers. A subclass can, for example, validate one of them without
        /// touching the generic table option path for the other.
        /// </summary>
        [DelegateRequest(1, 159, VisitorRequest.Visit)]
        protected virtual void VisitTableOptionRejectType ( TSqlTableOptionRejectType node, TContext ctx ) { VisitTableOption( node, ctx ); }
        [DelegateRequest(1, 159, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableOptionRejectType ( TSqlTableOptionRejectType node, TContext ctx ) { BeforeChildrenTableOption( node, ctx ); }
        [DelegateRequest(1, 159, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableOptionRejectType ( TSqlTableOptionRejectType node, TContext ctx ) { AfterChildrenTableOption( node, ctx ); }
        [DelegateRequest(1, 159, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableOptionRejectType ( TSqlTableOptionRejectType node, TContext ctx ) { EnterNodeTableOption( node, ctx ); }
        [DelegateRequest(1, 159, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableOptionRejectType ( TSqlTableOptionRejectType node, TContext ctx ) { ExitNodeTableOption( node, ctx ); }
        /// <summary>
        /// The reject value option, number 160, is the last table option in this group. Like the
        /// others it passes ctx unchanged, so any context state set by an earlier table option hook
        /// is visible here.
        /// </summary>
        [DelegateRequest(1, 160, VisitorRequest.Visit)]
        protected virtual void VisitTableOptionRejectValue ( TSqlTableOptionRejectValue node, TContext ctx ) { VisitTableOption( node, ctx ); }
        [DelegateRequest(1, 160, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableOptionRejectValue ( TSqlTableOptionRejectValue node, TContext ctx ) { BeforeChildrenTableOption( node, ctx ); }
        [DelegateRequest(1, 160, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableOptionRejectValue ( TSqlTableOptionRejectValue node, TContext ctx ) { AfterChildrenTableOption( node, ctx ); }
        [DelegateRequest(1, 160, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableOptionRejectValue ( TSqlTableOptionRejectValue node, TContext ctx ) { EnterNodeTableOption( node, ctx ); }
        [DelegateRequest(1, 160, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableOptionRejectValue ( TSqlTableOptionRejectValue node, TContext ctx ) { ExitNodeTableOption( node, ctx ); }
        /// <summary>
        /// Full-text catalog creation, number 161, returns to DDL routing without a cast, exactly
        /// like 147 and 148. That puts it in the same category as the external data source and file
        /// format statements.
        /// </summary>
        [DelegateRequest(1, 161, VisitorRequest.Visit)]
        protected virtual void VisitCreateFulltextCatalog ( TSqlCreateFulltextCatalog node, TContext ctx ) { VisitDataDefinitionLanguage(node, ctx ); }
        [DelegateRequest(1, 161, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateFulltextCatalog ( TSqlCreateFulltextCatalog node, TContext ctx ) { BeforeChildrenDataDefinitionLanguage(node, ctx ); }
        [DelegateRequest(1, 161, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateFulltextCatalog ( TSqlCreateFulltextCatalog node, TContext ctx ) { AfterChildrenDataDefinitionLanguage(node, ctx ); }
        [DelegateRequest(1, 161, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateFulltextCatalog ( TSqlCreateFulltextCatalog node, TContext ctx ) { EnterNodeDataDefinitionLanguage(node, ctx ); }
        [DelegateRequest(1, 161, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateFulltextCatalog ( TSqlCreateFulltextCatalog node, TContext ctx ) { ExitNodeDataDefinitionLanguage(node, ctx ); }
        /// <summary>
        /// The accent sensitivity setting of a full-text catalog, number 162, is a compound node.
        /// It reaches VisitCompound and the related hooks through the SqlCompound upcast, not
        /// through the DDL handlers its parent statement uses.
        /// </summary>
        [DelegateRequest(1, 162, VisitorRequest.Visit)]
        protected virtual void VisitFulltextCatalogAccentSensitivity ( TSqlFulltextCatalogAccentSensitivity node, TContext ctx ) { VisitCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 162, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFulltextCatalogAccentSensitivity ( TSqlFulltextCatalogAccentSensitivity node, TContext ctx ) { BeforeChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 162, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFulltextCatalogAccentSensitivity ( TSqlFulltextCatalogAccentSensitivity node, TContext ctx ) { AfterChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 162, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFulltextCatalogAccentSensitivity ( TSqlFulltextCatalogAccentSensitivity node, TContext ctx ) { EnterNodeCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 162, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFulltextCatalogAccentSensitivity ( TSqlFulltextCatalogAccentSensitivity node, TContext ctx ) { ExitNodeCompound(( SqlCompound )node, ctx ); }
        /// <summary>
        /// The as-default marker for a full-text catalog, number 163, also forwards to the compound
        /// hooks. The four hooks present all follow the same upcast-and-forward pattern as the rest
        /// of this file.
        /// </summary>
        [DelegateRequest(1, 163, VisitorRequest.Visit)]
        protected virtual void VisitFulltextCatalogAsDefault ( TSqlFulltextCatalogAsDefault node, TContext ctx ) { VisitCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 163, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFulltextCatalogAsDefault ( TSqlFulltextCatalogAsDefault node, TContext ctx ) { BeforeChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 163, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFulltextCatalogAsDefault ( TSqlFulltextCatalogAsDefault node, TContext ctx ) { AfterChildrenCompound(( SqlCompound )node, ctx ); }
        [DelegateRequest(1, 163, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFulltextCatalogAsDefault ( TSqlFulltextCatalogAsDefault node, TContext ctx ) { EnterNodeCompound(( SqlCompound )node, ctx ); }
    }
}
