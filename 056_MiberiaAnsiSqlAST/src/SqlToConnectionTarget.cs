/*
 * Represents a node made of a TO keyword followed by a connection target, which is either a server
 * connection or a keyword. The public constructors run MemberValidation, which throws on a null
 * member before any field is assigned. The error and raw-text constructors leave both members
 * unset. Copy and Replace build new nodes through SqlEmit.Instance. The nested Builder holds an
 * editable connection target, and its BuildImpl either copies its origin or asks SqlEmit for a
 * fresh node. The Serializer writes To and then ConnectionTarget, and reads them back in that same
 * order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

/// <summary>
/// Model for the <see cref="SqlToConnectionTarget"/> element.
/// </summary>
#pragma warning disable SA1009 // Closing parenthesis should not be followed by a space.
public class SqlToConnectionTarget :
    SqlCompound
{
    /// <summary>
    /// The name of the 'ToConnectionTarget' node.
    /// </summary>
    public const string NodeName = "ToConnectionTarget";

    /// <summary>
    /// The 'To' attribute.
    /// </summary>
    public readonly SqlKeyword To;

    /// <summary>
    /// The 'ConnectionTarget' attribute.
    /// </summary>
    public readonly Choice<SqlConnectToServer, SqlKeyword> ConnectionTarget;
#pragma warning restore SA1009 // Closing parenthesis should not be followed by a space.

    /// <summary>
    /// Holds the NodeFactory created on the first read of Factory and reused on every later read.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Returned as the Serializer's Key; nothing else in this class reads it.
    /// </summary>
    private const long uniqueKey = 639276723486423387L;

    /// <summary>
    /// MemberValidation runs inside the chained call, so a null member throws before the protected
    /// constructor assigns any field; because validation returns true, to is passed through
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlToConnectionTarget(
        SqlKeyword to,
        Choice<SqlConnectToServer, SqlKeyword> connectionTarget)
        : this(
              MemberValidation(to, connectionTarget) ? to : null,
              connectionTarget,
              0)
    {
    }

    /// <summary>
    /// Returns true or throws. Members are checked in declaration order and the first null one is
    /// named, so when both to and connectionTarget.Value are null the exception names To. The
    /// choice itself is not null-tested; only its Value is.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        SqlKeyword to,
        Choice<SqlConnectToServer, SqlKeyword> connectionTarget)
    {
        var memberName =
            to == null ? nameof(To) :
            connectionTarget.Value == null ? nameof(ConnectionTarget) :
            null;

        if (memberName != null)
        {
            throw new ArgumentNullException(memberName, $"{nameof(SqlToConnectionTarget)} must not contain null members.");
        }

        return true;
    }

#pragma warning disable SA1009 // Closing parenthesis should not be followed by a space.
    /// <summary>
    /// Assigns both members without validation; the unused int only separates this overload from
    /// the validating one, and the Serializer rebuilds nodes through it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlToConnectionTarget(
        SqlKeyword to,
        Choice<SqlConnectToServer, SqlKeyword> connectionTarget,
        int __filler)
#pragma warning restore SA1009 // Closing parenthesis should not be followed by a space.
        : base(0)
    {
        this.To = to;
        this.ConnectionTarget = connectionTarget;
    }

    /// <summary>
    /// Takes the same validation path as the plain internal constructor, then records the source
    /// location on a node that is not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlToConnectionTarget(
        SqlKeyword to,
        Choice<SqlConnectToServer, SqlKeyword> connectionTarget,
        ref LocationInfo locationInfo)
        : this(
              ref locationInfo,
              MemberValidation(to, connectionTarget) ? to : null,
              connectionTarget)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlToConnectionTarget(
        ref LocationInfo locationInfo,
        SqlKeyword to,
        Choice<SqlConnectToServer, SqlKeyword> connectionTarget)
        : base(ref locationInfo, isError: false)
    {
        this.To = to;
        this.ConnectionTarget = connectionTarget;
    }

    /// <summary>
    /// Lets derived types choose the error flag for a location; no members are set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlToConnectionTarget(
        ref LocationInfo locationInfo,
        bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Builds a node from raw text with no members set; NodeFactory uses it for error nodes created
    /// from text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlToConnectionTarget(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Marks the node as an error at the given location; NodeFactory's location-based
    /// CreateErrorNode uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlToConnectionTarget(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    /// <summary>
    /// Wraps a single atom, so To and ConnectionTarget stay unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlToConnectionTarget(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.ToConnectionTarget;

    /// <summary>
    /// Slot 0 is To and slot 1 is ConnectionTarget, matching SlotCount of 2; any other index throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) =>
        index switch
        {
            0 => slot.Fill(this.To),
            1 => this.ConnectionTarget.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds"),
        };

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    /// <summary>
    /// Gets the factory for <see cref="SqlToConnectionTarget"/> elements.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlToConnectionTarget, Builder> Factory =>
        factory ?? (factory = new NodeFactory());

    /// <summary>
    /// To is always carried over. A connectionTarget whose Kind is 0 keeps this node's current
    /// target, so only a choice with a non-zero Kind replaces it; the new node is then passed to
    /// TrackCopy with the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlToConnectionTarget Copy(
        Choice<SqlConnectToServer, SqlKeyword> connectionTarget = default,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = SqlEmit.Instance.CreateToConnectionTarget(
            this.To,
            connectionTarget.Kind == 0 ? this.ConnectionTarget : connectionTarget);

        this.TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Applies the context to each member and builds a new node from the results; this node's
    /// readonly fields are not changed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        return SqlEmit.Instance.CreateToConnectionTarget(
            ctx.Apply(this.To),
            ctx.Apply(this.ConnectionTarget));
    }

    /// <summary>
    /// Creates a new specific instance of <see cref="SqlToConnectionTarget"/> nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlToConnectionTarget, Builder>
    {
        protected override SqlToConnectionTarget CreateErrorNode(ref LocationInfo location)
        {
            return new SqlToConnectionTarget(ref location);
        }

        protected override SqlToConnectionTarget CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlToConnectionTarget(text);
        }

        /// <summary>
        /// Returns a Builder constructed with the given node as its origin.
        /// </summary>
        public override Builder CreateBuilder(SqlToConnectionTarget node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Used for serialize and deserialize <see cref="SqlToConnectionTarget"/> nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlToConnectionTarget>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order must match CreateObject's read order: To first, then ConnectionTarget.
        /// </summary>
        protected override void WriteChildren(SqlToConnectionTarget node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            ctx.Write(node.To);
            node.ConnectionTarget.Serialize(ctx);
        }

        /// <summary>
        /// Goes through the filler constructor, so deserialized members are not checked by
        /// MemberValidation.
        /// </summary>
        protected override SqlToConnectionTarget CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            return new SqlToConnectionTarget(
                (SqlKeyword)ctx.Read(),
                Choice<SqlConnectToServer, SqlKeyword>.Read(ctx),
                0);
        }
    }

    /// <summary>
    /// Provides the means for building and rebuilding <see cref="SqlToConnectionTarget"/> nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder :
        Zenletia.Common.AST.CompoundBuilder<SqlToConnectionTarget>
    {
        /// <summary>
        /// Current target value, seeded from the origin; BuildImpl overwrites it with the built
        /// result while connectionTargetBuilder is in use.
        /// </summary>
        private Choice<SqlConnectToServer, SqlKeyword> connectionTarget;

        /// <summary>
        /// Created lazily by ConnectionTargetBuilder; while it is non-null, its built value takes
        /// precedence over connectionTarget in BuildImpl.
        /// </summary>
        private ChoiceBuilder<SqlConnectToServer, SqlKeyword> connectionTargetBuilder;

        public Builder(SqlToConnectionTarget origin = null)
            : base(origin)
        {
            // Only ConnectionTarget is copied from the origin; the builder does not hold To.
            if (origin != null)
            {
                this.connectionTarget = origin.ConnectionTarget;
            }
        }

        public override int TypeId => SqlConstants.ToConnectionTarget;

        public ChoiceBuilder<SqlConnectToServer, SqlKeyword> ConnectionTargetBuilder =>
            this.connectionTargetBuilder ?? (this.connectionTargetBuilder = this.CreateChoiceBuilder(this.connectionTarget));

        public Choice<SqlConnectToServer, SqlKeyword> ConnectionTarget
        {
            get => this.connectionTarget;
            set
            {
                // A null Value is rejected only for builders without an origin; when there is an
                // origin, it is stored as given.
                if (this.Origin == null && value.Value == null)
                {
                    throw new ArgumentNullException(nameof(value), "ConnectionTarget value can't be null.");
                }

                this.connectionTarget = value;
                this.SetModified();
                // Drops any child builder so BuildImpl uses this assigned value instead of one
                // built from the earlier target.
                this.connectionTargetBuilder = null;
            }
        }

        protected override SqlToConnectionTarget BuildImpl()
        {
            // With an origin, the result is a Copy of it that keeps the origin's To; any built
            // child value is also written back into connectionTarget.
            if (this.Origin != null)
            {
                var result = this.Origin;
                return result.Copy(
                    this.connectionTargetBuilder != null ? this.connectionTarget = this.connectionTargetBuilder.Build() : 
                    this.connectionTarget,
                    trackerTokenSource: this.CopyTrackerToken);
            }

            // Without an origin, only the target and the comments are given to SqlEmit. An
            // ArgumentNullException from it is passed to GetMissingMemberException, and the
            // exception that returns is thrown.
            try
            {
                var factory = SqlEmit.Instance;
                return factory.ToConnectionTarget(
                    this.connectionTargetBuilder != null ? this.connectionTarget = this.connectionTargetBuilder.Build() : 
                    this.connectionTarget,
                    this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
