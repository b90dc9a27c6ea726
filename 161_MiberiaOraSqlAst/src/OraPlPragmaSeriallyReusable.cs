using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
[Category("Statement"), GrammarElement("SERIALLY_REUSABLE PRAGMA")]
public class OraPlPragmaSeriallyReusable : OraPlPragma
{
    /// <summary>
    /// Hides the base class constant so this node type reports its own name.
    /// </summary>
    public new const string NodeName = "PlPragmaSeriallyReusable";

    // Children nodes
    public readonly OraKeyword Serially_Reusable;


    [ExcludeFromCodeCoverage]
    internal OraPlPragmaSeriallyReusable(
        OraKeyword pragma,
        OraKeyword serially_Reusable
        )
        : this (
                MemberValidation(
                    pragma, serially_Reusable)
                    ? pragma
                    : null,
                serially_Reusable,
            0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(
        OraKeyword pragma,
        OraKeyword serially_Reusable)
    {
        var invalidMemberName =
            (pragma == null) ? nameof (Pragma) :
            (serially_Reusable == null) ? nameof (Serially_Reusable) :

            null;
        
        if (invalidMemberName != null)
        {
            throw new ArgumentNullException(
                invalidMemberName, "OraPlPragmaSeriallyReusable must not contain null members.");
        }
    
        return true;
    }

    /// <summary>
    /// Stores the keyword without null checks. __filler only separates this overload from the
    /// validating one, and the serializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlPragmaSeriallyReusable(
        OraKeyword pragma,
        OraKeyword serially_Reusable,
        int __filler)
        : base(pragma, 0)
    {
        this.Serially_Reusable = serially_Reusable;

    }
    
    /// <summary>
    /// Validating variant that also keeps source location info. It forwards to the unchecked
    /// overload that takes locationInfo first.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlPragmaSeriallyReusable(
        OraKeyword pragma,
        OraKeyword serially_Reusable,
        ref LocationInfo locationInfo) : this(
                    ref locationInfo,
                    MemberValidation(
                        pragma, serially_Reusable)
                        ? pragma
                        : null,
                    serially_Reusable
                )
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraPlPragmaSeriallyReusable(
        ref LocationInfo locationInfo,
        OraKeyword pragma,
        OraKeyword serially_Reusable) : base(ref locationInfo, pragma)
    {
        this.Serially_Reusable = serially_Reusable;
    }

    /// <summary>
    /// Error-node constructors leave Serially_Reusable null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlPragmaSeriallyReusable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}

    [ExcludeFromCodeCoverage]
    protected internal OraPlPragmaSeriallyReusable(Sequence<PlainAtom> text) : base(text){}

    /// <summary>
    /// A location-only node is always an error node, because true is passed as isError.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlPragmaSeriallyReusable(ref LocationInfo locationInfo) : base(ref locationInfo, true){}

    [ExcludeFromCodeCoverage]
    protected OraPlPragmaSeriallyReusable(PlainAtom node) : base(node){}


    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.PlPragmaSeriallyReusable;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
        case 0: return slot.Fill(Pragma);
        case 1: return slot.Fill(Serially_Reusable);
        default:
            throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    /// <summary>
    /// Created on first access to Factory and reused afterwards.
    /// </summary>
    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static new Factory<OraPlPragmaSeriallyReusable, Builder> Factory => 
        factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlPragmaSeriallyReusable, Builder>
    {
        protected override OraPlPragmaSeriallyReusable CreateErrorNode(ref LocationInfo location)
        {
            return new OraPlPragmaSeriallyReusable(ref location);
        }

        protected override OraPlPragmaSeriallyReusable CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraPlPragmaSeriallyReusable(text);
        }

        public override Builder CreateBuilder(OraPlPragmaSeriallyReusable node)
        {
            return new Builder(node);
        }
    }

    
    //*********************************************************************
    // Serialization
    //*********************************************************************

    const long uniqueKey = 639276723780635532L;

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must use the
    /// same child order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraPlPragmaSeriallyReusable>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(OraPlPragmaSeriallyReusable node, SerializerContext ctx)
        {
            ctx.Write(node.Pragma);
            ctx.Write(node.Serially_Reusable);
        }

        /// <summary>
        /// Rebuilds through the __filler constructor, so deserialized keywords skip the null
        /// validation.
        /// </summary>
        protected override OraPlPragmaSeriallyReusable CreateObject(SerializerContext ctx)
        {
            return new OraPlPragmaSeriallyReusable(
                (OraKeyword)ctx.Read(),
                (OraKeyword)ctx.Read(), 0);
        }
    }
    
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<OraPlPragmaSeriallyReusable>
    {
        public Builder(OraPlPragmaSeriallyReusable origin = null) : base(origin)
        {
        }
    
        public override int TypeId
        {
            get
            { return OraConstants.PlPragmaSeriallyReusable; }
        }
    
        
    
        /// <summary>
        /// Nothing is editable, so an origin is simply copied. Without one, OraEmit supplies the
        /// keywords and the builder adds only its comments.
        /// </summary>
        protected override OraPlPragmaSeriallyReusable BuildImpl()
        {
            if (Origin != null)
                return Origin.Copy(
                    
                CopyTrackerToken);
            try
            {
                var md = OraEmit.Instance;
                return md.PlPragmaSeriallyReusable(Comments);
            }
            catch (ArgumentNullException ex)
            {
                // Turns a null-argument failure from OraEmit into the builder's missing-member
                // exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
    
    
    [ExcludeFromCodeCoverage]
    protected override OraPlPragma CopyPlPragma (ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(trackerTokenSource);
    }
    
    /// <summary>
    /// Reuses both keywords as they are in a new instance, then registers that instance with the
    /// tracker source, which may be null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlPragmaSeriallyReusable Copy(
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var instance = OraEmit.Instance.CreatePlPragmaSeriallyReusable(
            Pragma,
            Serially_Reusable);
        TrackCopy(instance, trackerTokenSource);
        return instance;
    }
    
    /// <summary>
    /// Builds a new node from both keywords after the replacer context has applied to them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return OraEmit.Instance.CreatePlPragmaSeriallyReusable(
            ctx.Apply(Pragma),
            ctx.Apply(Serially_Reusable));
    }
}

}
