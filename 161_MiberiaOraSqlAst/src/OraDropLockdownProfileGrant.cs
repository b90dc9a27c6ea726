/*
 * Holds the three keyword children of a grant node, Drop, Lockdown and Profile, which are set once
 * in a constructor and never change afterwards. The internal constructors check that no child is
 * null before handing off to the protected constructors that assign the fields. The location-only
 * and text-only constructors build error nodes and leave every child null. The children are
 * reached by index through GetSlot, and the nested Serializer writes and reads them in that same
 * order, so field order, slot order and serialization order must stay aligned. OraEmit creates new
 * instances on behalf of Copy, Replace and the Builder.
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
/// Implements ISqlGrant on top of OraCompound; children are readonly, so any change means building
/// a new node.
/// </summary>
public class OraDropLockdownProfileGrant
    : OraCompound,
        ISqlGrant
{

    #region Members

    /// <summary>
    /// Slot 0; like the other two children it is null only on nodes built by the error
    /// constructors.
    /// </summary>
    public readonly SqlKeyword Drop;

    public readonly OraKeyword Lockdown;

    public readonly SqlKeyword Profile;

    public const string NodeName = "DropLockdownProfileGrant";

    #endregion
    #region Constructors

    /// <summary>
    /// MemberValidation runs inside the chained-constructor argument, so the check happens before
    /// any field is assigned. It either throws ArgumentNullException or returns true, so the
    /// conditional always forwards drop unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraDropLockdownProfileGrant(SqlKeyword drop, OraKeyword lockdown, SqlKeyword profile)
        : this(MemberValidation(drop, lockdown, profile) ? drop : null, lockdown, profile, 0)
    {
    }

    /// <summary>
    /// Assigns the children without any null check; the int argument is never read and only gives
    /// this overload its own signature, which the Serializer relies on.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraDropLockdownProfileGrant(SqlKeyword drop, OraKeyword lockdown, SqlKeyword profile, int __filler)
        : base(0)
    {
        Drop = drop;
        Lockdown = lockdown;
        Profile = profile;
        
    }

    /// <summary>
    /// Same validation as the location-less constructor, then passes the location to the base with
    /// the error flag false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraDropLockdownProfileGrant(SqlKeyword drop, OraKeyword lockdown, SqlKeyword profile, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(drop, lockdown, profile) ? drop : null, lockdown, profile)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraDropLockdownProfileGrant(ref LocationInfo locationInfo, SqlKeyword drop, OraKeyword lockdown, SqlKeyword profile)
        : base(ref locationInfo, false)
    {
        Drop = drop;
        Lockdown = lockdown;
        Profile = profile;
        
    }

    /// <summary>
    /// Lets a subclass pick the error flag itself; no child is assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraDropLockdownProfileGrant(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {   }

    /// <summary>
    /// Used by NodeFactory for error nodes built from raw text; children stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraDropLockdownProfileGrant(Sequence<PlainAtom> text)
        : base(text) 
    {   }

    /// <summary>
    /// Passes true as the base error flag and assigns no children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraDropLockdownProfileGrant(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {   }

    [ExcludeFromCodeCoverage]
    protected OraDropLockdownProfileGrant(PlainAtom node)
        : base(node) 
    {    }
    #endregion

    #region Methods

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.DropLockdownProfileGrant;

    /// <summary>
    /// Index order 0, 1, 2 matches the fields and the Serializer; any other index, including a
    /// negative one, throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0 : return slot.Fill(Drop);
            case 1 : return slot.Fill(Lockdown);
            case 2 : return slot.Fill(Profile);
            default: throw new ArgumentException("Index out of bounds");
        }
    }
    /// <summary>
    /// Must match the number of cases in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// Finds the first null child in declaration order. The non-short-circuit &amp; and | evaluate
    /// every term, but each flag is masked by the earlier ones, so only the first null is named.
    /// With drop set and lockdown and profile both null, isLockdownNull is true and isProfileNull
    /// is !(false | true) &amp; true = false, so the exception names Lockdown.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static private bool MemberValidation(SqlKeyword drop, OraKeyword lockdown, SqlKeyword profile)
    {
        var isDropNull = drop == null;
        string memberName = isDropNull ? "Drop" : null;
        var isLockdownNull = !isDropNull & lockdown == null;
        memberName = isLockdownNull ? "Lockdown" : memberName;
        var isProfileNull = !(isDropNull | isLockdownNull) & profile == null;
        memberName = isProfileNull ? "Profile" : memberName;
        
        if (memberName != null) 
        { 
            throw new ArgumentNullException(memberName, "OraDropLockdownProfileGrant must not contain null members.");
        }
        return true;
    }
    #endregion

    #region Factory

    /// <summary>
    /// Filled on the first read of Factory and returned on later reads.
    /// </summary>
    private static Factory<OraDropLockdownProfileGrant, Builder> factory;

    [ExcludeFromCodeCoverage]
    public static Factory<OraDropLockdownProfileGrant, Builder> Factory =>
        factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Passes the current children to OraEmit to build a new node, then records it with TrackCopy;
    /// trackerTokenSource may be left null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraDropLockdownProfileGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = OraEmit.Instance.CreateDropLockdownProfileGrant(Drop, Lockdown, Profile);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Each child goes through ctx.Apply in slot order, and a fresh node is built from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        OraEmit.Instance.CreateDropLockdownProfileGrant(ctx.Apply(Drop), ctx.Apply(Lockdown), ctx.Apply(Profile))    ;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraDropLockdownProfileGrant, Builder>
    {
        protected override OraDropLockdownProfileGrant CreateErrorNode(ref LocationInfo location) =>
            new OraDropLockdownProfileGrant(ref location)   ;

        protected override OraDropLockdownProfileGrant CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraDropLockdownProfileGrant(text); 
        }

        public override Builder CreateBuilder(OraDropLockdownProfileGrant node) => new Builder(node);
    }

    /// <summary>
    /// Exported for MEF as an ISerializerDelegate. CreateObject reads back in the exact order
    /// WriteChildren wrote and uses the unvalidated constructor, so null children read from the
    /// stream are kept rather than rejected.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraDropLockdownProfileGrant>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(OraDropLockdownProfileGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.Drop);
            ctx.Write(node.Lockdown);
            ctx.Write(node.Profile);
        }
        
        protected override OraDropLockdownProfileGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
            new OraDropLockdownProfileGrant((SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0)
            ;
    }
    /// <summary>
    /// Returned as the serializer Key; each node class here has its own distinct constant.
    /// </summary>
    private const long uniqueKey = 639276723779530374L;

    [ExcludeFromCodeCoverage]
    public class Builder:CompoundBuilder<OraDropLockdownProfileGrant>
    {
        public Builder(OraDropLockdownProfileGrant origin = null)
            : base(origin)
        {   }

        public override int TypeId => OraConstants.DropLockdownProfileGrant;

        /// <summary>
        /// With an Origin the builder returns a tracked copy of it. Otherwise OraEmit builds the
        /// node from Comments, and an ArgumentNullException is turned into the exception from
        /// GetMissingMemberException.
        /// </summary>
        protected override OraDropLockdownProfileGrant BuildImpl() 
        {
            if (Origin != null)
            {
                return Origin.Copy(CopyTrackerToken);
            }
            
            try { 
                return OraEmit.Instance.DropLockdownProfileGrant(Comments);
            }
            catch (System.ArgumentNullException arg)
            { throw GetMissingMemberException(arg); }
        }
    }
    #endregion
}
