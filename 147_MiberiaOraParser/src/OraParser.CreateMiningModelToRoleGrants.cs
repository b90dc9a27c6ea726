/*
 * Turns the keyword tokens of system-privilege phrases, such as DROP ANY MINING MODEL or SET
 * CONTAINER, into typed grant nodes for the Ora syntax tree. Each factory pairs every token it
 * receives with a fixed keyword value through ToAtom, then passes the resulting atoms to the
 * node's constructor in the same order the tokens arrive. The keyword values come from two Keyword
 * types: shared ones from the AnsiSql AST and Ora-specific ones from the Ora AST, so a single node
 * may mix both. Every factory is protected virtual, so a derived parser can override one to build
 * a different node.
 */
namespace Miberia.Ora.Parser
{
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.Parser;
    using Miberia.Ora.Sql.Ast;



    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// For DROP ANY MINING MODEL the four atoms come out tagged Drop, Any, Mining, Model, in
        /// parameter order; Drop and Any come from the AnsiSql keywords, while Mining and Model
        /// come from the Ora keywords. No token is checked here, so whatever the caller passes goes
        /// straight to ToAtom.
        /// </summary>
        protected virtual OraDropMiningModelGrant CreateDropMiningModelGrant(Token drop, Token any, Token mining, Token model)
        {
            return new OraDropMiningModelGrant(ToAtom(drop, Miberia.AnsiSql.AST.Keyword.Drop), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(mining, Miberia.Ora.Sql.Ast.Keyword.Mining), ToAtom(model, Miberia.Ora.Sql.Ast.Keyword.Model));
        }
        /// <summary>
        /// Same shape as the drop variant; only the leading atom changes, here tagged with the
        /// AnsiSql Select keyword.
        /// </summary>
        protected virtual OraSelectMiningModelGrant CreateSelectMiningModelGrant(Token select, Token any, Token mining, Token model)
        {
            return new OraSelectMiningModelGrant(ToAtom(select, Miberia.AnsiSql.AST.Keyword.Select), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(mining, Miberia.Ora.Sql.Ast.Keyword.Mining), ToAtom(model, Miberia.Ora.Sql.Ast.Keyword.Model));
        }
        /// <summary>
        /// Comment is drawn from the AnsiSql keywords, not the Ora ones, even though the grant node
        /// belongs to the Ora tree.
        /// </summary>
        protected virtual OraCommentMiningModelGrant CreateCommentMiningModelGrant(Token comment, Token any, Token mining, Token model)
        {
            return new OraCommentMiningModelGrant(ToAtom(comment, Miberia.AnsiSql.AST.Keyword.Comment), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(mining, Miberia.Ora.Sql.Ast.Keyword.Mining), ToAtom(model, Miberia.Ora.Sql.Ast.Keyword.Model));
        }
        /// <summary>
        /// Named without a second Create, this factory builds OraCreateCubeGrant; the fourth token
        /// is tagged Dimension from the Ora keywords while Cube comes from AnsiSql, so swapping the
        /// last two arguments would pair each token with the wrong keyword.
        /// </summary>
        protected virtual OraCreateCubeGrant CreateCubeGrant(Token create, Token any, Token cube, Token dimension)
        {
            return new OraCreateCubeGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(cube, Miberia.AnsiSql.AST.Keyword.Cube), ToAtom(dimension, Miberia.Ora.Sql.Ast.Keyword.Dimension));
        }
        /// <summary>
        /// Mirrors the create variant: four atoms, with only the leading keyword switched to Alter.
        /// </summary>
        protected virtual OraAlterCubeGrant CreateAlterCubeGrant(Token alter, Token any, Token cube, Token dimension)
        {
            return new OraAlterCubeGrant(ToAtom(alter, Miberia.AnsiSql.AST.Keyword.Alter), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(cube, Miberia.AnsiSql.AST.Keyword.Cube), ToAtom(dimension, Miberia.Ora.Sql.Ast.Keyword.Dimension));
        }
        /// <summary>
        /// Drop variant of the cube grant; atom order stays verb, Any, Cube, Dimension.
        /// </summary>
        protected virtual OraDropCubeGrant CreateDropCubeGrant(Token drop, Token any, Token cube, Token dimension)
        {
            return new OraDropCubeGrant(ToAtom(drop, Miberia.AnsiSql.AST.Keyword.Drop), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(cube, Miberia.AnsiSql.AST.Keyword.Cube), ToAtom(dimension, Miberia.Ora.Sql.Ast.Keyword.Dimension));
        }
        /// <summary>
        /// Select variant; the keyword split (AnsiSql for the verb, Any and Cube, Ora for
        /// Dimension) is the same in every cube factory here.
        /// </summary>
        protected virtual OraSelectCubeGrant CreateSelectCubeGrant(Token select, Token any, Token cube, Token dimension)
        {
            return new OraSelectCubeGrant(ToAtom(select, Miberia.AnsiSql.AST.Keyword.Select), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(cube, Miberia.AnsiSql.AST.Keyword.Cube), ToAtom(dimension, Miberia.Ora.Sql.Ast.Keyword.Dimension));
        }
        /// <summary>
        /// Update variant; each token is tagged exactly once, so four tokens yield four atoms.
        /// </summary>
        protected virtual OraUpdateCubeGrant CreateUpdateCubeGrant(Token update, Token any, Token cube, Token dimension)
        {
            return new OraUpdateCubeGrant(ToAtom(update, Miberia.AnsiSql.AST.Keyword.Update), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(cube, Miberia.AnsiSql.AST.Keyword.Cube), ToAtom(dimension, Miberia.Ora.Sql.Ast.Keyword.Dimension));
        }
        /// <summary>
        /// Insert variant of the cube grant, built the same way as the update one.
        /// </summary>
        protected virtual OraInsertCubeGrant CreateInsertCubeGrant(Token insert, Token any, Token cube, Token dimension)
        {
            return new OraInsertCubeGrant(ToAtom(insert, Miberia.AnsiSql.AST.Keyword.Insert), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(cube, Miberia.AnsiSql.AST.Keyword.Cube), ToAtom(dimension, Miberia.Ora.Sql.Ast.Keyword.Dimension));
        }
        /// <summary>
        /// Delete variant, the last of the cube factories sharing the verb, Any, Cube, Dimension
        /// layout.
        /// </summary>
        protected virtual OraDeleteCubeGrant CreateDeleteCubeGrant(Token delete, Token any, Token cube, Token dimension)
        {
            return new OraDeleteCubeGrant(ToAtom(delete, Miberia.AnsiSql.AST.Keyword.Delete), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(cube, Miberia.AnsiSql.AST.Keyword.Cube), ToAtom(dimension, Miberia.Ora.Sql.Ast.Keyword.Dimension));
        }
        /// <summary>
        /// Measure folder grants switch the object keywords: Measure and Folder both come from the
        /// Ora keywords, unlike Cube. As with the cube create factory, the method name carries no
        /// second Create.
        /// </summary>
        protected virtual OraCreateMeasureFolderGrant CreateMeasureFolderGrant(Token create, Token any, Token measure, Token folder)
        {
            return new OraCreateMeasureFolderGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(measure, Miberia.Ora.Sql.Ast.Keyword.Measure), ToAtom(folder, Miberia.Ora.Sql.Ast.Keyword.Folder));
        }
        /// <summary>
        /// Delete variant of the measure folder grant; the leading atom carries the AnsiSql Delete
        /// keyword.
        /// </summary>
        protected virtual OraDeleteMeasureFolderGrant CreateDeleteMeasureFolderGrant(Token delete, Token any, Token measure, Token folder)
        {
            return new OraDeleteMeasureFolderGrant(ToAtom(delete, Miberia.AnsiSql.AST.Keyword.Delete), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(measure, Miberia.Ora.Sql.Ast.Keyword.Measure), ToAtom(folder, Miberia.Ora.Sql.Ast.Keyword.Folder));
        }
        /// <summary>
        /// Drop variant; same four-atom layout as the other measure folder factories.
        /// </summary>
        protected virtual OraDropMeasureFolderGrant CreateDropMeasureFolderGrant(Token drop, Token any, Token measure, Token folder)
        {
            return new OraDropMeasureFolderGrant(ToAtom(drop, Miberia.AnsiSql.AST.Keyword.Drop), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(measure, Miberia.Ora.Sql.Ast.Keyword.Measure), ToAtom(folder, Miberia.Ora.Sql.Ast.Keyword.Folder));
        }
        /// <summary>
        /// Insert variant, the last measure folder factory.
        /// </summary>
        protected virtual OraInsertMeasureFolderGrant CreateInsertMeasureFolderGrant(Token insert, Token any, Token measure, Token folder)
        {
            return new OraInsertMeasureFolderGrant(ToAtom(insert, Miberia.AnsiSql.AST.Keyword.Insert), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(measure, Miberia.Ora.Sql.Ast.Keyword.Measure), ToAtom(folder, Miberia.Ora.Sql.Ast.Keyword.Folder));
        }
        /// <summary>
        /// Five tokens here: CREATE ANY CUBE BUILD PROCESS becomes five atoms, with Build taken
        /// from the AnsiSql keywords and Process from the Ora ones, passed to the constructor in
        /// that order.
        /// </summary>
        protected virtual OraCreateCubeBuildProcessGrant CreateCubeBuildProcessGrant(Token create, Token any, Token cube, Token build, Token process)
        {
            return new OraCreateCubeBuildProcessGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(cube, Miberia.AnsiSql.AST.Keyword.Cube), ToAtom(build, Miberia.AnsiSql.AST.Keyword.Build), ToAtom(process, Miberia.Ora.Sql.Ast.Keyword.Process));
        }
        /// <summary>
        /// Drop variant of the cube build process grant; atom order and keyword sources match the
        /// create factory.
        /// </summary>
        protected virtual OraDropCubeBuildProcessGrant CreateDropCubeBuildProcessGrant(Token drop, Token any, Token cube, Token build, Token process)
        {
            return new OraDropCubeBuildProcessGrant(ToAtom(drop, Miberia.AnsiSql.AST.Keyword.Drop), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(cube, Miberia.AnsiSql.AST.Keyword.Cube), ToAtom(build, Miberia.AnsiSql.AST.Keyword.Build), ToAtom(process, Miberia.Ora.Sql.Ast.Keyword.Process));
        }
        /// <summary>
        /// Update variant, completing the three cube build process factories.
        /// </summary>
        protected virtual OraUpdateCubeBuildProcessGrant CreateUpdateCubeBuildProcessGrant(Token update, Token any, Token cube, Token build, Token process)
        {
            return new OraUpdateCubeBuildProcessGrant(ToAtom(update, Miberia.AnsiSql.AST.Keyword.Update), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(cube, Miberia.AnsiSql.AST.Keyword.Cube), ToAtom(build, Miberia.AnsiSql.AST.Keyword.Build), ToAtom(process, Miberia.Ora.Sql.Ast.Keyword.Process));
        }
        /// <summary>
        /// The parameter is spelled operator_ because operator is a reserved word in C#; it is
        /// tagged with the Ora Operator keyword, giving three atoms in total.
        /// </summary>
        protected virtual OraCreateOperatorGrant CreateOperatorGrant(Token create, Token any, Token operator_)
        {
            return new OraCreateOperatorGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(operator_, Miberia.Ora.Sql.Ast.Keyword.Operator));
        }
        /// <summary>
        /// Alter variant of the operator grant with the same three-atom layout.
        /// </summary>
        protected virtual OraAlterOperatorGrant CreateAlterOperatorGrant(Token alter, Token any, Token operator_)
        {
            return new OraAlterOperatorGrant(ToAtom(alter, Miberia.AnsiSql.AST.Keyword.Alter), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(operator_, Miberia.Ora.Sql.Ast.Keyword.Operator));
        }
        /// <summary>
        /// Drop variant of the operator grant.
        /// </summary>
        protected virtual OraDropOperatorGrant CreateDropOperatorGrant(Token drop, Token any, Token operator_)
        {
            return new OraDropOperatorGrant(ToAtom(drop, Miberia.AnsiSql.AST.Keyword.Drop), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(operator_, Miberia.Ora.Sql.Ast.Keyword.Operator));
        }
        /// <summary>
        /// Execute variant; Execute comes from the AnsiSql keywords, Operator from the Ora ones.
        /// </summary>
        protected virtual OraExecuteOperatorGrant CreateExecuteOperatorGrant(Token execute, Token any, Token operator_)
        {
            return new OraExecuteOperatorGrant(ToAtom(execute, Miberia.AnsiSql.AST.Keyword.Execute), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(operator_, Miberia.Ora.Sql.Ast.Keyword.Operator));
        }
        /// <summary>
        /// Outline grants use the three-token form; Outline is an Ora keyword, and the factory name
        /// again omits a second Create.
        /// </summary>
        protected virtual OraCreateOutlineGrant CreateOutlineGrant(Token create, Token any, Token outline)
        {
            return new OraCreateOutlineGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(outline, Miberia.Ora.Sql.Ast.Keyword.Outline));
        }
        /// <summary>
        /// Alter variant of the outline grant.
        /// </summary>
        protected virtual OraAlterOutlineGrant CreateAlterOutlineGrant(Token alter, Token any, Token outline)
        {
            return new OraAlterOutlineGrant(ToAtom(alter, Miberia.AnsiSql.AST.Keyword.Alter), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(outline, Miberia.Ora.Sql.Ast.Keyword.Outline));
        }
        /// <summary>
        /// Drop variant of the outline grant.
        /// </summary>
        protected virtual OraDropOutlineGrant CreateDropOutlineGrant(Token drop, Token any, Token outline)
        {
            return new OraDropOutlineGrant(ToAtom(drop, Miberia.AnsiSql.AST.Keyword.Drop), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(outline, Miberia.Ora.Sql.Ast.Keyword.Outline));
        }
        /// <summary>
        /// Lockdown profile grants take no Any token: the three atoms are the verb, Lockdown from
        /// the Ora keywords and Profile from the AnsiSql ones.
        /// </summary>
        protected virtual OraCreateLockdownProfileGrant CreateLockdownProfileGrant(Token create, Token lockdown, Token profile)
        {
            return new OraCreateLockdownProfileGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(lockdown, Miberia.Ora.Sql.Ast.Keyword.Lockdown), ToAtom(profile, Miberia.AnsiSql.AST.Keyword.Profile));
        }
        /// <summary>
        /// Alter variant of the lockdown profile grant, same layout.
        /// </summary>
        protected virtual OraAlterLockdownProfileGrant CreateAlterLockdownProfileGrant(Token alter, Token lockdown, Token profile)
        {
            return new OraAlterLockdownProfileGrant(ToAtom(alter, Miberia.AnsiSql.AST.Keyword.Alter), ToAtom(lockdown, Miberia.Ora.Sql.Ast.Keyword.Lockdown), ToAtom(profile, Miberia.AnsiSql.AST.Keyword.Profile));
        }
        /// <summary>
        /// Drop variant of the lockdown profile grant.
        /// </summary>
        protected virtual OraDropLockdownProfileGrant CreateDropLockdownProfileGrant(Token drop, Token lockdown, Token profile)
        {
            return new OraDropLockdownProfileGrant(ToAtom(drop, Miberia.AnsiSql.AST.Keyword.Drop), ToAtom(lockdown, Miberia.Ora.Sql.Ast.Keyword.Lockdown), ToAtom(profile, Miberia.AnsiSql.AST.Keyword.Profile));
        }
        /// <summary>
        /// CREATE PLUGGABLE DATABASE also has no Any token; Pluggable is an Ora keyword and
        /// Database an AnsiSql one.
        /// </summary>
        protected virtual OraCreatePluggableDatabaseGrant CreatePluggableDatabaseGrant(Token create, Token pluggable, Token database)
        {
            return new OraCreatePluggableDatabaseGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(pluggable, Miberia.Ora.Sql.Ast.Keyword.Pluggable), ToAtom(database, Miberia.AnsiSql.AST.Keyword.Database));
        }
        /// <summary>
        /// The shortest factory here: two tokens, Set from the AnsiSql keywords and Container from
        /// the Ora ones, give a two-atom node.
        /// </summary>
        protected virtual OraSetContainerGrant CreateSetContainerGrant(Token set, Token container)
        {
            return new OraSetContainerGrant(ToAtom(set, Miberia.AnsiSql.AST.Keyword.Set), ToAtom(container, Miberia.Ora.Sql.Ast.Keyword.Container));
        }
        /// <summary>
        /// Unlike the other create factories, this name keeps Any, yet it still builds the Create
        /// node; Procedure is an AnsiSql keyword.
        /// </summary>
        protected virtual OraCreateAnyProcedureGrant CreateAnyProcedureGrant(Token create, Token any, Token procedure)
        {
            return new OraCreateAnyProcedureGrant(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(procedure, Miberia.AnsiSql.AST.Keyword.Procedure));
        }
        /// <summary>
        /// Alter variant of the procedure grant.
        /// </summary>
        protected virtual OraAlterAnyProcedureGrant CreateAlterAnyProcedureGrant(Token alter, Token any, Token procedure)
        {
            return new OraAlterAnyProcedureGrant(ToAtom(alter, Miberia.AnsiSql.AST.Keyword.Alter), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(procedure, Miberia.AnsiSql.AST.Keyword.Procedure));
        }
        /// <summary>
        /// Drop variant of the procedure grant.
        /// </summary>
        protected virtual OraDropAnyProcedureGrant CreateDropAnyProcedureGrant(Token drop, Token any, Token procedure)
        {
            return new OraDropAnyProcedureGrant(ToAtom(drop, Miberia.AnsiSql.AST.Keyword.Drop), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(procedure, Miberia.AnsiSql.AST.Keyword.Procedure));
        }
        /// <summary>
        /// Execute variant of the procedure grant, tagging all three atoms with AnsiSql keywords.
        /// </summary>
        protected virtual OraExecuteAnyProcedureGrant CreateExecuteAnyProcedureGrant(Token execute, Token any, Token procedure)
        {
            return new OraExecuteAnyProcedureGrant(ToAtom(execute, Miberia.AnsiSql.AST.Keyword.Execute), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(procedure, Miberia.AnsiSql.AST.Keyword.Procedure));
        }
        /// <summary>
        /// Four atoms for INHERIT ANY REMOTE PRIVILEGES: Inherit and Remote come from the Ora
        /// keywords, Any and Privileges from the AnsiSql ones, so the sources alternate.
        /// </summary>
        protected virtual OraInheritRemotePrivilegesGrant CreateInheritRemotePrivilegesGrant(Token inherit, Token any, Token remote, Token privileges)
        {
            return new OraInheritRemotePrivilegesGrant(ToAtom(inherit, Miberia.Ora.Sql.Ast.Keyword.Inherit), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(remote, Miberia.Ora.Sql.Ast.Keyword.Remote), ToAtom(privileges, Miberia.AnsiSql.AST.Keyword.Privileges));
        }
        /// <summary>
        /// Two tokens only, with no Any: Alter and Profile, both from the AnsiSql keywords.
        /// </summary>
        protected virtual OraAlterProfileGrant CreateAlterProfileGrant(Token alter, Token profile)
        {
            return new OraAlterProfileGrant(ToAtom(alter, Miberia.AnsiSql.AST.Keyword.Alter), ToAtom(profile, Miberia.AnsiSql.AST.Keyword.Profile));
        }
        /// <summary>
        /// Three atoms tagged Alter, Any and Role, all from the AnsiSql keywords.
        /// </summary>
        protected virtual OraAlterAnyRoleGrant CreateAlterAnyRoleGrant(Token alter, Token any, Token role)
        {
            return new OraAlterAnyRoleGrant(ToAtom(alter, Miberia.AnsiSql.AST.Keyword.Alter), ToAtom(any, Miberia.AnsiSql.AST.Keyword.Any), ToAtom(role, Miberia.AnsiSql.AST.Keyword.Role));
        }
    }
}
