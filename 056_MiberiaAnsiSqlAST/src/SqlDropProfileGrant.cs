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
/// Represents a SQL DROP PROFILE GRANT statement atom.
/// 
/// Please visit one of the following linked for more information.
/// https://www.w3schools.com/Sql/Sql_ref_grant.asp.
/// </summary>
[SuppressMessage("Microsoft.Style", "CCN0071:DoNotCastToTheSameTypeAsCompared", Justification = "Seems to be a bug in microsoft's roslyn source code")]
public class SqlDropProfileGrant : SqlCompound, ISqlGrant
{
    /// <summary>
    /// The DROP keyword.
    /// </summary>
    public readonly SqlKeyword Drop;

    /// <summary>
    /// The PROFILE keyword.
    /// </summary>
    public readonly SqlKeyword Profile;

    /// <summary>
    /// The name for this node.
    /// </summary>
    public const string NodeName = "DropProfileGrant";

    /// <summary>
    /// The factory instance of this node.
    /// </summary>
    private static SqlDropProfileGrant.NodeFactory factory;

    /// <summary>
    /// The unique key for serialization and deserialization.
    /// </summary>
    private const long uniqueKey = 639276723485901071;

    #region SqlDropProfileGrant constructors and node factory

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropProfileGrant" /> class from being created.
        /// </summary>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        /// <param name="profile">
        /// The PROFILE keyword.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal SqlDropProfileGrant(SqlKeyword drop, SqlKeyword profile)
            : this(MemberValidation(drop, profile) ? drop : null, profile, default)
        {
        }

