/*
 * Models a grant node with four keyword children, Drop, Any, Measure and Folder, mixing SqlKeyword
 * and OraKeyword. The children are fixed once constructed. Public construction paths check for
 * nulls up front, naming the first missing child. The protected assignment constructors and the
 * error constructors skip that check, and the error constructors leave the children null. Slot
 * access, serialization and the OraEmit calls in Copy and Replace all use one child order, so that
 * order and the slot count of four must change together.
 */
#region Statements

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

#endregion

namespace Miberia.Ora.Sql.Ast;

/// <summary>
/// An ISqlGrant compound; because the fields are readonly, a changed node is always a new instance.
/// </summary>
public class OraDropMeasureFolderGrant
    : OraCompound,
        ISqlGrant
{

    #region Members

    /// <summary>
    /// Slot 0; Drop and Any are SqlKeyword while Measure and Folder are OraKeyword, and the
    /// Serializer's casts follow that split.
    /// </summary>
    public readonly SqlKeyword Drop;

    public readonly SqlKeyword Any;

    public readonly OraKeyword Measure;

    public readonly OraKeyword Folder;

    public const string NodeName = "DropMeasureFolderGrant";

    #endregion
    #region Constructors

    /// <summary>
    /// Runs MemberValidation while evaluating the chained-constructor arguments, so nothing is
    /// assigned if a child is null. The conditional can only yield drop, since the call returns
    /// true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraDropMeasureFolderGrant(SqlKeyword drop, SqlKeyword any, OraKeyword measure, OraKeyword folder)
        : this(MemberValidation(drop, any, measure, folder) ? drop : null, any, measure, folder, 0)
    {
    }

    /// <summary>
    /// Unchecked field assignment; the extra int is not read and only distinguishes this overload,
    /// which the Serializer calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraDropMeasureFolderGrant(SqlKeyword drop, SqlKeyword any, OraKeyword measure, OraKeyword folder, int __filler)
        : base(0)
    {
        Drop = drop;
        Any = any;
        Measure = measure;
        Folder = folder;
        
    }

    /// <summary>
    /// Validating overload that also records a location, passing false as the base error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraDropMeasureFolderGrant(SqlKeyword drop, SqlKeyword any, OraKeyword measure, OraKeyword folder, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(drop, any, measure, folder) ? drop : null, any, measure, folder)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraDropMeasureFolderGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, OraKeyword measure, OraKeyword folder)
        : base(ref locationInfo, false)
    {
        Drop = drop;
        Any = any;
        Measure = measure;
        Folder = folder;
        
    }

    /// <summary>
    /// The caller decides the error flag; the four children stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraDropMeasureFolderGrant(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {   }

    /// <summary>
    /// Text-based node created by NodeFactory for errors, with no children set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraDropMeasureFolderGrant(Sequence<PlainAtom> text)
        : base(text) 
    {   }

    /// <summary>
    /// Marks the node as an error at the given location by passing true to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraDropMeasureFolderGrant(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {   }

    [ExcludeFromCodeCoverage]
    protected OraDropMeasureFolderGrant(PlainAtom node)
        : base(node) 
    {    }
    #endregion

    #region Methods

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.DropMeasureFolderGrant;

    /// <summary>
    /// Index 0 to 3 maps to Drop, Any, Measure, Folder; anything else throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0 : return slot.Fill(Drop);
            case 1 : return slot.Fill(Any);
            case 2 : return slot.Fill(Measure);
            case 3 : return slot.Fill(Folder);
            default: throw new ArgumentException("Index out of bounds");
        }
    }
    /// <summary>
    /// Has to equal the number of GetSlot cases.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    /// <summary>
    /// Reports only the first null child in declaration order. Every flag after the first is ANDed
    /// with the negation of all earlier flags, so once one child is null the later checks are
    /// forced false. If all four are null, only isDropNull is true and the exception names Drop; if
    /// only measure and folder are null, it names Measure.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(SqlKeyword drop, SqlKeyword any, OraKeyword measure, OraKeyword folder)
    {
        var isDropNull = drop == null;
        string memberName = isDropNull ? "Drop" : null;
        var isAnyNull = !isDropNull & any == null;
        memberName = isAnyNull ? "Any" : memberName;
        var isMeasureNull = !(isDropNull | isAnyNull) & measure == null;
        memberName = isMeasureNull ? "Measure" : memberName;
        var isFolderNull = !(isDropNull | isAnyNull | isMeasureNull) & folder == null;
        memberName = isFolderNull ? "Folder" : memberName;
        
        if (memberName != null) 
        { 
            throw new ArgumentNullException(memberName, "OraDropMeasureFolderGrant must not contain null members.");
        }
        return true;
    }
    #endregion

    #region Factory

    /// <summary>
    /// Backing field for Factory, set on the first read and reused afterwards.
    /// </summary>
    private static Factory<OraDropMeasureFolderGrant, Builder> factory;

    [ExcludeFromCodeCoverage]
    public static Factory<OraDropMeasureFolderGrant, Builder> Factory =>
        factory ?? (factory = new NodeFactory());

    /// <summary>
    /// OraEmit builds a new node from the current children, and TrackCopy links it to the original;
    /// trackerTokenSource may be null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropMeasureFolderGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = OraEmit.Instance.CreateDropMeasureFolderGrant(Drop, Any, Measure, Folder);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Applies ctx to each child in slot order and emits a new node from the replaced children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        OraEmit.Instance.CreateDropMeasureFolderGrant(ctx.Apply(Drop), ctx.Apply(Any), ctx.Apply(Measure), ctx.Apply(Folder))    ;

    /// <summary>
    /// Builds error nodes from a location or text, and builders seeded with a node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraDropMeasureFolderGrant, Builder>
    {
        protected override OraDropMeasureFolderGrant CreateErrorNode(ref LocationInfo location) =>
            new OraDropMeasureFolderGrant(ref location)   ;

        protected override OraDropMeasureFolderGrant CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraDropMeasureFolderGrant(text); 
        }

        public override Builder CreateBuilder(OraDropMeasureFolderGrant node) => new Builder(node);
    }

    /// <summary>
    /// Exported for MEF as an ISerializerDelegate. CreateObject reads the four values in write
    /// order and casts them to SqlKeyword, SqlKeyword, OraKeyword and OraKeyword, so a stream
    /// written in a different order fails with InvalidCastException on a non-null value of the
    /// wrong type. It uses the unvalidated constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraDropMeasureFolderGrant>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(OraDropMeasureFolderGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Drop);
            ctx.Write(node.Any);
            ctx.Write(node.Measure);
            ctx.Write(node.Folder);
        }
        
        protected override OraDropMeasureFolderGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
            new OraDropMeasureFolderGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0)
            ;
    }
    /// <summary>
    /// Returned as the serializer Key; each class here has its own value.
    /// </summary>
    private const long uniqueKey = 639276723779536386L;

    [ExcludeFromCodeCoverage]
    public class Builder:CompoundBuilder<OraDropMeasureFolderGrant>
    {
        public Builder(OraDropMeasureFolderGrant origin = null)
            : base(origin)
        {   }

        public override int TypeId => OraConstants.DropMeasureFolderGrant;

        /// <summary>
        /// Returns a tracked copy when an Origin exists. Otherwise it emits from Comments,
        /// converting ArgumentNullException through GetMissingMemberException.
        /// </summary>
        protected override OraDropMeasureFolderGrant BuildImpl() 
        {
            if (Origin != null)
            {
                return Origin.Copy(CopyTrackerToken);
            }
            
            try { 
                return OraEmit.Instance.DropMeasureFolderGrant(Comments);
            }
            catch (System.ArgumentNullException arg)
            { throw GetMissingMemberException(arg); }
        }
    }
    #endregion
}
