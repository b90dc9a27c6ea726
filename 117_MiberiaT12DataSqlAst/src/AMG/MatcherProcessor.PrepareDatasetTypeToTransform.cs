using System;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using System.Collections.Immutable;
namespace Miberia.T12Data.Sql.Ast.AMG {
public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareDatasetTypeMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdDatasetType t=(TdDatasetType) xP;
// Optional parts are tested for null and passed as null instead of a prepared matcher, so
// PrepareTypeMatcher only ever sees a present value. StorageFormat is required and never tested.
// Every optional part here is a subtree, so the flag passed to PrepareOptionTypeMatcher is true.
return Factory.CreateTdDatasetTypeMatcher( PrepareOptionTypeMatcher(true, !t.Length.HasValue ? null : PrepareTypeMatcher(t.Length.Value, ctxt)), PrepareOptionTypeMatcher(true, !t.InLineLength.HasValue ? null : PrepareTypeMatcher(t.InLineLength.Value, ctxt)), PrepareTypeMatcher(t.StorageFormat, ctxt), PrepareOptionTypeMatcher(true, !t.CharacterSet.HasValue ? null : PrepareTypeMatcher(t.CharacterSet.Value, ctxt)));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareInLineLengthMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdInLineLength t=(TdInLineLength) xP;
// LengthValue is an atom, so it is matched by value through PrepareAtomValueMatcher and not walked
// as a subtree.
return Factory.CreateTdInLineLengthMatcher( PrepareAtomValueMatcher(t.LengthValue, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareJsonTypeMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdJsonType t=(TdJsonType) xP;
return Factory.CreateTdJsonTypeMatcher( PrepareOptionTypeMatcher(true, !t.Length.HasValue ? null : PrepareTypeMatcher(t.Length.Value, ctxt)), PrepareOptionTypeMatcher(true, !t.InLineLength.HasValue ? null : PrepareTypeMatcher(t.InLineLength.Value, ctxt)), PrepareOptionTypeMatcher(true, !t.CharacterSetOrStorage.HasValue ? null : PrepareTypeMatcher(t.CharacterSetOrStorage.Value, ctxt)));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareLongDataTypeMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdLongDataType t=(TdLongDataType) xP;
return Factory.CreateTdLongDataTypeMatcher( PrepareTypeMatcher(t.DataType, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PreparePeriodTypeMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdPeriodType t=(TdPeriodType) xP;
return Factory.CreateTdPeriodTypeMatcher( PrepareTypeMatcher(t.DateTime, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PreparePrecisionIntegerUndefinedMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdPrecisionIntegerUndefined t=(TdPrecisionIntegerUndefined) xP;
// A node with no parts gives a factory call with no arguments. The cast still runs, so a node of
// the wrong type throws InvalidCastException here like in every other method.
return Factory.CreateTdPrecisionIntegerUndefinedMatcher( );
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PreparePrecisionNonNumericLiteralMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdPrecisionNonNumericLiteral t=(TdPrecisionNonNumericLiteral) xP;
return Factory.CreateTdPrecisionNonNumericLiteralMatcher( PrepareTypeMatcher(t.Value, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareSTGeometryMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdSTGeometry t=(TdSTGeometry) xP;
return Factory.CreateTdSTGeometryMatcher( PrepareOptionTypeMatcher(true, !t.Syssubtlib.HasValue ? null : PrepareTypeMatcher(t.Syssubtlib.Value, ctxt)), PrepareOptionTypeMatcher(true, !t.GeometryLength.HasValue ? null : PrepareTypeMatcher(t.GeometryLength.Value, ctxt)), PrepareOptionTypeMatcher(true, !t.InLineLength.HasValue ? null : PrepareTypeMatcher(t.InLineLength.Value, ctxt)));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareSysubtlibMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdSysubtlib t=(TdSysubtlib) xP;
// Like the other part-free nodes, only the node's type is matched. The cast result is not used
// past the type check.
return Factory.CreateTdSysubtlibMatcher( );
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareVarDateTypeMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdVarDateType t=(TdVarDateType) xP;
// All three parts are required, so none is tested for null before being prepared, and a null in
// any of them reaches PrepareTypeMatcher as is.
return Factory.CreateTdVarDateTypeMatcher( PrepareTypeMatcher(t.Length, ctxt), PrepareTypeMatcher(t.FormatInValue, ctxt), PrepareTypeMatcher(t.FormatOutValue, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareXmlTypeMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdXmlType t=(TdXmlType) xP;
// Xml is a required atom matched by value. Length and InLineLength are optional subtrees that fall
// back to null when absent.
return Factory.CreateTdXmlTypeMatcher( PrepareAtomValueMatcher(t.Xml, ctxt), PrepareOptionTypeMatcher(true, !t.Length.HasValue ? null : PrepareTypeMatcher(t.Length.Value, ctxt)), PrepareOptionTypeMatcher(true, !t.InLineLength.HasValue ? null : PrepareTypeMatcher(t.InLineLength.Value, ctxt)));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareAsProfileOptionsMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdAsProfileOptions t=(TdAsProfileOptions) xP;
// CreateOptions is a sequence, so it is prepared as a whole with
// PrepareCompoundSequenceTypeMatcher and not item by item here. An empty sequence still gives a
// matcher.
return Factory.CreateTdAsProfileOptionsMatcher( PrepareCompoundSequenceTypeMatcher(t.CreateOptions, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareCollationMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdCollation t=(TdCollation) xP;
return Factory.CreateTdCollationMatcher( PrepareAtomValueMatcher(t.CollationSequence, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareConstraintMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdConstraint t=(TdConstraint) xP;
// ConstraintExpression is prepared as a sequence, unlike the single Expression in the cost-profile
// and default-database nodes.
return Factory.CreateTdConstraintMatcher( PrepareCompoundSequenceTypeMatcher(t.ConstraintExpression, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareCostProfileMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdCostProfile t=(TdCostProfile) xP;
return Factory.CreateTdCostProfileMatcher( PrepareTypeMatcher(t.Expression, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareCreateProfileMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdCreateProfile t=(TdCreateProfile) xP;
// CreateProfileAs is optional. When it is absent the option slot gets null, which stays a
// different case from a present but empty options node.
return Factory.CreateTdCreateProfileMatcher( PrepareTypeMatcher(t.Name, ctxt), PrepareOptionTypeMatcher(true, !t.CreateProfileAs.HasValue ? null : PrepareTypeMatcher(t.CreateProfileAs.Value, ctxt)));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareCreateRoleMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdCreateRole t=(TdCreateRole) xP;
// Options goes in as a sequence after the required role name. Both are always prepared, with no
// null test.
return Factory.CreateTdCreateRoleMatcher( PrepareTypeMatcher(t.RoleName, ctxt), PrepareCompoundSequenceTypeMatcher(t.Options, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareCreateUserMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdCreateUser t=(TdCreateUser) xP;
// The factory takes the parts in the order they sit in the node: name, optional FROM database,
// permanent, comma, password, comma, first options, comma, last options. Keep that order when
// adding a part. The three commas are atoms, not subtrees, so their option flag is false and they
// go through PrepareAtomValueMatcher. Named parts and options use true and PrepareTypeMatcher.
return Factory.CreateTdCreateUserMatcher( PrepareTypeMatcher(t.UserName, ctxt), PrepareOptionTypeMatcher(true, !t.FromDatabase.HasValue ? null : PrepareTypeMatcher(t.FromDatabase.Value, ctxt)), PrepareTypeMatcher(t.Permanent, ctxt), PrepareOptionTypeMatcher(false, !t.Comma.HasValue ? null : PrepareAtomValueMatcher(t.Comma.Value, ctxt)), PrepareTypeMatcher(t.Password, ctxt), PrepareOptionTypeMatcher(false, !t.Comma1.HasValue ? null : PrepareAtomValueMatcher(t.Comma1.Value, ctxt)), PrepareOptionTypeMatcher(true, !t.FirstOptions.HasValue ? null : PrepareTypeMatcher(t.FirstOptions.Value, ctxt)), PrepareOptionTypeMatcher(false, !t.Comma2.HasValue ? null : PrepareAtomValueMatcher(t.Comma2.Value, ctxt)), PrepareOptionTypeMatcher(true, !t.LastOptions.HasValue ? null : PrepareTypeMatcher(t.LastOptions.Value, ctxt)));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareCreateUserFirstOptionsMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdCreateUserFirstOptions t=(TdCreateUserFirstOptions) xP;
return Factory.CreateTdCreateUserFirstOptionsMatcher( PrepareCompoundSequenceTypeMatcher(t.CreateUserFirstOptions, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareCreateUserLastOptionsMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdCreateUserLastOptions t=(TdCreateUserLastOptions) xP;
return Factory.CreateTdCreateUserLastOptionsMatcher( PrepareCompoundSequenceTypeMatcher(t.CreateUserLastOptions, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareDateformMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdDateform t=(TdDateform) xP;
return Factory.CreateTdDateformMatcher( PrepareAtomValueMatcher(t.DateformKeyword, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareDbaMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdDba t=(TdDba) xP;
// Not is an optional atom, so the flag is false. When Not is absent the factory still gets one
// argument, a null in the option slot, and never an empty call.
return Factory.CreateTdDbaMatcher( PrepareOptionTypeMatcher(false, !t.Not.HasValue ? null : PrepareAtomValueMatcher(t.Not.Value, ctxt)));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareDefaultCharacterSetMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdDefaultCharacterSet t=(TdDefaultCharacterSet) xP;
return Factory.CreateTdDefaultCharacterSetMatcher( PrepareTypeMatcher(t.CharaterSetPhrase, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareDefaultDatabaseMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdDefaultDatabase t=(TdDefaultDatabase) xP;
return Factory.CreateTdDefaultDatabaseMatcher( PrepareTypeMatcher(t.Expression, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareDefaultRoleMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdDefaultRole t=(TdDefaultRole) xP;
return Factory.CreateTdDefaultRoleMatcher( PrepareTypeMatcher(t.DefaultRoleValue, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareDefaultRoleKeywordValueMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdDefaultRoleKeywordValue t=(TdDefaultRoleKeywordValue) xP;
return Factory.CreateTdDefaultRoleKeywordValueMatcher( PrepareAtomValueMatcher(t.RoleValues, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareDropProfileMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdDropProfile t=(TdDropProfile) xP;
return Factory.CreateTdDropProfileMatcher( PrepareTypeMatcher(t.Name, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareDropRoleMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdDropRole t=(TdDropRole) xP;
// The optional atom External comes before the required Name, in the same order as in the node, so
// the factory's argument order follows the syntax and not whether a part is required.
return Factory.CreateTdDropRoleMatcher( PrepareOptionTypeMatcher(false, !t.External.HasValue ? null : PrepareAtomValueMatcher(t.External.Value, ctxt)), PrepareTypeMatcher(t.Name, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareDropUserMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdDropUser t=(TdDropUser) xP;
return Factory.CreateTdDropUserMatcher( PrepareTypeMatcher(t.Name, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareExportWidthMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdExportWidth t=(TdExportWidth) xP;
return Factory.CreateTdExportWidthMatcher( PrepareTypeMatcher(t.ProfileValue, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareExportWidthDefaultMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdExportWidthDefault t=(TdExportWidthDefault) xP;
return Factory.CreateTdExportWidthDefaultMatcher( );
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareExportWidthStringMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdExportWidthString t=(TdExportWidthString) xP;
return Factory.CreateTdExportWidthStringMatcher( PrepareTypeMatcher(t.String, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareFromDatabaseMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdFromDatabase t=(TdFromDatabase) xP;
return Factory.CreateTdFromDatabaseMatcher( PrepareTypeMatcher(t.DatabaseName, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareHelpUserMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdHelpUser t=(TdHelpUser) xP;
return Factory.CreateTdHelpUserMatcher( PrepareTypeMatcher(t.Name, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareIgnoreQueryBandMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdIgnoreQueryBand t=(TdIgnoreQueryBand) xP;
// Only the atom value of NameValuePairs is compared. The pairs are not broken down into parts.
return Factory.CreateTdIgnoreQueryBandMatcher( PrepareAtomValueMatcher(t.NameValuePairs, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareModifyProfileMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdModifyProfile t=(TdModifyProfile) xP;
return Factory.CreateTdModifyProfileMatcher( PrepareTypeMatcher(t.Name, ctxt), PrepareOptionTypeMatcher(true, !t.AsProfileOptions.HasValue ? null : PrepareTypeMatcher(t.AsProfileOptions.Value, ctxt)));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareModifyUserMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdModifyUser t=(TdModifyUser) xP;
// Same layout as the create-user node without the password and the other commas: the single comma
// atom between first and last options uses the false flag.
return Factory.CreateTdModifyUserMatcher( PrepareTypeMatcher(t.UserName, ctxt), PrepareOptionTypeMatcher(true, !t.FirstOptions.HasValue ? null : PrepareTypeMatcher(t.FirstOptions.Value, ctxt)), PrepareOptionTypeMatcher(false, !t.Comma.HasValue ? null : PrepareAtomValueMatcher(t.Comma.Value, ctxt)), PrepareOptionTypeMatcher(true, !t.LastOptions.HasValue ? null : PrepareTypeMatcher(t.LastOptions.Value, ctxt)));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareModifyUserFirstOptionsMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdModifyUserFirstOptions t=(TdModifyUserFirstOptions) xP;
return Factory.CreateTdModifyUserFirstOptionsMatcher( PrepareCompoundSequenceTypeMatcher(t.ModifyUserFirstOptions, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareModifyUserLastOptionsMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdModifyUserLastOptions t=(TdModifyUserLastOptions) xP;
return Factory.CreateTdModifyUserLastOptionsMatcher( PrepareCompoundSequenceTypeMatcher(t.ModifyUserLastOptions, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareNotDefaultMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdNotDefault t=(TdNotDefault) xP;
return Factory.CreateTdNotDefaultMatcher( PrepareOptionTypeMatcher(false, !t.Not.HasValue ? null : PrepareAtomValueMatcher(t.Not.Value, ctxt)));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PreparePasswordMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdPassword t=(TdPassword) xP;
// Attributes is an optional atom, so its flag is false. Expression is required and prepared with
// no null test.
return Factory.CreateTdPasswordMatcher( PrepareOptionTypeMatcher(false, !t.Attributes.HasValue ? null : PrepareAtomValueMatcher(t.Attributes.Value, ctxt)), PrepareTypeMatcher(t.Expression, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareProfileMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdProfile t=(TdProfile) xP;
return Factory.CreateTdProfileMatcher( PrepareTypeMatcher(t.ProfileValue, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareProfileIdentMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdProfileIdent t=(TdProfileIdent) xP;
return Factory.CreateTdProfileIdentMatcher( PrepareTypeMatcher(t.Id, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareProfileNullMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdProfileNull t=(TdProfileNull) xP;
// Only the node's type is matched, so any profile-null node matches any other.
return Factory.CreateTdProfileNullMatcher( );
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareQueryBandMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdQueryBand t=(TdQueryBand) xP;
// NameValuePairs is matched as an atom value. The optional NotDefault is a subtree, so its flag is
// true, unlike the Not atom inside that node.
return Factory.CreateTdQueryBandMatcher( PrepareAtomValueMatcher(t.NameValuePairs, ctxt), PrepareOptionTypeMatcher(true, !t.NotDefault.HasValue ? null : PrepareTypeMatcher(t.NotDefault.Value, ctxt)));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareRoleIdentValueMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdRoleIdentValue t=(TdRoleIdentValue) xP;
return Factory.CreateTdRoleIdentValueMatcher( PrepareTypeMatcher(t.Id, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareSetRoleMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdSetRole t=(TdSetRole) xP;
return Factory.CreateTdSetRoleMatcher( PrepareTypeMatcher(t.RoleOption, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareSetRoleKeywordMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdSetRoleKeyword t=(TdSetRoleKeyword) xP;
return Factory.CreateTdSetRoleKeywordMatcher( PrepareAtomValueMatcher(t.Keyword, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareSetRoleNameMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdSetRoleName t=(TdSetRoleName) xP;
return Factory.CreateTdSetRoleNameMatcher( PrepareTypeMatcher(t.Name, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareStartupMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdStartup t=(TdStartup) xP;
return Factory.CreateTdStartupMatcher( PrepareTypeMatcher(t.QuotedString, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareTimeZoneMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdTimeZone t=(TdTimeZone) xP;
return Factory.CreateTdTimeZoneMatcher( PrepareTypeMatcher(t.TimeZoneValues, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareTimeZoneStringMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdTimeZoneString t=(TdTimeZoneString) xP;
// Sign is an optional subtree placed before the required string, in the order these parts appear
// in the node.
return Factory.CreateTdTimeZoneStringMatcher( PrepareOptionTypeMatcher(true, !t.Sign.HasValue ? null : PrepareTypeMatcher(t.Sign.Value, ctxt)), PrepareTypeMatcher(t.TimeZoneString, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareTimeZoneValuesEnumsMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdTimeZoneValuesEnums t=(TdTimeZoneValuesEnums) xP;
// TimeZoneEnums is matched as one atom value.
return Factory.CreateTdTimeZoneValuesEnumsMatcher( PrepareAtomValueMatcher(t.TimeZoneEnums, ctxt));
}
/**
 *  Prepares a given tree for Matching against an unknown.
 */
public virtual IMatcher PrepareTransformMatcher(ICompound xP, IPrepareContext ctxt)
     {
TdTransform t=(TdTransform) xP;
// Expression here is a sequence, so it goes through PrepareCompoundSequenceTypeMatcher even though
// the same name is a single subtree in other nodes.
return Factory.CreateTdTransformMatcher( PrepareCompoundSequenceTypeMatcher(t.Expression, ctxt));
}
}
}
