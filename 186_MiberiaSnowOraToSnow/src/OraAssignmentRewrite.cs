/*
 * Classifies the left-hand side of an Oracle PL assignment as one of several collection-write
 * shapes and records the collection name, field names and key needed to emit it as a collection
 * statement. TryClassify tries an associative element access first, then a one-argument dense
 * element, then a dense object attribute path, and finally a record field of an element, checking
 * associative before dense, and returns false once no shape fits. On most successful paths it also
 * hands back the call expression that the caller must keep out of normal rendering. A nested
 * serializer writes and reads all eight settable properties in one fixed order. A two-column
 * positional record sits alongside.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Carries the classification of an Oracle PL assignment target
    /// (<see cref="OraPlAssignmentStatement"/>) that the emitter translates into a collection statement.
    /// </summary>
    public sealed class OraAssignmentRewrite
    {
        /// <summary>Which rewrite applies to the statement.</summary>
        public OraAssignmentRewriteKind Kind { get; set; }

        /// <summary>Name of the collection variable being written.</summary>
        public string CollectionName { get; set; } = string.Empty;

        /// <summary>Path-segment field name for nested index-by-record element maps.</summary>
        public string RecordFieldName { get; set; } = string.Empty;

        /// <summary>
        /// Record field or attribute name when the assignment target is a field of the value stored in a
        /// collection element.
        /// </summary>
        public string ElementRecordFieldName { get; set; } = string.Empty;

        /// <summary>
        /// Nested record field when the dense object scalar attribute traverses one object level,
        /// e.g. <c>emp_array(1).location.x := ...</c>.
        /// </summary>
        public string ElementNestedFieldName { get; set; } = string.Empty;

        /// <inheritdoc cref="AssociativeObjectKey.LiteralText"/>
        public string KeyLiteral { get; set; } = string.Empty;

        /// <inheritdoc cref="AssociativeObjectKey.IntegerIndexKind"/>
        public AssociativeIntegerIndexKind IntegerIndexKind { get; set; }

        /// <summary>Name of the bind variable or identifier used as the key.</summary>
        public string KeyBindName { get; set; } = string.Empty;

        /// <summary>
        /// Covers the three key-addressed kinds, including IndexByRecordField, so a field write on
        /// an associative element counts as an associative write and not as a dense one.
        /// </summary>
        public bool IsAssociativeWrite =>
            (Kind is OraAssignmentRewriteKind.IndexByScalar or OraAssignmentRewriteKind.IndexByRecordField
                or OraAssignmentRewriteKind.NestedRecordMap);

        /// <summary>
        /// The four dense kinds are exactly the complement of the three associative kinds, so each
        /// classified rewrite makes exactly one of the two flags true.
        /// </summary>
        public bool IsDenseWrite =>
            Kind is OraAssignmentRewriteKind.DenseElement
                or OraAssignmentRewriteKind.DenseRecordField
                or OraAssignmentRewriteKind.DenseObjectAttribute
                or OraAssignmentRewriteKind.DenseObjectNestedAttribute;

        public bool IsDenseRecordFieldWrite =>
            Kind == OraAssignmentRewriteKind.DenseRecordField;

        /// <summary>
        /// Covers both the direct and the one-level nested attribute kinds, so a rewrite with
        /// IsDenseObjectNestedAttributeWrite set also has this flag set.
        /// </summary>
        public bool IsDenseObjectAttributeWrite =>
            Kind is OraAssignmentRewriteKind.DenseObjectAttribute or OraAssignmentRewriteKind.DenseObjectNestedAttribute;

        public bool IsDenseObjectNestedAttributeWrite =>
            Kind == OraAssignmentRewriteKind.DenseObjectNestedAttribute;

        /// <summary>
        /// True for DenseRecordField, DenseObjectAttribute and DenseObjectNestedAttribute. It is
        /// false for IndexByRecordField, even though that kind also fills ElementRecordFieldName.
        /// </summary>
        public bool IsElementFieldWrite =>
            IsDenseRecordFieldWrite || IsDenseObjectAttributeWrite;

        /// <summary>
        /// FillKey sets either KeyLiteral or KeyBindName, never both. For a non-literal key that is
        /// neither a host parameter nor a single name, both flags stay false. Dense kinds never set
        /// a key.
        /// </summary>
        public bool HasLiteralKey => !string.IsNullOrEmpty(KeyLiteral);
        public bool HasBindKey => !string.IsNullOrEmpty(KeyBindName);

        /// <summary>
        /// Attempts to classify an Oracle PL assignment whose target is an element, or a field of an element,
        /// of an associative or dense collection. Returns <c>false</c> for ordinary scalar/record writes.
        /// </summary>
        /// <remarks>
        /// On a successful classification <paramref name="writeLhsAccess"/> may be set to the PL access on the
        /// assignment's left-hand side that must be suppressed during normal rendering — the caller emits the
        /// rewritten target itself instead.
        /// </remarks>
        public static bool TryClassify(
            OraPlAssignmentStatement node,
            IAnsiSymbolResolver symbolResolver,
            out OraAssignmentRewrite rewrite,
            out SqlFunctionExpr? writeLhsAccess)
        {
            // Created before any test so the out value is never null. Every false path returns
            // before a property is set, so a failed classification leaves all properties at their
            // defaults.
            rewrite = new OraAssignmentRewrite();
            writeLhsAccess = null;

            // Only expression targets with a non-null Expr are considered; any other target kind
            // is an ordinary write.
            if (node.AssigmentTarget is not OraPlExpressionTarget { Expr: { } targetExpr })
            {
                return false;
            }

            if (targetExpr is SqlFunctionExpr elementAccess)
            {
                // An empty field name means the element itself is assigned (IndexByScalar). A
                // non-empty name means the write goes through one record field inside the keyed
                // element (NestedRecordMap), and that name is kept as the path segment.
                if (OraCollectionHelper.TryGetAssociativeElementAccess(
                        elementAccess,
                        symbolResolver,
                        out var collName,
                        out var key,
                        out var recordFieldName))
                {
                    rewrite.CollectionName = collName;
                    FillKey(rewrite, key);

                    if (string.IsNullOrEmpty(recordFieldName))
                    {
                        rewrite.Kind = OraAssignmentRewriteKind.IndexByScalar;
                    }
                    else
                    {
                        rewrite.Kind = OraAssignmentRewriteKind.NestedRecordMap;
                        rewrite.RecordFieldName = recordFieldName!;
                    }

                    // The whole element access is what the caller stops rendering, because the
                    // rewritten statement replaces the full target.
                    writeLhsAccess = elementAccess;
                    return true;
                }

                // A dense element write needs exactly one index argument and a VARRAY or
                // NESTEDTABLE variable. Unlike the other true paths, writeLhsAccess is left null
                // here.
                if (elementAccess.ArgumentList.Arguments.Count == 1
                    && OraCollectionHelper.TryGetCollectionVariableCategory(
                        elementAccess.Name,
                        symbolResolver,
                        out var denseCollectionName,
                        out var denseCategory)
                    && denseCategory is OraCustomTypeUsageTransformationUtils.CustomTypeCategory.VARRAY
                        or OraCustomTypeUsageTransformationUtils.CustomTypeCategory.NESTEDTABLE)
                {
                    rewrite.Kind = OraAssignmentRewriteKind.DenseElement;
                    rewrite.CollectionName = denseCollectionName;
                    return true;
                }
            }

            // Dense object attribute update: scalar (obj_array(1).x := ...) or one nested
            // level (obj_array(1).loc.x := ...).
            if (TryClassifyDenseObjectAttribute(
                    targetExpr,
                    symbolResolver,
                    rewrite,
                    out var denseAttributeLhs))
            {
                writeLhsAccess = denseAttributeLhs;
                return true;
            }

            // Field of the record stored in a collection element: coll(i).field := ...
            if (!OraCollectionHelper.TryGetElementRecordFieldOwner(
                    targetExpr,
                    out var ownerCall,
                    out var fieldName) || ownerCall is null)
            {
                return false;
            }

            // The owner must be a plain associative element, so its own field-name result must be
            // null. A result with a field name already describes a nested map path and falls
            // through to the dense checks.
            if (OraCollectionHelper.TryGetAssociativeElementAccess(
                    ownerCall,
                    symbolResolver,
                    out var associativeCollectionName,
                    out var associativeKey,
                    out var associativeRecordFieldName)
                && associativeRecordFieldName is null)
            {
                rewrite.Kind = OraAssignmentRewriteKind.IndexByRecordField;
                rewrite.CollectionName = associativeCollectionName;
                rewrite.ElementRecordFieldName = fieldName!;
                FillKey(rewrite, associativeKey);

                // For field writes, the suppressed access is the owning element call, not the
                // whole field expression.
                writeLhsAccess = ownerCall;
                return true;
            }

            // Each condition must hold, in order: one index argument, a VARRAY or NESTEDTABLE
            // variable, known record field names for its element type, and a field whose
            // RecordObjectKeyLiteral form equals the selected field name under case-sensitive
            // ordinal comparison. The first failure returns false and leaves rewrite untouched.
            if (ownerCall.ArgumentList.Arguments.Count != 1
                || !OraCollectionHelper.TryGetCollectionVariableCategory(
                    ownerCall.Name,
                    symbolResolver,
                    out var denseCollectionName2,
                    out var denseCategory2)
                || denseCategory2 is not (
                    OraCustomTypeUsageTransformationUtils.CustomTypeCategory.VARRAY
                    or OraCustomTypeUsageTransformationUtils.CustomTypeCategory.NESTEDTABLE)
                || !OraCollectionHelper.TryGetRecordCollectionFieldNames(
                    symbolResolver,
                    denseCollectionName2,
                    out var elementFieldNames)
                || !System.Linq.Enumerable.Any(
                    elementFieldNames,
                    name => OraCollectionHelper.RecordObjectKeyLiteral(name).Equals(
                        fieldName,
                        StringComparison.Ordinal)))
            {
                return false;
            }

            rewrite.Kind = OraAssignmentRewriteKind.DenseRecordField;
            rewrite.CollectionName = denseCollectionName2;
            rewrite.ElementRecordFieldName = fieldName!;

            writeLhsAccess = ownerCall;
            return true;
        }

        /// <summary>
        /// The shape list holds attribute names from the element outward. For example,
        /// emp_array(1).location.x gives two entries: location becomes ElementRecordFieldName and x
        /// becomes ElementNestedFieldName. A single entry is a direct attribute, and more than two
        /// entries are rejected before rewrite is touched.
        /// </summary>
        private static bool TryClassifyDenseObjectAttribute(
            SqlExpr? targetExpr,
            IAnsiSymbolResolver symbolResolver,
            OraAssignmentRewrite rewrite,
            out SqlFunctionExpr? writeLhsAccess)
        {
            writeLhsAccess = null;
            if (!OraObjectElementAccessResolver.TryGetStructuredElementAttributeShape(
                    targetExpr,
                    symbolResolver,
                    out var objectAccess,
                    out var collectionName,
                    out var shape)
                || shape.Count > 2)
            {
                return false;
            }

            rewrite.CollectionName = collectionName!;
            rewrite.ElementRecordFieldName = shape[0];
            if (shape.Count == 1)
            {
                rewrite.Kind = OraAssignmentRewriteKind.DenseObjectAttribute;
            }
            else
            {
                rewrite.Kind = OraAssignmentRewriteKind.DenseObjectNestedAttribute;
                rewrite.ElementNestedFieldName = shape[1];
            }

            writeLhsAccess = objectAccess;
            return true;
        }

        /// <summary>
        /// Literal keys keep only their text, and IntegerIndexKind stays at its default. Other keys
        /// copy the index kind and take a bind name from a host parameter or a single name; any
        /// other key expression leaves KeyBindName empty.
        /// </summary>
        private static void FillKey(OraAssignmentRewrite rewrite, AssociativeObjectKey key)
        {
            if (key.IsLiteral)
            {
                rewrite.KeyLiteral = key.LiteralText!;
            }
            else
            {
                rewrite.IntegerIndexKind = key.IntegerIndexKind;
                if (key.KeyExpression is SqlHostParameterName hostParameter)
                {
                    // TrimStart removes every leading colon, so a host parameter rendered as :idx
                    // is stored as idx.
                    rewrite.KeyBindName = hostParameter.GetName(NameFormat.All).TrimStart(':');
                }
                else if (key.KeyExpression is SqlSingleNameExpr singleNameExpr)
                {
                    rewrite.KeyBindName = singleNameExpr.GetName(NameFormat.All);
                }
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can pick it
        /// up without being referenced directly.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        private class OraAssignmentRewriteSerializer : SerializerDelegate<OraAssignmentRewrite>
        {
            public override long Key => 639512233445567002L;

            protected override OraAssignmentRewrite CreateObject(SerializerContext ctx)
                => new OraAssignmentRewrite();

            /// <summary>
            /// The write order here must match the read order in Deserialize field by field. Both
            /// enums are stored as their integer values, so renumbering enum members changes how
            /// previously written data is read back.
            /// </summary>
            protected override void Serialize(OraAssignmentRewrite node, SerializerContext ctx)
            {
                ctx.Write((int)node.Kind);
                ctx.Write(node.CollectionName);
                ctx.Write(node.RecordFieldName);
                ctx.Write(node.ElementRecordFieldName);
                ctx.Write(node.ElementNestedFieldName);
                ctx.Write(node.KeyLiteral);
                ctx.Write(node.KeyBindName);
                ctx.Write((int)node.IntegerIndexKind);
            }

            protected override void Deserialize(OraAssignmentRewrite node, SerializerContext ctx)
            {
                // Each value is read back in the same order as it was written. The double cast
                // unboxes the stored int before converting it to the enum.
                node.Kind = (OraAssignmentRewriteKind)(int)ctx.Read();
                node.CollectionName = (string)ctx.Read();
                node.RecordFieldName = (string)ctx.Read();
                node.ElementRecordFieldName = (string)ctx.Read();
                node.ElementNestedFieldName = (string)ctx.Read();
                node.KeyLiteral = (string)ctx.Read();
                node.KeyBindName = (string)ctx.Read();
                node.IntegerIndexKind = (AssociativeIntegerIndexKind)(int)ctx.Read();
            }
        }
    }

    /// <summary>
    /// A positional record holding two column-name strings, with value equality and no behaviour of
    /// its own.
    /// </summary>
    public sealed record OraConnectByNoCycleInfo(string PriorColumn, string ChildColumn);
}
