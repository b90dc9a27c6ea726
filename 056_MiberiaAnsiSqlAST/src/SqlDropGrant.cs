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
/// Represents a SQL DROP GRANT statement atom.
/// 
/// Please visit one of the following linked for more information.
/// https://www.w3schools.com/Sql/Sql_ref_grant.asp.
/// </summary>
[SuppressMessage("Microsoft.Style", "CCN0071:DoNotCastToTheSameTypeAsCompared", Justification = "Seems to be a bug in microsoft's roslyn source code")]
public class SqlDropGrant : SqlCompound, ISqlGrant
{
    /// <summary>
    /// The DROP keyword.
    /// </summary>
    public readonly SqlKeyword Drop;

    /// <summary>
    /// The name for this node.
    /// </summary>
    public const string NodeName = "DropGrant";

    /// <summary>
    /// The factory instance of this node.
    /// </summary>
    private static SqlDropGrant.NodeFactory factory;

    /// <summary>
    /// The unique key for serialization and deserialization.
    /// </summary>
    private const long uniqueKey = 639276723485898927;

    #region SqlDropGrant constructors and node factory

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropGrant" /> class from being created.
        /// </summary>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal SqlDropGrant(SqlKeyword drop)
            : this(MemberValidation(drop) ? drop : null, default)
        {
        }

