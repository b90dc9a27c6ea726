/*
 * Models the FUNCTION, PROCEDURE or AGGREGATE target of a comment statement as an immutable AST
 * node. It holds a routine keyword, a name and an optional parameter list. Keyword and name are
 * required and checked for null by the validating constructors, while the parameter list is an
 * Option that may be empty. The Builder can edit all three members, and it relaxes the keyword
 * null check when it has an origin. Serialization writes the keyword, then the name, then lets the
 * Option serialize itself, and reads them back in that order.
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
/// SqlCommentOnRoutineArgType AST node class.
/// Grammar rule:
/// <code>
/// comment_on_routine_argtype <=> K_FUNCTION sql_name [ param_list ]| K_PROCEDURE sql_name [ param_list ]
///        | K_AGGREGATE sql_name param_list
/// </code>
/// </summary>
[ExcludeFromCodeCoverage]
public class SqlCommentOnRoutineArgType : SqlCompound, ISqlCommentType {

public readonly SqlRoutineKeyword Keyword;
public readonly SqlName ObjectName;
public readonly Option<SqlParameterList> ParameterList;

public const string NodeName = "CommentOnRoutineArgType";

public string GetCommentType() {
    // Returns the keyword text, or an empty string when Keyword is null, as it is on error nodes.
    return this.Keyword?.Text ?? "";
}

#region Construction

/// <summary>
/// Factory for SqlCommentOnRoutineArgType.
/// </summary>
[ExcludeFromCodeCoverage]
public static Factory<SqlCommentOnRoutineArgType, SqlCommentOnRoutineArgType.Builder> Factory {
    get { return factory ?? (factory = new NodeFactory()); }
} static NodeFactory factory;

[ExcludeFromCodeCoverage]
private class NodeFactory : Factory<SqlCommentOnRoutineArgType, SqlCommentOnRoutineArgType.Builder> {
    protected override SqlCommentOnRoutineArgType CreateErrorNode(ref LocationInfo location) {
        return new SqlCommentOnRoutineArgType(ref location);
    }
    protected override SqlCommentOnRoutineArgType CreateErrorNode(Sequence<PlainAtom> text) {
        return new SqlCommentOnRoutineArgType(text);
    }
    public override Builder CreateBuilder(SqlCommentOnRoutineArgType node) {
        return new Builder(node);
    }
}

/// <summary>
/// ParameterList is not validated, since it is an Option and may legitimately hold nothing.
/// </summary>
[ExcludeFromCodeCoverage]
internal SqlCommentOnRoutineArgType(SqlRoutineKeyword keyword, SqlName objectName, Option<SqlParameterList> parameterList)
    : this(MemberValidation(keyword, objectName) ? keyword : default, objectName, parameterList, 0) {
}

[ExcludeFromCodeCoverage]
private static bool MemberValidation(SqlRoutineKeyword keyword, SqlName objectName) {
    // Checks Keyword first, then ObjectName, so when both are null the parameter name is
    // "Keyword". The casts to object force a reference null check.
    var memberName = 
        (object)keyword == null ? "Keyword" :
        (object)objectName == null ? "ObjectName" :
        (string)null;
    if(memberName != null) {
      throw new ArgumentNullException(memberName, nameof(SqlCommentOnRoutineArgType) + " must not contain null members.");
    }
    return true;
}

/// <summary>
/// The unused int only separates this signature from the validating one. This constructor assigns
/// the fields without checks and is used by the Serializer.
/// </summary>
[ExcludeFromCodeCoverage]
protected SqlCommentOnRoutineArgType(SqlRoutineKeyword keyword, SqlName objectName, Option<SqlParameterList> parameterList, int __filler)
    : base(0) {
    this.Keyword = keyword;
    this.ObjectName = objectName;
    this.ParameterList = parameterList;
}

[ExcludeFromCodeCoverage]
internal SqlCommentOnRoutineArgType(SqlRoutineKeyword keyword, SqlName objectName, Option<SqlParameterList> parameterList, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(keyword, objectName) ? keyword : default, objectName, parameterList) {
}

[ExcludeFromCodeCoverage]
protected SqlCommentOnRoutineArgType(ref LocationInfo locationInfo, SqlRoutineKeyword keyword, SqlName objectName, Option<SqlParameterList> parameterList)
    : base(ref locationInfo, false) {
    this.Keyword = keyword;
    this.ObjectName = objectName;
    this.ParameterList = parameterList;
}

[ExcludeFromCodeCoverage]
protected SqlCommentOnRoutineArgType(ref LocationInfo locationInfo, bool isError) 
    : base(ref locationInfo, isError) {
}

[ExcludeFromCodeCoverage]
protected internal SqlCommentOnRoutineArgType(Sequence<PlainAtom> text) 
    : base(text) {
}

[ExcludeFromCodeCoverage]
protected internal SqlCommentOnRoutineArgType(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) {
}

[ExcludeFromCodeCoverage]
protected SqlCommentOnRoutineArgType(PlainAtom node)
    : base (node) {
}

#endregion

#region Internal Info

[ExcludeFromCodeCoverage]
protected override int AstType { get { return SqlConstants.CommentOnRoutineArgType; } }

[ExcludeFromCodeCoverage]
protected override int GetSlot(int index, ref Slot slot) {
    switch(index) {
    case 0: return slot.Fill(this.Keyword);
    case 1: return slot.Fill(this.ObjectName);
    // Slot 2 is filled by the Option itself rather than by slot.Fill, so the Option decides how an
    // absent list is represented.
    case 2: return this.ParameterList.Fill(ref slot);
    default: throw new ArgumentException("Index out of bounds");
    }
}

[ExcludeFromCodeCoverage]
protected override int SlotCount { get { return 3; } }

#endregion

#region Editing

/// <summary>
/// parameterList is a nullable Option so that null means "keep the current list". Any supplied
/// Option, even one holding no value, replaces the list. Null keyword and objectName also keep the
/// current values.
/// </summary>
[ExcludeFromCodeCoverage]
public SqlCommentOnRoutineArgType Copy(
        SqlRoutineKeyword keyword = null,
        SqlName objectName = null,
        Option<SqlParameterList>? parameterList = null,
        ICopyTrackerTokenSource trackerTokenSource = null) {
    var node = SqlEmit.Instance.CreateCommentOnRoutineArgType(
        keyword ?? this.Keyword,
        objectName ?? this.ObjectName,
        parameterList ?? this.ParameterList);
    TrackCopy(node, trackerTokenSource);
    return node;
}

/// <summary>
/// Rebuilds the node from the context's replacement for each child, including the optional list.
/// </summary>
[ExcludeFromCodeCoverage]
protected override Compound Replace(ReplacerContext ctx) {
    return SqlEmit.Instance.CreateCommentOnRoutineArgType(
        ctx.Apply(this.Keyword),
        ctx.Apply(this.ObjectName),
        ctx.Apply(this.ParameterList));
}

[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<SqlCommentOnRoutineArgType> {
    #region Construction
    /// <summary>
    /// The parameter list member is set only when the origin's Option has a value. Otherwise the
    /// builder starts with no list.
    /// </summary>
    public Builder(SqlCommentOnRoutineArgType origin = null) : base(origin) {
        if(origin != null) {
            this.keyword = origin.Keyword;
            this.objectName.Value = origin.ObjectName;
            if(origin.ParameterList.HasValue) {
                this.parameterList.Value = origin.ParameterList.Value;
            }
        }
    }
    #endregion

    #region Internal Info
    public override int TypeId { get { return SqlConstants.CommentOnRoutineArgType; } }
    #endregion

    #region Editing
    // keyword
    private SqlRoutineKeyword keyword;
    public SqlRoutineKeyword Keyword {
        get { return this.keyword; }
        set {
            // A null keyword is accepted only when the builder has an origin. In that case Copy's
            // "keyword ?? this.Keyword" keeps the origin's keyword.
            if(this.Origin == null && (object)value == null) {
                throw new ArgumentNullException("value", "Keyword value can't be null."); }
            this.keyword = value;
            // Assigning the field directly bypasses Member tracking, so SetModified records the
            // change explicitly.
            SetModified();
        }
    }
    // objectName
    private BaseBuilder.Member<SqlName> objectName;
    public SqlName ObjectName {
        get { return this.objectName.Value; }
        set {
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

    // parameterList
    private BaseBuilder.Member<SqlParameterList> parameterList;
    /// <summary>
    /// This setter has no null check, because the parameter list is optional.
    /// </summary>
    public SqlParameterList ParameterList {
        get { return this.parameterList.Value; }
        set { this.parameterList.SetValue(value, this); }
    }
    public TBuilder GetParameterListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            where TNode : SqlParameterList {
        return ((IBaseBuilder)this).GetBuilder(factory, ref this.parameterList);
    }
    /// <summary>
    /// A shortcut that uses the parameter list's default factory.
    /// </summary>
    public SqlParameterList.Builder GetParameterListBuilder() {
        return GetParameterListBuilder(SqlParameterList.Factory);
    }
    public void SetParameterListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParameterList {
        this.parameterList.SetBuilder(builder, this);
    }
    public MemberProxy<SqlParameterList> GetParameterListSlot() {
        return CreateMemberProxy(this, (builder) => ref builder.parameterList);
    }

    #endregion

    #region Build
    /// <summary>
    /// A nested parameter-list builder takes precedence, and its Build result is used. Otherwise
    /// the stored value is used, which may be null. Any ArgumentNullException from SqlEmit is
    /// turned into a missing-member exception.
    /// </summary>
    protected override SqlCommentOnRoutineArgType BuildImpl() {
        if(this.Origin == null) {
            try {
                return SqlEmit.Instance.CommentOnRoutineArgType(
                    this.keyword,
                    this.objectName.GetValue(),
                    this.parameterList.Builder?.Build() ?? this.parameterList.Value);
            } catch(ArgumentNullException e) {
                throw this.GetMissingMemberException(e);
            }
        } else {
            // The list is wrapped with Option.New, so Copy always receives a non-null Option and
            // takes the list from the builder rather than keeping the origin's.
            return this.Origin.Copy(
                this.keyword,
                this.objectName.GetValue(),
                Option.New(this.parameterList.Builder?.Build() ?? this.parameterList.Value),
                CopyTrackerToken);
        }
    }
    #endregion
}
#endregion

#region Serialization

[ExcludeFromCodeCoverage]
[Export(typeof(ISerializerDelegate))]
internal class Serializer : CompoundSerializer<SqlCommentOnRoutineArgType> {
    public override long Key { get { return uniqueKey; } }
    protected override void WriteChildren(SqlCommentOnRoutineArgType node, SerializerContext ctx) {
        ctx.Write(node.Keyword);
        ctx.Write(node.ObjectName);
        // The Option writes itself, and CreateObject reads it back with
        // Option<SqlParameterList>.Read after the keyword and name.
        node.ParameterList.Serialize(ctx);
    }
    protected override SqlCommentOnRoutineArgType CreateObject(SerializerContext ctx) {
        return new SqlCommentOnRoutineArgType(
            (SqlRoutineKeyword)ctx.Read(),
            (SqlName)ctx.Read(),
            Option<SqlParameterList>.Read(ctx),
            0);
    }
}
/// <summary>
/// Key returns this value to identify this node type's serializer. It differs from the value used
/// by the materialized view node.
/// </summary>
const long uniqueKey = 639276723485196106L;

#endregion

}

} //namespace
