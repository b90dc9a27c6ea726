/*
 * Represents a backup-any-table grant as a syntax tree node with three keyword children, Backup,
 * Any and Table, which are exposed as slots 0 to 2. The internal constructors reject any null
 * child, and the protected constructors either assign the fields without checks or create error
 * nodes that keep all three fields null. Copy and Replace rebuild the node through
 * OraEmit.Instance from the three children in slot order. The nested Serializer writes and reads
 * them in that same order under a fixed key, and the Builder copies an origin node or asks OraEmit
 * for a new one.
 */
namespace Miberia.Ora.Sql.Ast
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;
  using Zenletia.Common.Visitor;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Miberia.AnsiSql.AST;
  using System.ComponentModel.Composition;
  using Zenletia.Common.Tools;
  using ValueType = System.ValueType;

  /// <summary>
  /// Ast node for 'OraBackupAnyTableGrant'
  /// </summary>
  public class OraBackupAnyTableGrant : OraCompound, ISqlGrant
  {
    /// <summary>
    /// One of the accessible initializing fields for 'OraBackupAnyTableGrant'.
    /// </summary>
    public readonly SqlKeyword Backup;
    /// <summary>
    /// One of the accessible initializing fields for 'OraBackupAnyTableGrant'.
    /// </summary>
    public readonly SqlKeyword Any;
    /// <summary>
    /// One of the accessible initializing fields for 'OraBackupAnyTableGrant'.
    /// </summary>
    public readonly SqlKeyword Table;
    /// <summary>
    /// Name of the node type.
    /// </summary>
    public new const string NodeName = "BackupAnyTableGrant";

    /// <summary>
    /// Created on the first read of Factory and reused for every later read.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Returned as the Serializer's Key so that serialized data maps back to this node type.
    /// </summary>
    private const long uniqueKey = 639276723779186366L;

    #region Construction

    /// <summary>
    /// Validation runs before the chained constructor. Because MemberValidation either returns true
    /// or throws, backup is always forwarded unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraBackupAnyTableGrant(SqlKeyword backup, SqlKeyword any, SqlKeyword table)
      : this((MemberValidation(backup,any,table)?backup:null), any, table, 0)
    {

    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword backup, SqlKeyword any, SqlKeyword table)
    {
      // Tests the children in member order and names only the first null: with backup set but any
      // and table null, the exception names "Any".
      String memberName = (backup == null) ? "Backup" :
(any == null) ? "Any" :
(table == null) ? "Table" :
     null;
      if(memberName != null) throw new ArgumentNullException(memberName, "OraBackupAnyTableGrant must not contain null members.");
      return true;
    }

    /// <summary>
    /// Performs no null checks; the serializer's CreateObject relies on it. The int parameter
    /// exists only to select this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraBackupAnyTableGrant(SqlKeyword backup, SqlKeyword any, SqlKeyword table, int __filler) : base (0)
    {
      this.Backup = backup;
      this.Any = any;
      this.Table = table;
    }

    /// <summary>
    /// Validated constructor that also records a source location; the base constructor receives
    /// isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraBackupAnyTableGrant(SqlKeyword backup, SqlKeyword any, SqlKeyword table, ref LocationInfo locationInfo)
      : this(ref locationInfo, (MemberValidation(backup,any,table)?backup:null), any, table)
    {

    }

    [ExcludeFromCodeCoverage]
    protected OraBackupAnyTableGrant(ref LocationInfo locationInfo, SqlKeyword backup, SqlKeyword any, SqlKeyword table)
      : base(ref locationInfo, false)
    {
      this.Backup = backup;
      this.Any = any;
      this.Table = table;
    }

    [ExcludeFromCodeCoverage]
    protected OraBackupAnyTableGrant(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraBackupAnyTableGrant(Sequence<PlainAtom> text) : base (text)
    {

    }

    /// <summary>
    /// Error node built from a location: the base constructor gets isError true, and Backup, Any
    /// and Table remain null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraBackupAnyTableGrant(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {

    }

    [ExcludeFromCodeCoverage]
    protected OraBackupAnyTableGrant(PlainAtom node) : base (node)
    {

    }

    #endregion //Construction

    #region CompoundProps

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return OraConstants.BackupAnyTableGrant;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Index 0 is Backup, 1 is Any and 2 is Table; any other index throws. SlotCount, the
      // serializer's order and the Replace arguments all follow this order.
      switch(index)
      {
        case 0:
          return slot.Fill(Backup);
        case 1:
          return slot.Fill(Any);
        case 2:
          return slot.Fill(Table);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        // Must equal the number of cases in GetSlot, so adding a child means updating both.
        return 3;
      }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<OraBackupAnyTableGrant, OraBackupAnyTableGrant.Builder> Factory
    {
      get
      {
        return factory??(factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    public OraBackupAnyTableGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Passes the existing child references to OraEmit, then records the copy through TrackCopy
      // with the optional token source.
      OraBackupAnyTableGrant result = OraEmit.Instance.CreateBackupAnyTableGrant(this.Backup, this.Any, this.Table);
      this.TrackCopy(result, trackerTokenSource);
      return result;
    }


    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child passes through the context in slot order, and a new node is built from the
      // three results.
      return OraEmit.Instance.CreateBackupAnyTableGrant(
        ctx.Apply(this.Backup),
        ctx.Apply(this.Any),
        ctx.Apply(this.Table));

    }



    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraBackupAnyTableGrant, OraBackupAnyTableGrant.Builder>
    {	
      protected override OraBackupAnyTableGrant CreateErrorNode(ref LocationInfo location)
      {
        return new OraBackupAnyTableGrant(ref location);
      }

      protected override OraBackupAnyTableGrant CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraBackupAnyTableGrant(text);
      }

      public override OraBackupAnyTableGrant.Builder CreateBuilder(OraBackupAnyTableGrant node)
      {
        return new OraBackupAnyTableGrant.Builder(node);
      }

    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraBackupAnyTableGrant>
    {
      public override long Key
      {
        get
        {
          return OraBackupAnyTableGrant.uniqueKey;
        }
      }

      protected override void WriteChildren(OraBackupAnyTableGrant node, SerializerContext ctx)
      {
        // The order written here is the order CreateObject reads back, so reordering one without
        // the other would assign the children to the wrong fields.
        ctx.Write(node.Backup);
        ctx.Write(node.Any);
        ctx.Write(node.Table);
      }

      protected override OraBackupAnyTableGrant CreateObject(SerializerContext ctx) 
      {
        // Arguments are evaluated left to right, so the three Read calls yield Backup, Any and
        // Table in turn.
        return new OraBackupAnyTableGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraBackupAnyTableGrant>
    {
      public Builder(OraBackupAnyTableGrant origin = null) : base (origin)
      {
      }

      public override int TypeId
      {
        get
        {
          return OraConstants.BackupAnyTableGrant;
        }
      }

      protected override OraBackupAnyTableGrant BuildImpl()
      {
        // When an origin node exists, the builder returns a tracked copy of it and builds nothing
        // new.
        if(Origin != null)
          return Origin.Copy(this.CopyTrackerToken);
        try
        {
          return OraEmit.Instance.BackupAnyTableGrant(Comments);
        }
        catch (ArgumentNullException ex)
        {
          // Converts a null-argument failure from OraEmit into the builder's missing-member
          // exception.
          throw GetMissingMemberException(ex);
        }
      }
    }

    #endregion //CompoundProps
  }

  
}
