/*
 * Defines four syntax-tree node types: three grant nodes that each wrap a single keyword child,
 * and an empty grouping set node holding a left and a right punctuator, plus the abstract grouping
 * element base that the empty grouping set derives from. Each concrete node checks its children
 * for null in its internal constructors. It exposes the children to tree walkers through GetSlot
 * and SlotCount in a fixed order, and round-trips them through a nested Serializer that writes and
 * reads them in that same order. A nested Builder either copies an origin node or asks
 * SqlEmit.Instance for a fresh one, while Copy and Replace rebuild nodes through SqlEmit's Create
 * methods.
 */
namespace Miberia.AnsiSql.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

/// <summary>
/// Represents UPDATE GRANT in grant_role
/// </summary>
public class SqlUpdateGrant:
  SqlCompound,
  ISqlGrant
{
    /// <summary>
    /// #UPDATE#
    /// </summary>
    public readonly SqlKeyword Update;

    /// <summary>
    /// #UPDATE#
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlUpdateGrant(SqlKeyword update) : this(MemberValidation(update) ? update : default, 0)
    {
    }

    /// <summary>
    /// #UPDATE#
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword update)
    {
        // Holds the name of the first null member, so the exception's parameter name matches the
        // public field, here Update.
        string __noNullMember = null;
        if (update is null) __noNullMember = "Update";
        // Throwing here happens while the constructor initializer is being evaluated, before any
        // base constructor or field assignment runs, so no half-built node escapes.
        if (__noNullMember is not null) throw new System.ArgumentNullException(__noNullMember, "SqlUpdateGrant must not contain null members.");
        // Since the method either throws or returns true, the call-site expression
        // MemberValidation(update) ? update : default always forwards the real argument; the
        // ternary only exists to run the check inside a constructor initializer.
        return true;
    }

    /// <summary>
    /// #UPDATE#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlUpdateGrant(SqlKeyword update, int __filler) : base(default(int))
    {
        // The filler overload does no null check; the serializer calls it directly, so a
        // deserialized node keeps whatever child was read.
        Update = update;
    }

    /// <summary>
    /// #UPDATE#
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlUpdateGrant(SqlKeyword update, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(update) ? update : default)
    {
    }

    /// <summary>
    /// #UPDATE#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlUpdateGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword update) : base(ref locationInfo, false)
    {
        // Passes isError false to the base, marking a well-formed node; the overload taking only a
        // location passes true and leaves Update null.
        Update = update;
    }

    /// <summary>
    /// #UPDATE#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlUpdateGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// #UPDATE#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlUpdateGrant(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// #UPDATE#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlUpdateGrant(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// #UPDATE#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlUpdateGrant(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Gets a value indicating the type of the element. 
    /// An element of type SqlUpdateGrant will be assigned the SqlConstants.UpdateGrant type. 
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.UpdateGrant;

    /// <summary>
    /// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
    /// ArgumentException, so walkers must stay below SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0) return slot.Fill(Update);
        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate so a composition container can discover it;
    /// Key links serialized data back to this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlUpdateGrant>
    {
        public override long Key => uniqueKey; 

        protected override void WriteChildren(SqlUpdateGrant node, SerializerContext ctx)
        {
            // Writes the single child; CreateObject must read children back in the same order and
            // count.
            ctx.Write<SqlKeyword>(node.Update);
        }

        protected override SqlUpdateGrant CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, which skips MemberValidation and attaches no location
            // info.
            return new SqlUpdateGrant((SqlKeyword)ctx.Read(), 0);
        }

    }

    /// <summary>
    /// Supplies error placeholders, from a location (built with isError true) or from raw atoms,
    /// and builders seeded with an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlUpdateGrant, Builder>
    {
        protected override SqlUpdateGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        { return new SqlUpdateGrant(ref location); }
        /// <summary>
        /// On this error node, as on the location-based one, Update is never assigned and stays
        /// null.
        /// </summary>
        protected override SqlUpdateGrant CreateErrorNode(Sequence<PlainAtom> text) 
        { return new SqlUpdateGrant(text); }

        public override Builder CreateBuilder(SqlUpdateGrant node) 
        { return new Builder(node); }

    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlUpdateGrant>
    {
        public Builder(SqlUpdateGrant origin = null) : base(origin)
        {
        }

        public override int TypeId => SqlConstants.UpdateGrant;

        /// <summary>
        /// With an origin, the builder returns a tracked copy of it and Comments are not used;
        /// otherwise SqlEmit emits a new node from the collected comments.
        /// </summary>
        protected override SqlUpdateGrant BuildImpl()
        {
            if (Origin is not null) return Origin.Copy(CopyTrackerToken);
            try
            {
                return SqlEmit.Instance.UpdateGrant(Comments);
            } catch(System.ArgumentNullException e)
            {
                // An ArgumentNullException from SqlEmit is rethrown as the exception
                // GetMissingMemberException returns, so callers see it in builder terms.
                throw GetMissingMemberException(e);
            }
        }
    }

    /// <summary>
    /// #UPDATE#
    /// </summary>
    public const string NodeName = "UpdateGrant";
    private static NodeFactory factory;
    /// <summary>
    /// Per-type key returned by Serializer.Key; each node type in this file uses a distinct value.
    /// </summary>
    private const long uniqueKey = 639276723485921958;

    /// <summary>
    /// The factory is created on first access and then reused from the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlUpdateGrant, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    public SqlUpdateGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null) 
    {
      // Rebuilds through SqlEmit with the current child, instead of cloning fields, so the copy
      // goes through the same creation path as other nodes.
      var copy = SqlEmit.Instance.CreateUpdateGrant(Update);
      // Hands the source node, the copy and the optional token source (null by default) to
      // TrackCopy before returning.
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // ctx.Apply yields the replacement child, and a new grant node is built around it; the
      // fields are readonly, so this node itself is never changed.
      return SqlEmit.Instance.CreateUpdateGrant(ctx.Apply(Update));
    }

}
/// <summary>
/// Represents USER GRANT in grant_role
/// </summary>
public class SqlUserGrant:
  SqlCompound,
  ISqlGrant
{
    /// <summary>
    /// #USER#
    /// </summary>
    public readonly SqlKeyword User;

    /// <summary>
    /// #USER#
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlUserGrant(SqlKeyword user) : this(MemberValidation(user) ? user : default, 0)
    {
    }

    /// <summary>
    /// #USER#
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword user)
    {
        string __noNullMember = null;
        // With a single member, a null user always reports "User" as the parameter name.
        if (user is null) __noNullMember = "User";
        if (__noNullMember is not null) throw new System.ArgumentNullException(__noNullMember, "SqlUserGrant must not contain null members.");
        return true;
    }

    /// <summary>
    /// #USER#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlUserGrant(SqlKeyword user, int __filler) : base(default(int))
    {
        // No null check on this filler path; the serializer relies on it when rebuilding nodes.
        User = user;
    }

    /// <summary>
    /// #USER#
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlUserGrant(SqlKeyword user, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(user) ? user : default)
    {
    }

    /// <summary>
    /// #USER#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlUserGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword user) : base(ref locationInfo, false)
    {
        // Location-carrying, well-formed node: isError is false here, unlike the location-only
        // error constructor below.
        User = user;
    }

    /// <summary>
    /// #USER#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlUserGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// #USER#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlUserGrant(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// #USER#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlUserGrant(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// #USER#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlUserGrant(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Gets a value indicating the type of the element. 
    /// An element of type SqlUserGrant will be assigned the SqlConstants.UserGrant type. 
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.UserGrant;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Only slot 0 exists; it returns the User keyword, and every other index throws.
        if (index == 0) return slot.Fill(User);
        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlUserGrant>
    {
        public override long Key => uniqueKey; 

        protected override void WriteChildren(SqlUserGrant node, SerializerContext ctx)
        {
            ctx.Write<SqlKeyword>(node.User);
        }

        protected override SqlUserGrant CreateObject(SerializerContext ctx)
        {
            // Reads exactly one child, mirroring WriteChildren, and bypasses validation through
            // the filler constructor.
            return new SqlUserGrant((SqlKeyword)ctx.Read(), 0);
        }

    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlUserGrant, Builder>
    {
        /// <summary>
        /// Location-based error node; User is left null because no keyword was parsed.
        /// </summary>
        protected override SqlUserGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        { return new SqlUserGrant(ref location); }
        protected override SqlUserGrant CreateErrorNode(Sequence<PlainAtom> text) 
        { return new SqlUserGrant(text); }

        public override Builder CreateBuilder(SqlUserGrant node) 
        { return new Builder(node); }

    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlUserGrant>
    {
        public Builder(SqlUserGrant origin = null) : base(origin)
        {
        }

        public override int TypeId => SqlConstants.UserGrant;

        protected override SqlUserGrant BuildImpl()
        {
            // A builder seeded with an existing node copies it, so edits to Comments do not reach
            // the result.
            if (Origin is not null) return Origin.Copy(CopyTrackerToken);
            try
            {
                return SqlEmit.Instance.UserGrant(Comments);
            } catch(System.ArgumentNullException e)
            {
                // Converts SqlEmit's null-member failure into the builder's missing-member
                // exception.
                throw GetMissingMemberException(e);
            }
        }
    }

    /// <summary>
    /// #USER#
    /// </summary>
    public const string NodeName = "UserGrant";
    private static NodeFactory factory;
    /// <summary>
    /// Distinct serializer key for SqlUserGrant, returned by its Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723485922936;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlUserGrant, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    public SqlUserGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null) 
    {
      // Copy is rebuilt through SqlEmit.CreateUserGrant with the same User child.
      var copy = SqlEmit.Instance.CreateUserGrant(User);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Replacement runs on the single child and returns a new node around the result.
      return SqlEmit.Instance.CreateUserGrant(ctx.Apply(User));
    }

}
/// <summary>
/// Represents VIEW GRANT in grant_role
/// </summary>
public class SqlViewGrant:
  SqlCompound,
  ISqlGrant
{
    /// <summary>
    /// #VIEW#
    /// </summary>
    public readonly SqlKeyword View;

    /// <summary>
    /// #VIEW#
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlViewGrant(SqlKeyword view) : this(MemberValidation(view) ? view : default, 0)
    {
    }

    /// <summary>
    /// #VIEW#
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword view)
    {
        string __noNullMember = null;
        // A null view reports "View" as the parameter name; there is no other member to check.
        if (view is null) __noNullMember = "View";
        if (__noNullMember is not null) throw new System.ArgumentNullException(__noNullMember, "SqlViewGrant must not contain null members.");
        return true;
    }

    /// <summary>
    /// #VIEW#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlViewGrant(SqlKeyword view, int __filler) : base(default(int))
    {
        // Filler path used by the serializer: assigns without validation.
        View = view;
    }

    /// <summary>
    /// #VIEW#
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlViewGrant(SqlKeyword view, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(view) ? view : default)
    {
    }

    /// <summary>
    /// #VIEW#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlViewGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword view) : base(ref locationInfo, false)
    {
        // Well-formed node with location; isError false is passed to the base.
        View = view;
    }

    /// <summary>
    /// #VIEW#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlViewGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// #VIEW#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlViewGrant(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// #VIEW#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlViewGrant(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// #VIEW#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlViewGrant(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Gets a value indicating the type of the element. 
    /// An element of type SqlViewGrant will be assigned the SqlConstants.ViewGrant type. 
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.ViewGrant;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 returns View; SlotCount 1 bounds the valid indices.
        if (index == 0) return slot.Fill(View);
        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlViewGrant>
    {
        public override long Key => uniqueKey; 

        protected override void WriteChildren(SqlViewGrant node, SerializerContext ctx)
        {
            ctx.Write<SqlKeyword>(node.View);
        }

        protected override SqlViewGrant CreateObject(SerializerContext ctx)
        {
            // Reads the one child written by WriteChildren and builds through the unvalidated
            // filler constructor.
            return new SqlViewGrant((SqlKeyword)ctx.Read(), 0);
        }

    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlViewGrant, Builder>
    {
        /// <summary>
        /// Error node from a location; View stays null on it.
        /// </summary>
        protected override SqlViewGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        { return new SqlViewGrant(ref location); }
        protected override SqlViewGrant CreateErrorNode(Sequence<PlainAtom> text) 
        { return new SqlViewGrant(text); }

        public override Builder CreateBuilder(SqlViewGrant node) 
        { return new Builder(node); }

    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlViewGrant>
    {
        public Builder(SqlViewGrant origin = null) : base(origin)
        {
        }

        public override int TypeId => SqlConstants.ViewGrant;

        protected override SqlViewGrant BuildImpl()
        {
            // An origin node is copied as is; otherwise SqlEmit emits a fresh ViewGrant from the
            // comments.
            if (Origin is not null) return Origin.Copy(CopyTrackerToken);
            try
            {
                return SqlEmit.Instance.ViewGrant(Comments);
            } catch(System.ArgumentNullException e)
            {
                // Null-member errors from SqlEmit surface as the builder's missing-member
                // exception.
                throw GetMissingMemberException(e);
            }
        }
    }

    /// <summary>
    /// #VIEW#
    /// </summary>
    public const string NodeName = "ViewGrant";
    private static NodeFactory factory;
    /// <summary>
    /// Distinct serializer key for SqlViewGrant.
    /// </summary>
    private const long uniqueKey = 639276723485923901;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlViewGrant, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    public SqlViewGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null) 
    {
      // Rebuilds the copy from the current View child through SqlEmit, then tracks it.
      var copy = SqlEmit.Instance.CreateViewGrant(View);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Applies the replacer to View and wraps the result in a new node.
      return SqlEmit.Instance.CreateViewGrant(ctx.Apply(View));
    }

}
/// <summary>
/// Represents empty grouping set, a pair 'SUETE' items
/// </summary>
public class SqlEmptyGroupingSet:
  SqlGroupingElement
{
    /// <summary>
    /// #PUNCTUATOR#
    /// </summary>
    public readonly SqlPunctuator Lpar;
    /// <summary>
    /// #PUNCTUATOR#
    /// </summary>
    public readonly SqlPunctuator Rpar;

    /// <summary>
    /// #PUNCTUATOR#
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlEmptyGroupingSet(SqlPunctuator lpar, SqlPunctuator rpar) : this(MemberValidation(lpar, rpar) ? lpar : default, rpar, 0)
    {
    }

    /// <summary>
    /// #PUNCTUATOR#
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlPunctuator lpar, SqlPunctuator rpar)
    {
        string __noNullMember = null;
        // The else-if reports only the first null member, checked in field order: with both null
        // the exception names "Lpar", and Rpar is checked only when Lpar is present.
        if (lpar is null) __noNullMember = "Lpar";
        else if (rpar is null) __noNullMember = "Rpar";
        // Throws before the chained constructor runs, so neither field is assigned on failure.
        if (__noNullMember is not null) throw new System.ArgumentNullException(__noNullMember, "SqlEmptyGroupingSet must not contain null members.");
        return true;
    }

    /// <summary>
    /// #PUNCTUATOR#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlEmptyGroupingSet(SqlPunctuator lpar, SqlPunctuator rpar, int __filler) : base(default(int))
    {
        // The filler overload assigns both punctuators without checks; the serializer calls it.
        Lpar = lpar;
        Rpar = rpar;
    }

    /// <summary>
    /// #PUNCTUATOR#
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlEmptyGroupingSet(SqlPunctuator lpar, SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : default, rpar)
    {
    }

    /// <summary>
    /// #PUNCTUATOR#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlEmptyGroupingSet(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlPunctuator lpar, SqlPunctuator rpar) : base(ref locationInfo, false)
    {
        // Location-carrying, well-formed node; the base receives isError false.
        Lpar = lpar;
        Rpar = rpar;
    }

    /// <summary>
    /// #PUNCTUATOR#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlEmptyGroupingSet(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// #PUNCTUATOR#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlEmptyGroupingSet(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// #PUNCTUATOR#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlEmptyGroupingSet(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// #PUNCTUATOR#
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlEmptyGroupingSet(PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Gets a value indicating the type of the element. 
    /// An element of type SqlEmptyGroupingSet will be assigned the SqlConstants.EmptyGroupingSet type. 
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.EmptyGroupingSet;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot order is Lpar then Rpar, the same order WriteChildren uses; SlotCount 2 keeps
        // indices within 0 and 1.
        if (index == 0) return slot.Fill(Lpar);
        if (index == 1) return slot.Fill(Rpar);
        // Any index other than 0 or 1 throws ArgumentException.
        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlEmptyGroupingSet>
    {
        public override long Key => uniqueKey; 

        protected override void WriteChildren(SqlEmptyGroupingSet node, SerializerContext ctx)
        {
            // Lpar is written first and Rpar second; CreateObject depends on this order.
            ctx.Write<SqlPunctuator>(node.Lpar);
            ctx.Write<SqlPunctuator>(node.Rpar);
        }

        protected override SqlEmptyGroupingSet CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the first Read fills lpar and the second
            // fills rpar, matching the write order; swapping them would swap the parentheses.
            return new SqlEmptyGroupingSet((SqlPunctuator)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
        }

    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlEmptyGroupingSet, Builder>
    {
        /// <summary>
        /// Error node from a location; both Lpar and Rpar stay null on it.
        /// </summary>
        protected override SqlEmptyGroupingSet CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        { return new SqlEmptyGroupingSet(ref location); }
        protected override SqlEmptyGroupingSet CreateErrorNode(Sequence<PlainAtom> text) 
        { return new SqlEmptyGroupingSet(text); }

        public override Builder CreateBuilder(SqlEmptyGroupingSet node) 
        { return new Builder(node); }

    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlEmptyGroupingSet>
    {
        public Builder(SqlEmptyGroupingSet origin = null) : base(origin)
        {
        }

        public override int TypeId => SqlConstants.EmptyGroupingSet;

        protected override SqlEmptyGroupingSet BuildImpl()
        {
            // With an origin the builder copies it; otherwise SqlEmit emits a fresh
            // EmptyGroupingSet from the collected comments.
            if (Origin is not null) return Origin.Copy(CopyTrackerToken);
            try
            {
                return SqlEmit.Instance.EmptyGroupingSet(Comments);
            } catch(System.ArgumentNullException e)
            {
                // A null-member failure from SqlEmit is rethrown through
                // GetMissingMemberException.
                throw GetMissingMemberException(e);
            }
        }
    }

    /// <summary>
    /// #PUNCTUATOR# #PUNCTUATOR#
    /// </summary>
    public const string NodeName = "EmptyGroupingSet";
    private static NodeFactory factory;
    /// <summary>
    /// Distinct serializer key for SqlEmptyGroupingSet.
    /// </summary>
    private const long uniqueKey = 639276723485925009;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlEmptyGroupingSet, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    public SqlEmptyGroupingSet Copy(ICopyTrackerTokenSource trackerTokenSource = null) 
    {
      // Both punctuators are passed to SqlEmit in field order to build the copy, which is then
      // handed to TrackCopy.
      var copy = SqlEmit.Instance.CreateEmptyGroupingSet(Lpar, Rpar);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Replacement applies to Lpar before Rpar, and a new node is built from the two results.
      return SqlEmit.Instance.CreateEmptyGroupingSet(ctx.Apply(Lpar), ctx.Apply(Rpar));
    }

}
/// <summary>
/// Represents a grouping set in group_by_clause
/// </summary>
public abstract class SqlGroupingElement:
  SqlCompound
{
    /// <summary>
    /// A BNF construction grouping_set | rollup_cube_clause | ( &lt;item&gt; ssv &lt;/item&gt; &lt;item&gt; &lt;/item&gt; )
    /// </summary>
    public const string NodeName = "GroupingElement";

    /// <summary>
    /// The int argument only selects this overload, for nodes built without location info; the base
    /// receives default(int), not the caller's value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlGroupingElement(int __filler) : base(default(int))
    {
    }

    /// <summary>
    /// The caller decides the error flag here, unlike the location-only overload below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlGroupingElement(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlGroupingElement(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// A location-only base constructor always marks the node as an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlGroupingElement(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Wraps a single plain atom node; subclasses such as SqlEmptyGroupingSet forward their
    /// atom-based constructor here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlGroupingElement(PlainAtom node) : base(node)
    {
    }

}
