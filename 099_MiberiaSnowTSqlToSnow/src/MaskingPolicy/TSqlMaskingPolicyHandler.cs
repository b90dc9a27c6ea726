/*
 * Turns recorded masking-policy signatures into Snowflake CREATE OR REPLACE MASKING POLICY
 * statements, and keeps those signatures across lineage checkpoints. Callers add signatures
 * through AddValues into a concurrent set. Store and Restore move that set to and from a
 * Repository under one item name. GetMaskingPolicy splits a signature on SEPARATOR, picks a
 * builder by its first segment and wraps the result as a semicolon-terminated statement. Every
 * builder emits a policy on one parameter, val, whose CASE returns val for the UNMASK_ROLE role
 * and a masked value for any other role.
 */
using System.Collections.Concurrent;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using System.Linq;
using SfEmit = Miberia.SnowFlake.Sql.Ast.SfEmit;
using SqlEmit = Miberia.AnsiSql.AST.SqlEmit;
using TSqlsEmit = Miberia.Transact.Script.Ast.TSqlsEmit;
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow.MaskingPolicy;

/// <summary>
/// Handler to emit Masking policies to Snow structure
/// </summary>
[Export]
[Export(typeof(ILineageCheckpointState))]
public class TSqlMaskingPolicyHandler : ILineageCheckpointState
{
    /// <summary>
    /// The signatures of the masking policies in use.
    /// Each signature is the policy type followed by its parameters, joined by SEPARATOR.
    /// </summary>
    readonly ConcurrentDictionary<string, byte>
        signatureHash = new();

    /// <summary>
    /// Repository key under which Store saves the signature list and Restore reads it back.
    /// </summary>
    public const string ItemName = "Lineage/TSqlMaskingPolicies";
    /// <summary>
    /// Splitting on this whole string, not on commas, lets a parameter such as a mask literal
    /// contain commas.
    /// </summary>
    public const string SEPARATOR = "<sc-masking-separator>";
    /// <summary>
    /// Each of these tags is matched against the first segment of a signature in GetMaskingPolicy's
    /// switch.
    /// </summary>
    public const string PolicyPartial = "partial";
    public const string PolicyRandom = "random";
    public const string PolicyDefault = "default";
    public const string PolicyEmail = "email";
    public const string PolicyDefaultNumber = "default_number";
    public const string PolicyDefaultDatetime = "default_datetime";
    public const string PolicyDefaultBoolean = "default_boolean";
    public const string PolicyDefaultFloat = "default_float";
    public const string PolicyDefaultDate = "default_date";
    public const string PolicyDefaultTime = "default_time";
    public const string PolicyDefaultTimestampTz = "default_timestamptz";

    /// <summary>
    /// Shortcuts to the shared emitter instances used to build the Snowflake, ANSI SQL and T-SQL
    /// nodes.
    /// </summary>
    public static SfEmit Sf => SfEmit.Instance;
    public static SqlEmit Sql => SqlEmit.Instance;
    public static TSqlsEmit TSql => TSqlsEmit.Instance;

    /// <summary>
    /// The dictionary works as a set, so the byte value is unused; adding a signature that is
    /// already present leaves the set unchanged.
    /// </summary>
    public void AddValues(string policySignature) => signatureHash.TryAdd(policySignature, default);

