/*
 * Holds a syntax-tree option node whose children are the keywords Java and Class. A public
 * constructor calls MemberValidation in its initializer argument so that either keyword being null
 * throws before anything is stored; protected constructors then assign the fields or build error
 * nodes that carry only a location or raw text. The children are exposed as slots 0 and 1. Copy
 * and Replace rebuild the node through OrasEmit. The nested Serializer writes Java then Class and
 * reads them back in that order, and the Builder copies an origin node or emits a fresh one from
 * its comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Script.Ast;
[ExcludeFromCodeCoverage]
public class OrasJavaClassOption: OrasShowErrorOptionArgument
{
    public readonly OrasKeyword Java;
    public readonly OrasKeyword Class;
    public new const string NodeName = "JavaClassOption";
    static private NodeFactory factory;
    /// <summary>
    /// Identifies this node type through the nested Serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276724018045490L;

    [ExcludeFromCodeCoverage]
    internal  OrasJavaClassOption(OrasKeyword java, OrasKeyword class_) : this((MemberValidation(java, class_) ? java : null), class_, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OrasKeyword java, OrasKeyword class_)
    {
        // Java is checked before Class, so the exception names Java when both are null.
        var nullMember = java is null ? "Java" : class_ is null ? "Class" : null;
        if (nullMember != null)
        {
            throw new System.ArgumentNullException(nullMember, $"{nameof(OrasJavaClassOption)} must not contain null members.");
        }

        return true;
    }

    [ExcludeFromCodeCoverage]
    protected OrasJavaClassOption(OrasKeyword java, OrasKeyword class_, int __filler): base(0)
    {

        Java = java;

        Class = class_;
    }

    [ExcludeFromCodeCoverage]
    internal  OrasJavaClassOption(OrasKeyword java, OrasKeyword class_, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(java, class_) ? java : null), class_)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OrasJavaClassOption(ref LocationInfo locationInfo, OrasKeyword java, OrasKeyword class_) : base(ref locationInfo, false)
    {

        Java = java;

        Class = class_;
    }

    [ExcludeFromCodeCoverage]
    protected OrasJavaClassOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node from raw text atoms, leaving Java and Class null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasJavaClassOption(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error node from a location alone, used by NodeFactory; isError is true and neither keyword
    /// is set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasJavaClassOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OrasJavaClassOption(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return OrasConstants.JavaClassOption;
        }
    }

    #region Children
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 returns Java and slot 1 returns Class; keep SlotCount equal to the number of
        // cases.
        switch (index)
        {
            case 0:
                return slot.Fill(Java);
            case 1:
                return slot.Fill(Class);
        }

        // Any other index throws.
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
    public static Factory<OrasJavaClassOption, Builder> Factory
    {
        get
        {
            // The first access creates the factory, and later accesses return the cached instance.
            return factory ?? (factory = new NodeFactory());
        }
    }

    [ExcludeFromCodeCoverage]
    public OrasJavaClassOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Builds a node from the same child references, then TrackCopy records its link to this
        // node with the optional token source.
        var copy = OrasEmit.Instance.CreateJavaClassOption(
            Java,
            Class);

        this.TrackCopy(copy, trackerTokenSource);

        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Replacement applies ctx to each child before emitting the new node.
        return OrasEmit.Instance.CreateJavaClassOption(
            ctx.Apply(Java),
            ctx.Apply(Class));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<OrasJavaClassOption, Builder>
    {
        protected override OrasJavaClassOption CreateErrorNode(ref LocationInfo location)
        {
            return new OrasJavaClassOption(ref location);
        }
        
        protected override OrasJavaClassOption CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OrasJavaClassOption(text);
        }

        public override Builder CreateBuilder(OrasJavaClassOption node)
        {
            return new Builder(node);
        }
    }
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OrasJavaClassOption>
    {
        public override long Key
        {
            get
            {
                return uniqueKey;
            }
        }
        protected override void WriteChildren(OrasJavaClassOption node, SerializerContext ctx)
        {
            // Java is written first, matching the first Read in CreateObject.
            ctx.Write(node.Java);
            ctx.Write(node.Class);
        }

        protected override OrasJavaClassOption CreateObject(SerializerContext ctx)
        {
            // Because arguments are evaluated left to right, the reads come back as Java and then
            // Class.
            return new OrasJavaClassOption((OrasKeyword)ctx.Read(), (OrasKeyword)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder: CompoundBuilder<OrasJavaClassOption>
    {
        public Builder(OrasJavaClassOption origin = null): base(origin)
        {
        }

        public override int TypeId
        {
            get
            {
                return OrasConstants.JavaClassOption;
            }
        }

        protected override OrasJavaClassOption BuildImpl()
        {
            // If the builder wraps an existing node, it returns a tracked copy of that node.
            if (Origin != null)
            {
                return Origin.Copy(CopyTrackerToken);
            }

            try
            {
                // Otherwise only the collected comments are given to OrasEmit.
                return OrasEmit.Instance.JavaClassOption(base.Comments);
            }
            catch (System.ArgumentNullException e)
            {
                // A null-member failure from emitting becomes the builder's missing-member
                // exception.
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
