namespace Miberia.AnsiSql.AST;

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;
using Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// Represents a SQL DROP ROLE GRANT statement atom.
/// 
/// Please visit one of the following linked for more information.
/// https://www.w3schools.com/Sql/Sql_ref_grant.asp.
/// </summary>
[SuppressMessage("Microsoft.Style", "CCN0071:DoNotCastToTheSameTypeAsCompared", Justification = "Seems to be a bug in microsoft's roslyn source code")]
public class SqlDropRoleGrant : SqlCompound, ISqlGrant
{
    /// <summary>
    /// The DROP keyword.
    /// </summary>
    public readonly SqlKeyword Drop;

    /// <summary>
    /// The ROLE keyword.
    /// </summary>
    public readonly SqlKeyword Role;

    /// <summary>
    /// The name for this node.
    /// </summary>
    public const string NodeName = "DropRoleGrant";

    /// <summary>
    /// The factory instance of this node.
    /// </summary>
    private static SqlDropRoleGrant.NodeFactory factory;

    /// <summary>
    /// The unique key for serialization and deserialization.
    /// </summary>
    private const long uniqueKey = 639276723485902135;

    #region SqlDropRoleGrant constructors and node factory

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropRoleGrant" /> class from being created.
        /// </summary>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        /// <param name="role">
        /// The ROLE keyword.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal SqlDropRoleGrant(SqlKeyword drop, SqlKeyword role)
            : this(MemberValidation(drop, role) ? drop : null, role, default)
        {
        }

