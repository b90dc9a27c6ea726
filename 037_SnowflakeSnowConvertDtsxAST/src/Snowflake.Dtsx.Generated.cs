using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dtsx.AST;

using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

public class DtsxReferenceMetadata : DtsxCompound {
  /// <summary>Parses the serialized <c>DTS:ReferenceMetadataXml</c> value of an
  /// <c>ExternalMetadataColumn</c>. SSIS may store it as escaped XML
  /// (<c>_x00xx_</c> sequences); the raw XML may also be passed straight
  /// through. Returns <c>null</c> when the value is empty or not valid XML.</summary>
  /// <param name="rawXml">The <c>DTS:ReferenceMetadataXml</c> value as found in the package.</param>
  /// <param name="state">The <c>DTS:ReferenceMetadataXmlState</c> discriminator; pass "escaped" when the value is escaped to XML.</param>
  public static DtsxReferenceMetadata? TryParse(string rawXml, string state)
  {
    // Null and empty input both return null without attempting to parse.
    if (string.IsNullOrEmpty(rawXml))
    {
      return null;
    }
    string xml = rawXml;
    // SSIS escapes the metadata to a flat string when the discriminator marks
    // it as escaped. The _x003C_ escape sequence also marks the escaped form
    // when the discriminator is missing.
    if (state == "escaped" || xml.Contains("_x003C_"))
    {
      // Decoding runs before parsing because the escaped form is a flat string that
      // XDocument.Parse would not read as the intended elements.
      xml = DecodeSsisEscaped(xml);
    }
    XDocument document;
    // Malformed XML, including decoded text that is still not XML, returns null instead of
    // throwing, so callers only need to check for null.
    try
    {
      document = XDocument.Parse(xml);
    }
    catch (XmlException)
    {
      return null;
    }
    // Descendants matches referenceColumn elements at any depth but only without a namespace. A
    // document with none of them yields a node with an empty column list, not null.
    DtsxReferenceColumn[] columns = document
        .Descendants("referenceColumn")
        .Select(DtsxReferenceColumn.ReadFrom)
        .ToArray();
    return DtsxEmit.Instance.ReferenceMetadata(columns);
  }

  /// <summary>Decodes the escapes SSIS uses for XML text inside the
  /// package ("_x0041_" -> "A"). Only the 4-hex-digit form is handled.</summary>
  /// <param name="encoded">The escaped source text.</param>
  private static string DecodeSsisEscaped(string encoded)
  {
    // The match is exactly four hex digits, so the parsed value is at most 0xFFFF and the char
    // cast never truncates; "_x003C_" becomes "<". Sequences with other digit counts stay as they
    // are.
    return Regex.Replace(encoded, "_x([0-9A-Fa-f]{4})_",
        match => ((char)int.Parse(match.Groups[1].Value, NumberStyles.HexNumber)).ToString());
  }

  /// <summary>
  /// This Node define an Reference Metadata compound. <para />
  /// This node consists of: 
  ///  &lt;list type="bullet"&gt;
  ///  <item>
  ///  <term> <see cref="Columns"/> </term>: External metadata columns.
  ///  </item>
  ///  </list>
   /// <para />
  /// </summary>
  public readonly global::Zenletia.Common.AST.Sequence<DtsxReferenceColumn> Columns;

  public const string NodeName = "ReferenceMetadata";

  private static NodeFactory factory;

  [ExcludeFromCodeCoverage]
  internal DtsxReferenceMetadata(global::Zenletia.Common.AST.Sequence<DtsxReferenceColumn> columns)
    : this(MemberValidation(columns) ? columns : null, 0) {
  }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(global::Zenletia.Common.AST.Sequence<DtsxReferenceColumn> columns) {
        // Columns is the only member, so a null columns argument is the only way this check fails.
        // The bool return lets the check run inside a constructor chain before the other
        // constructor's base call.
        var __argument =  columns == null ? "Columns" : null;
         if (null != __argument) { throw new System.ArgumentNullException(__argument, "DtsxReferenceMetadata must not contain null members."); } 
    return true;
  }

