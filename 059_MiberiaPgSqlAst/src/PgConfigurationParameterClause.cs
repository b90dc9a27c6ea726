/*
 * Immutable node for a configuration parameter clause: a required SqlName plus an optional
 * assignment and an optional FROM CURRENT clause. Nodes come from the validating internal
 * constructors, from the nested serializer, or from Builder, which collects members and then
 * either copies its origin node through Copy or asks PgEmit for a new one. Children are exposed in
 * the fixed order name, assignment, from-current; GetSlot, Replace, WriteChildren and CreateObject
 * all rely on that same order. The remaining constructors produce error nodes from a location or
 * from raw text.
 */
#nullable enable
#pragma warning disable SA1649 // FileNameMustMatchTypeName

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System;

namespace Miberia.Pg.Sql.Ast;

[SuppressMessage(
    "StyleCop.CSharp.MaintainabilityRules",
    "SA1402:Prevent the file to have more than one type",
    Justification = "The version number is equals to the number of nodes that the library has. it will always increase and you cannot avoid this."
)]
public class PgConfigurationParameterClause : PgCompound
{
    /// <summary>
    /// Always set by the validating constructors; may hold null only in error nodes, which never
    /// assign it.
    /// </summary>
    public readonly SqlName Name;
    public readonly Option<PgAssignmentExpression> Assignment;
    public readonly Option<PgFromCurrentClause> FromCurrent;

    public const string NodeName = "ConfigurationParameterClause";

    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    private static NodeFactory? factory;

    /// <summary>
    /// Key under which the nested serializer is registered; it must stay constant so that data
    /// written earlier can still be read.
    /// </summary>
    private const long uniqueKey = 639276723732024330L;

