using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Runtime.ExceptionServices;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents a SqlDeleteCommitAction element in the Ast.
    /// </summary>
    public partial class SqlDeleteCommitAction : SqlCompound, Miberia.AnsiSql.AST.ISqlCommitAction
    {
        /// <summary>
        /// Mandatory child; the validating constructors reject a null value with
        /// ArgumentNullException.
        /// </summary>
        public readonly SqlKeyword Delete;

        /// <summary>
        /// Mandatory child, stored after Delete; slot order and serialization order both put it
        /// second.
        /// </summary>
        public readonly SqlKeyword Rows;

        public const string NodeName = "DeleteCommitAction";

        private static NodeFactory factory;

        /// <summary>
        /// Serializer key for this node type; the exported Serializer returns it from Key, so
        /// changing it affects which serializer is chosen for this type.
        /// </summary>
        private const long uniqueKey = 639276723486256291L;

        /// <summary>
        /// Initializes a new instance of the SqlDeleteCommitAction class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDeleteCommitAction(SqlKeyword delete, SqlKeyword rows)/* Begin Switches */
            : this(
        
                    // SqlDeleteCommitAction mandatory members validator check.
                    MemberValidation(delete, rows) ? 
// SqlDeleteCommitAction member argument value.
delete:
null, 
                // End of switching structure for mandatory members.
                // End of generation for mandatory members validator check.
        
// SqlDeleteCommitAction member argument value.
rows, 
                // End of switching structure for mandatory members.
                // End of generation for mandatory members validator check.
                0)/* End Switches */
        {

        }

        /// <summary>
        /// Returns true or throws, so the ternary in the public constructors always takes the
        /// delete branch; the call only exists to validate before the fields are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword delete, SqlKeyword rows)
        {
            

            {// SqlDeleteCommitAction constructors parameters validator.
                // Checks run in declaration order, so when both are null the exception names
                // Delete, not Rows.
                var nullParameter = 
// SqlDeleteCommitAction member property check.
            delete == null ? "Delete" :
            // SqlDeleteCommitAction member property check.
            rows == null ? "Rows" :
                    // End of property value checking.
                    // End of generation for mandatory members.
                                // Finish check ? null
                                null;

                if (nullParameter != null)
                {
                    // The parameter name reported is the member name; Builder.BuildImpl catches
                    // this exception type and passes it to GetMissingMemberException.
                    throw new ArgumentNullException(nullParameter, $"{nameof(SqlDeleteCommitAction)} must not contain null members.");
                }
            }
            return true;
        }


        /// <summary>
        /// Non-validating constructor; the trailing int only distinguishes its signature from the
        /// validating one, and the serializer uses it to rebuild nodes without rechecking for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDeleteCommitAction(SqlKeyword delete, SqlKeyword rows, int __filler)
            : base(0)
        {

            Delete = delete;

            Rows = rows;
        }

        /// <summary>
        /// Initializes a new instance of the SqlDeleteCommitAction class.
        /// </summary>
        /// <param name="locationInfo">The SqlDeleteCommitActionlocation information.</param>
        [ExcludeFromCodeCoverage]
        internal SqlDeleteCommitAction(SqlKeyword delete, SqlKeyword rows, ref LocationInfo locationInfo)/* Begin Switches */
            : this(
                ref locationInfo, 
                    // SqlDeleteCommitAction mandatory members validator check.
                    MemberValidation(delete, rows) ? 
// SqlDeleteCommitAction member argument value.
delete:
null, 
                // End of switching structure for mandatory members.
                // End of generation for mandatory members validator check.
        
// SqlDeleteCommitAction member argument value.
rows)/* End Switches */
        {

        }

        /// <summary>
        /// Non-validating constructor with location; passes false so the node is not in error
        /// state.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDeleteCommitAction(
            ref LocationInfo locationInfo,
            SqlKeyword delete, SqlKeyword rows)
            : base(ref locationInfo, false)
        {

            Delete = delete;

            Rows = rows;
        }





        /// <summary>
        /// Creates an empty node whose error flag is chosen by the caller; Delete and Rows stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDeleteCommitAction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; Delete and Rows stay null, so code reading them must
        /// allow for that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDeleteCommitAction(Sequence<PlainAtom> text)
            : base(text)
        {
        }



        /// <summary>
        /// Error-state node at a location, with Delete and Rows left null; the factory uses it for
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDeleteCommitAction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDeleteCommitAction(PlainAtom node)
            : base(node)
        {
        }



        // End of generation for optional.

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.DeleteCommitAction;









































































        /// <summary>
        /// Index 0 is Delete and 1 is Rows, the same order used by serialization and Replace.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    {
                        return slot.Fill(Delete);
                    }
                case 1:
                    {
                        return slot.Fill(Rows);
                    }
            }
            // Any index outside 0 to 1 throws, which matches SlotCount of 2.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        /// <summary>
        /// Gets the Composition factory.
        /// </summary>
        /// <value>The factory.</value>
        [ExcludeFromCodeCoverage]
        public static new Zenletia.Common.AST.Factory<SqlDeleteCommitAction, Builder> Factory => 
