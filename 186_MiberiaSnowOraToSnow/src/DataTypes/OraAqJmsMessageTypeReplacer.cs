/*
 * Turns an Oracle AQ JMS message custom type used as a table column type into a Snowflake nested
 * OBJECT type. IsApplicable accepts only nodes decorated with the AQ_JMS_MESSAGE_TYPE kind that
 * sit under a column definition inside a table statement. NewNode builds the agent, property,
 * header and message object types from the innermost outward, using the Field, Varchar, Simple and
 * FixedNumber helpers, and marks the result with an issue decoration. The class is exported
 * through MEF under the "Ora->Snow" contract as an IExtensibleAstDelegate.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlUserDefinedType, Miberia.AnsiSql.AST.SqlDataType, Miberia.Snow.OraToSnow.OraToSnowContext>;

namespace Miberia.Snow.OraToSnow.DataTypes;

/// <summary>
/// Replaces Oracle-provided SYS.AQ$_JMS_MESSAGE column types in table definitions
/// </summary>
/// <remarks>
/// The message payload becomes a nested OBJECT type made of the agent, property,
/// header and message fields.
/// </remarks>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraAqJmsMessageTypeReplacer : OraSingleReplaceAstDelegate<SqlUserDefinedType, SqlDataType, OraToSnowContext>
{
  // Oracle:    SYS.AQ$_AGENT.NAME    VARCHAR2(512)
  // Oracle:    SYS.AQ$_AGENT.ADDRESS VARCHAR2(1024)
  private const int AgentNameLength = 512;
  private const int AgentAddressLength = 1024;
  // Oracle:    SYS.AQ$_PROPERTY.NAME    VARCHAR2(100)
  // Oracle:    SYS.AQ$_PROPERTY.STR_VALUE VARCHAR2(4000)
  private const int ShortTextLength = 100;
  private const int LongTextLength = 4000;
  // PROTOCOL and NUM_VALUE map to NUMBER(38,18).
  private const int FixedNumberPrecision = 38;
  /// <summary>
  /// Precision 38 with scale 18 leaves 20 digits before the decimal point.
  /// </summary>
  private const int FixedNumberScale = 18;

  protected override bool IsApplicable(SqlUserDefinedType node, OraToSnowContext context)
  {
    // Kind is null when the node has no custom-type decoration, and null never equals the enum
    // value below, so undecorated nodes are rejected.
    int? kind = node.GetDecorationCustomTypeKind(context.ItemInstance);
    if (kind != (int)Miberia.Snow.OraToSnow.Utilities.OraCustomTypeUsageTransformationUtils.CustomTypeKind.AQ_JMS_MESSAGE_TYPE)
    {
      return false;
    }

    // Both checks must hold: some ancestor is a SqlColumnDefinition and the context is a table
    // statement, so the same type used anywhere else is not changed by this class.
    return context.GetParents().HasOfType<SqlColumnDefinition>(context) &&
      OraCustomTypeUsageTransformationUtils.IsInTableStatement(context);
  }

  protected override SqlDataType NewNode(SqlUserDefinedType node, OraToSnowContext ctx)
  {
    // The inner types are built first because agentType is reused as the header's REPLYTO field
    // and propertyType as the element of the PROPERTIES array.
    SfObjectType agentType = OraObjectTypeBuilder.Build(
      [
        Field("NAME", Varchar(AgentNameLength)),
        Field("ADDRESS", Varchar(AgentAddressLength)),
        Field("PROTOCOL", FixedNumber())
      ]);

    SfObjectType propertyType = OraObjectTypeBuilder.Build(
      [
        Field("NAME", Varchar(ShortTextLength)),
        Field("TYPE", Simple(SqlTypeAlias.Float)),
        Field("STR_VALUE", Varchar(LongTextLength)),
        Field("NUM_VALUE", FixedNumber()),
        Field("JAVA_TYPE", Simple(SqlTypeAlias.Float))
      ]);

    SfObjectType headersType = OraObjectTypeBuilder.Build(
      [
        Field("REPLYTO", agentType),
        Field("TYPE", Varchar(ShortTextLength)),
        Field("USERID", Varchar(ShortTextLength)),
        Field("APPID", Varchar(ShortTextLength)),
        Field("GROUPID", Varchar(ShortTextLength)),
        Field("GROUPSEQ", Simple(SqlTypeAlias.Float)),
        Field("PROPERTIES", Sf.ArrayType(true, propertyType, true))
      ]);

    // This outermost object embeds headersType as HEADER and is the only type returned, so the
    // inner types exist only as its fields.
    SfObjectType messageType = OraObjectTypeBuilder.Build(
      [
        Field("HEADER", headersType),
        Field("SENDERID", Varchar(ShortTextLength)),
        Field("MESSAGE_TYPE", Simple(SqlTypeAlias.Float)),
        Field("TEXT_LEN", Simple(SqlTypeAlias.Float)),
        Field("BYTES_LEN", Simple(SqlTypeAlias.Float)),
        Field("TEXT_VC", Varchar(LongTextLength)),
        Field("BYTES_RAW", Simple(SqlTypeAlias.Binary)),
        Field("TEXT_LOB", Simple(SqlTypeAlias.VarChar)),
        Field("BYTES_LOB", Simple(SqlTypeAlias.Binary))
      ]);

    // Only the outer message type gets the issue comment, placed after it, so each replaced column
    // carries one warning instead of one for each nested object.
    EwiProcessor.AddEwiDecoration(
      messageType,
      ctx,
      IssueName.ValidationErrorAqMessageTypeReplaced,
      CommentPos.After);

    return messageType;
  }

  private static SqlParameterDeclaration Field(string name, SqlDataType type)
  {
    // Wraps a name and a type as a parameter declaration with no mode, which is the field shape
    // that OraObjectTypeBuilder.Build receives.
    return Sql.ParameterDeclarationValue(type, parameterMode: null, Sql.SimpleName(name));
  }

  private static SqlSimpleDataType Simple(SqlTypeAlias typeAlias)
  {
    return Sql.SimpleDataType(Sql.TypeAliasKeyword(typeAlias));
  }

  private static SqlSimpleDataType Varchar(int length)
  {
    // For example, Varchar(512) yields VARCHAR(512), with the length passed as the size's
    // precision literal.
    return Sql.SimpleDataType(
      Sql.TypeAliasKeyword(SqlTypeAlias.VarChar),
      Sql.DataTypeSize(
        Sql.LiteralPrecision(length)));
  }

  /// <summary>
  /// Build a fixed-point NUMBER(38,18).
  /// </summary>
  private static SqlSimpleDataType FixedNumber()
  {
    // Setting comma to true places a comma between precision and scale, which gives NUMBER(38,18).
    return Sql.SimpleDataType(
      Sql.TypeAliasKeyword(SqlTypeAlias.Number),
      Sql.DataTypeSize(
        precision: Sql.LiteralPrecision(FixedNumberPrecision),
        comma: true,
        scale: Sql.LiteralPrecision(FixedNumberScale)));
  }
}
