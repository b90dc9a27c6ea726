/*
 * Rewrites SQL object names by applying the configured database and schema qualifiers. GetNewName
 * takes the full text of the name AST, splits it on dots and picks a GetNewNameGiven… method by
 * part count. That method chooses qualifiers from the database parameter, the schema parameter,
 * the schema from the tag and PUBLIC. ToName then rebuilds a dotted SqlName from the result. It
 * converts the first and last parts to Snowflake identifiers, may remap the database through the
 * registry, and carries over comments from the original name parts, aligned from the right.
 * UseExistingNameQualification switches precedence so that the name's own qualifiers or the tag
 * schema win over the parameters.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using IAssessmentContext = Miberia.Snow.Assessment.Teradata.IAssessmentContext;
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.Tools.PrettyPrinter;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Common.Interfaces;

namespace Miberia.Snow.Common;

/// <summary>
/// Takes an original SqlName and replaces the database/schema qualifiers with the given ones from the parameters or the code.
/// </summary>
public class SqlNameProvider : ISqlNameProvider
{
  /// <summary>
  /// Part counts used by the switch in GetNewName(string).
  /// </summary>
  protected const int FullName = 3;
  protected const int PartialName = 2;
  protected const int SingleName = 1;

  protected virtual SqlName ToName(string newName, bool inScript = false)
  {
    return ToName(newName, new List<IAst>(), inScript);
  }

  protected virtual SqlName ToName(string newName, List<IAst> originalLeaves, bool inScript = false)
  {
    var newNameParts = CommonUtils.SplitQualifiedName(newName);
    var sql = Miberia.AnsiSql.AST.SqlEmit.Instance;

    ConvertIdentifierToSnowflakeIdentifier(ref newNameParts, context: null, inScript: inScript);

    // Original leaves are matched to the new parts from the right. An original "T" rewritten as
    // "DB.S.T" gives leaves [null, null, T], so the object's comments stay on the object part and
    // the added qualifiers get none.
    var leaves = AlignRight(originalLeaves, newNameParts.Count);

    SqlName name;
    if (newNameParts.Count > 0)
    {
      name = CarryLeafTrivia(
                  leaves[0],
                  CreateSimpleName(sql, newNameParts[0]));
    }
    else
    {
      // When splitting yields no parts, the whole new name becomes a single simple name.
      name = CreateSimpleName(sql, newName);
    }

    for (var i = 1; i < newNameParts.Count; i++)
    {
      var right = CarryLeafTrivia(
                  leaves[i],
                  CreateSimpleName(sql, newNameParts[i]));
      // Builds a left-nested chain, so "a.b.c" becomes DotName(DotName(a, b), c).
      name = sql.DotName(name, right, new Comments());
    }

    return name;
  }

  private static SqlSimpleName CreateSimpleName(SqlEmit sql, string part)
  {
    // The part is trimmed. If it contains a line break, as found by EolFinder, it is wrapped as a
    // multi-line identifier instead of a plain one.
    var text = part.Trim();
    int dummy = 0;
    if (SqlLanguageServices.Instance.EolFinder.Search(text, out dummy) >= 0)
    {
      return sql.SimpleName(sql.IdentMultipleLines(text));
    }

    return sql.SimpleName(text);
  }

  public static T CarryLeafTrivia<T>(IAst source, T target) where T : class, IAst
  {
    // A null source leaves the target unchanged. Two compound nodes transfer comments through
    // CommentsManager; other node types get copies of the source's comments attached.
    if (source == null) return target;
    // Each comment keeps its place (a trailing one stays after the name; CopyNodeComments files it on the left).
    if (source is Compound leaf && target is ICompound receiving) return (T)(object)CommentsManager.SetComments(receiving, leaf, default, ExtractOptions.All);
    var comments = CommentUtils.CopyNodeComments(source, EmbeddedCommentsBehavior.All);
    if (comments == null || comments.Count == 0) return target;
    return NodeCommentsUtils.AddOriginalComments(target, comments);
  }

  private static IReadOnlyList<IAst> AlignRight(List<IAst> leaves, int targetCount)
  {
    var aligned = new IAst[targetCount];
    // A negative offset drops the leftmost leaves. For example, three leaves mapped to two parts
    // give offset -1, so leaf 0 is lost.
    var offset = targetCount - leaves.Count;
    for (int i = 0; i < leaves.Count; i++)
    {
      var idx = offset + i;
      if (idx >= 0 && idx < targetCount) aligned[idx] = leaves[i];
    }
    return aligned;
  }

  /// <summary>
  /// Converts the name parts to the proper Snowflake case value.
  /// </summary>
  /// <reference>https://community.snowflake.com/s/article/Snowflake-Naming-Limitations</reference>
  protected void ConvertIdentifierToSnowflakeIdentifier(
    ref List<string> newNameParts,
    IAssessmentContext context = null,
    bool inScript = false)
  {
    // Only the last part, and the first part when there are three, is converted. A middle schema
    // part and the first part of a two-part name keep their text.
    int lastIndex = newNameParts.Count - 1;
    newNameParts[lastIndex] = CommonUtils.ToSnowflakeIdentifier(newNameParts[lastIndex], context, inScript);
    if (newNameParts.Count == 3)
    {
      newNameParts[0] = CommonUtils.ToSnowflakeIdentifier(newNameParts[0], context, inScript);
    }

    // Runs after conversion, so the registry is looked up with the converted database text.
    TryBindDatabaseSlot(newNameParts);
  }

  /// <summary>
  /// Schema name used when no schema is specified.
  /// </summary>
  protected readonly string PublicSchema = CommonUtils.PublicSchema;

  protected IBindableDatabaseRegistry BindableDatabaseRegistry { get; }

  public SqlNameProvider(
    string schemaParameter,
    string databaseParameter,
    string schemaFromTag,
    bool useExistingNameQualification,
    IBindableDatabaseRegistry bindableDatabaseRegistry = null)
  {
    BindableDatabaseRegistry = bindableDatabaseRegistry;
    DatabaseParameter = databaseParameter;
    
    if (!string.IsNullOrEmpty(schemaParameter))
    {
      // A schema parameter equal to PublicSchema (ordinal, case-sensitive) is replaced by
      // CommonUtils.DefaultSchema when a database parameter is also set.
      SchemaParameter = schemaParameter.Equals(PublicSchema) && !string.IsNullOrEmpty(databaseParameter)
                                  ? CommonUtils.DefaultSchema
                                  : schemaParameter;
    }
    else
    {
      SchemaParameter = schemaParameter;
    }
    
    SchemaFromTag = schemaFromTag;
    UseExistingNameQualification = useExistingNameQualification;
  }

  protected string DatabaseParameter { get; private set; }

  protected string SchemaFromTag { get; private set; }

  protected string SchemaParameter { get; private set; }

  protected bool UseExistingNameQualification { get; private set; }

  /// <summary>
  /// Converts the name into the standard snowflake case notation
  /// </summary>
  /// <reference>https://community.snowflake.com/s/article/Snowflake-Naming-Limitations</reference>
  public virtual SqlName GetNewName(ISqlName expr, bool inScript = false)
  {
    // Flattens the AST to its full dotted text, requalifies that text, and rebuilds the node using
    // the original leaves for comments.
    var name = expr.GetName(NameFormat.Fullname);
    var newName = GetNewName(name);
    var leaves = CollectLeaves(expr);
    return ToName(newName, leaves, inScript);
  }

  public virtual SqlName GetNewName(SqlExprName expr, bool inScript = false)
  {
    var name = expr.GetName(NameFormat.Fullname);
    var newName = GetNewName(name);
    var leaves = CollectLeaves(expr);
    return ToName(newName, leaves, inScript);
  }

  // ------------------------------------------------------------------
  // Collect the parts of the original name AST, left to right, so that
  // ToName can carry each part's comments over to the matching new part.
  // ------------------------------------------------------------------
  private static List<IAst> CollectLeaves(ISqlName name)
  {
    var acc = new List<IAst>();
    WalkSqlName(name, acc);
    return acc;
  }

  /// <summary>
  /// Unwraps referenced names and recurses into the left side of qualified names before adding the
  /// right part, so "a.b.c" yields [a, b, c].
  /// </summary>
  private static void WalkSqlName(ISqlName node, List<IAst> acc)
  {
    switch (node)
    {
      case SqlReferencedName rn:
        WalkSqlName(rn.Name, acc);
        break;
      case ISqlQualifiedName qn:
        WalkSqlName(qn.GetLeftPart(), acc);
        acc.Add(qn.GetRightPart());
        break;
      default:
        acc.Add(node);
        break;
    }
  }

  private static List<IAst> CollectLeaves(SqlExprName expr)
  {
    var acc = new List<IAst>();
    WalkExprName(expr, acc);
    return acc;
  }

  private static void WalkExprName(SqlExprName node, List<IAst> acc)
  {
    if (node is SqlQualifiedNameExpr q)
    {
      WalkExprName(q.Left, acc);
      acc.Add(q.Right);
    }
    else
    {
      acc.Add(node);
    }
  }

  public virtual string GetNewNameGivenObjectNameOnly(string objectName)
  {
    // With a database parameter, a schema is always written, falling back to PUBLIC. Without one,
    // the object can stay unqualified.
    if (!string.IsNullOrEmpty(DatabaseParameter))
    {
      // In Snowflake and other databases the schema is optional in the connection and is set to 
      // PUBLIC if not specified, while we can set the database and not the schema.
      return DatabaseParameter + "." + ApplySchemaToName(objectName, true);
    }

    return ApplySchemaToName(objectName);
  }

  public virtual string GetNewNameGivenNoSchema(string objectName)
  {
    // By default the schema parameter beats the tag schema; with UseExistingNameQualification the
    // tag schema wins. PUBLIC is the last fallback.
    var schemaToApply = UseExistingNameQualification
                          ? CoalesceSchemasAndDatabases(new[] { SchemaFromTag, SchemaParameter, PublicSchema })
                          : CoalesceSchemasAndDatabases(new[] { SchemaParameter, SchemaFromTag, PublicSchema });

    if (!string.IsNullOrEmpty(DatabaseParameter))
    {
      return $"{DatabaseParameter}.{schemaToApply}.{objectName}";
    }

    // PUBLIC is dropped when no database is set (case-insensitive check). With no parameters and
    // no tag, "T" therefore stays "T".
    if (!string.Equals(PublicSchema, schemaToApply, StringComparison.OrdinalIgnoreCase))
    {
      return schemaToApply + "." + objectName;
    }

    return objectName ?? "";
  }

  public virtual string GetNewNameGivenSchemaNameAndObjectName(string schemaName, string objectName)
  {
    // With UseExistingNameQualification the name's own schema is kept. Otherwise the schema
    // parameter, then the tag schema, then the original schema is used.
    var schemaToApply = UseExistingNameQualification
      ? schemaName
      : CoalesceSchemasAndDatabases(new[] { SchemaParameter, SchemaFromTag, schemaName });

    if (!string.IsNullOrEmpty(DatabaseParameter))
    {
      return $"{DatabaseParameter}.{schemaToApply}.{objectName}";
    }

    return schemaToApply + "." + objectName;
  }

  public virtual string GetNewNameGivenDatabaseNameSchemaNameAndObjectName(string databaseName, string schemaName, string objectName)
  {
    var schemaToApply = UseExistingNameQualification
                          ? schemaName
                          : CoalesceSchemasAndDatabases(new[] { SchemaParameter, SchemaFromTag, schemaName });
    
    // The database parameter replaces the original database unless existing qualification is kept.
    // For example, with DatabaseParameter "D", no schema parameter and no tag, "X.S.T" becomes
    // "D.S.T".
    var databaseToApply = UseExistingNameQualification
                            ? databaseName
                            : CoalesceSchemasAndDatabases(new[] { DatabaseParameter, databaseName });

    return $"{databaseToApply}.{schemaToApply}.{objectName}";
  }

  protected virtual string GetNewName(string originalName, ToSnowContext context = null)
  {
    // Names with four or more dot-separated parts are returned unchanged.
    var nameParts = originalName.Split('.');
    var lastNamePartIndex = nameParts.Length - 1;

    var newName = nameParts.Length switch
    {
      SingleName => GetNewNameGivenObjectNameOnly(nameParts[0]),
      PartialName => GetNewNameGivenSchemaNameAndObjectName(nameParts[0], nameParts[1]),
      FullName => GetNewNameGivenDatabaseNameSchemaNameAndObjectName(nameParts[0], nameParts[1], nameParts[lastNamePartIndex]),
      _ => originalName
    };

    return newName;
  }

  private string ApplySchemaToName(string objectName, bool hasDatabase = false)
  {
    // With a database already present, an empty schema falls back to PUBLIC so that the result is
    // always a three-part name.
    var schemaToApply = GetSchemaToApply();
    if (!hasDatabase)
    {
      return string.IsNullOrEmpty(schemaToApply) ? objectName : schemaToApply + "." + objectName;
    }

    // In Snowflake and other databases the schema is optional in the connection and is set to PUBLIC if not specified
    return string.IsNullOrEmpty(schemaToApply)
             ? PublicSchema + "." + objectName
             : schemaToApply + "." + objectName;

  }

  /// <summary>
  /// Gets schema to apply
  /// </summary>
  protected string GetSchemaToApply()
  {
    if (UseExistingNameQualification)
    {
      return CoalesceSchemasAndDatabases(new[] { SchemaFromTag, SchemaParameter });
    }

    return CoalesceSchemasAndDatabases(new[] { SchemaParameter, SchemaFromTag });
  }

  protected string CoalesceSchemasAndDatabases(string[] nameValues)
  {
    // Returns the first value that is neither null nor empty, or null if every value is.
    foreach (var value in nameValues)
    {
      if (!string.IsNullOrEmpty(value))
      {
        return value;
      }
    }

    return null;
  }

  /// <summary>
  /// Slot-based database alias remapping. For a 3-part name, looks up <c>newNameParts[0]</c>
  /// (the database position) in the <see cref="IBindableDatabaseRegistry"/> and, when found,
  /// rewrites it in place with the bound token.
  /// </summary>
  protected void TryBindDatabaseSlot(List<string> newNameParts)
  {
    // Only three-part names are remapped, and only when a registry was supplied.
    if (BindableDatabaseRegistry == null || newNameParts.Count != 3)
    {
      return;
    }

    if (BindableDatabaseRegistry.TryGetToken(newNameParts[0], out var boundToken))
    {
      newNameParts[0] = boundToken;
    }
  }
}