        /// <summary>
        /// Check if every member not null.
        /// </summary>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop)
        {
            // Throws before any field is set, naming the first null member: "Drop" when the
            // keyword is missing. It returns true so it can run inside a constructor initializer,
            // where only an expression is allowed.
            if (drop is null) throw new ArgumentNullException(drop is null ? "Drop" : "", "SqlDropGrant must not contain null members.");
            // Always true when reached, so the caller's conditional always passes the argument
            // through unchanged.
            return true;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropGrant" /> class from being created.
        /// </summary>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        /// <param name="__filler">
        /// This parameter its not used, only need to be different from the other
        /// constructors.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlDropGrant(SqlKeyword drop, int __filler)
            : base(0)
        {
            // This constructor does no null check. The serializer reaches it through the int
            // overload, so a null read from a stream is stored as is.
            this.Drop = drop;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropGrant" /> class from being created.
        /// </summary>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        /// <param name="locationInfo">
        /// The location info of this node.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Throws if any argument its null.
        /// </exception>
        [ExcludeFromCodeCoverage]
        internal SqlDropGrant(SqlKeyword drop, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop) ? drop : null)
        {
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropGrant" /> class from being created.
        /// </summary>
        /// <param name="locationInfo">
        /// The location info of this node.
        /// </param>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlDropGrant(ref LocationInfo locationInfo, SqlKeyword drop)
            : base(ref locationInfo, false)
        {
            // Stores the keyword after MemberValidation has already run in the internal overload
            // that chains here.
            this.Drop = drop;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropGrant" /> class from being created.
        /// </summary>
        /// <param name="locationInfo">
        /// The location info of this node.
        /// </param>
        /// <param name="isError">
        /// This constructor is used when only a error node is needed. This argument its not
        /// used.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlDropGrant(ref LocationInfo locationInfo, bool isError)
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
        protected internal SqlDropGrant(Sequence<PlainAtom> text)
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
        protected internal SqlDropGrant(ref LocationInfo locationInfo)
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
        protected SqlDropGrant(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Gets the <see cref="SqlConstants.DropGrant" /> value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.DropGrant;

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
            // Slot 0 is the only slot, which matches SlotCount of 1. The slot order must match the
            // order WriteChildren writes and Replace applies members.
            if (index == 0)
            {
                // Returns whatever index Slot.Fill reports as next, so the caller walks slots by
                // that value rather than by counting.
                return slot.Fill(this.Drop);
            }
            else
            {
                // Any index other than 0 is rejected, negative numbers included.
                throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the slot count of the atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
    #endregion

    /// <summary>
    /// Gets the factory that produces instances of <see cref="SqlDropGrant" /> and <see cref="SqlDropGrant.Builder" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlDropGrant, SqlDropGrant.Builder> Factory => factory ?? (factory = new SqlDropGrant.NodeFactory());

    /// <summary>
    /// Create a new instance of <see cref="SqlDropGrant" /> identically to this instance.
    /// </summary>
    /// <param name="trackerTokenSource">
    /// Token to track this generated node.
    /// </param>
    /// <returns>
    /// A copy of this instance.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public SqlDropGrant Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // Builds through SqlEmit, so the copy goes through the same creation path as new nodes.
        // The Drop keyword is passed by reference, not copied here.
        var result = SqlEmit.Instance.CreateDropGrant(this.Drop);
        // Links the new node to this one through the optional token. A null token is passed on
        // unchanged.
        this.TrackCopy(result, trackerTokenSource);
        // The result is always a new node, even when nothing changed.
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
        // Each child goes through ctx.Apply first, so a replacement chosen by the context lands in
        // the new node. This node is left untouched.
        return SqlEmit.Instance.CreateDropGrant(
            ctx.Apply<SqlKeyword>(this.Drop)
        );
    }

    /// <summary>
    /// To use as the factory of <see cref="SqlDropGrant" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlDropGrant, SqlDropGrant.Builder>
    {
        /// <summary>
        /// Create a new instance of <see cref="SqlDropGrant" /> an error node.
        /// </summary>
        /// <param name="location">
        /// The location info of this node.
        /// </param>
        /// <returns>
        /// New instance of the error node with the given location info.
        /// </returns>
        protected override SqlDropGrant CreateErrorNode(ref LocationInfo location)
        {
            // Error node with location only. It goes through base(ref, true), which marks it as an
            // error.
            return new SqlDropGrant(ref location);
        }

        /// <summary>
        /// Create a new instance of <see cref="SqlDropGrant" /> from a sequence.
        /// </summary>
        /// <param name="text">
        /// Sequence of recoverable nodes on this error node.
        /// </param>
        /// <returns>
        /// New instance of the error node with the given sequence.
        /// </returns>
        protected override SqlDropGrant CreateErrorNode(Sequence<PlainAtom> text)
        {
            // Error node that keeps the recovered text so output can still reproduce it.
            return new SqlDropGrant(text);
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
        public override SqlDropGrant.Builder CreateBuilder(SqlDropGrant node)
        {
            // The builder starts from this node, so BuildImpl returns a copy of it.
            return new SqlDropGrant.Builder(node);
        }
    }

    /// <summary>
    /// The serializer of the <see cref="SqlDropGrant" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlDropGrant>
    {
        /// <summary>
        /// Gets the unique key for identify this serializer on the assembly metadata.
        /// </summary>
        public override long Key => uniqueKey;

        /// <summary>
        /// Write all node atoms into the stream.
        /// </summary>
        /// <param name="node">
        /// The <see cref="SqlDropGrant" /> with all atoms to write.
        /// </param>
        /// <param name="ctx">
        /// The writing context.
        /// </param>
        protected override void WriteChildren(SqlDropGrant node, SerializerContext ctx)
        {
            // Write order is the read order in CreateObject. Adding a member means adding it in
            // the same position in both methods.
            ctx.Write(node.Drop);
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
        protected override SqlDropGrant CreateObject(SerializerContext ctx)
        {
            // Uses the int overload, which skips null validation. A stream whose entry is not a
            // SqlKeyword fails at the cast with InvalidCastException.
            return new SqlDropGrant((SqlKeyword)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// The context to modify the <see cref="SqlDropGrant" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlDropGrant>
    {
        /// <summary>
        /// Create a builder for the <paramref name="origin" />.
        /// </summary>
        /// <param name="origin">
        /// The node to clone into the builder.
        /// </param>
        public Builder(SqlDropGrant? origin = null)
            : base(origin)
        {
        }

        /// <summary>
        /// Gets the <see cref="SqlConstants.DropGrant" /> value.
        /// </summary>
        public override int TypeId => SqlConstants.DropGrant;

        /// <summary>
        /// Create the <see cref="SqlDropGrant" /> instance based on the builder configuration.
        /// If the <see cref="CompoundBuilder{T}.Origin" /> was not null the Origin will be returned.
        /// </summary>
        /// <returns>
        /// A partial clone of the origin or an instance using <see cref="SqlEmit" />.
        /// </returns>
        protected override SqlDropGrant BuildImpl()
        {
            // An origin wins. The copy ignores any comments set on this builder, because only
            // Origin and the token are used.
            if (this.Origin is not null)
            {
                // The copy is tracked with the builder's token, so the new node is linked to its
                // origin.
                return this.Origin.Copy(this.CopyTrackerToken);
            }

            // Without an origin, SqlEmit builds the node from the comments alone.
            try
            {
                // A missing required member surfaces from SqlEmit as ArgumentNullException.
                return SqlEmit.Instance.DropGrant(this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                // The null-argument error is turned into the builder's missing-member exception,
                // so callers see one error kind.
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
