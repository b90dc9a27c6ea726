using System.Collections.Generic;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>The record fields of a cursor.</summary>
/// <param name="Names">The record's field names.</param>
/// <param name="SelectBody">The query whose result set defines the record's member types.</param>
/// <param name="SynthesizedAliases">Aliases generated for the projection.</param>
/// <param name="ProjectionAliases">The projection labels backing the record, when known.</param>
public sealed record TSqlCursorRecordFields(
  List<string> Names, TSqlSelectBody SelectBody, List<string> SynthesizedAliases, List<string> ProjectionAliases = null);