    /// <summary>
    /// Builds the Snowflake masking policy statement for a signature.
    /// </summary>
    /// <param name="signature">
    /// The policy type followed by its parameters, joined by SEPARATOR.
    /// </param>
    public ITSqlsStatement GetMaskingPolicy(string signature)
    {
        // Only the emptiness of the whole set is checked. Once any signature has been added, a
        // signature that was never added still yields a statement.
        if (signatureHash.IsEmpty || string.IsNullOrEmpty(signature))
            return null;

        // For "random<sep>1000<sep>9999" this gives ["random", "1000", "9999"], so policyType is
        // "random" and policyParams is 1000, 9999.
        var parsed = signature.Split(SEPARATOR);
        var policyType = parsed[0];
        var policyParams = parsed.Skip(1);
        // --some cells contain comma so we need to force the full string to single string
        var safeName = "\"" + signature.Replace(SEPARATOR, "_") + "\"";
        // A type tag not listed below gives null, the same result as an empty set or an empty
        // signature.
        return policyType switch
        {
            PolicyPartial => ToTSqlsBaseStat(EmitPartialPolicy(safeName, policyParams)),
            PolicyRandom => ToTSqlsBaseStat(EmitRandomPolicy(safeName, policyParams)),
            PolicyDefault => ToTSqlsBaseStat(EmitDefaultPolicy(safeName)),
            PolicyDefaultNumber => ToTSqlsBaseStat(EmitTypedPolicy(safeName, Sf.NumberType(), Sql.SignedNumericLiteral(0))),
            PolicyDefaultDatetime => ToTSqlsBaseStat(EmitTypedPolicy(safeName, Sql.DateTimeType(Sql.TimestampNTZ()), ToTimestampExpr("1900-01-01 00:00:00"))),
            PolicyDefaultBoolean => ToTSqlsBaseStat(EmitTypedPolicy(safeName, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Boolean)), Sql.LiteralExpr(Sql.Literal(false)))),
            PolicyDefaultFloat => ToTSqlsBaseStat(EmitTypedPolicy(safeName, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Double)), Sql.SignedNumericLiteral(0))),
            PolicyDefaultDate => ToTSqlsBaseStat(EmitTypedPolicy(safeName, Sql.DateTimeType(Sql.Date()), ToDateExpr("1900-01-01"))),
            PolicyDefaultTime => ToTSqlsBaseStat(EmitTypedPolicy(safeName, Sql.DateTimeType(Sql.Time()), ToTimeExpr("00:00:00"))),
            PolicyDefaultTimestampTz => ToTSqlsBaseStat(EmitTypedPolicy(safeName, Sql.DateTimeType(Sf.TimestampTZ()), ToTimestampTzExpr("1900-01-01 00:00:00 +00:00"))),
            PolicyEmail => ToTSqlsBaseStat(EmitEmailPolicy(safeName)),
            _ => null,
        };
    }
    /// <summary>
    /// Persists only the keys; a later Restore with the same repository passes the same ItemName.
    /// </summary>
    public void Store(Repository repository) => repository.Store(ItemName, signatureHash.Keys.ToList());
    /// <summary>
    /// Fills signatureHash through LineageCheckpoint using the same ItemName that Store writes.
    /// </summary>
    public void Restore(Repository repository) => LineageCheckpoint.RestoreKeys(repository, ItemName, signatureHash);

    /// <summary>
    /// Every emitted policy goes through this wrapper, so each statement ends with a semicolon.
    /// </summary>
    private static ITSqlsStatement ToTSqlsBaseStat(IScriptTopLevelElement maskingPolicy) => TSql.Stat(maskingPolicy, TSql.StatementTermination(StatementTerminationEnum.Semicolon));

    // current_role() IN ('UNMASK_ROLE') THEN val
    private static SqlCaseWhen WhenPart()
    {
        // current_role is called with no arguments, and its result is the left side of the IN
        // test.
        SqlFunctionExpr leftInPart = Sql.FunctionExpr(Sql.SingleNameExpr("current_role"));
        var rightInPart = Sql.ParenthesizedExpr(new ArrayList<SqlExpr>{
            Sql.LiteralExpr("UNMASK_ROLE")
        });
        var whenInPart = Sql.InPredicate(leftInPart, rightInPart);
        // A new WHEN node is built on each call, and each policy builder puts it first in its CASE
        // list.
        return Sql.CaseWhen(whenInPart, Sql.SingleNameExpr("val"));
    }

    // CREATE OR REPLACE MASKING POLICY SALES_MASKING.EMAIL_MASK AS (VAL STRING) RETURNS STRING ->
    //  CASE
    //      WHEN CURRENT_ROLE() IN ('UNMASK_ROLE') THEN val
    //      ELSE 'XXX@XXXX.com'
    //      END;
    private static SfCreateMaskingPolicy EmitTypedPolicy(string cleanName, SqlDataType returnType, SqlExpr elseExpr)
    {
        // cleanName already carries its double quotes, so the policy name is a single quoted
        // identifier.
        var fullName = Sql.SimpleName(cleanName);
        // The parameter and the RETURNS clause both use returnType, so the unmasked branch can
        // return val as it is.
        ArrayList<SfNameDataType> parameters = new()
        {
            Sf.NameDataType(Sql.SimpleName("val"), returnType)
        };
        ArrayList<SqlCaseOption> caseOptions = new()
        {
            WhenPart(),
            Sql.CaseElse(elseExpr)
        };
        // Builds the searched CASE shown above; no operand is passed, because the WHEN part is a
        // full IN predicate.
        var caseExpr = Sql.CaseExpr(null, caseOptions);
        var caseBody = Sf.MaskingPolicyBody(
            returnType,
            caseExpr,
            parameters
        );
        // OrReplace gives CREATE OR REPLACE, so emitting the same signature again redefines the
        // policy and does not fail on an existing name.
        return Sf.CreateMaskingPolicy(fullName, caseBody, Sql.OrReplace());
    }

    // TO_TIMESTAMP('1900-01-01 00:00:00')
    private static SqlExpr ToTimestampExpr(string literal)
    {
        // The literal is passed as a string and converted by TO_TIMESTAMP at run time in
        // Snowflake.
        var args = new ArrayList<SqlArgumentBase> {
            Sql.Argument(Sql.LiteralExpr(literal))
        };
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("TO_TIMESTAMP"),
            argumentList: Sql.ArgumentList(args)
        );
    }

    // TO_DATE('1900-01-01')
    private static SqlExpr ToDateExpr(string literal)
    {
        // The same pattern as ToTimestampExpr, with TO_DATE producing the DATE fallback.
        var args = new ArrayList<SqlArgumentBase> {
            Sql.Argument(Sql.LiteralExpr(literal))
        };
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("TO_DATE"),
            argumentList: Sql.ArgumentList(args)
        );
    }

    // TO_TIME('00:00:00')
    private static SqlExpr ToTimeExpr(string literal)
    {
        // The same pattern, with TO_TIME producing the TIME fallback for default_time.
        var args = new ArrayList<SqlArgumentBase> {
            Sql.Argument(Sql.LiteralExpr(literal))
        };
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("TO_TIME"),
            argumentList: Sql.ArgumentList(args)
        );
    }

    // TO_TIMESTAMP_TZ('1900-01-01 00:00:00 +00:00')
    private static SqlExpr ToTimestampTzExpr(string literal)
    {
        // TO_TIMESTAMP_TZ keeps the +00:00 offset, which matches the TIMESTAMP_TZ type of the
        // default_timestamptz policy.
        var args = new ArrayList<SqlArgumentBase> {
            Sql.Argument(Sql.LiteralExpr(literal))
        };
        return Sql.FunctionExpr(
            Sql.SingleNameExpr("TO_TIMESTAMP_TZ"),
            argumentList: Sql.ArgumentList(args)
        );
    }

    // CREATE OR REPLACE MASKING POLICY SALES.EMAIL_MASK AS (VAL STRING) RETURNS STRING ->
    //  CASE
    //      WHEN CURRENT_ROLE() IN ('UNMASK_ROLE') THEN val
    //      ELSE LEFT(val, 1) || 'XXX@XXXX.com' || RIGHT(val, 4)
    //      END;    
    // partial<sc-masking-separator>1<sc-masking-separator>XXX@XXXX.com<sc-masking-separator>4
    private static SfCreateMaskingPolicy EmitPartialPolicy(string cleanName, IEnumerable<string> policyParams)
    {
        var fullName = Sql.SimpleName(cleanName);

        // When a number does not parse, TryParse leaves the value at 0, so LEFT or RIGHT keeps no
        // characters. First throws when there are no parameters.
        int.TryParse(policyParams.First(), out int literal1);
        var literal2 = policyParams.ElementAt(1);
        // Last is read independently of the index above. With only two parameters, the middle text
        // is also parsed here and usually becomes 0.
        int.TryParse(policyParams.Last(), out int literal3);

        ArrayList<SfNameDataType> parameters = new()
        {
            Sf.NameDataType(Sql.SimpleName("val"), Sf.StringType())
        };

        var leftPolicy = Sql.FunctionExpr(Sql.SingleNameExpr("LEFT"), argumentList: Sql.ArgumentList(new ArrayList<SqlArgumentBase>
        {
            Sql.Argument(Sql.SingleNameExpr("val")),
            Sql.Argument(Sql.SignedNumericLiteral(literal1))
        }));
        var rightPolicy = Sql.FunctionExpr(Sql.SingleNameExpr("RIGHT"), argumentList: Sql.ArgumentList(new ArrayList<SqlArgumentBase>
        {
            Sql.Argument(Sql.SingleNameExpr("val")),
            Sql.Argument(Sql.SignedNumericLiteral(literal3))
        }));
        var middleLiteral = Sql.LiteralExpr(literal2);

        var elseExpr = Sql.Concatenation(Sql.Concatenation(leftPolicy, middleLiteral), rightPolicy);

        ArrayList<SqlCaseOption> caseOptions = new()
        {
            WhenPart(),
            Sql.CaseElse(elseExpr)
        };
        var caseExpr = Sql.CaseExpr(null, caseOptions);
        var caseBody = Sf.MaskingPolicyBody(
            Sf.StringType(),
            caseExpr,
            parameters
        );

        return Sf.CreateMaskingPolicy(fullName, caseBody, Sql.OrReplace());
    }

    // CREATE OR REPLACE MASKING POLICY SALES.EMAIL_MASK AS (VAL INTEGER) RETURNS INTEGER ->
    //  CASE
    //      WHEN CURRENT_ROLE() IN ('UNMASK_ROLE') THEN val
    //      ELSE UNIFORM(1000, 9999, RANDOM())::INTEGER
    //      END;    
    // random<sc-masking-separator>1000<sc-masking-separator>9999
    private static SfCreateMaskingPolicy EmitRandomPolicy(string cleanName, IEnumerable<string> policyParams)
    {
        var fullName = Sql.SimpleName(cleanName);
        // The parameters are materialised once so they can be indexed; fewer than two entries
        // throws IndexOutOfRangeException.
        var cnum = policyParams.ToArray();
        // A bound that fails to parse becomes 0, so "random<sep>x<sep>9999" yields UNIFORM(0,
        // 9999, RANDOM()).
        int.TryParse(cnum[0], out int item1);
        int.TryParse(cnum[1], out int item2);

        // One INTEGER node serves as the parameter type, the cast target and the return type.
        var integerType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Integer));
        ArrayList<SfNameDataType> parameters = new()
        {
            Sf.NameDataType(Sql.SimpleName("val"), integerType)
        };

        var leftPolicy = Sql.FunctionExpr(Sql.SingleNameExpr("UNIFORM"), argumentList: Sql.ArgumentList(new ArrayList<SqlArgumentBase>
        {
            Sql.Argument(Sql.LiteralExpr(item1)),
            Sql.Argument(Sql.LiteralExpr(item2)),
            Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("RANDOM")))
        }));

        // The cast keeps the ELSE branch the same type as val and as the declared return type.
        var elseExpr = Sql.ExplicitCast(leftPolicy, integerType);
        ArrayList<SqlCaseOption> whenList = new()
        {
            WhenPart(),
            Sql.CaseElse(elseExpr)
        };
        var cases = Sql.CaseExpr(null, whenList);
        var body = Sf.MaskingPolicyBody(
            integerType,
            cases,
            parameters);
        return Sf.CreateMaskingPolicy(fullName, body, Sql.OrReplace());
    }

    // CREATE OR REPLACE MASKING POLICY SALES.EMAIL_MASK AS (VAL STRING) RETURNS STRING ->
    //  CASE
    //      WHEN CURRENT_ROLE() IN ('UNMASK_ROLE') THEN val
    //      ELSE 'xxxx'
    //      END;    
    // default
    private static SfCreateMaskingPolicy EmitDefaultPolicy(string cleanName)
    {
        var fullName = Sql.SimpleName(cleanName);
        ArrayList<SfNameDataType> parameters = new()
        {
            Sf.NameDataType(Sql.SimpleName("val"), Sf.StringType())
        };
        // Every masked row gets the constant "xxxx" regardless of val, so this policy takes no
        // parameters.
        ArrayList<SqlCaseOption> whenList = new()
        {
            WhenPart(),
            Sql.CaseElse(Sql.LiteralExpr("xxxx"))
        };
        var cases = Sql.CaseExpr(null, whenList);
        var body = Sf.MaskingPolicyBody(
            Sf.StringType(),
            cases,
            parameters);
        return Sf.CreateMaskingPolicy(fullName, body, Sql.OrReplace());
    }

    // CREATE OR REPLACE MASKING POLICY SALES.EMAIL_MASK AS (VAL STRING) RETURNS STRING ->
    //  CASE
    //      WHEN CURRENT_ROLE() IN ('UNMASK_ROLE') THEN val
    //      ELSE LEFT(val, 1) || 'XXX@XXXX.com'
    //      END;    
    // email
    private static SfCreateMaskingPolicy EmitEmailPolicy(string cleanName)
    {
        var fullName = Sql.SimpleName(cleanName);
        ArrayList<SfNameDataType> parameters = new()
        {
            Sf.NameDataType(Sql.SimpleName("val"), Sf.StringType())
        };
        var leftPolicy = Sql.FunctionExpr(Sql.SingleNameExpr("LEFT"), argumentList: Sql.ArgumentList(new ArrayList<SqlArgumentBase>
        {
            Sql.Argument(Sql.SingleNameExpr("val")),
            Sql.Argument(Sql.SignedNumericLiteral(1))
        }));
        var elseExpr = Sql.Concatenation(leftPolicy, Sql.LiteralExpr("XXX@XXXX.com"));
        ArrayList<SqlCaseOption> whenList = new()
        {
            WhenPart(),
            Sql.CaseElse(elseExpr)
        };
        var cases = Sql.CaseExpr(null, whenList);
        var body = Sf.MaskingPolicyBody(
            Sf.StringType(),
            cases,
            parameters);
        return Sf.CreateMaskingPolicy(fullName, body, Sql.OrReplace());
    }
}
