/*
 * Records how one package type can be hoisted: a hoist kind, the attribute names with their
 * encoded domain strings, an encoded element domain and an element record type name. Domains stay
 * as strings and are decoded into OraPackageTypeDomain only when a lookup asks for them. The
 * nested serializer writes and reads these fields in one fixed order.
 */
using Zenletia.Common.Serialization;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

public sealed class OraPackageTypeHoistFacts
{
    public OraPackageTypeHoistKind Kind { get; set; }

    public bool IsHoistable => Kind != OraPackageTypeHoistKind.None;

    public bool HasSchemaType => Kind is OraPackageTypeHoistKind.ScalarArray
        or OraPackageTypeHoistKind.ObjectArray
        or OraPackageTypeHoistKind.ScalarSubtype;

    /// <summary>
    /// Parallel to AttributeDomains: the domain for AttributeNames[i] is AttributeDomains[i].
    /// </summary>
    public List<string> AttributeNames { get; set; } = new List<string>();

    public List<string> AttributeDomains { get; set; } = new List<string>();

    public string ElementDomain { get; set; } = string.Empty;

    public string ElementRecordTypeName { get; set; } = string.Empty;

    public bool TryGetAttributeDomain(string attributeName, out OraPackageTypeDomain domain)
    {
        // Preset to an Unsupported domain so callers get a defined value on every false return
        // that happens before decoding.
        domain = new OraPackageTypeDomain(OraPackageTypeDomainKind.Unsupported, 0, false);
        if (string.IsNullOrEmpty(attributeName))
        {
            return false;
        }

        // Stops at the shorter list, so unequal lengths never throw; names past that point are
        // never found. Names are compared after quotes are removed and text is uppercased, so
        // emp_id matches "EMP_ID". The first match wins.
        for (int index = 0; index < AttributeNames.Count && index < AttributeDomains.Count; index++)
        {
            if (OraPackageTypeIdentifier.Same(AttributeNames[index], attributeName))
            {
                // A name that matches but does not decode returns false at once; later entries
                // with the same name are not tried.
                return OraPackageTypeDomain.TryDecode(AttributeDomains[index], out domain);
            }
        }

        return false;
    }

    public bool TryGetElementDomain(out OraPackageTypeDomain domain)
    {
        return OraPackageTypeDomain.TryDecode(ElementDomain, out domain);
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    private class OraPackageTypeHoistFactsSerializer : SerializerDelegate<OraPackageTypeHoistFacts>
    {
        public override long Key => 639612025900000031L;

        protected override OraPackageTypeHoistFacts CreateObject(SerializerContext ctx)
        {
            return new OraPackageTypeHoistFacts();
        }

        protected override void Serialize(OraPackageTypeHoistFacts node, SerializerContext ctx)
        {
            // Deserialize reads the fields in exactly this order, so any change here must be
            // mirrored there.
            ctx.Write((int)node.Kind);
            ctx.Write(node.AttributeNames, (item, ctx2) => ctx2.Writer.Write(item));
            ctx.Write(node.AttributeDomains, (item, ctx2) => ctx2.Writer.Write(item));
            ctx.Write(node.ElementDomain);
            ctx.Write(node.ElementRecordTypeName);
        }

        protected override void Deserialize(OraPackageTypeHoistFacts node, SerializerContext ctx)
        {
            // Kind was written as an int, so the boxed value is unboxed to int before the cast to
            // the enum.
            node.Kind = (OraPackageTypeHoistKind)(int)ctx.Read();
            // A null collection read back becomes an empty list, which keeps the lists non-null.
            node.AttributeNames = ctx.ReadCollection(
                count => new List<string>(),
                (i, set, ctx2) => set.Add(ctx2.Reader.ReadString())) ?? new List<string>();
            node.AttributeDomains = ctx.ReadCollection(
                count => new List<string>(),
                (i, set, ctx2) => set.Add(ctx2.Reader.ReadString())) ?? new List<string>();
            node.ElementDomain = (string)ctx.Read();
            node.ElementRecordTypeName = (string)ctx.Read();
        }
    }
}
