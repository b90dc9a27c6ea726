/*
 * Represents the object data of an SSIS bulk insert task as an AST node with readonly fields: one
 * required destination table name and seventeen optional literal members. ReadFrom turns an XML
 * element's attributes into a node through DtsxEmit, and WriteTo writes the present members back
 * as attributes of a BulkInsertTaskData element. The nested Serializer writes the members in a
 * fixed binary order and rebuilds the node by reading that same order, and GetSlot exposes the
 * same eighteen members by index. Copy, Replace and the nested Builder each produce a new node
 * rather than changing this one. The constructors, serializer, slots and builder list the members
 * as source connection, destination connection, table name, then the other options, while the
 * DtsxEmit BulkInsertTaskObjectData calls take the table name first.
 */
#nullable enable
using System;
using System.ComponentModel.Composition;
using System.Xml;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Dtsx.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST {
  /// <summary>
  /// BulkInsertTaskObjectData node (Microsoft SSIS BulkInsertTask).
  /// </summary>
  public class DtsxBulkInsertTaskObjectData : DtsxBaseExecutableObjectData {
    /// <summary>
    /// Value of the <c>SourceConnectionName</c> attribute (optional).
    /// </summary>
    public readonly Option<DtsxLiteral> SourceConnection;

    /// <summary>
    /// Value of the <c>DestinationConnectionName</c> attribute (optional).
    /// </summary>
    public readonly Option<DtsxLiteral> DestinationConnection;

    /// <summary>
    /// Value of the <c>DestinationTableName</c> attribute (required).
    /// </summary>
    public readonly DtsxLiteral DestinationTableName;

    /// <summary>DataFileType (optional).</summary>
    public readonly Option<DtsxLiteral> DataFileType;

    /// <summary>FieldTerminator (optional).</summary>
    public readonly Option<DtsxLiteral> FieldTerminator;

    /// <summary>RowTerminator (optional).</summary>
    public readonly Option<DtsxLiteral> RowTerminator;

    /// <summary>FirstRow (optional).</summary>
    public readonly Option<DtsxLiteral> FirstRow;

    /// <summary>LastRow (optional).</summary>
    public readonly Option<DtsxLiteral> LastRow;

    /// <summary>MaximumErrors (optional).</summary>
    public readonly Option<DtsxLiteral> MaximumErrors;

    /// <summary>BatchSize (optional).</summary>
    public readonly Option<DtsxLiteral> BatchSize;

    /// <summary>CheckConstraints (optional).</summary>
    public readonly Option<DtsxLiteral> CheckConstraints;

    /// <summary>KeepNulls (optional).</summary>
    public readonly Option<DtsxLiteral> KeepNulls;

    /// <summary>KeepIdentity (optional).</summary>
    public readonly Option<DtsxLiteral> KeepIdentity;

    /// <summary>TableLock (optional).</summary>
    public readonly Option<DtsxLiteral> TableLock;

    /// <summary>FireTriggers (optional).</summary>
    public readonly Option<DtsxLiteral> FireTriggers;

    /// <summary>SortedData (optional).</summary>
    public readonly Option<DtsxLiteral> SortedData;

    /// <summary>FormatFile (optional).</summary>
    public readonly Option<DtsxLiteral> FormatFile;

    /// <summary>CodePage (optional).</summary>
    public readonly Option<DtsxLiteral> CodePage;

    /// <summary>
    /// Name constant for this node kind. WriteTo does not use it: it writes its element under the
    /// local name BulkInsertTaskData.
    /// </summary>
    public const string NodeName = "BulkInsertTaskObjectData";
    /// <summary>
    /// Shared factory instance, created on the first read of the Factory property and reused after
    /// that.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Value the nested Serializer reports as its Key.
    /// </summary>
    private const long uniqueKey = 639276723910168778L;

    /// <summary>ReadFrom</summary>
    public static DtsxBulkInsertTaskObjectData ReadFrom(XElement element) {
      // A null element fails at once, before any namespace or attribute lookup.
      if (element is null) throw new ArgumentNullException(nameof(element));
      // Attributes are looked up in the namespace bound to the "BulkInsertTask" prefix; when that
      // prefix is not declared, no namespace is used, since unprefixed attributes never take the
      // element's default namespace.
      XNamespace ns = element.GetNamespaceOfPrefix("BulkInsertTask") ?? XNamespace.None;
      // The table name is the only required attribute, and it is read before any optional one. A
      // missing attribute raises NullReferenceException with a message naming it, so ReadFrom
      // never produces a node without a table name.
      var destinationTableName = element.Attribute(ns + "DestinationTableName")?.Value
        ?? throw new NullReferenceException($"'DestinationTableName' attribute not found for BulkInsertTask object data.");
      // Both attribute spellings are accepted. The Name form is tried first, and the short form is
      // the fallback. For example, an element with only SourceConnection="X" misses the first
      // lookup and finds the second. If both are present, SourceConnectionName wins. The short
      // form is also the one WriteTo emits, so a written element can be read back.
      var sourceValue = element.Attribute(ns + "SourceConnectionName") ?? element.Attribute(ns + "SourceConnection");
      // Keeps the attribute text, or null when neither spelling was found.
      string? sourceConnection = sourceValue is null ? null : sourceValue.Value;
      // Same two-spelling lookup as the source connection: DestinationConnectionName first, then
      // DestinationConnection.
      var destinationValue = element.Attribute(ns + "DestinationConnectionName") ?? element.Attribute(ns + "DestinationConnection");
      string? destinationConnection = destinationValue is null ? null : destinationValue.Value;
      // The remaining options are read as raw attribute strings with no parsing or range check.
      // Row numbers, sizes and flags stay text here, and an absent attribute becomes null.
      string? dataFileType = element.Attribute(ns + "DataFileType")?.Value;
      string? fieldTerminator = element.Attribute(ns + "FieldTerminator")?.Value;
      string? rowTerminator = element.Attribute(ns + "RowTerminator")?.Value;
      string? firstRow = element.Attribute(ns + "FirstRow")?.Value;
      string? lastRow = element.Attribute(ns + "LastRow")?.Value;
      string? maximumErrors = element.Attribute(ns + "MaximumErrors")?.Value;
      string? batchSize = element.Attribute(ns + "BatchSize")?.Value;
      string? checkConstraints = element.Attribute(ns + "CheckConstraints")?.Value;
      string? keepNulls = element.Attribute(ns + "KeepNulls")?.Value;
      string? keepIdentity = element.Attribute(ns + "KeepIdentity")?.Value;
      string? tableLock = element.Attribute(ns + "TableLock")?.Value;
      string? fireTriggers = element.Attribute(ns + "FireTriggers")?.Value;
      string? sortedData = element.Attribute(ns + "SortedData")?.Value;
      string? formatFile = element.Attribute(ns + "FormatFile")?.Value;
      string? codePage = element.Attribute(ns + "CodePage")?.Value;
      // This factory takes the table name first and then the options in field order, unlike the
      // constructors, which put the two connections before the table name. Each absent attribute
      // is passed as null instead of being wrapped in a literal.
      return DtsxEmit.Instance.BulkInsertTaskObjectData(
        DtsxEmit.Instance.Literal(destinationTableName),
        sourceConnection is not null ? DtsxEmit.Instance.Literal(sourceConnection) : null,
        destinationConnection is not null ? DtsxEmit.Instance.Literal(destinationConnection) : null,
        dataFileType is not null ? DtsxEmit.Instance.Literal(dataFileType) : null,
        fieldTerminator is not null ? DtsxEmit.Instance.Literal(fieldTerminator) : null,
        rowTerminator is not null ? DtsxEmit.Instance.Literal(rowTerminator) : null,
        firstRow is not null ? DtsxEmit.Instance.Literal(firstRow) : null,
        lastRow is not null ? DtsxEmit.Instance.Literal(lastRow) : null,
        maximumErrors is not null ? DtsxEmit.Instance.Literal(maximumErrors) : null,
        batchSize is not null ? DtsxEmit.Instance.Literal(batchSize) : null,
        checkConstraints is not null ? DtsxEmit.Instance.Literal(checkConstraints) : null,
        keepNulls is not null ? DtsxEmit.Instance.Literal(keepNulls) : null,
        keepIdentity is not null ? DtsxEmit.Instance.Literal(keepIdentity) : null,
        tableLock is not null ? DtsxEmit.Instance.Literal(tableLock) : null,
        fireTriggers is not null ? DtsxEmit.Instance.Literal(fireTriggers) : null,
        sortedData is not null ? DtsxEmit.Instance.Literal(sortedData) : null,
        formatFile is not null ? DtsxEmit.Instance.Literal(formatFile) : null,
        codePage is not null ? DtsxEmit.Instance.Literal(codePage) : null);
    }

    /// <summary>WriteTo</summary>
    public override void WriteTo(XmlWriter writer) {
      // A null writer fails before anything is written, so no half-open element is left behind.
      if (writer is null) throw new ArgumentNullException(nameof(writer));
      // Opens the element under its local name and the bulk insert task namespace URI, so the
      // options below are written as its attributes.
      writer.WriteStartElement("BulkInsertTaskData", "www.microsoft.com/sqlserver/dts/tasks/bulkinserttask");
      // The required table name is always written, and it is written first. Its literal value is
      // turned into text with AsString.
      writer.WriteAttributeString("DestinationTableName", DestinationTableName.Value.AsString());
      // Only present options are written, and each is written once. The connection goes out under
      // the short attribute name, which ReadFrom accepts through its fallback lookup.
      SourceConnection.IfSome((DtsxLiteral attr) => writer.WriteAttributeString("SourceConnection", attr.Value.AsString()));
      // Uses the short attribute name for the same reason as the source connection.
      DestinationConnection.IfSome((DtsxLiteral attr) => writer.WriteAttributeString("DestinationConnection", attr.Value.AsString()));
      // Each remaining option keeps the same attribute name that ReadFrom looks up. Because
      // ReadFrom finds attributes by name, the order in which they are written does not affect
      // reading them back.
      DataFileType.IfSome((DtsxLiteral attr) => writer.WriteAttributeString("DataFileType", attr.Value.AsString()));
      FieldTerminator.IfSome((DtsxLiteral attr) => writer.WriteAttributeString("FieldTerminator", attr.Value.AsString()));
      RowTerminator.IfSome((DtsxLiteral attr) => writer.WriteAttributeString("RowTerminator", attr.Value.AsString()));
      FirstRow.IfSome((DtsxLiteral attr) => writer.WriteAttributeString("FirstRow", attr.Value.AsString()));
      LastRow.IfSome((DtsxLiteral attr) => writer.WriteAttributeString("LastRow", attr.Value.AsString()));
      MaximumErrors.IfSome((DtsxLiteral attr) => writer.WriteAttributeString("MaximumErrors", attr.Value.AsString()));
      BatchSize.IfSome((DtsxLiteral attr) => writer.WriteAttributeString("BatchSize", attr.Value.AsString()));
      CheckConstraints.IfSome((DtsxLiteral attr) => writer.WriteAttributeString("CheckConstraints", attr.Value.AsString()));
      KeepNulls.IfSome((DtsxLiteral attr) => writer.WriteAttributeString("KeepNulls", attr.Value.AsString()));
      KeepIdentity.IfSome((DtsxLiteral attr) => writer.WriteAttributeString("KeepIdentity", attr.Value.AsString()));
      TableLock.IfSome((DtsxLiteral attr) => writer.WriteAttributeString("TableLock", attr.Value.AsString()));
      FireTriggers.IfSome((DtsxLiteral attr) => writer.WriteAttributeString("FireTriggers", attr.Value.AsString()));
      SortedData.IfSome((DtsxLiteral attr) => writer.WriteAttributeString("SortedData", attr.Value.AsString()));
      FormatFile.IfSome((DtsxLiteral attr) => writer.WriteAttributeString("FormatFile", attr.Value.AsString()));
      CodePage.IfSome((DtsxLiteral attr) => writer.WriteAttributeString("CodePage", attr.Value.AsString()));
      // Closes the element opened above. Every attribute must be written before this call.
      writer.WriteEndElement();
    }

    /// <summary>
    /// Binary serializer for this node. The Export attribute registers it with MEF composition
    /// under the ISerializerDelegate contract, so it is discovered through composition rather than
    /// created directly.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<DtsxBulkInsertTaskObjectData> {
      /// <summary>
      /// Identifies this node type in the serialized stream, using the constant declared with the
      /// fields.
      /// </summary>
      public override long Key => uniqueKey;
      /// <summary>
      /// Writes the members in constructor order. CreateObject reads them back by position with no
      /// names, so any change to this sequence must be made in CreateObject as well.
      /// </summary>
      protected override void WriteChildren(DtsxBulkInsertTaskObjectData node, SerializerContext ctx) {
        // Each optional member is written through its Option's Serialize. The required table name
        // below goes directly through ctx.Write.
        node.SourceConnection.Serialize(ctx);
        node.DestinationConnection.Serialize(ctx);
        // The table name sits third, between the two connections and the other options, matching
        // the third constructor parameter.
        ctx.Write(node.DestinationTableName);
        node.DataFileType.Serialize(ctx);
        node.FieldTerminator.Serialize(ctx);
        node.RowTerminator.Serialize(ctx);
        node.FirstRow.Serialize(ctx);
        node.LastRow.Serialize(ctx);
        node.MaximumErrors.Serialize(ctx);
        node.BatchSize.Serialize(ctx);
        node.CheckConstraints.Serialize(ctx);
        node.KeepNulls.Serialize(ctx);
        node.KeepIdentity.Serialize(ctx);
        node.TableLock.Serialize(ctx);
        node.FireTriggers.Serialize(ctx);
        node.SortedData.Serialize(ctx);
        node.FormatFile.Serialize(ctx);
        node.CodePage.Serialize(ctx);
      }
      /// <summary>
      /// Reads in exactly the order WriteChildren wrote. For example, the third read is the
      /// required table name, cast to DtsxLiteral, and the fourth is the data file type.
      /// </summary>
      protected override DtsxBulkInsertTaskObjectData CreateObject(SerializerContext ctx) {
        // The final 0 selects the overload with the extra int parameter. Without it, this argument
        // list would match the internal location-less constructor's signature instead.
        return new DtsxBulkInsertTaskObjectData(
          Option<DtsxLiteral>.Read(ctx),
          Option<DtsxLiteral>.Read(ctx),
          (DtsxLiteral)ctx.Read(),
          Option<DtsxLiteral>.Read(ctx),
          Option<DtsxLiteral>.Read(ctx),
          Option<DtsxLiteral>.Read(ctx),
          Option<DtsxLiteral>.Read(ctx),
          Option<DtsxLiteral>.Read(ctx),
          Option<DtsxLiteral>.Read(ctx),
          Option<DtsxLiteral>.Read(ctx),
          Option<DtsxLiteral>.Read(ctx),
          Option<DtsxLiteral>.Read(ctx),
          Option<DtsxLiteral>.Read(ctx),
          Option<DtsxLiteral>.Read(ctx),
          Option<DtsxLiteral>.Read(ctx),
          Option<DtsxLiteral>.Read(ctx),
          Option<DtsxLiteral>.Read(ctx),
          Option<DtsxLiteral>.Read(ctx),
          0);
      }
    }

    /// <summary>
    /// Creates error nodes and builders for this type. The Factory property hands out the single
    /// instance.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<DtsxBulkInsertTaskObjectData, Builder> {
      /// <summary>
      /// Error node built from a source location only. It goes through the constructor that marks
      /// the node as an error.
      /// </summary>
      protected override DtsxBulkInsertTaskObjectData CreateErrorNode(ref LocationInfo location) => new(ref location);
      /// <summary>
      /// Error node that carries the raw text sequence instead of members.
      /// </summary>
      protected override DtsxBulkInsertTaskObjectData CreateErrorNode(Sequence<PlainAtom> text) => new(text);
      /// <summary>
      /// Builder seeded with the given node's members, so a change starts from that node.
      /// </summary>
      public override Builder CreateBuilder(DtsxBulkInsertTaskObjectData node) => new(node);
    }

    /// <summary>
    /// Null check for the one required member. It returns true when the table name is present and
    /// throws when it is null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(DtsxLiteral destinationTableName) {
      // Builds the name of the offending member, or null when nothing is missing. The exception
      // below then names that parameter.
      string? memberName = destinationTableName is null ? "DestinationTableName" : null;
      // The message names the node type, and the parameter name identifies which required member
      // was null.
      if (memberName is not null) throw new ArgumentNullException(memberName, "DtsxBulkInsertTaskObjectData must not contain null members.");
      return true;
    }

    /// <summary>
    /// Location-less construction. It forwards to the overload with the extra int parameter,
    /// passing 0, which ends up calling the base constructor with 0.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    // Added: the forms DtsxEmit creates this node with (not in the first commit).
    internal DtsxBulkInsertTaskObjectData(Option<DtsxLiteral> sourceConnection, Option<DtsxLiteral> destinationConnection, DtsxLiteral destinationTableName, Option<DtsxLiteral> dataFileType, Option<DtsxLiteral> fieldTerminator, Option<DtsxLiteral> rowTerminator, Option<DtsxLiteral> firstRow, Option<DtsxLiteral> lastRow, Option<DtsxLiteral> maximumErrors, Option<DtsxLiteral> batchSize, Option<DtsxLiteral> checkConstraints, Option<DtsxLiteral> keepNulls, Option<DtsxLiteral> keepIdentity, Option<DtsxLiteral> tableLock, Option<DtsxLiteral> fireTriggers, Option<DtsxLiteral> sortedData, Option<DtsxLiteral> formatFile, Option<DtsxLiteral> codePage) : this(sourceConnection, destinationConnection, destinationTableName, dataFileType, fieldTerminator, rowTerminator, firstRow, lastRow, maximumErrors, batchSize, checkConstraints, keepNulls, keepIdentity, tableLock, fireTriggers, sortedData, formatFile, codePage, 0) { }
    /// <summary>
    /// Same member list, plus a source location. It forwards to the location-first overload, which
    /// reorders the parameters so the location comes first, as the base constructor expects.
    /// </summary>
    internal DtsxBulkInsertTaskObjectData(Option<DtsxLiteral> sourceConnection, Option<DtsxLiteral> destinationConnection, DtsxLiteral destinationTableName, Option<DtsxLiteral> dataFileType, Option<DtsxLiteral> fieldTerminator, Option<DtsxLiteral> rowTerminator, Option<DtsxLiteral> firstRow, Option<DtsxLiteral> lastRow, Option<DtsxLiteral> maximumErrors, Option<DtsxLiteral> batchSize, Option<DtsxLiteral> checkConstraints, Option<DtsxLiteral> keepNulls, Option<DtsxLiteral> keepIdentity, Option<DtsxLiteral> tableLock, Option<DtsxLiteral> fireTriggers, Option<DtsxLiteral> sortedData, Option<DtsxLiteral> formatFile, Option<DtsxLiteral> codePage, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, sourceConnection, destinationConnection, destinationTableName, dataFileType, fieldTerminator, rowTerminator, firstRow, lastRow, maximumErrors, batchSize, checkConstraints, keepNulls, keepIdentity, tableLock, fireTriggers, sortedData, formatFile, codePage) { }

    /// <summary>
    /// The trailing int parameter is not read. It exists only to give this overload a signature
    /// distinct from the internal constructor with the same member list.
    /// </summary>
    protected DtsxBulkInsertTaskObjectData(Option<DtsxLiteral> sourceConnection, Option<DtsxLiteral> destinationConnection, DtsxLiteral destinationTableName, Option<DtsxLiteral> dataFileType, Option<DtsxLiteral> fieldTerminator, Option<DtsxLiteral> rowTerminator, Option<DtsxLiteral> firstRow, Option<DtsxLiteral> lastRow, Option<DtsxLiteral> maximumErrors, Option<DtsxLiteral> batchSize, Option<DtsxLiteral> checkConstraints, Option<DtsxLiteral> keepNulls, Option<DtsxLiteral> keepIdentity, Option<DtsxLiteral> tableLock, Option<DtsxLiteral> fireTriggers, Option<DtsxLiteral> sortedData, Option<DtsxLiteral> formatFile, Option<DtsxLiteral> codePage, int __filler)
      : base(0) {
      // Stores each argument as given. The table name is not checked for null here, so callers
      // that need the non-null rule go through DtsxEmit or the Builder.
      SourceConnection = sourceConnection;
      DestinationConnection = destinationConnection;
      DestinationTableName = destinationTableName;
      DataFileType = dataFileType;
      FieldTerminator = fieldTerminator;
      RowTerminator = rowTerminator;
      FirstRow = firstRow;
      LastRow = lastRow;
      MaximumErrors = maximumErrors;
      BatchSize = batchSize;
      CheckConstraints = checkConstraints;
      KeepNulls = keepNulls;
      KeepIdentity = keepIdentity;
      TableLock = tableLock;
      FireTriggers = fireTriggers;
      SortedData = sortedData;
      FormatFile = formatFile;
      CodePage = codePage;
    }

    /// <summary>
    /// Like the filler overload, but it records a source location. The false passed to the base
    /// constructor fills the slot that the isError constructor below forwards, so this builds a
    /// normal node, not an error node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected DtsxBulkInsertTaskObjectData(ref LocationInfo locationInfo, Option<DtsxLiteral> sourceConnection, Option<DtsxLiteral> destinationConnection, DtsxLiteral destinationTableName, Option<DtsxLiteral> dataFileType, Option<DtsxLiteral> fieldTerminator, Option<DtsxLiteral> rowTerminator, Option<DtsxLiteral> firstRow, Option<DtsxLiteral> lastRow, Option<DtsxLiteral> maximumErrors, Option<DtsxLiteral> batchSize, Option<DtsxLiteral> checkConstraints, Option<DtsxLiteral> keepNulls, Option<DtsxLiteral> keepIdentity, Option<DtsxLiteral> tableLock, Option<DtsxLiteral> fireTriggers, Option<DtsxLiteral> sortedData, Option<DtsxLiteral> formatFile, Option<DtsxLiteral> codePage)
      : base(ref locationInfo, false) {
      // Same member assignments as the location-less constructor. The two bodies must list the
      // same fields or nodes built the two ways will differ.
      SourceConnection = sourceConnection;
      DestinationConnection = destinationConnection;
      DestinationTableName = destinationTableName;
      DataFileType = dataFileType;
      FieldTerminator = fieldTerminator;
      RowTerminator = rowTerminator;
      FirstRow = firstRow;
      LastRow = lastRow;
      MaximumErrors = maximumErrors;
      BatchSize = batchSize;
      CheckConstraints = checkConstraints;
      KeepNulls = keepNulls;
      KeepIdentity = keepIdentity;
      TableLock = tableLock;
      FireTriggers = fireTriggers;
      SortedData = sortedData;
      FormatFile = formatFile;
      CodePage = codePage;
    }

    /// <summary>
    /// Builds a node with no members set and passes the caller's error flag straight to the base
    /// constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected DtsxBulkInsertTaskObjectData(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    /// <summary>
    /// Builds a node from raw text only. The factory uses it for error nodes, and all member fields
    /// keep their default values.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal protected DtsxBulkInsertTaskObjectData(Sequence<PlainAtom> text) : base(text) {}

    /// <summary>
    /// Shortcut for an error node at a location. It passes true for the error flag used by the
    /// constructors above.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal protected DtsxBulkInsertTaskObjectData(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

    /// <summary>
    /// Builds the node from a plain atom through the base constructor, with no member fields set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected DtsxBulkInsertTaskObjectData(PlainAtom node) : base(node) {}

    /// <summary>
    /// Type id shared with the Builder's TypeId, so nodes and builders for this type report the
    /// same kind.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => DtsxConstants.BulkInsertTaskObjectData;

    /// <summary>
    /// Maps slot indexes 0 to 17 to the members in constructor order. For example, index 2 returns
    /// the table name, and index 17 returns the code page.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        // Optional members fill the slot through their Option. The required table name at index 2
        // is handed to the slot directly.
        case 0: return SourceConnection.Fill(ref slot);
        case 1: return DestinationConnection.Fill(ref slot);
        case 2: return slot.Fill(DestinationTableName);
        case 3: return DataFileType.Fill(ref slot);
        case 4: return FieldTerminator.Fill(ref slot);
        case 5: return RowTerminator.Fill(ref slot);
        case 6: return FirstRow.Fill(ref slot);
        case 7: return LastRow.Fill(ref slot);
        case 8: return MaximumErrors.Fill(ref slot);
        case 9: return BatchSize.Fill(ref slot);
        case 10: return CheckConstraints.Fill(ref slot);
        case 11: return KeepNulls.Fill(ref slot);
        case 12: return KeepIdentity.Fill(ref slot);
        case 13: return TableLock.Fill(ref slot);
        case 14: return FireTriggers.Fill(ref slot);
        case 15: return SortedData.Fill(ref slot);
        case 16: return FormatFile.Fill(ref slot);
        case 17: return CodePage.Fill(ref slot);
        // Any index outside 0 to 17, including a negative one, throws. SlotCount below must stay
        // equal to the number of cases.
        default:  throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Eighteen slots: the required table name plus seventeen optional members.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 18;

    /// <summary>
    /// Lazy creation without locking. Concurrent first reads could each create a factory, and the
    /// last one stored is kept.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<DtsxBulkInsertTaskObjectData, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Each argument left null keeps this node's current member, and any non-null argument replaces
    /// it. For example, Copy(batchSize: x) changes only the batch size. This node is not modified.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public DtsxBulkInsertTaskObjectData Copy(Option<DtsxLiteral>? sourceConnection = null, Option<DtsxLiteral>? destinationConnection = null, DtsxLiteral? destinationTableName = null, Option<DtsxLiteral>? dataFileType = null, Option<DtsxLiteral>? fieldTerminator = null, Option<DtsxLiteral>? rowTerminator = null, Option<DtsxLiteral>? firstRow = null, Option<DtsxLiteral>? lastRow = null, Option<DtsxLiteral>? maximumErrors = null, Option<DtsxLiteral>? batchSize = null, Option<DtsxLiteral>? checkConstraints = null, Option<DtsxLiteral>? keepNulls = null, Option<DtsxLiteral>? keepIdentity = null, Option<DtsxLiteral>? tableLock = null, Option<DtsxLiteral>? fireTriggers = null, Option<DtsxLiteral>? sortedData = null, Option<DtsxLiteral>? formatFile = null, Option<DtsxLiteral>? codePage = null, ICopyTrackerTokenSource? trackerTokenSource = null) {
      // Uses the constructor-ordered factory, so the arguments follow the field order, with the
      // table name in third place.
      var copy = DtsxEmit.Instance.CreateBulkInsertTaskObjectData(sourceConnection ?? SourceConnection, destinationConnection ?? DestinationConnection, destinationTableName ?? DestinationTableName, dataFileType ?? DataFileType, fieldTerminator ?? FieldTerminator, rowTerminator ?? RowTerminator, firstRow ?? FirstRow, lastRow ?? LastRow, maximumErrors ?? MaximumErrors, batchSize ?? BatchSize, checkConstraints ?? CheckConstraints, keepNulls ?? KeepNulls, keepIdentity ?? KeepIdentity, tableLock ?? TableLock, fireTriggers ?? FireTriggers, sortedData ?? SortedData, formatFile ?? FormatFile, codePage ?? CodePage);
      // Records the new node as a copy of this one, using the token source when one is given,
      // before returning it.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Rebuilds the node after the replacer context has applied itself to every member, including
    /// the required table name. The result is a new compound, not this node changed in place.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Arguments are in constructor order. Any member the context leaves as it was is passed
      // through to the new node.
      return DtsxEmit.Instance.CreateBulkInsertTaskObjectData(ctx.Apply(SourceConnection), ctx.Apply(DestinationConnection), ctx.Apply(DestinationTableName), ctx.Apply(DataFileType), ctx.Apply(FieldTerminator), ctx.Apply(RowTerminator), ctx.Apply(FirstRow), ctx.Apply(LastRow), ctx.Apply(MaximumErrors), ctx.Apply(BatchSize), ctx.Apply(CheckConstraints), ctx.Apply(KeepNulls), ctx.Apply(KeepIdentity), ctx.Apply(TableLock), ctx.Apply(FireTriggers), ctx.Apply(SortedData), ctx.Apply(FormatFile), ctx.Apply(CodePage));
    }

    /// <summary>
    /// Mutable builder for this node. Each member can hold either a ready value or a nested builder
    /// that is built later.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<DtsxBulkInsertTaskObjectData> {
      /// <summary>
      /// One Member per node field, in the same order as the node's fields. Each can hold a value
      /// or a nested builder.
      /// </summary>
      private Member<DtsxLiteral> sourceConnection;
      private Member<DtsxLiteral> destinationConnection;
      private Member<DtsxLiteral> destinationTableName;
      private Member<DtsxLiteral> dataFileType;
      private Member<DtsxLiteral> fieldTerminator;
      private Member<DtsxLiteral> rowTerminator;
      private Member<DtsxLiteral> firstRow;
      private Member<DtsxLiteral> lastRow;
      private Member<DtsxLiteral> maximumErrors;
      private Member<DtsxLiteral> batchSize;
      private Member<DtsxLiteral> checkConstraints;
      private Member<DtsxLiteral> keepNulls;
      private Member<DtsxLiteral> keepIdentity;
      private Member<DtsxLiteral> tableLock;
      private Member<DtsxLiteral> fireTriggers;
      private Member<DtsxLiteral> sortedData;
      private Member<DtsxLiteral> formatFile;
      private Member<DtsxLiteral> codePage;

      /// <summary>
      /// Starting from an existing node keeps it as Origin. BuildImpl then builds the result as a
      /// copy of that node, not from scratch.
      /// </summary>
      public Builder(DtsxBulkInsertTaskObjectData? origin = null) : base(origin) {
        // Without an origin, every member starts empty, including the required table name.
        if (origin is not null) {
          // Absent options are skipped, so those members stay unset and are not filled with an
          // empty value.
          if (origin.SourceConnection.HasValue) sourceConnection.Value = origin.SourceConnection.Value;
          if (origin.DestinationConnection.HasValue) destinationConnection.Value = origin.DestinationConnection.Value;
          // The table name is always present on a node, so it is copied with no presence check.
          destinationTableName.Value = origin.DestinationTableName;
          if (origin.DataFileType.HasValue) dataFileType.Value = origin.DataFileType.Value;
          if (origin.FieldTerminator.HasValue) fieldTerminator.Value = origin.FieldTerminator.Value;
          if (origin.RowTerminator.HasValue) rowTerminator.Value = origin.RowTerminator.Value;
          if (origin.FirstRow.HasValue) firstRow.Value = origin.FirstRow.Value;
          if (origin.LastRow.HasValue) lastRow.Value = origin.LastRow.Value;
          if (origin.MaximumErrors.HasValue) maximumErrors.Value = origin.MaximumErrors.Value;
          if (origin.BatchSize.HasValue) batchSize.Value = origin.BatchSize.Value;
          if (origin.CheckConstraints.HasValue) checkConstraints.Value = origin.CheckConstraints.Value;
          if (origin.KeepNulls.HasValue) keepNulls.Value = origin.KeepNulls.Value;
          if (origin.KeepIdentity.HasValue) keepIdentity.Value = origin.KeepIdentity.Value;
          if (origin.TableLock.HasValue) tableLock.Value = origin.TableLock.Value;
          if (origin.FireTriggers.HasValue) fireTriggers.Value = origin.FireTriggers.Value;
          if (origin.SortedData.HasValue) sortedData.Value = origin.SortedData.Value;
          if (origin.FormatFile.HasValue) formatFile.Value = origin.FormatFile.Value;
          if (origin.CodePage.HasValue) codePage.Value = origin.CodePage.Value;
        }
      }

      /// <summary>
      /// Matches the node's AstType, so a builder and the node it produces report the same type.
      /// </summary>
      public override int TypeId => DtsxConstants.BulkInsertTaskObjectData;

      /// <summary>
      /// The setter accepts null, which clears this optional member. The table name property
      /// instead rejects null.
      /// </summary>
      public DtsxLiteral? SourceConnection { get => sourceConnection.Value; set => sourceConnection.SetValue(value, this); }
      /// <summary>
      /// Returns a nested builder for this member, created through the given factory. When the node
      /// is built, that builder's result is used in place of a stored value.
      /// </summary>
      public TBuilder GetSourceConnectionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref sourceConnection);
      /// <summary>
      /// Attaches an existing builder to this member. At build time, that builder's result takes
      /// the place of any stored value.
      /// </summary>
      public void SetSourceConnectionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => sourceConnection.SetBuilder(builder, this);
      /// <summary>
      /// Proxy that reaches this builder's member field through a static ref accessor, so the
      /// member can be read or set from outside the builder.
      /// </summary>
      public MemberProxy<DtsxLiteral?> GetSourceConnectionSlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.sourceConnection);

      /// <summary>
      /// Same accessor pattern as the source connection: a nullable value, a nested builder, and a
      /// slot proxy.
      /// </summary>
      public DtsxLiteral? DestinationConnection { get => destinationConnection.Value; set => destinationConnection.SetValue(value, this); }
      public TBuilder GetDestinationConnectionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref destinationConnection);
      public void SetDestinationConnectionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => destinationConnection.SetBuilder(builder, this);
      public MemberProxy<DtsxLiteral?> GetDestinationConnectionSlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.destinationConnection);

      /// <summary>Destination table name.</summary>
      public DtsxLiteral DestinationTableName { get => destinationTableName.Value; set => destinationTableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DestinationTableName value can't be null."), this); }
      /// <summary>
      /// Unlike the optional members, this member's property setter throws ArgumentNullException on
      /// null. BuildImpl reads it with GetValue, not Value.
      /// </summary>
      public TBuilder GetDestinationTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref destinationTableName);
      public void SetDestinationTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => destinationTableName.SetBuilder(builder, this);
      /// <summary>
      /// The proxy is typed as nullable like the others, even though the property rejects null
      /// assignments.
      /// </summary>
      public MemberProxy<DtsxLiteral?> GetDestinationTableNameSlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.destinationTableName);

      /// <summary>
      /// The remaining optional members below repeat the same four accessors, each bound to its own
      /// field.
      /// </summary>
      public DtsxLiteral? DataFileType { get => dataFileType.Value; set => dataFileType.SetValue(value, this); }
      public TBuilder GetDataFileTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref dataFileType);
      public void SetDataFileTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => dataFileType.SetBuilder(builder, this);
      public MemberProxy<DtsxLiteral?> GetDataFileTypeSlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.dataFileType);

      public DtsxLiteral? FieldTerminator { get => fieldTerminator.Value; set => fieldTerminator.SetValue(value, this); }
      public TBuilder GetFieldTerminatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref fieldTerminator);
      public void SetFieldTerminatorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => fieldTerminator.SetBuilder(builder, this);
      public MemberProxy<DtsxLiteral?> GetFieldTerminatorSlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.fieldTerminator);

      public DtsxLiteral? RowTerminator { get => rowTerminator.Value; set => rowTerminator.SetValue(value, this); }
      public TBuilder GetRowTerminatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref rowTerminator);
      public void SetRowTerminatorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => rowTerminator.SetBuilder(builder, this);
      public MemberProxy<DtsxLiteral?> GetRowTerminatorSlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.rowTerminator);

      public DtsxLiteral? FirstRow { get => firstRow.Value; set => firstRow.SetValue(value, this); }
      public TBuilder GetFirstRowBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref firstRow);
      public void SetFirstRowBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => firstRow.SetBuilder(builder, this);
      public MemberProxy<DtsxLiteral?> GetFirstRowSlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.firstRow);

      public DtsxLiteral? LastRow { get => lastRow.Value; set => lastRow.SetValue(value, this); }
      public TBuilder GetLastRowBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref lastRow);
      public void SetLastRowBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => lastRow.SetBuilder(builder, this);
      public MemberProxy<DtsxLiteral?> GetLastRowSlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.lastRow);

      public DtsxLiteral? MaximumErrors { get => maximumErrors.Value; set => maximumErrors.SetValue(value, this); }
      public TBuilder GetMaximumErrorsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref maximumErrors);
      public void SetMaximumErrorsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => maximumErrors.SetBuilder(builder, this);
      public MemberProxy<DtsxLiteral?> GetMaximumErrorsSlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.maximumErrors);

      public DtsxLiteral? BatchSize { get => batchSize.Value; set => batchSize.SetValue(value, this); }
      public TBuilder GetBatchSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref batchSize);
      public void SetBatchSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => batchSize.SetBuilder(builder, this);
      public MemberProxy<DtsxLiteral?> GetBatchSizeSlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.batchSize);

      public DtsxLiteral? CheckConstraints { get => checkConstraints.Value; set => checkConstraints.SetValue(value, this); }
      public TBuilder GetCheckConstraintsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref checkConstraints);
      public void SetCheckConstraintsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => checkConstraints.SetBuilder(builder, this);
      public MemberProxy<DtsxLiteral?> GetCheckConstraintsSlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.checkConstraints);

      public DtsxLiteral? KeepNulls { get => keepNulls.Value; set => keepNulls.SetValue(value, this); }
      public TBuilder GetKeepNullsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref keepNulls);
      public void SetKeepNullsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => keepNulls.SetBuilder(builder, this);
      public MemberProxy<DtsxLiteral?> GetKeepNullsSlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.keepNulls);

      public DtsxLiteral? KeepIdentity { get => keepIdentity.Value; set => keepIdentity.SetValue(value, this); }
      public TBuilder GetKeepIdentityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref keepIdentity);
      public void SetKeepIdentityBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => keepIdentity.SetBuilder(builder, this);
      public MemberProxy<DtsxLiteral?> GetKeepIdentitySlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.keepIdentity);

      public DtsxLiteral? TableLock { get => tableLock.Value; set => tableLock.SetValue(value, this); }
      public TBuilder GetTableLockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref tableLock);
      public void SetTableLockBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => tableLock.SetBuilder(builder, this);
      public MemberProxy<DtsxLiteral?> GetTableLockSlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.tableLock);

      public DtsxLiteral? FireTriggers { get => fireTriggers.Value; set => fireTriggers.SetValue(value, this); }
      public TBuilder GetFireTriggersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref fireTriggers);
      public void SetFireTriggersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => fireTriggers.SetBuilder(builder, this);
      public MemberProxy<DtsxLiteral?> GetFireTriggersSlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.fireTriggers);

      public DtsxLiteral? SortedData { get => sortedData.Value; set => sortedData.SetValue(value, this); }
      public TBuilder GetSortedDataBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref sortedData);
      public void SetSortedDataBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => sortedData.SetBuilder(builder, this);
      public MemberProxy<DtsxLiteral?> GetSortedDataSlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.sortedData);

      public DtsxLiteral? FormatFile { get => formatFile.Value; set => formatFile.SetValue(value, this); }
      public TBuilder GetFormatFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref formatFile);
      public void SetFormatFileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => formatFile.SetBuilder(builder, this);
      public MemberProxy<DtsxLiteral?> GetFormatFileSlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.formatFile);

      public DtsxLiteral? CodePage { get => codePage.Value; set => codePage.SetValue(value, this); }
      public TBuilder GetCodePageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref codePage);
      public void SetCodePageBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral => codePage.SetBuilder(builder, this);
      public MemberProxy<DtsxLiteral?> GetCodePageSlot() => CreateMemberProxy<Builder, DtsxLiteral?>(this, static builder => ref builder.codePage);

      /// <summary>
      /// For each member, a nested builder's result is used first, and the stored value is the
      /// fallback. For example, a member with both a value and a builder takes the freshly built
      /// node.
      /// </summary>
      protected override DtsxBulkInsertTaskObjectData BuildImpl() {
        // With an origin, the result is a copy of that node. Each optional member is wrapped with
        // Option.New, and the copy tracker token is passed on so the new node is linked to the
        // original.
        if (Origin is not null) return Origin.Copy(Option.New(sourceConnection.Builder?.Build() ?? sourceConnection.Value), Option.New(destinationConnection.Builder?.Build() ?? destinationConnection.Value), destinationTableName.GetValue(), Option.New(dataFileType.Builder?.Build() ?? dataFileType.Value), Option.New(fieldTerminator.Builder?.Build() ?? fieldTerminator.Value), Option.New(rowTerminator.Builder?.Build() ?? rowTerminator.Value), Option.New(firstRow.Builder?.Build() ?? firstRow.Value), Option.New(lastRow.Builder?.Build() ?? lastRow.Value), Option.New(maximumErrors.Builder?.Build() ?? maximumErrors.Value), Option.New(batchSize.Builder?.Build() ?? batchSize.Value), Option.New(checkConstraints.Builder?.Build() ?? checkConstraints.Value), Option.New(keepNulls.Builder?.Build() ?? keepNulls.Value), Option.New(keepIdentity.Builder?.Build() ?? keepIdentity.Value), Option.New(tableLock.Builder?.Build() ?? tableLock.Value), Option.New(fireTriggers.Builder?.Build() ?? fireTriggers.Value), Option.New(sortedData.Builder?.Build() ?? sortedData.Value), Option.New(formatFile.Builder?.Build() ?? formatFile.Value), Option.New(codePage.Builder?.Build() ?? codePage.Value), CopyTrackerToken);
        // Only the path that builds a new node is inside this try. The origin branch returns
        // before reaching it.
        try {
          // Uses the table-first factory, like ReadFrom, so the argument order differs from the
          // Copy call above.
          return DtsxEmit.Instance.BulkInsertTaskObjectData(destinationTableName.GetValue(), sourceConnection.Builder?.Build() ?? sourceConnection.Value, destinationConnection.Builder?.Build() ?? destinationConnection.Value, dataFileType.Builder?.Build() ?? dataFileType.Value, fieldTerminator.Builder?.Build() ?? fieldTerminator.Value, rowTerminator.Builder?.Build() ?? rowTerminator.Value, firstRow.Builder?.Build() ?? firstRow.Value, lastRow.Builder?.Build() ?? lastRow.Value, maximumErrors.Builder?.Build() ?? maximumErrors.Value, batchSize.Builder?.Build() ?? batchSize.Value, checkConstraints.Builder?.Build() ?? checkConstraints.Value, keepNulls.Builder?.Build() ?? keepNulls.Value, keepIdentity.Builder?.Build() ?? keepIdentity.Value, tableLock.Builder?.Build() ?? tableLock.Value, fireTriggers.Builder?.Build() ?? fireTriggers.Value, sortedData.Builder?.Build() ?? sortedData.Value, formatFile.Builder?.Build() ?? formatFile.Value, codePage.Builder?.Build() ?? codePage.Value);
        } catch (ArgumentNullException exception) {
          // Converts an ArgumentNullException from node creation into the builder's missing-member
          // exception. For example, building with no table name set is reported as a missing
          // member.
          throw GetMissingMemberException(exception);
        }
      }
    }
  }
}

#nullable restore
