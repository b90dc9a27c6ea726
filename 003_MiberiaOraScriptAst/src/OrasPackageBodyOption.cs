/*
 * Represents a syntax-tree option node with a required Package keyword and an optional Body
 * keyword wrapped in an Option. Only Package is null-checked, inside the initializer argument of
 * the public constructors, before a protected constructor stores both fields. Copy takes a
 * three-state flag that keeps, adds or removes Body, and the Builder carries that flag from
 * construction through to Copy or OrasEmit. The nested Serializer writes Package and then Body and
 * reads them back in that order, so Body can be absent in stored data.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Script.Ast;
[ExcludeFromCodeCoverage]
public class OrasPackageBodyOption: OrasShowErrorOptionArgument
{
    public readonly OrasKeyword Package;
    /// <summary>
    /// An empty Option here means the node carries no body keyword.
    /// </summary>
    public readonly Option<OrasKeyword> Body;
    public new const string NodeName = "PackageBodyOption";
    static private NodeFactory factory;
    private const long uniqueKey = 639276724018046976L;

    [ExcludeFromCodeCoverage]
    internal  OrasPackageBodyOption(OrasKeyword package, Option<OrasKeyword> body) : this((MemberValidation(package) ? package : null), body, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OrasKeyword package)
    {
        // Package is the only member that can trigger this exception.
        var nullMember = package is null ? "Package" : null;
        if (nullMember != null)
        {
            throw new System.ArgumentNullException(nullMember, $"{nameof(OrasPackageBodyOption)} must not contain null members.");
        }

        return true;
    }

    [ExcludeFromCodeCoverage]
    protected OrasPackageBodyOption(OrasKeyword package, Option<OrasKeyword> body, int __filler): base(0)
    {

        Package = package;

        Body = body;
    }

    [ExcludeFromCodeCoverage]
    internal  OrasPackageBodyOption(OrasKeyword package, Option<OrasKeyword> body, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(package) ? package : null), body)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OrasPackageBodyOption(ref LocationInfo locationInfo, OrasKeyword package, Option<OrasKeyword> body) : base(ref locationInfo, false)
    {

        Package = package;

        Body = body;
    }

    [ExcludeFromCodeCoverage]
    protected OrasPackageBodyOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OrasPackageBodyOption(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Location-only error node; Package is left null and Body keeps its default value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasPackageBodyOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OrasPackageBodyOption(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return OrasConstants.PackageBodyOption;
        }
    }

    #region Children
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill(Package);
            case 1:
                // Slot 1 goes through Body.Fill instead of slot.Fill, because the child is wrapped
                // in an Option.
                return Body.Fill(ref slot);
        }

        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 2;
        }
    }
    #endregion


    [ExcludeFromCodeCoverage]
    public static Factory<OrasPackageBodyOption, Builder> Factory
    {
        get
        {
            // The factory is built once on first access and then reused.
            return factory ?? (factory = new NodeFactory());
        }
    }

    [ExcludeFromCodeCoverage]
    public OrasPackageBodyOption Copy(bool? body = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = OrasEmit.Instance.CreatePackageBodyOption(
            Package,
            body == null ? Body : body == true ? (OrasKeyword)Keyword.Body : Option.Empty);

        this.TrackCopy(copy, trackerTokenSource);

        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // ctx.Apply is called on both the keyword and the Option before the replacement is
        // emitted.
        return OrasEmit.Instance.CreatePackageBodyOption(
            ctx.Apply(Package),
            ctx.Apply(Body));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<OrasPackageBodyOption, Builder>
    {
        protected override OrasPackageBodyOption CreateErrorNode(ref LocationInfo location)
        {
            return new OrasPackageBodyOption(ref location);
        }
        
        protected override OrasPackageBodyOption CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OrasPackageBodyOption(text);
        }

        public override Builder CreateBuilder(OrasPackageBodyOption node)
        {
            return new Builder(node);
        }
    }
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OrasPackageBodyOption>
    {
        public override long Key
        {
            get
            {
                return uniqueKey;
            }
        }
        protected override void WriteChildren(OrasPackageBodyOption node, SerializerContext ctx)
        {
            ctx.Write(node.Package);
            // Body is written through the Option's own Serialize, which pairs with
            // Option<OrasKeyword>.Read in CreateObject.
            node.Body.Serialize(ctx);
        }

        protected override OrasPackageBodyOption CreateObject(SerializerContext ctx)
        {
            // Left-to-right evaluation means Package is read before the Body option.
            return new OrasPackageBodyOption((OrasKeyword)ctx.Read(), Option<OrasKeyword>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder: CompoundBuilder<OrasPackageBodyOption>
    {
        /// <summary>
        /// Three-state flag: null keeps the origin's Body, true adds the keyword and false removes
        /// it.
        /// </summary>
        private bool? body;
        public Builder(OrasPackageBodyOption origin = null): base(origin)
        {
            if (origin != null)
            {
                // Only an origin that has a Body sets the flag, always to true; without one the
                // flag stays null, and Copy then keeps the empty Body.
                if (origin.Body.HasValue)
                {
                    this.body = origin.Body.HasValue;
                }
            }
        }

        public override int TypeId
        {
            get
            {
                return OrasConstants.PackageBodyOption;
            }
        }

        public bool? Body
        {
            get => body;
            set
            {
                body = value;
                // SetModified runs on every assignment, even when the value does not change.
                SetModified();
            }
        }

        protected override OrasPackageBodyOption BuildImpl()
        {
            if (Origin != null)
            {
                // With an origin, Package is kept and only Body follows the flag.
                return Origin.Copy(body, CopyTrackerToken);
            }

            try
            {
                // Without an origin, the flag is passed to OrasEmit as is, whether it is null,
                // true or false, together with the comments.
                return OrasEmit.Instance.PackageBodyOption(body, base.Comments);
            }
            catch (System.ArgumentNullException e)
            {
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