        /// <summary>
        /// Check if every member not null.
        /// </summary>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        /// <param name="role">
        /// The ROLE keyword.
        /// </param>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword role)
        {
            // Drop is checked before Role, so "Drop" is named when both are null. Returning true
            // lets this run inside a constructor initializer.
            if (drop is null || role is null) throw new ArgumentNullException(drop is null ? "Drop" : role is null ? "Role" : "", "SqlDropRoleGrant must not contain null members.");
            // Always true when reached.
            return true;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropRoleGrant" /> class from being created.
        /// </summary>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        /// <param name="role">
        /// The ROLE keyword.
        /// </param>
        /// <param name="__filler">
        /// This parameter its not used, only need to be different from the other
        /// constructors.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlDropRoleGrant(SqlKeyword drop, SqlKeyword role, int __filler)
            : base(0)
        {
            // Stored without a null check. The deserializer uses this path through the int
            // overload.
            this.Drop = drop;
            // Role is slot 1 and the second serialized value.
            this.Role = role;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropRoleGrant" /> class from being created.
        /// </summary>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        /// <param name="role">
        /// The ROLE keyword.
        /// </param>
        /// <param name="locationInfo">
        /// The location info of this node.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Throws if any argument its null.
        /// </exception>
        [ExcludeFromCodeCoverage]
        internal SqlDropRoleGrant(SqlKeyword drop, SqlKeyword role, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, role) ? drop : null, role)
        {
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropRoleGrant" /> class from being created.
        /// </summary>
        /// <param name="locationInfo">
        /// The location info of this node.
        /// </param>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        /// <param name="role">
        /// The ROLE keyword.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlDropRoleGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword role)
            : base(ref locationInfo, false)
        {
            // Validation already ran in the internal overload. Subclasses calling this directly
            // skip it.
            this.Drop = drop;
            // Second member, matching slot 1.
            this.Role = role;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropRoleGrant" /> class from being created.
        /// </summary>
        /// <param name="locationInfo">
        /// The location info of this node.
        /// </param>
        /// <param name="isError">
        /// This constructor is used when only a error node is needed. This argument its not
        /// used.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlDropRoleGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// This constructor is used only as a error node, please do not use it to construct a
        /// new one.
        /// </summary>
        /// <param name="text">
        /// The minimum text that can be recovered from this node.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal SqlDropRoleGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error nodes constructor.
        /// </summary>
        /// <param name="locationInfo">
        /// The location info of this node.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal SqlDropRoleGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// This constructor is used only for recover atoms from other not consumed nodes.
        /// Please do not use it to construct a new one.
        /// </summary>
        /// <param name="node">
        /// The node with recoverable text.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlDropRoleGrant(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Gets the <see cref="SqlConstants.DropRoleGrant" /> value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.DropRoleGrant;

        /// <summary>
        /// Gets an slot by its index.
        /// </summary>
        /// <param name="index">
        /// The index of the slot.
        /// </param>
        /// <param name="slot">
        /// The slot to fill.
        /// </param>
        /// <returns>
        /// The next slot index.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// Throws if the slot index its not valid.
        /// </exception>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Drop is slot 0 and Role is slot 1, matching SlotCount of 2 and the serializer order.
            if (index == 0)
            {
                // Next index comes from Slot.Fill.
                return slot.Fill(this.Drop);
            }
            else if (index == 1)
            {
                // Index 1 is the last valid slot.
                return slot.Fill(this.Role);
            }
            else
            {
                // Indexes outside 0 to 1 are rejected.
                throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the slot count of the atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
    #endregion

    /// <summary>
    /// Gets the factory that produces instances of <see cref="SqlDropRoleGrant" /> and <see cref="SqlDropRoleGrant.Builder" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlDropRoleGrant, SqlDropRoleGrant.Builder> Factory => factory ?? (factory = new SqlDropRoleGrant.NodeFactory());

    /// <summary>
    /// Create a new instance of <see cref="SqlDropRoleGrant" /> identically to this instance.
    /// </summary>
    /// <param name="trackerTokenSource">
    /// Token to track this generated node.
    /// </param>
    /// <returns>
    /// A copy of this instance.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public SqlDropRoleGrant Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // Child keywords are shared with the copy, not cloned here.
        var result = SqlEmit.Instance.CreateDropRoleGrant(this.Drop, this.Role);
        // Records the copy against this node. The token may be null.
        this.TrackCopy(result, trackerTokenSource);
        // Always a new instance.
        return result;
    }

    /// <summary>
    /// Clone this node with a ReplacerContext.
    /// </summary>
    /// <param name="ctx">
    /// The <see cref="ReplacerContext" />.
    /// </param>
    /// <returns>
    /// The node with its children cloned with as the <see cref="ReplacerContext" /> requires.
    /// </returns>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Apply runs on Drop, then on Role, in slot order. This node stays unchanged.
        return SqlEmit.Instance.CreateDropRoleGrant(
            ctx.Apply<SqlKeyword>(this.Drop),
            ctx.Apply<SqlKeyword>(this.Role)
        );
    }

    /// <summary>
    /// To use as the factory of <see cref="SqlDropRoleGrant" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlDropRoleGrant, SqlDropRoleGrant.Builder>
    {
        /// <summary>
        /// Create a new instance of <see cref="SqlDropRoleGrant" /> an error node.
        /// </summary>
        /// <param name="location">
        /// The location info of this node.
        /// </param>
        /// <returns>
        /// New instance of the error node with the given location info.
        /// </returns>
        protected override SqlDropRoleGrant CreateErrorNode(ref LocationInfo location)
        {
            // Error node with location only.
            return new SqlDropRoleGrant(ref location);
        }

        /// <summary>
        /// Create a new instance of <see cref="SqlDropRoleGrant" /> from a sequence.
        /// </summary>
        /// <param name="text">
        /// Sequence of recoverable nodes on this error node.
        /// </param>
        /// <returns>
        /// New instance of the error node with the given sequence.
        /// </returns>
        protected override SqlDropRoleGrant CreateErrorNode(Sequence<PlainAtom> text)
        {
            // Error node keeping the recovered text.
            return new SqlDropRoleGrant(text);
        }

        /// <summary>
        /// Create a builder for a existing node.
        /// </summary>
        /// <param name="node">
        /// Node to be used for the builder.
        /// </param>
        /// <returns>
        /// The builder ready to use.
        /// </returns>
        public override SqlDropRoleGrant.Builder CreateBuilder(SqlDropRoleGrant node)
        {
            // The builder takes this node as its origin.
            return new SqlDropRoleGrant.Builder(node);
        }
    }

    /// <summary>
    /// The serializer of the <see cref="SqlDropRoleGrant" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlDropRoleGrant>
    {
        /// <summary>
        /// Gets the unique key for identify this serializer on the assembly metadata.
        /// </summary>
        public override long Key => uniqueKey;

        /// <summary>
        /// Write all node atoms into the stream.
        /// </summary>
        /// <param name="node">
        /// The <see cref="SqlDropRoleGrant" /> with all atoms to write.
        /// </param>
        /// <param name="ctx">
        /// The writing context.
        /// </param>
        protected override void WriteChildren(SqlDropRoleGrant node, SerializerContext ctx)
        {
            // Drop is written first, matching the first Read in CreateObject.
            ctx.Write(node.Drop);
            // Role is written second. The write order and read order must stay in step.
            ctx.Write(node.Role);
        }

        /// <summary>
        /// Create an instance after reading all atoms from the stream.
        /// </summary>
        /// <param name="ctx">
        /// The reading context.
        /// </param>
        /// <returns>
        /// The node instance with all atoms read.
        /// </returns>
        protected override SqlDropRoleGrant CreateObject(SerializerContext ctx)
        {
            // Left-to-right argument evaluation maps the first Read to Drop and the second to
            // Role. The int overload skips null validation.
            return new SqlDropRoleGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// The context to modify the <see cref="SqlDropRoleGrant" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlDropRoleGrant>
    {
        /// <summary>
        /// Create a builder for the <paramref name="origin" />.
        /// </summary>
        /// <param name="origin">
        /// The node to clone into the builder.
        /// </param>
        public Builder(SqlDropRoleGrant? origin = null)
            : base(origin)
        {
        }

        /// <summary>
        /// Gets the <see cref="SqlConstants.DropRoleGrant" /> value.
        /// </summary>
        public override int TypeId => SqlConstants.DropRoleGrant;

        /// <summary>
        /// Create the <see cref="SqlDropRoleGrant" /> instance based on the builder configuration.
        /// If the <see cref="CompoundBuilder{T}.Origin" /> was not null the Origin will be returned.
        /// </summary>
        /// <returns>
        /// A partial clone of the origin or an instance using <see cref="SqlEmit" />.
        /// </returns>
        protected override SqlDropRoleGrant BuildImpl()
        {
            // An origin takes priority, and the builder's comments are not applied to it.
            if (this.Origin is not null)
            {
                // The copy is tracked with the builder's token.
                return this.Origin.Copy(this.CopyTrackerToken);
            }

            // Without an origin, SqlEmit builds the node from the comments.
            try
            {
                // A missing required member is reported as ArgumentNullException.
                return SqlEmit.Instance.DropRoleGrant(this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                // Rethrown as the builder's missing-member exception, so callers handle one error
                // type.
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
