namespace Miberia.Ora.Sql.Ast
{
    using System;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Representation of a DelegateProvider for the AdvancedSql.
    /// </summary>
    /// <typeparam name="TContext">Context Type.</typeparam>
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {

        /// <summary>
        /// Pre execution of code for <c>OraXMLSchemaSpec_Element_Item</c> nodes.
        /// </summary>
        /// <param name="node">xml schema spec element item node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 507, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXMLSchemaSpecElementItem(
            OraXMLSchemaSpecElementItem node,
            TContext ctx)
            => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraXMLSchemaSpec_Element_Item</c> nodes.
        /// </summary>
        /// <param name="node">xml schema spec element item node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 507, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXMLSchemaSpecElementItem(
            OraXMLSchemaSpecElementItem node,
            TContext ctx)
            => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter execution of code for <c>OraXMLSchemaSpec_Element_Item</c> nodes.
        /// </summary>
        /// <param name="node">xml schema spec element item node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 507, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXMLSchemaSpecElementItem(
            OraXMLSchemaSpecElementItem node,
            TContext ctx)
            => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit execution of code for <c>OraXMLSchemaSpec_Element_Item</c> nodes.
        /// </summary>
        /// <param name="node">xml schema spec element item node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 507, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXMLSchemaSpecElementItem(
            OraXMLSchemaSpecElementItem node,
            TContext ctx)
            => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Visit execution of code for <c>OraXMLSchemaSpec_Id</c> nodes.
        /// </summary>
        /// <param name="node">xml schema spec Id node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 508, VisitorRequest.Visit)]
        protected virtual void VisitXMLSchemaSpecId(
            OraXMLSchemaSpecId node,
            TContext ctx)
            => this.VisitCompound(node, ctx);

        /// <summary>
        /// Pre execution of code for <c>OraXMLSchemaSpec_Id</c> nodes.
        /// </summary>
        /// <param name="node">xml schema spec Id node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 508, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXMLSchemaSpecId(
            OraXMLSchemaSpecId node,
            TContext ctx)
            => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraXMLSchemaSpec_Id</c> nodes.
        /// </summary>
        /// <param name="node">xml schema spec Id node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 508, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXMLSchemaSpecId(
            OraXMLSchemaSpecId node,
            TContext ctx)
            => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter execution of code for <c>OraXMLSchemaSpec_Id</c> nodes.
        /// </summary>
        /// <param name="node">xml schema spec Id node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 508, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXMLSchemaSpecId(
            OraXMLSchemaSpecId node,
            TContext ctx)
            => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit execution of code for <c>OraXMLSchemaSpec_Id</c> nodes.
        /// </summary>
        /// <param name="node">xml schema spec Id node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 508, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXMLSchemaSpecId(
            OraXMLSchemaSpecId node,
            TContext ctx)
            => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Visit execution of code for <c>OraXml_Schema_URL_Numeral_Element</c> nodes.
        /// </summary>
        /// <param name="node">xml schema spec URL Numeral Element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 509, VisitorRequest.Visit)]
        protected virtual void VisitXmlSchemaURLNumeralElement(
            OraXmlSchemaURLNumeralElement node,
            TContext ctx)
            => this.VisitCompound(node, ctx);

        /// <summary>
        /// Pre execution of code for <c>OraXml_Schema_URL_Numeral_Element</c> nodes.
        /// </summary>
        /// <param name="node">xml schema spec URL Numeral Element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 509, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlSchemaURLNumeralElement(
            OraXmlSchemaURLNumeralElement node,
            TContext ctx)
            => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraXml_Schema_URL_Numeral_Element</c> nodes.
        /// </summary>
        /// <param name="node">xml schema spec URL Numeral Element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 509, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlSchemaURLNumeralElement(
            OraXmlSchemaURLNumeralElement node,
            TContext ctx)
            => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter execution of code for <c>OraXml_Schema_URL_Numeral_Element</c> nodes.
        /// </summary>
        /// <param name="node">xml schema spec URL Numeral Element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 509, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlSchemaURLNumeralElement(
            OraXmlSchemaURLNumeralElement node,
            TContext ctx)
            => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit execution of code for <c>OraXml_Schema_URL_Numeral_Element</c> nodes.
        /// </summary>
        /// <param name="node">xml schema spec URL Numeral Element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 509, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlSchemaURLNumeralElement(
            OraXmlSchemaURLNumeralElement node,
            TContext ctx)
            => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Visit execution of code for <c>OraAdministerDatabaseTriggerGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer database trigger grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 510, VisitorRequest.Visit)]
        protected virtual void VisitAdministerDatabaseTriggerGrant(
            OraAdministerDatabaseTriggerGrant node,
            TContext ctx)
            => this.VisitCompound(node, ctx);

        /// <summary>
        /// Pre execution of code for <c>OraAdministerDatabaseTriggerGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer database trigger grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 510, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAdministerDatabaseTriggerGrant(
            OraAdministerDatabaseTriggerGrant node,
            TContext ctx)
            => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraAdministerDatabaseTriggerGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer database trigger grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 510, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAdministerDatabaseTriggerGrant(
            OraAdministerDatabaseTriggerGrant node,
            TContext ctx)
            => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter execution of code for <c>OraAdministerDatabaseTriggerGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer database trigger grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 510, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAdministerDatabaseTriggerGrant(
            OraAdministerDatabaseTriggerGrant node,
            TContext ctx)
            => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit execution of code for <c>OraAdministerDatabaseTriggerGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer database trigger grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 510, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAdministerDatabaseTriggerGrant(
            OraAdministerDatabaseTriggerGrant node,
            TContext ctx)
            => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Visit execution of code for <c>OraAdministerKeyManagementGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer key management grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 511, VisitorRequest.Visit)]
        protected virtual void VisitAdministerKeyManagementGrant(
            OraAdministerKeyManagementGrant node,
            TContext ctx)
            => this.VisitCompound(node, ctx);

        /// <summary>
        /// Pre execution of code for <c>OraAdministerKeyManagementGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer key management grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 511, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAdministerKeyManagementGrant(
            OraAdministerKeyManagementGrant node,
            TContext ctx)
            => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraAdministerKeyManagementGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer key management grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 511, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAdministerKeyManagementGrant(
            OraAdministerKeyManagementGrant node,
            TContext ctx)
            => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter execution of code for <c>OraAdministerKeyManagementGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer key management grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 511, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAdministerKeyManagementGrant(
            OraAdministerKeyManagementGrant node,
            TContext ctx)
            => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit execution of code for <c>OraAdministerKeyManagementGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer key management grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 511, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAdministerKeyManagementGrant(
            OraAdministerKeyManagementGrant node,
            TContext ctx)
            => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Visit execution of code for <c>OraAdministerSqlManagementObjectGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer sql management object grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 512, VisitorRequest.Visit)]
        protected virtual void VisitAdministerSqlManagementObjectGrant(
            OraAdministerSqlManagementObjectGrant node,
            TContext ctx)
            => this.VisitCompound(node, ctx);

        /// <summary>
        /// Pre execution of code for <c>OraAdministerSqlManagementObjectGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer sql management object grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 512, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAdministerSqlManagementObjectGrant(
            OraAdministerSqlManagementObjectGrant node,
            TContext ctx)
            => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraAdministerSqlManagementObjectGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer sql management object grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 512, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAdministerSqlManagementObjectGrant(
            OraAdministerSqlManagementObjectGrant node,
            TContext ctx)
            => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter execution of code for <c>OraAdministerSqlManagementObjectGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer sql management object grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 512, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAdministerSqlManagementObjectGrant(
            OraAdministerSqlManagementObjectGrant node,
            TContext ctx)
            => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit execution of code for <c>OraAdministerSqlManagementObjectGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer sql management object grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 512, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAdministerSqlManagementObjectGrant(
            OraAdministerSqlManagementObjectGrant node,
            TContext ctx)
            => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Visit execution of code for <c>OraAdministerSqlTuningSetGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer sql tuning set grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 513, VisitorRequest.Visit)]
        protected virtual void VisitAdministerSqlTuningSetGrant(
            OraAdministerSqlTuningSetGrant node,
            TContext ctx)
            => this.VisitCompound(node, ctx);

        /// <summary>
        /// Pre execution of code for <c>OraAdministerSqlTuningSetGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer sql tuning set grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 513, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAdministerSqlTuningSetGrant(
            OraAdministerSqlTuningSetGrant node,
            TContext ctx)
            => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraAdministerSqlTuningSetGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer sql tuning set grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 513, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAdministerSqlTuningSetGrant(
            OraAdministerSqlTuningSetGrant node,
            TContext ctx)
            => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter execution of code for <c>OraAdministerSqlTuningSetGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer sql tuning set grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 513, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAdministerSqlTuningSetGrant(
            OraAdministerSqlTuningSetGrant node,
            TContext ctx)
            => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit execution of code for <c>OraAdministerSqlTuningSetGrant</c> nodes.
        /// </summary>
        /// <param name="node">administer sql tuning set grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 513, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAdministerSqlTuningSetGrant(
            OraAdministerSqlTuningSetGrant node,
            TContext ctx)
            => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Visit execution of code for <c>OraAlterAnalyticViewGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter analytic view grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 514, VisitorRequest.Visit)]
        protected virtual void VisitAlterAnalyticViewGrant(
            OraAlterAnalyticViewGrant node,
            TContext ctx)
            => this.VisitCompound(node, ctx);

        /// <summary>
        /// Pre execution of code for <c>OraAlterAnalyticViewGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter analytic view grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 514, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterAnalyticViewGrant(
            OraAlterAnalyticViewGrant node,
            TContext ctx)
            => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraAlterAnalyticViewGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter analytic view grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 514, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterAnalyticViewGrant(
            OraAlterAnalyticViewGrant node,
            TContext ctx)
            => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter execution of code for <c>OraAlterAnalyticViewGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter analytic view grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 514, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterAnalyticViewGrant(
            OraAlterAnalyticViewGrant node,
            TContext ctx)
            => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit execution of code for <c>OraAlterAnalyticViewGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter analytic view grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 514, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterAnalyticViewGrant(
            OraAlterAnalyticViewGrant node,
            TContext ctx)
            => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Visit execution of code for <c>OraAlterAnyIndexGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any index grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 515, VisitorRequest.Visit)]
        protected virtual void VisitAlterAnyIndexGrant(
            OraAlterAnyIndexGrant node,
            TContext ctx)
            => this.VisitCompound(node, ctx);

        /// <summary>
        /// Pre execution of code for <c>OraAlterAnyIndexGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any index grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 515, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterAnyIndexGrant(
            OraAlterAnyIndexGrant node,
            TContext ctx)
            => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraAlterAnyIndexGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any index grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 515, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterAnyIndexGrant(
            OraAlterAnyIndexGrant node,
            TContext ctx)
            => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter execution of code for <c>OraAlterAnyIndexGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any index grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 515, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterAnyIndexGrant(
            OraAlterAnyIndexGrant node,
            TContext ctx)
            => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit execution of code for <c>OraAlterAnyIndexGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any index grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 515, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterAnyIndexGrant(
            OraAlterAnyIndexGrant node,
            TContext ctx)
            => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Visit execution of code for <c>OraAlterAnyProcedureGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any procedure grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 516, VisitorRequest.Visit)]
        protected virtual void VisitAlterAnyProcedureGrant(
            OraAlterAnyProcedureGrant node,
            TContext ctx)
            => this.VisitAlterProcedureGrant(node, ctx);

        /// <summary>
        /// Pre execution of code for <c>OraAlterAnyProcedureGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any procedure grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 516, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterAnyProcedureGrant(
            OraAlterAnyProcedureGrant node,
            TContext ctx)
            => this.BeforeChildrenAlterProcedureGrant(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraAlterAnyProcedureGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any procedure grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 516, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterAnyProcedureGrant(
            OraAlterAnyProcedureGrant node,
            TContext ctx)
            => this.AfterChildrenAlterProcedureGrant(node, ctx);

        /// <summary>
        /// Enter execution of code for <c>OraAlterAnyProcedureGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any procedure grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 516, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterAnyProcedureGrant(
            OraAlterAnyProcedureGrant node,
            TContext ctx)
            => this.EnterNodeAlterProcedureGrant(node, ctx);

        /// <summary>
        /// Exit execution of code for <c>OraAlterAnyProcedureGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any procedure grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 516, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterAnyProcedureGrant(
            OraAlterAnyProcedureGrant node,
            TContext ctx)
            => this.ExitNodeAlterProcedureGrant(node, ctx);

        /// <summary>
        /// Visit execution of code for <c>OraAlterAnyRoleGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any role grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 517, VisitorRequest.Visit)]
        protected virtual void VisitAlterAnyRoleGrant(
            OraAlterAnyRoleGrant node,
            TContext ctx)
            => this.VisitCompound(node, ctx);

        /// <summary>
        /// Pre execution of code for <c>OraAlterAnyRoleGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any role grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 517, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterAnyRoleGrant(
            OraAlterAnyRoleGrant node,
            TContext ctx)
            => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraAlterAnyRoleGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any role grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 517, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterAnyRoleGrant(
            OraAlterAnyRoleGrant node,
            TContext ctx)
            => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter execution of code for <c>OraAlterAnyRoleGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any role grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 517, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterAnyRoleGrant(
            OraAlterAnyRoleGrant node,
            TContext ctx)
            => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit execution of code for <c>OraAlterAnyRoleGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any role grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 517, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterAnyRoleGrant(
            OraAlterAnyRoleGrant node,
            TContext ctx)
            => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Visit execution of code for <c>OraAlterAnyTableGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any table grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 518, VisitorRequest.Visit)]
        protected virtual void VisitAlterAnyTableGrant(
            OraAlterAnyTableGrant node,
            TContext ctx)
            => this.VisitCompound(node, ctx);

        /// <summary>
        /// Pre execution of code for <c>OraAlterAnyTableGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any table grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 518, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterAnyTableGrant(
            OraAlterAnyTableGrant node,
            TContext ctx)
            => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraAlterAnyTableGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any table grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 518, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterAnyTableGrant(
            OraAlterAnyTableGrant node,
            TContext ctx)
            => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter execution of code for <c>OraAlterAnyTableGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any table grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 518, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterAnyTableGrant(
            OraAlterAnyTableGrant node,
            TContext ctx)
            => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit execution of code for <c>OraAlterAnyTableGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any table grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 518, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterAnyTableGrant(
            OraAlterAnyTableGrant node,
            TContext ctx)
            => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Visit execution of code for <c>OraAlterAnyTriggerGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any trigger grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 519, VisitorRequest.Visit)]
        protected virtual void VisitAlterAnyTriggerGrant(
            OraAlterAnyTriggerGrant node,
            TContext ctx)
            => this.VisitCompound(node, ctx);

        /// <summary>
        /// Pre execution of code for <c>OraAlterAnyTriggerGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any trigger grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 519, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterAnyTriggerGrant(
            OraAlterAnyTriggerGrant node,
            TContext ctx)
            => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraAlterAnyTriggerGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any trigger grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 519, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterAnyTriggerGrant(
            OraAlterAnyTriggerGrant node,
            TContext ctx)
            => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter execution of code for <c>OraAlterAnyTriggerGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any trigger grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 519, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterAnyTriggerGrant(
            OraAlterAnyTriggerGrant node,
            TContext ctx)
            => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit execution of code for <c>OraAlterAnyTriggerGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any trigger grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 519, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterAnyTriggerGrant(
            OraAlterAnyTriggerGrant node,
            TContext ctx)
            => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Visit execution of code for <c>OraAlterAnyTypeGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any type grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 520, VisitorRequest.Visit)]
        protected virtual void VisitAlterAnyTypeGrant(
            OraAlterAnyTypeGrant node,
            TContext ctx)
            => this.VisitCompound(node, ctx);

        /// <summary>
        /// Pre execution of code for <c>OraAlterAnyTypeGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any type grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 520, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterAnyTypeGrant(
            OraAlterAnyTypeGrant node,
            TContext ctx)
            => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraAlterAnyTypeGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any type grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 520, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterAnyTypeGrant(
            OraAlterAnyTypeGrant node,
            TContext ctx)
            => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter execution of code for <c>OraAlterAnyTypeGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any type grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 520, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterAnyTypeGrant(
            OraAlterAnyTypeGrant node,
            TContext ctx)
            => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit execution of code for <c>OraAlterAnyTypeGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter any type grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 520, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterAnyTypeGrant(
            OraAlterAnyTypeGrant node,
            TContext ctx)
            => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Visit execution of code for <c>OraAlterAttributeDimensionGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter attribute dimension grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 521, VisitorRequest.Visit)]
        protected virtual void VisitAlterAttributeDimensionGrant(
            OraAlterAttributeDimensionGrant node,
            TContext ctx)
            => this.VisitCompound(node, ctx);

        /// <summary>
        /// Pre execution of code for <c>OraAlterAttributeDimensionGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter attribute dimension grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 521, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterAttributeDimensionGrant(
            OraAlterAttributeDimensionGrant node,
            TContext ctx)
            => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraAlterAttributeDimensionGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter attribute dimension grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 521, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterAttributeDimensionGrant(
            OraAlterAttributeDimensionGrant node,
            TContext ctx)
            => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter execution of code for <c>OraAlterAttributeDimensionGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter attribute dimension grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 521, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterAttributeDimensionGrant(
            OraAlterAttributeDimensionGrant node,
            TContext ctx)
            => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit execution of code for <c>OraAlterAttributeDimensionGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter attribute dimension grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 521, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterAttributeDimensionGrant(
            OraAlterAttributeDimensionGrant node,
            TContext ctx)
            => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Visit execution of code for <c>OraAlterClusterGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter cluster grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 522, VisitorRequest.Visit)]
        protected virtual void VisitAlterClusterGrant(
            OraAlterClusterGrant node,
            TContext ctx)
            => this.VisitCompound(node, ctx);

        /// <summary>
        /// Pre execution of code for <c>OraAlterClusterGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter cluster grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 522, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterClusterGrant(
            OraAlterClusterGrant node,
            TContext ctx)
            => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraAlterClusterGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter cluster grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 522, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterClusterGrant(
            OraAlterClusterGrant node,
            TContext ctx)
            => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter execution of code for <c>OraAlterClusterGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter cluster grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 522, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterClusterGrant(
            OraAlterClusterGrant node,
            TContext ctx)
            => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit execution of code for <c>OraAlterClusterGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter cluster grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 522, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterClusterGrant(
            OraAlterClusterGrant node,
            TContext ctx)
            => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Visit execution of code for <c>OraAlterCubeGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter cube grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 523, VisitorRequest.Visit)]
        protected virtual void VisitAlterCubeGrant(
            OraAlterCubeGrant node,
            TContext ctx)
            => this.VisitCompound(node, ctx);

        /// <summary>
        /// Pre execution of code for <c>OraAlterCubeGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter cube grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 523, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterCubeGrant(
            OraAlterCubeGrant node,
            TContext ctx)
            => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraAlterCubeGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter cube grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 523, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterCubeGrant(
            OraAlterCubeGrant node,
            TContext ctx)
            => this.AfterChildrenCompound(node, ctx);

        /// <summary>
        /// Enter execution of code for <c>OraAlterCubeGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter cube grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 523, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterCubeGrant(
            OraAlterCubeGrant node,
            TContext ctx)
            => this.EnterNodeCompound(node, ctx);

        /// <summary>
        /// Exit execution of code for <c>OraAlterCubeGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter cube grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 523, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterCubeGrant(
            OraAlterCubeGrant node,
            TContext ctx)
            => this.ExitNodeCompound(node, ctx);

        /// <summary>
        /// Visit execution of code for <c>OraAlterDatabaseGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter database grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 524, VisitorRequest.Visit)]
        protected virtual void VisitAlterDatabaseGrant(
            OraAlterDatabaseGrant node,
            TContext ctx)
            => this.VisitCompound(node, ctx);

        /// <summary>
        /// Pre execution of code for <c>OraAlterDatabaseGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter database grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 524, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterDatabaseGrant(
            OraAlterDatabaseGrant node,
            TContext ctx)
            => this.BeforeChildrenCompound(node, ctx);

        /// <summary>
        /// Post execution of code for <c>OraAlterDatabaseGrant</c> nodes.
        /// </summary>
        /// <param name="node">alter database grant element node preceeded.</param>
        /// <param name="ctx">Execution Context.</param>
        [DelegateRequest(1, 524, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterDatabaseGrant(
            OraAlterDatabaseGrant node,
            TContext ctx)
            => this.AfterChildrenCompound(node, ctx);
    }
}