    /// <summary>
    /// Runs MemberValidation first, so a null name throws ArgumentNullException before any base
    /// constructor runs; the ternary never actually passes null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgConfigurationParameterClause(
        SqlName name,
        Option<PgAssignmentExpression> assignment,
        Option<PgFromCurrentClause> fromCurrent
    ) : this(
        MemberValidation(name) ? name : null,
        assignment,
        fromCurrent,
        0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        SqlName name)
    {
        {
            var error = name is null ? nameof(Name) : default;
            if (error is not default(string))
            {
                throw new ArgumentNullException(error, "PgConfigurationParameterClause must not contain null members.");
            }
        }
        return true;
    }

    /// <summary>
    /// Stores the members with no validation; the unused int only sets this overload apart, and the
    /// serializer reaches it by passing default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgConfigurationParameterClause(
        SqlName name,
        Option<PgAssignmentExpression> assignment,
        Option<PgFromCurrentClause> fromCurrent,

        int __filler
    )
        : base(0)
    {
        Name = name;
        Assignment = assignment;
        FromCurrent = fromCurrent;
    }

    /// <summary>
    /// Same validation as the first constructor, but the node also records the given source
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgConfigurationParameterClause(
        SqlName name,
        Option<PgAssignmentExpression> assignment,
        Option<PgFromCurrentClause> fromCurrent,

        ref LocationInfo locationInfo
    ) : this(
        ref locationInfo,
        MemberValidation(name) ? name : null,
        assignment,
        fromCurrent)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgConfigurationParameterClause(
        ref LocationInfo locationInfo,
        SqlName name,
        Option<PgAssignmentExpression> assignment,
        Option<PgFromCurrentClause> fromCurrent
    )
        : base(ref locationInfo, isError: false)
    {
        Name = name;
        Assignment = assignment;
        FromCurrent = fromCurrent;
    }

    /// <summary>
    /// Error-node constructors: they leave every member unset, so Name is null on these nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgConfigurationParameterClause(
            ref LocationInfo locationInfo,
            bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PgConfigurationParameterClause(
            Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal PgConfigurationParameterClause(
            ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PgConfigurationParameterClause(
            PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => PgConstants.ConfigurationParameterClause;

    /// <summary>
    /// Maps child index 0, 1 and 2 to name, assignment and from-current; an empty Option handles
    /// its own Fill, and any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
        case 0:
            return slot.Fill(Name);
        case 1:
            return Assignment.Fill(ref slot);
        case 2:
            return FromCurrent.Fill(ref slot);
        }
            throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// Error nodes are made through the nested NodeFactory, and builders through Builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<PgConfigurationParameterClause, PgConfigurationParameterClause.Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// A null argument keeps the current member, while a non-null Option, even an empty one,
    /// replaces it; for example Copy(assignment: an empty Option) drops the assignment but keeps
    /// name and from-current.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgConfigurationParameterClause Copy(
        SqlName? name = default,
        Option<PgAssignmentExpression>? assignment = default,
        Option<PgFromCurrentClause>? fromCurrent = default,
        ICopyTrackerTokenSource? trackerTokenSource = default
    )
    {
        // Goes through PgEmit rather than a constructor, so nodes made by copying are created the
        // same way as other emitted nodes.
        var newNode = PgEmit.Instance.CreateConfigurationParameterClause(

            name ?? Name,

            assignment is not null ? assignment.Value : Assignment,

            fromCurrent is not null ? fromCurrent.Value : FromCurrent

        );
        // Lets the optional token source record the link between this node and its copy.
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    /// <summary>
    /// Rebuilds the node from each child after the replacer context has been applied, keeping the
    /// slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => PgEmit.Instance.CreateConfigurationParameterClause(

            ctx.Apply(Name),
            ctx.Apply(Assignment),
            ctx.Apply(FromCurrent)

        );

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgConfigurationParameterClause, Builder>
    {
        protected override PgConfigurationParameterClause CreateErrorNode(ref LocationInfo location)
        => new PgConfigurationParameterClause(ref location);

        protected override PgConfigurationParameterClause CreateErrorNode(Sequence<PlainAtom> text)
            => new PgConfigurationParameterClause(text);

        public override Builder CreateBuilder(PgConfigurationParameterClause node)
            => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgConfigurationParameterClause>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Writes name, then assignment, then from-current; CreateObject must read them back in
        /// this same order.
        /// </summary>
        protected override void WriteChildren(
            PgConfigurationParameterClause node,
            SerializerContext ctx)
        {
            ctx.Write(node.Name);
            node.Assignment.Serialize(ctx);
            node.FromCurrent.Serialize(ctx);
        }

        /// <summary>
        /// Passing default picks the unvalidated filler constructor, so a serialized null name is
        /// not rejected here.
        /// </summary>
        protected override PgConfigurationParameterClause CreateObject(
            SerializerContext ctx)
            => new PgConfigurationParameterClause(

                (SqlName)ctx.Read(),
                Option<PgAssignmentExpression>.Read(ctx),
                Option<PgFromCurrentClause>.Read(ctx),

                default);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgConfigurationParameterClause>
    {
        /// <summary>
        /// Starting from an origin copies name, and copies the two optional members only when they
        /// are present, so absent members stay unset in the builder.
        /// </summary>
        public Builder(PgConfigurationParameterClause? origin = default)
            : base(origin)
        {
            if (origin is not null)
            {

                name.Value = origin.Name;

                if (origin.Assignment.HasValue)
                {
                    assignment.Value = origin.Assignment.Value;
                }

                if (origin.FromCurrent.HasValue)
                {
                    fromCurrent.Value = origin.FromCurrent.Value;
                }
            }
        }

        public override int TypeId => PgConstants.ConfigurationParameterClause;

        private Member<Miberia.AnsiSql.AST.SqlName> name;
        public Miberia.AnsiSql.AST.SqlName Name
        {
            get => name.Value;
            set
            {
                // Only the name is required; the two optional setters below accept null.
                name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }
        }

        /// <summary>
        /// Returns a nested builder for the name slot, made by the given factory; it is held in the
        /// member, so BuildImpl can use it.
        /// </summary>
        public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref name);
        }

        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
        {
            name.SetBuilder(builder, this);
        }

        public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
        {
            // The ref lambda lets the proxy read and write the name field of this builder
            // directly.
            return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, member => ref member.name);
        }

        private Member<Miberia.Pg.Sql.Ast.PgAssignmentExpression> assignment;
        public Miberia.Pg.Sql.Ast.PgAssignmentExpression Assignment
        {
            get => assignment.Value;
            set
            {
                assignment.SetValue(value, this);
            }
        }

        public TBuilder GetAssignmentBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.Pg.Sql.Ast.PgAssignmentExpression where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref assignment);
        }

        /// <summary>
        /// Shortcut that uses PgAssignmentExpression's own factory.
        /// </summary>
        public Miberia.Pg.Sql.Ast.PgAssignmentExpression.Builder GetAssignmentBuilder()
            => GetAssignmentBuilder(Miberia.Pg.Sql.Ast.PgAssignmentExpression.Factory);

        public void SetAssignmentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.Pg.Sql.Ast.PgAssignmentExpression
        {
            assignment.SetBuilder(builder, this);
        }

        public Zenletia.Common.AST.MemberProxy<Miberia.Pg.Sql.Ast.PgAssignmentExpression> GetAssignmentSlot()
        {
            return CreateMemberProxy<Builder, Miberia.Pg.Sql.Ast.PgAssignmentExpression>(this, member => ref member.assignment);
        }

        private Member<Miberia.Pg.Sql.Ast.PgFromCurrentClause> fromCurrent;
        public Miberia.Pg.Sql.Ast.PgFromCurrentClause FromCurrent
        {
            get => fromCurrent.Value;
            set
            {
                fromCurrent.SetValue(value, this);
            }
        }

        public TBuilder GetFromCurrentBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.Pg.Sql.Ast.PgFromCurrentClause where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref fromCurrent);
        }

        public void SetFromCurrentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.Pg.Sql.Ast.PgFromCurrentClause
        {
            fromCurrent.SetBuilder(builder, this);
        }

        public Zenletia.Common.AST.MemberProxy<Miberia.Pg.Sql.Ast.PgFromCurrentClause> GetFromCurrentSlot()
        {
            return CreateMemberProxy<Builder, Miberia.Pg.Sql.Ast.PgFromCurrentClause>(this, member => ref member.fromCurrent);
        }

        /// <summary>
        /// A nested builder, if one was set, takes priority over a plain value for the optional
        /// members.
        /// </summary>
        protected override PgConfigurationParameterClause BuildImpl()
        {
            if (this.Origin != null)
            {
                // With an origin, the node is rebuilt through Copy; each optional member is
                // wrapped in a non-null Option, so it always overrides the origin's value.
                return this.Origin.Copy(
                    name.GetValue(),
                    Option.New(this.assignment.Builder?.Build() ?? this.assignment.Value),
                    Option.New(this.fromCurrent.Builder?.Build() ?? this.fromCurrent.Value),
                    this.CopyTrackerToken
                );
            }

            // Without an origin, PgEmit validates the members; a missing name surfaces as
            // ArgumentNullException.
            try
            {
                return PgEmit.Instance.ConfigurationParameterClause(
                    name.GetValue(),
                    this.assignment.Builder?.Build() ?? this.assignment.Value,
                    this.fromCurrent.Builder?.Build() ?? this.fromCurrent.Value
                );
            }
            catch (System.ArgumentNullException e)
            {
                // Converts the null-argument error into the builder's missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }
}
