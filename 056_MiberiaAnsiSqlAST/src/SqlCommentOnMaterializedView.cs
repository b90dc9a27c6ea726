/*
 * Models the MATERIALIZED VIEW target of a comment statement as an immutable AST node holding two
 * keywords and a name. The internal constructors validate their arguments and throw
 * ArgumentNullException naming the first null member, then chain to protected constructors that
 * only assign fields. The lazily created factory makes error nodes and builders. The Builder can
 * change only ObjectName, and Build either emits a new node through SqlEmit or copies the origin,
 * keeping its keywords. The Serializer writes the three children in slot order and reads them back
 * in that same order through the constructor that skips validation.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using static Zenletia.Common.Serialization.Serializer;

namespace Miberia.AnsiSql.AST {
/// <summary>
/// SqlCommentOnMaterializedView AST node class.
/// Grammar rule:
/// <code>
/// comment_materialized_view <=> K_MATERIALIZED K_VIEW sql_name
/// </code>
/// </summary>
[ExcludeFromCodeCoverage]
public class SqlCommentOnMaterializedView : SqlCompound, ISqlCommentType {

public readonly SqlKeyword Materialized;
public readonly SqlKeyword View;
public readonly SqlName ObjectName;

public const string NodeName = "CommentOnMaterializedView";

public string GetCommentType() {
    // Joins the two keyword texts with a single space, so texts "MATERIALIZED" and "VIEW" give
    // "MATERIALIZED VIEW".
    return this.Materialized.Text + " " + this.View.Text;
}

#region Construction

/// <summary>
/// Factory for SqlCommentOnMaterializedView.
/// </summary>
[ExcludeFromCodeCoverage]
public static Factory<SqlCommentOnMaterializedView, SqlCommentOnMaterializedView.Builder> Factory {
    // The factory is created on first access and cached in the static field below. No lock is
    // taken around this.
    get { return factory ?? (factory = new NodeFactory()); }
} static NodeFactory factory;

/// <summary>
/// Supplies error nodes, built either from a location or from raw text, and builders seeded from an
/// existing node.
/// </summary>
[ExcludeFromCodeCoverage]
private class NodeFactory : Factory<SqlCommentOnMaterializedView, SqlCommentOnMaterializedView.Builder> {
    protected override SqlCommentOnMaterializedView CreateErrorNode(ref LocationInfo location) {
        return new SqlCommentOnMaterializedView(ref location);
    }
    protected override SqlCommentOnMaterializedView CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlCommentOnMaterializedView(text);
    }
    public override Builder CreateBuilder(SqlCommentOnMaterializedView node) {
        return new Builder(node);
    }
}

/// <summary>
/// Validation has to run inside the constructor initializer. MemberValidation either throws or
/// returns true, so the conditional always passes materialized through unchanged.
/// </summary>
[ExcludeFromCodeCoverage]
internal SqlCommentOnMaterializedView(SqlKeyword materialized, SqlKeyword view, SqlName objectName)
    : this(MemberValidation(materialized, view, objectName) ? materialized : default, view, objectName, 0) {
}

[ExcludeFromCodeCoverage]
private static bool MemberValidation(SqlKeyword materialized, SqlKeyword view, SqlName objectName) {
    // Checks Materialized, View and ObjectName in that order, and only the first null is reported.
    // For example, if view and objectName are both null, the exception's parameter name is "View".
    // The casts to object force a reference comparison, so no overloaded == operator is used.
    var memberName = 
        (object)materialized == null ? "Materialized" :
        (object)view == null ? "View" :
        (object)objectName == null ? "ObjectName" :
        (string)null;
    if(memberName != null) {
      throw new ArgumentNullException(memberName, nameof(SqlCommentOnMaterializedView) + " must not contain null members.");
    }
    return true;
}

/// <summary>
/// The unused int only gives this constructor a distinct signature. It does no validation, and the
/// Serializer relies on it to rebuild nodes.
/// </summary>
[ExcludeFromCodeCoverage]
protected SqlCommentOnMaterializedView(SqlKeyword materialized, SqlKeyword view, SqlName objectName, int __filler)
    : base(0) {
    this.Materialized = materialized;
    this.View = view;
    this.ObjectName = objectName;
}

[ExcludeFromCodeCoverage]
internal SqlCommentOnMaterializedView(SqlKeyword materialized, SqlKeyword view, SqlName objectName, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(materialized, view, objectName) ? materialized : default, view, objectName) {
}

/// <summary>
/// Gives the node its location with isError set to false.
/// </summary>
[ExcludeFromCodeCoverage]
protected SqlCommentOnMaterializedView(ref LocationInfo locationInfo, SqlKeyword materialized, SqlKeyword view, SqlName objectName)
    : base(ref locationInfo, false) {
    this.Materialized = materialized;
    this.View = view;
    this.ObjectName = objectName;
}

/// <summary>
/// Error-node constructors such as this one leave all three fields null.
/// </summary>
[ExcludeFromCodeCoverage]
protected SqlCommentOnMaterializedView(ref LocationInfo locationInfo, bool isError) 
    : base(ref locationInfo, isError) {
}

[ExcludeFromCodeCoverage]
protected internal SqlCommentOnMaterializedView(Sequence<PlainAtom> text) 
    : base(text) {
}

[ExcludeFromCodeCoverage]
protected internal SqlCommentOnMaterializedView(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) {
}

[ExcludeFromCodeCoverage]
protected SqlCommentOnMaterializedView(PlainAtom node)
    : base (node) {
}

#endregion

#region Internal Info

[ExcludeFromCodeCoverage]
protected override int AstType { get { return SqlConstants.CommentOnMaterializedView; } }

[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot) {
    // Slot indexes 0 to 2 follow the field order. They match SlotCount and the order used by the
    // Serializer.
    switch(index) {
    case 0: return slot.Fill(this.Materialized);
    case 1: return slot.Fill(this.View);
    case 2: return slot.Fill(this.ObjectName);
    default: throw new ArgumentException("Index out of bounds");
    }
}

[ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 3; } }

#endregion

#region Editing

[ExcludeFromCodeCoverage]
public SqlCommentOnMaterializedView Copy(
        SqlName objectName = null,
        ICopyTrackerTokenSource trackerTokenSource = null) {
    // Only ObjectName can be replaced, and the keywords are always reused from this node. A null
    // objectName keeps the current name. TrackCopy then links the new node to the tracker token
    // source.
    var node = SqlEmit.Instance.CreateCommentOnMaterializedView(
        this.Materialized,
        this.View,
        objectName ?? this.ObjectName);
    TrackCopy(node, trackerTokenSource);
    return node;
}

[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx) {
    // Rebuilds the node from the context's replacement for each child, in slot order.
    return SqlEmit.Instance.CreateCommentOnMaterializedView(
        ctx.Apply(this.Materialized),
        ctx.Apply(this.View),
        ctx.Apply(this.ObjectName));
}

[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<SqlCommentOnMaterializedView> {
    #region Construction
    /// <summary>
    /// Only ObjectName is copied from the origin, because the builder exposes no keyword members.
    /// </summary>
    public Builder(SqlCommentOnMaterializedView origin = null) : base(origin) {
        if(origin != null) {
            this.objectName.Value = origin.ObjectName;
        }
    }
    #endregion

    #region Internal Info
    public override int TypeId { get { return SqlConstants.CommentOnMaterializedView; } }
    #endregion

    #region Editing
    // objectName
    private BaseBuilder.Member<SqlName> objectName;
    public SqlName ObjectName {
        get { return this.objectName.Value; }
        set {
            // A null name is rejected here, so the builder's stored name can never be set back to
            // null.
            if((object)value == null) {
                throw new ArgumentNullException("value", "ObjectName value can't be null."); }
            this.objectName.SetValue(value, this);
        }
    }
    public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            where TNode : SqlName {
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.objectName);
    }
    public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
        this.objectName.SetBuilder(builder, this);
    }
    public MemberProxy<SqlName> GetObjectNameSlot() {
        return CreateMemberProxy(this, (builder) => ref builder.objectName);
    }

    #endregion

    #region Build
    /// <summary>
    /// With no origin, only the name and Comments go to SqlEmit, and any ArgumentNullException it
    /// throws is turned into a missing-member exception. With an origin, Copy keeps the origin's
    /// keywords and passes the builder's CopyTrackerToken.
    /// </summary>
    protected override SqlCommentOnMaterializedView BuildImpl() {
        if(this.Origin == null) {
            try {
                return SqlEmit.Instance.CommentOnMaterializedView(this.objectName.GetValue(), this.Comments);
            } catch(ArgumentNullException e) {
                throw this.GetMissingMemberException(e);
            }
        } else {
            return this.Origin.Copy(this.objectName.GetValue(), CopyTrackerToken);
        }
    }
    #endregion
}
#endregion

#region Serialization

[ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]
internal class Serializer : CompoundSerializer<SqlCommentOnMaterializedView> {
    public override long Key { get { return uniqueKey; } }
    /// <summary>
    /// The write order must match the read order in CreateObject.
    /// </summary>
    protected override void WriteChildren(SqlCommentOnMaterializedView node, SerializerContext ctx) {
        ctx.Write(node.Materialized);
        ctx.Write(node.View);
        ctx.Write(node.ObjectName);
    }
    protected override SqlCommentOnMaterializedView CreateObject(SerializerContext ctx) {
        return new SqlCommentOnMaterializedView(
            (SqlKeyword)ctx.Read(),
            (SqlKeyword)ctx.Read(),
            (SqlName)ctx.Read(),
            0);
    }
}
/// <summary>
/// Key returns this value to identify this node type's serializer. The routine node uses a
/// different value.
/// </summary>
const long uniqueKey = 639276723485194315L;

#endregion

}

} //namespace
