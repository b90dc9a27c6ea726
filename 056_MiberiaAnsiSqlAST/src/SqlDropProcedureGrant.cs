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
/// Represents a SQL DROP PROCEDURE GRANT statement atom.
/// 
/// Please visit one of the following linked for more information.
/// https://www.w3schools.com/Sql/Sql_ref_grant.asp.
/// </summary>
[SuppressMessage("Microsoft.Style", "CCN0071:DoNotCastToTheSameTypeAsCompared", Justification = "Seems to be a bug in microsoft's roslyn source code")]
public class SqlDropProcedureGrant : SqlCompound, ISqlGrant
{
    /// <summary>
    /// The DROP keyword.
    /// </summary>
    public readonly SqlKeyword Drop;

    /// <summary>
    /// The PROCEDURE keyword.
    /// </summary>
    public readonly SqlKeyword Procedure;

    /// <summary>
    /// The name for this node.
    /// </summary>
    public const string NodeName = "DropProcedureGrant";

    /// <summary>
    /// The factory instance of this node.
    /// </summary>
    private static SqlDropProcedureGrant.NodeFactory factory;

    /// <summary>
    /// The unique key for serialization and deserialization.
    /// </summary>
    private const long uniqueKey = 639276723485900001;

    #region SqlDropProcedureGrant constructors and node factory

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropProcedureGrant" /> class from being created.
        /// </summary>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        /// <param name="procedure">
        /// The PROCEDURE keyword.
        /// </param>
        [ExcludeFromCodeCoverage]
        internal SqlDropProcedureGrant(SqlKeyword drop, SqlKeyword procedure)
            : this(MemberValidation(drop, procedure) ? drop : null, procedure, default)
        {
        }

