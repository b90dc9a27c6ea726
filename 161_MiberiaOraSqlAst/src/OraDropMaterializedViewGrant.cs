/*
 * Represents a grant node made of four SqlKeyword children, Drop, Any, Materialized and View,
 * which are fixed at construction. The validating internal constructors reject a null child,
 * naming the first one found, and then delegate to protected constructors that only assign fields.
 * The error constructors record a location or raw text and leave all four children null. The same
 * child order is used by GetSlot, by the Serializer's write and read, and by Copy and Replace when
 * they call OraEmit, so reordering any one of them breaks the others.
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
/// Implements ISqlGrant over OraCompound; as every child is readonly, edits go through Replace or
/// the Builder.
/// </summary>
public class OraDropMaterializedViewGrant
    : OraCompound,
        ISqlGrant
{

    #region Members

    /// <summary>
    /// Slot 0 of 4; each child is null only on error nodes.
    /// </summary>
    public readonly SqlKeyword Drop;

    public readonly SqlKeyword Any;

    public readonly SqlKeyword Materialized;

    public readonly SqlKeyword View;

    public const string NodeName = "DropMaterializedViewGrant";

    #endregion
    #region Constructors

    /// <summary>
    /// The validation call sits in the constructor-chain argument so it finishes before any field
    /// is set. Because it returns true or throws, drop is always passed through and the null branch
    /// of the conditional is never taken.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraDropMaterializedViewGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword materialized, SqlKeyword view)
        : this(MemberValidation(drop, any, materialized, view) ? drop : null, any, materialized, view, 0)
    {
    }

    /// <summary>
    /// Plain field assignment without checks; the unused int only separates this overload from the
    /// validating one. Deserialization goes through here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraDropMaterializedViewGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword materialized, SqlKeyword view, int __filler)
        : base(0)
    {
        Drop = drop;
        Any = any;
        Materialized = materialized;
        View = view;
        
    }

    /// <summary>
    /// Validates like the location-less overload, then gives the location to the base with the
    /// error flag false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraDropMaterializedViewGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword materialized, SqlKeyword view, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(drop, any, materialized, view) ? drop : null, any, materialized, view)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraDropMaterializedViewGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, SqlKeyword materialized, SqlKeyword view)
        : base(ref locationInfo, false)
    {
        Drop = drop;
        Any = any;
        Materialized = materialized;
        View = view;
        
    }

    /// <summary>
    /// A subclass chooses the error flag; children remain null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraDropMaterializedViewGrant(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {   }

    /// <summary>
    /// Raw-text node used by NodeFactory for errors; no children are assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraDropMaterializedViewGrant(Sequence<PlainAtom> text)
        : base(text) 
    {   }

    /// <summary>
    /// Error node at a location: the base gets true as the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraDropMaterializedViewGrant(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {   }

    [ExcludeFromCodeCoverage]
    protected OraDropMaterializedViewGrant(PlainAtom node)
        : base(node) 
    {    }
    #endregion

    #region Methods

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.DropMaterializedViewGrant;

    /// <summary>
    /// Slots 0 to 3 follow field order; any other index throws ArgumentException. The result is
    /// whatever slot.Fill returns.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0 : return slot.Fill(Drop);
            case 1 : return slot.Fill(Any);
            case 2 : return slot.Fill(Materialized);
            case 3 : return slot.Fill(View);
            default: throw new ArgumentException("Index out of bounds");
        }
    }
    /// <summary>
    /// Kept equal to the case count in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    /// <summary>
    /// Each flag is true only if its child is null and every earlier child is not, so at most one
    /// flag is set and memberName names the first null child. For drop and any set but materialized
    /// and view null, isMaterializedNull = !(false | false) &amp; true = true and isViewNull =
    /// !(false | false | true) &amp; true = false, so Materialized is reported.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(SqlKeyword drop, SqlKeyword any, SqlKeyword materialized, SqlKeyword view)
    {
        var isDropNull = drop == null;
        string memberName = isDropNull ? "Drop" : null;
        var isAnyNull = !isDropNull & any == null;
        memberName = isAnyNull ? "Any" : memberName;
        var isMaterializedNull = !(isDropNull | isAnyNull) & materialized == null;
        memberName = isMaterializedNull ? "Materialized" : memberName;
        var isViewNull = !(isDropNull | isAnyNull | isMaterializedNull) & view == null;
        memberName = isViewNull ? "View" : memberName;
        
        if (memberName != null) 
        { 
            throw new ArgumentNullException(memberName, "OraDropMaterializedViewGrant must not contain null members.");
        }
        return true;
    }
    #endregion

    #region Factory

    /// <summary>
    /// Lazily created NodeFactory, reused after the first read of Factory.
    /// </summary>
    private static Factory<OraDropMaterializedViewGrant, Builder> factory;

    [ExcludeFromCodeCoverage]
    public static Factory<OraDropMaterializedViewGrant, Builder> Factory =>
        factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Rebuilds the node through OraEmit from the current four children and registers it with
    /// TrackCopy; the token source is optional.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropMaterializedViewGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = OraEmit.Instance.CreateDropMaterializedViewGrant(Drop, Any, Materialized, View);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Passes all four children through ctx.Apply, in slot order, and emits a new node from the
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        OraEmit.Instance.CreateDropMaterializedViewGrant(ctx.Apply(Drop), ctx.Apply(Any), ctx.Apply(Materialized), ctx.Apply(View))    ;

    /// <summary>
    /// Creates error nodes from a location or text, and builders that start from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraDropMaterializedViewGrant, Builder>
    {
        protected override OraDropMaterializedViewGrant CreateErrorNode(ref LocationInfo location) =>
            new OraDropMaterializedViewGrant(ref location)   ;

        protected override OraDropMaterializedViewGrant CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraDropMaterializedViewGrant(text); 
        }

        public override Builder CreateBuilder(OraDropMaterializedViewGrant node) => new Builder(node);
    }

    /// <summary>
    /// Found through its MEF export. WriteChildren and CreateObject must agree on the order Drop,
    /// Any, Materialized, View. CreateObject uses the unchecked constructor, so it accepts null
    /// children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraDropMaterializedViewGrant>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(OraDropMaterializedViewGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Drop);
            ctx.Write(node.Any);
            ctx.Write(node.Materialized);
            ctx.Write(node.View);
        }
        
        protected override OraDropMaterializedViewGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
            new OraDropMaterializedViewGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0)
            ;
    }
    /// <summary>
    /// Used as Key; differs from the constants of the other node classes here.
    /// </summary>
    private const long uniqueKey = 639276723779533501L;

    [ExcludeFromCodeCoverage]
    public class Builder:CompoundBuilder<OraDropMaterializedViewGrant>
    {
        public Builder(OraDropMaterializedViewGrant origin = null)
            : base(origin)
        {   }

        /// <summary>
        /// Same constant as AstType.
        /// </summary>
        public override int TypeId => OraConstants.DropMaterializedViewGrant;

        /// <summary>
        /// If an Origin was supplied, its tracked copy is returned and Comments is not used.
        /// Otherwise OraEmit builds from Comments, and a missing child surfacing as
        /// ArgumentNullException is rethrown through GetMissingMemberException.
        /// </summary>
        protected override OraDropMaterializedViewGrant BuildImpl() 
        {
            if (Origin != null)
            {
                return Origin.Copy(CopyTrackerToken);
            }
            
            try { 
                return OraEmit.Instance.DropMaterializedViewGrant(Comments);
            }
            catch (System.ArgumentNullException arg)
            { throw GetMissingMemberException(arg); }
        }
    }
    #endregion
}