  /// <summary>
  /// The unused int parameter only separates this overload from the public one, so the serializer
  /// can build a node without running MemberValidation.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected DtsxReferenceMetadata(global::Zenletia.Common.AST.Sequence<DtsxReferenceColumn> columns, int __filler): base(0) {
    this.Columns = columns;
  }

  [ExcludeFromCodeCoverage]
  internal DtsxReferenceMetadata(global::Zenletia.Common.AST.Sequence<DtsxReferenceColumn> columns, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(columns) ? columns : null) {
  }

  [ExcludeFromCodeCoverage]
  protected DtsxReferenceMetadata(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Zenletia.Common.AST.Sequence<DtsxReferenceColumn> columns): base(ref locationInfo, false) {
    this.Columns = columns;
  }

  /// <summary>
  /// The error-node constructors leave Columns unset, so GetSlot and WriteTo on such a node would
  /// dereference null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected DtsxReferenceMetadata(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {
  }

  [ExcludeFromCodeCoverage]
  protected internal DtsxReferenceMetadata(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
    : base(text) {
  }

  [ExcludeFromCodeCoverage]
  protected internal DtsxReferenceMetadata(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
    : base(ref locationInfo, true) {
  }

  [ExcludeFromCodeCoverage]
  protected DtsxReferenceMetadata(global::Zenletia.Common.AST.PlainAtom node)
    : base(node) {
  }

  [ExcludeFromCodeCoverage]
  protected override int AstType {
    get {
        return DtsxConstants.ReferenceMetadata;
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
  {
    // SlotCount is 1, so index 0 is the only valid slot.
    if (index == 0)
    {
        return this.Columns.Fill(ref slot); 
    }

    else
    {
      throw new global::System.ArgumentException("Index out of bounds"); 
    }
  }

  /// <summary>Writes the <c>referenceMetadata</c> element with its
  /// <c>referenceColumns</c> list.</summary>
  public override void WriteTo(System.Xml.XmlWriter writer) {
    // The nesting must stay referenceMetadata, then referenceColumns, then one element per column.
    // The two WriteEndElement calls close them in reverse order.
    writer.WriteStartElement("referenceMetadata");
    writer.WriteStartElement("referenceColumns");
    foreach (DtsxReferenceColumn column in this.Columns) {
      column.WriteTo(writer);
    }
    writer.WriteEndElement();
    writer.WriteEndElement();
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount {
    get {
      return 1;
    }
  }


  [ExcludeFromCodeCoverage]
  public static global::Zenletia.Common.AST.Factory<DtsxReferenceMetadata, DtsxReferenceMetadata.Builder> Factory
  {
    get
    {
      // The lazy initialisation has no lock, so concurrent first calls may each create a
      // NodeFactory; the last assignment wins.
      return factory ?? (factory = new NodeFactory());
    }
  }

  [ExcludeFromCodeCoverage]
  private class NodeFactory: global::Zenletia.Common.AST.Factory<DtsxReferenceMetadata, DtsxReferenceMetadata.Builder> {
    protected override DtsxReferenceMetadata CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location) {
      return new DtsxReferenceMetadata(ref location);
    }

    protected override DtsxReferenceMetadata CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) {
      return new DtsxReferenceMetadata(text);
    }

    public override DtsxReferenceMetadata.Builder CreateBuilder(DtsxReferenceMetadata node)
    {
      return new DtsxReferenceMetadata.Builder(node);
    }
  }

  [ExcludeFromCodeCoverage]
  public DtsxReferenceMetadata Copy(
      Sequence<DtsxReferenceColumn>? columns = null,
      global::Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
  {
    // A null argument keeps the current columns. Because of this, Copy cannot be used to clear
    // Columns to null.
    DtsxReferenceMetadata result = DtsxEmit.Instance.CreateReferenceMetadata(columns ?? this.Columns);
    TrackCopy(result, trackerTokenSource);
    return result;
  }

  /// <summary>
  /// Represents a builder of <see cref="DtsxReferenceMetadata"/>. <para />
  /// </summary>
  [ExcludeFromCodeCoverage]
  public class Builder: global::Zenletia.Common.AST.CompoundBuilder<DtsxReferenceMetadata> {
    private Sequence<DtsxReferenceColumn> columns;

    private SequenceBuilder<DtsxReferenceColumn>? columnsBuilder;

    public Builder(DtsxReferenceMetadata origin = null)
      : base(origin) {
      if (origin != null) {
        this.columns = origin.Columns;
      }
    }

    override public int TypeId {
    get {
      return DtsxConstants.ReferenceMetadata;
    }
    }

    /// <summary>
    /// <see cref="DtsxReferenceColumn"/> list
    ///  External metadata columns. <para />
    /// </summary>
    public SequenceBuilder<DtsxReferenceColumn> ColumnsBuilder {
      get {
        // The builder is created from the current columns the first time it is read. Later reads
        // return the same builder until Columns is assigned.
        return columnsBuilder ?? (columnsBuilder = base.CreateSequenceBuilder(this.columns));
      }
    }

    /// <summary>
    /// <see cref="DtsxReferenceColumn"/> list
    ///  External metadata columns. <para />
    /// </summary>
    /// <remarks> It could be that referred sequence is truncated because its <see cref="SequenceBuilder{T}"/> is instantiated and pending construction. </remarks>
    public Sequence<DtsxReferenceColumn> Columns {
      get {
        return columns;
      }

      set {
        this.columns = value;
        SetModified();
        // Dropping the builder makes the assigned sequence take effect. Otherwise BuildImpl would
        // prefer the builder's contents over the new value.
        this.columnsBuilder = null;
      }
    }

    protected override DtsxReferenceMetadata BuildImpl()
    {
      // When there is an origin, the node is built through Copy so that the copy is tracked
      // against that origin.
      if (Origin != null)
        return this.Origin.Copy(
            columns: columnsBuilder?.Build() ?? columns, 
            trackerTokenSource: this.CopyTrackerToken
        );

      try {
        return DtsxEmit.Instance.ReferenceMetadata(
          columns: columnsBuilder?.Build() ?? columns 
        );
      }
      catch(global::System.ArgumentNullException e) {
        // A null Columns is reported as a missing member of the builder instead of as a raw
        // argument error.
        throw GetMissingMemberException(e);
      }
    }
  }

  [ExcludeFromCodeCoverage]
  protected override  Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx) {
    return DtsxEmit.Instance.CreateReferenceMetadata(
      columns: ctx.Apply(this.Columns)
    );
  }

  /// <summary>
  /// The serializer exposes this key through Key. Changing it breaks the link to data written with
  /// the old key.
  /// </summary>
  private const long uniqueKey = 639276723910337313L;

  [Export(typeof(ISerializerDelegate))]
  [ExcludeFromCodeCoverage]
  internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<DtsxReferenceMetadata>
  {
    override public long Key {
      get {
        return uniqueKey;
      }
    }

    protected override void WriteChildren(DtsxReferenceMetadata node, SerializerContext ctx) {
      node.Columns.Serialize(ctx);
    }

    /// <summary>
    /// The filler overload skips null validation, so a stored sequence is taken as read.
    /// </summary>
    protected override DtsxReferenceMetadata CreateObject(SerializerContext ctx) {
        // Columns are read back in the same position that WriteChildren wrote them.
        return new DtsxReferenceMetadata(
          columns: Sequence<DtsxReferenceColumn>.Read(ctx),
          __filler: 0
        );
    }

  }
}