        /// <summary>
        /// Check if every member not null.
        /// </summary>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        /// <param name="procedure">
        /// The PROCEDURE keyword.
        /// </param>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword procedure)
        {
            // Checks Drop first, then Procedure. When both are null, the exception names "Drop".
            // It returns true so it can sit inside a constructor initializer.
            if (drop is null || procedure is null) throw new ArgumentNullException(drop is null ? "Drop" : procedure is null ? "Procedure" : "", "SqlDropProcedureGrant must not contain null members.");
            // Always true when reached, so the conditional in the caller always passes drop
            // through.
            return true;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropProcedureGrant" /> class from being created.
        /// </summary>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        /// <param name="procedure">
        /// The PROCEDURE keyword.
        /// </param>
        /// <param name="__filler">
        /// This parameter its not used, only need to be different from the other
        /// constructors.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlDropProcedureGrant(SqlKeyword drop, SqlKeyword procedure, int __filler)
            : base(0)
        {
            // Stored without validation. The deserializer reaches this constructor through the int
            // overload, so null keywords from a stream are kept.
            this.Drop = drop;
            // The field order here does not matter, but slot, write and read order must agree:
            // Drop, then Procedure.
            this.Procedure = procedure;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropProcedureGrant" /> class from being created.
        /// </summary>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        /// <param name="procedure">
        /// The PROCEDURE keyword.
        /// </param>
        /// <param name="locationInfo">
        /// The location info of this node.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Throws if any argument its null.
        /// </exception>
        [ExcludeFromCodeCoverage]
        internal SqlDropProcedureGrant(SqlKeyword drop, SqlKeyword procedure, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, procedure) ? drop : null, procedure)
        {
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropProcedureGrant" /> class from being created.
        /// </summary>
        /// <param name="locationInfo">
        /// The location info of this node.
        /// </param>
        /// <param name="drop">
        /// The DROP keyword.
        /// </param>
        /// <param name="procedure">
        /// The PROCEDURE keyword.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlDropProcedureGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword procedure)
            : base(ref locationInfo, false)
        {
            // Reached only after MemberValidation in the internal overload, or directly from
            // subclasses, which skip the check.
            this.Drop = drop;
            // Second member of the pair, matching slot index 1.
            this.Procedure = procedure;
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="SqlDropProcedureGrant" /> class from being created.
        /// </summary>
        /// <param name="locationInfo">
        /// The location info of this node.
        /// </param>
        /// <param name="isError">
        /// This constructor is used when only a error node is needed. This argument its not
        /// used.
        /// </param>
        [ExcludeFromCodeCoverage]
        protected SqlDropProcedureGrant(ref LocationInfo locationInfo, bool isError)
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
        protected internal SqlDropProcedureGrant(Sequence<PlainAtom> text)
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
        protected internal SqlDropProcedureGrant(ref LocationInfo locationInfo)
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
        protected SqlDropProcedureGrant(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Gets the <see cref="SqlConstants.DropProcedureGrant" /> value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.DropProcedureGrant;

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
            // Slots are Drop at 0 and Procedure at 1, matching SlotCount of 2 and the serializer
            // order.
            if (index == 0)
            {
                // Returns the next index as reported by Slot.Fill.
                return slot.Fill(this.Drop);
            }
            else if (index == 1)
            {
                // Index 1 is the last valid slot.
                return slot.Fill(this.Procedure);
            }
            else
            {
                // Indexes below 0 or above 1 are rejected.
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
    /// Gets the factory that produces instances of <see cref="SqlDropProcedureGrant" /> and <see cref="SqlDropProcedureGrant.Builder" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlDropProcedureGrant, SqlDropProcedureGrant.Builder> Factory => factory ?? (factory = new SqlDropProcedureGrant.NodeFactory());

    /// <summary>
    /// Create a new instance of <see cref="SqlDropProcedureGrant" /> identically to this instance.
    /// </summary>
    /// <param name="trackerTokenSource">
    /// Token to track this generated node.
    /// </param>
    /// <returns>
    /// A copy of this instance.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public SqlDropProcedureGrant Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // Both keywords are passed as they are, so the copy shares child references with this
        // node.
        var result = SqlEmit.Instance.CreateDropProcedureGrant(this.Drop, this.Procedure);
        // Links the copy to this node. A null token is allowed.
        this.TrackCopy(result, trackerTokenSource);
        // The result is always a new instance.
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
        // Apply runs on Drop before Procedure, because C# evaluates arguments left to right. A
        // context that depends on visit order sees slot order.
        return SqlEmit.Instance.CreateDropProcedureGrant(
            ctx.Apply<SqlKeyword>(this.Drop),
            ctx.Apply<SqlKeyword>(this.Procedure)
        );
    }

    /// <summary>
    /// To use as the factory of <see cref="SqlDropProcedureGrant" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlDropProcedureGrant, SqlDropProcedureGrant.Builder>
    {
        /// <summary>
        /// Create a new instance of <see cref="SqlDropProcedureGrant" /> an error node.
        /// </summary>
        /// <param name="location">
        /// The location info of this node.
        /// </param>
        /// <returns>
        /// New instance of the error node with the given location info.
        /// </returns>
        protected override SqlDropProcedureGrant CreateErrorNode(ref LocationInfo location)
        {
            // Error node carrying only a location.
            return new SqlDropProcedureGrant(ref location);
        }

        /// <summary>
        /// Create a new instance of <see cref="SqlDropProcedureGrant" /> from a sequence.
        /// </summary>
        /// <param name="text">
        /// Sequence of recoverable nodes on this error node.
        /// </param>
        /// <returns>
        /// New instance of the error node with the given sequence.
        /// </returns>
        protected override SqlDropProcedureGrant CreateErrorNode(Sequence<PlainAtom> text)
        {
            // Error node keeping the recovered text.
            return new SqlDropProcedureGrant(text);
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
        public override SqlDropProcedureGrant.Builder CreateBuilder(SqlDropProcedureGrant node)
        {
            // The builder wraps the node as its origin.
            return new SqlDropProcedureGrant.Builder(node);
        }
    }

    /// <summary>
    /// The serializer of the <see cref="SqlDropProcedureGrant" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlDropProcedureGrant>
    {
        /// <summary>
        /// Gets the unique key for identify this serializer on the assembly metadata.
        /// </summary>
        public override long Key => uniqueKey;

        /// <summary>
        /// Write all node atoms into the stream.
        /// </summary>
        /// <param name="node">
        /// The <see cref="SqlDropProcedureGrant" /> with all atoms to write.
        /// </param>
        /// <param name="ctx">
        /// The writing context.
        /// </param>
        protected override void WriteChildren(SqlDropProcedureGrant node, SerializerContext ctx)
        {
            // Drop is written first. CreateObject reads in this same order.
            ctx.Write(node.Drop);
            // Procedure is written second. Reordering these writes without changing CreateObject
            // would swap the keywords on reading.
            ctx.Write(node.Procedure);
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
        protected override SqlDropProcedureGrant CreateObject(SerializerContext ctx)
        {
            // Arguments are evaluated left to right, so the first Read becomes Drop and the second
            // becomes Procedure. The int overload skips null validation.
            return new SqlDropProcedureGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// The context to modify the <see cref="SqlDropProcedureGrant" />.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlDropProcedureGrant>
    {
        /// <summary>
        /// Create a builder for the <paramref name="origin" />.
        /// </summary>
        /// <param name="origin">
        /// The node to clone into the builder.
        /// </param>
        public Builder(SqlDropProcedureGrant? origin = null)
            : base(origin)
        {
        }

        /// <summary>
        /// Gets the <see cref="SqlConstants.DropProcedureGrant" /> value.
        /// </summary>
        public override int TypeId => SqlConstants.DropProcedureGrant;

        /// <summary>
        /// Create the <see cref="SqlDropProcedureGrant" /> instance based on the builder configuration.
        /// If the <see cref="CompoundBuilder{T}.Origin" /> was not null the Origin will be returned.
        /// </summary>
        /// <returns>
        /// A partial clone of the origin or an instance using <see cref="SqlEmit" />.
        /// </returns>
        protected override SqlDropProcedureGrant BuildImpl()
        {
            // With an origin set, the builder's comments are not used. The result is a copy of the
            // origin.
            if (this.Origin is not null)
            {
                // The copy is tracked through the builder's token.
                return this.Origin.Copy(this.CopyTrackerToken);
            }

            // Without an origin, SqlEmit supplies the node from the comments.
            try
            {
                // A required member that SqlEmit cannot supply is reported as
                // ArgumentNullException.
                return SqlEmit.Instance.DropProcedureGrant(this.Comments);
            }
            catch (ArgumentNullException ex)
            {
                // Rethrown as the builder's missing-member exception.
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