        /// <summary>
        /// Check if every member not null.
        /// </summary>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        /// <param name="profile">
        /// The PROFILE keyword.
        /// </param>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword profile)
        {
            // Drop is checked before Profile, so when both are null the exception names "Drop".
            // Returning true lets this run inside a constructor initializer.
            if (drop is null || profile is null) throw new ArgumentNullException(drop is null ? "Drop" : profile is null ? "Profile" : "", "SqlDropProfileGrant must not contain null members.");
            // Always true when reached.
            return true;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropProfileGrant" /> class from being created.
        /// </summary>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        /// <param name="profile">
        /// The PROFILE keyword.
        /// </param>
        /// <param name="__filler">
        /// This parameter its not used, only need to be different from the other
        /// constructors.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlDropProfileGrant(SqlKeyword drop, SqlKeyword profile, int __filler)
            : base(0)
        {
            // No null check here. Deserialization uses this path, so null keywords read from a
            // stream are stored.
            this.Drop = drop;
            // Profile pairs with slot index 1 and is the second serialized value.
            this.Profile = profile;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropProfileGrant" /> class from being created.
        /// </summary>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        /// <param name="profile">
        /// The PROFILE keyword.
        /// </param>
        /// <param name="locationInfo">
        /// The location info of this node.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Throws if any argument its null.
        /// </exception>
        [ExcludeFromCodeCoverage]
        internal SqlDropProfileGrant(SqlKeyword drop, SqlKeyword profile, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, profile) ? drop : null, profile)
        {
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropProfileGrant" /> class from being created.
        /// </summary>
        /// <param name="locationInfo">
        /// The location info of this node.
        /// </param>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        /// <param name="profile">
        /// The PROFILE keyword.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlDropProfileGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword profile)
            : base(ref locationInfo, false)
        {
            // Validation already ran in the internal overload. Subclasses calling this directly
            // skip it.
            this.Drop = drop;
            // Second member, matching slot 1.
            this.Profile = profile;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropProfileGrant" /> class from being created.
        /// </summary>
        /// <param name="locationInfo">
        /// The location info of this node.
        /// </param>
        /// <param name="isError">
        /// This constructor is used when only a error node is needed. This argument its not
        /// used.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlDropProfileGrant(ref LocationInfo locationInfo, bool isError)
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
        protected internal SqlDropProfileGrant(Sequence<PlainAtom> text)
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
        protected internal SqlDropProfileGrant(ref LocationInfo locationInfo)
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
        protected SqlDropProfileGrant(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Gets the <see cref="SqlConstants.DropProfileGrant" /> value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.DropProfileGrant;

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
            // Drop is slot 0 and Profile is slot 1, as SlotCount of 2 states. The serializer uses
            // the same order.
            if (index == 0)
            {
                // Next index comes from Slot.Fill.
                return slot.Fill(this.Drop);
            }
            else if (index == 1)
            {
                // Index 1 is the last valid slot.
                return slot.Fill(this.Profile);
            }
            else
            {
                // Any index outside 0 to 1 is rejected.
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
    /// Gets the factory that produces instances of <see cref="SqlDropProfileGrant" /> and <see cref="SqlDropProfileGrant.Builder" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlDropProfileGrant, SqlDropProfileGrant.Builder> Factory => factory ?? (factory = new SqlDropProfileGrant.NodeFactory());

    /// <summary>
    /// Create a new instance of <see cref="SqlDropProfileGrant" /> identically to this instance.
    /// </summary>
    /// <param name="trackerTokenSource">
    /// Token to track this generated node.
    /// </param>
    /// <returns>
    /// A copy of this instance.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public SqlDropProfileGrant Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // Child keywords are passed by reference, so the copy and this node share them.
        var result = SqlEmit.Instance.CreateDropProfileGrant(this.Drop, this.Profile);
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
        // Apply runs on Drop, then on Profile, in slot order. This node is not changed.
        return SqlEmit.Instance.CreateDropProfileGrant(
            ctx.Apply<SqlKeyword>(this.Drop),
            ctx.Apply<SqlKeyword>(this.Profile)
        );
    }

    /// <summary>
    /// To use as the factory of <see cref="SqlDropProfileGrant" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlDropProfileGrant, SqlDropProfileGrant.Builder>
    {
        /// <summary>
        /// Create a new instance of <see cref="SqlDropProfileGrant" /> an error node.
        /// </summary>
        /// <param name="location">
        /// The location info of this node.
        /// </param>
        /// <returns>
        /// New instance of the error node with the given location info.
        /// </returns>
        protected override SqlDropProfileGrant CreateErrorNode(ref LocationInfo location)
        {
            // Error node with location only.
            return new SqlDropProfileGrant(ref location);
        }

        /// <summary>
        /// Create a new instance of <see cref="SqlDropProfileGrant" /> from a sequence.
        /// </summary>
        /// <param name="text">
        /// Sequence of recoverable nodes on this error node.
        /// </param>
        /// <returns>
        /// New instance of the error node with the given sequence.
        /// </returns>
        protected override SqlDropProfileGrant CreateErrorNode(Sequence<PlainAtom> text)
        {
            // Error node keeping the recovered text.
            return new SqlDropProfileGrant(text);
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
        public override SqlDropProfileGrant.Builder CreateBuilder(SqlDropProfileGrant node)
        {
            // The builder takes this node as its origin.
            return new SqlDropProfileGrant.Builder(node);
        }
    }

    /// <summary>
    /// The serializer of the <see cref="SqlDropProfileGrant" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlDropProfileGrant>
    {
        /// <summary>
        /// Gets the unique key for identify this serializer on the assembly metadata.
        /// </summary>
        public override long Key => uniqueKey;

        /// <summary>
        /// Write all node atoms into the stream.
        /// </summary>
        /// <param name="node">
        /// The <see cref="SqlDropProfileGrant" /> with all atoms to write.
        /// </param>
        /// <param name="ctx">
        /// The writing context.
        /// </param>
        protected override void WriteChildren(SqlDropProfileGrant node, SerializerContext ctx)
        {
            // Drop is written first, matching the first Read in CreateObject.
            ctx.Write(node.Drop);
            // Profile is written second. The write order and read order must change together.
            ctx.Write(node.Profile);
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
        protected override SqlDropProfileGrant CreateObject(SerializerContext ctx)
        {
            // Left-to-right evaluation makes the first Read become Drop and the second become
            // Profile. The cast fails on any non-keyword entry.
            return new SqlDropProfileGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// The context to modify the <see cref="SqlDropProfileGrant" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlDropProfileGrant>
    {
        /// <summary>
        /// Create a builder for the <paramref name="origin" />.
        /// </summary>
        /// <param name="origin">
        /// The node to clone into the builder.
        /// </param>
        public Builder(SqlDropProfileGrant? origin = null)
            : base(origin)
        {
        }

        /// <summary>
        /// Gets the <see cref="SqlConstants.DropProfileGrant" /> value.
        /// </summary>
        public override int TypeId => SqlConstants.DropProfileGrant;

        /// <summary>
        /// Create the <see cref="SqlDropProfileGrant" /> instance based on the builder configuration.
        /// If the <see cref="CompoundBuilder{T}.Origin" /> was not null the Origin will be returned.
        /// </summary>
        /// <returns>
        /// A partial clone of the origin or an instance using <see cref="SqlEmit" />.
        /// </returns>
        protected override SqlDropProfileGrant BuildImpl()
        {
            // An origin takes priority. Builder comments are ignored in that case.
            if (this.Origin is not null)
            {
                // The copy is linked to the origin through the builder's token.
                return this.Origin.Copy(this.CopyTrackerToken);
            }

            // Without an origin, the node comes from SqlEmit and the comments.
            try
            {
                // A missing required member surfaces as ArgumentNullException.
                return SqlEmit.Instance.DropProfileGrant(this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                // Converted to the builder's missing-member exception.
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