// Recursive pattern checking ?
factory ?? (factory = new NodeFactory());


        /// <summary>
        /// Builds a new node from the same child instances through SqlEmit, then records the copy
        /// with the tracker.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new SqlDeleteCommitAction Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {

            var copy =
// SqlDeleteCommitAction instance creation.
SqlEmit.Instance.CreateDeleteCommitAction(
                // SqlDeleteCommitAction member argument value.
Delete, 
        // SqlDeleteCommitAction member argument value.
Rows)
            // End of new instance creation.
            ;

            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        /// <summary>
        /// Rebuilds the node with each child passed through the context, keeping the Delete then
        /// Rows order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
// SqlDeleteCommitAction return statement.
return SqlEmit.Instance.CreateDeleteCommitAction(
                // SqlDeleteCommitAction member argument value.
ctx.Apply(Delete), 
        // SqlDeleteCommitAction member argument value.
ctx.Apply(Rows))
            // End of new instance creation.
            ;
        }

        /// <summary>
        /// Provides factory methods for the creation of instances of SqlDeleteCommitAction.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new class NodeFactory : Zenletia.Common.AST.Factory<SqlDeleteCommitAction, Builder>
        {
            /// <summary>
            /// Creates a new instance of the SqlDeleteCommitAction in error state.
            /// </summary>
            protected override SqlDeleteCommitAction CreateErrorNode(ref LocationInfo location)
            {
// SqlDeleteCommitAction instance creation.
return new SqlDeleteCommitAction(
                // SqlDeleteCommitAction member argument value.
ref location)
            // End of new instance creation.
            ;
            }
            /// <summary>
            /// Creates a new instance of the SqlDeleteCommitAction node containing all the specified errors.
            /// </summary>
            /// <param name="text">Errors of the new node.</param>
            /// <returns>A new instance of the SqlDeleteCommitAction node containing all the specified errors.</returns>
            protected override SqlDeleteCommitAction CreateErrorNode(Sequence<PlainAtom> text)
            {
// SqlDeleteCommitAction instance creation.
return new SqlDeleteCommitAction(
                // SqlDeleteCommitAction member argument value.
text)
            // End of new instance creation.
            ;
            }

            /// <summary>
            /// Creates a new instance of the SqlDeleteCommitAction builder.
            /// </summary>
            public override Builder CreateBuilder(SqlDeleteCommitAction node)
            {
// SqlDeleteCommitAction return statement.
return new Builder(node);
            }

        }

        /// <summary>
        /// Represents the serializer for nodes of type <see cref="SqlDeleteCommitAction"/>.
        /// </summary>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlDeleteCommitAction>
        {
            /// <summary>
            /// Must match the type's uniqueKey constant.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject: Delete, then Rows.
            /// </summary>
            protected override void WriteChildren(SqlDeleteCommitAction node, SerializerContext ctx)
            {
                ctx.Write(node.Delete);

                ctx.Write(node.Rows);
            }

            /// <summary>
            /// Reads children in write order and uses the non-validating constructor.
            /// </summary>
            protected override SqlDeleteCommitAction CreateObject(SerializerContext ctx)
            {
// SqlDeleteCommitAction instance creation.
return new SqlDeleteCommitAction(
                // SqlDeleteCommitAction member argument value.
(SqlKeyword)ctx.Read(), 
        // SqlDeleteCommitAction member argument value.
(SqlKeyword)ctx.Read(), 
        0)
            // End of new instance creation.
            ;
            }



        }

        /// <summary>
        /// Represents a builder for instances of SqlDeleteCommitAction type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<SqlDeleteCommitAction>
        {
    // Optional override to use __opt__


            public Builder(SqlDeleteCommitAction origin = null)
                : base(origin)
            {
                
            }



            public override int TypeId => Miberia.AnsiSql.AST.SqlConstants.DeleteCommitAction;


            protected override SqlDeleteCommitAction BuildImpl()
            {
                // When built from an existing node, the result is a tracked copy of it rather than
                // a fresh node.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // With no origin, the node is created through SqlEmit with only the comments;
                    // a missing member shows up as ArgumentNullException.
                    return SqlEmit.Instance.DeleteCommitAction(                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns the null-argument failure into the builder's missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }

        }

    }
}
