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
    /// Represents a SqlDescribe element in the Ast.
    /// </summary>
    public partial class SqlDescribe : SqlStat, Miberia.AnsiSql.AST.ISqlTopLevelStatement
    {
        /// <summary>
        /// Mandatory child; with Name0, Into and Name1 it is checked for null by the validating
        /// constructors.
        /// </summary>
        public readonly SqlKeyword Describe;

        public readonly SqlName Name0;

        public readonly SqlKeyword Into;

        public readonly SqlName Name1;

        public const string NodeName = "Describe";

        private static NodeFactory factory;

        /// <summary>
        /// Serializer key for this node type; the exported Serializer returns it from Key.
        /// </summary>
        private const long uniqueKey = 639276723486257558L;

        /// <summary>
        /// Initializes a new instance of the SqlDescribe class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDescribe(SqlKeyword describe, SqlName name0, SqlKeyword into, SqlName name1)/* Begin Switches */
            : this(
        
                    // SqlDescribe mandatory members validator check.
                    MemberValidation(describe, name0, into, name1) ? 
// SqlDescribe member argument value.
describe:
null, 
                // End of switching structure for mandatory members.
                // End of generation for mandatory members validator check.
        
// SqlDescribe member argument value.
name0, 
        
// SqlDescribe member argument value.
into, 
        
// SqlDescribe member argument value.
name1, 
                // End of switching structure for mandatory members.
                // End of generation for mandatory members validator check.
                0)/* End Switches */
        {

        }

        /// <summary>
        /// Returns true or throws, so the ternary in the public constructors always passes
        /// describe; the call exists only to validate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword describe, SqlName name0, SqlKeyword into, SqlName name1)
        {
            

            {// SqlDescribe constructors parameters validator.
                // The first null in order Describe, Name0, Into, Name1 is reported; for example,
                // if both Name0 and Name1 are null, only Name0 is named.
                var nullParameter = 
// SqlDescribe member property check.
            describe == null ? nameof(SqlDescribe.Describe) :
            // SqlDescribe member property check.
            name0 == null ? nameof(SqlDescribe.Name0) :
            // SqlDescribe member property check.
            into == null ? nameof(SqlDescribe.Into) :
            // SqlDescribe member property check.
            name1 == null ? nameof(SqlDescribe.Name1) :
                    // End of property value checking.
                    // End of generation for mandatory members.
                                // Finish check ? null
                                null;

                if (nullParameter != null)
                {
                    throw new ArgumentNullException(nullParameter, $"{nameof(SqlDescribe)} must not contain null members.");
                }
            }
            return true;
        }


        /// <summary>
        /// Non-validating constructor; the int filler separates its signature from the validating
        /// one and is used by deserialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDescribe(SqlKeyword describe, SqlName name0, SqlKeyword into, SqlName name1, int __filler)
            : base(0)
        {

            Describe = describe;

            Name0 = name0;

            Into = into;

            Name1 = name1;
        }

        /// <summary>
        /// Initializes a new instance of the SqlDescribe class.
        /// </summary>
        /// <param name="locationInfo">The SqlDescribelocation information.</param>
        [ExcludeFromCodeCoverage]
        internal SqlDescribe(SqlKeyword describe, SqlName name0, SqlKeyword into, SqlName name1, ref LocationInfo locationInfo)/* Begin Switches */
            : this(
                ref locationInfo, 
                    // SqlDescribe mandatory members validator check.
                    MemberValidation(describe, name0, into, name1) ? 
// SqlDescribe member argument value.
describe:
null, 
                // End of switching structure for mandatory members.
                // End of generation for mandatory members validator check.
        
// SqlDescribe member argument value.
name0, 
        
// SqlDescribe member argument value.
into, 
        
// SqlDescribe member argument value.
name1)/* End Switches */
        {

        }

        /// <summary>
        /// Non-validating constructor with location; passes false so the node is not in error
        /// state.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDescribe(
            ref LocationInfo locationInfo,
            SqlKeyword describe, SqlName name0, SqlKeyword into, SqlName name1)
            : base(ref locationInfo, false)
        {

            Describe = describe;

            Name0 = name0;

            Into = into;

            Name1 = name1;
        }





        /// <summary>
        /// Creates an empty node with the caller's error flag; all four children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDescribe(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, with all children left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDescribe(Sequence<PlainAtom> text)
            : base(text)
        {
        }



        /// <summary>
        /// Error-state node at a location used by the factory; all children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDescribe(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDescribe(PlainAtom node)
            : base(node)
        {
        }



        // End of generation for optional.

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.Describe;









































































        /// <summary>
        /// Slots follow source order: 0 Describe, 1 Name0, 2 Into, 3 Name1, the same order used by
        /// serialization and Replace.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    {
                        return slot.Fill(Describe);
                    }
                case 1:
                    {
                        return slot.Fill(Name0);
                    }
                case 2:
                    {
                        return slot.Fill(Into);
                    }
                case 3:
                    {
                        return slot.Fill(Name1);
                    }
            }
            // Any index outside 0 to 3 throws, which matches SlotCount of 4.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        /// <summary>
        /// Gets the Composition factory.
        /// </summary>
        /// <value>The factory.</value>
        [ExcludeFromCodeCoverage]
        public static new Zenletia.Common.AST.Factory<SqlDescribe, Builder> Factory => 
// Recursive pattern checking ?
factory ?? (factory = new NodeFactory());


        /// <summary>
        /// Only the two names can be replaced; a null argument keeps the current value, so Copy
        /// cannot clear a name, and the keywords are always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new SqlDescribe Copy(
// Begin switching structure for optional member setter replacement ?
SqlName name0 = null, SqlName name1 = null, ICopyTrackerTokenSource trackerTokenSource = null)// End of generation for optional.
        {

            var copy =
// SqlDescribe instance creation.
SqlEmit.Instance.CreateDescribe(
                // SqlDescribe member argument value.
Describe, 
// SqlDescribe member argument value.
name0 ?? Name0, 
        // SqlDescribe member argument value.
Into, 
// SqlDescribe member argument value.
name1 ?? Name1)
            // End of new instance creation.
            ;

            // Records the copy with the tracker when one is given.
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }

        /// <summary>
        /// Every child goes through the context, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
// SqlDescribe return statement.
return SqlEmit.Instance.CreateDescribe(
                // SqlDescribe member argument value.
ctx.Apply(Describe), 
        // SqlDescribe member argument value.
ctx.Apply(Name0), 
        // SqlDescribe member argument value.
ctx.Apply(Into), 
        // SqlDescribe member argument value.
ctx.Apply(Name1))
            // End of new instance creation.
            ;
        }

        /// <summary>
        /// Provides factory methods for the creation of instances of SqlDescribe.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new class NodeFactory : Zenletia.Common.AST.Factory<SqlDescribe, Builder>
        {
            /// <summary>
            /// Creates a new instance of the SqlDescribe in error state.
            /// </summary>
            protected override SqlDescribe CreateErrorNode(ref LocationInfo location)
            {
// SqlDescribe instance creation.
return new SqlDescribe(
                // SqlDescribe member argument value.
ref location)
            // End of new instance creation.
            ;
            }
            /// <summary>
            /// Creates a new instance of the SqlDescribe node containing all the specified errors.
            /// </summary>
            /// <param name="text">Errors of the new node.</param>
            /// <returns>A new instance of the SqlDescribe node containing all the specified errors.</returns>
            protected override SqlDescribe CreateErrorNode(Sequence<PlainAtom> text)
            {
// SqlDescribe instance creation.
return new SqlDescribe(
                // SqlDescribe member argument value.
text)
            // End of new instance creation.
            ;
            }

            /// <summary>
            /// Creates a new instance of the SqlDescribe builder.
            /// </summary>
            public override Builder CreateBuilder(SqlDescribe node)
            {
// SqlDescribe return statement.
return new Builder(node);
            }

        }

        /// <summary>
        /// Represents the serializer for nodes of type <see cref="SqlDescribe"/>.
        /// </summary>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlDescribe>
        {
            /// <summary>
            /// Must match the type's uniqueKey constant.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match CreateObject's reads: Describe, Name0, Into, Name1.
            /// </summary>
            protected override void WriteChildren(SqlDescribe node, SerializerContext ctx)
            {
                ctx.Write(node.Describe);

                ctx.Write(node.Name0);

                ctx.Write(node.Into);

                ctx.Write(node.Name1);
            }

            /// <summary>
            /// Casts assume the stream holds keyword, name, keyword, name in that order; the
            /// non-validating constructor skips the null checks.
            /// </summary>
            protected override SqlDescribe CreateObject(SerializerContext ctx)
            {
// SqlDescribe instance creation.
return new SqlDescribe(
                // SqlDescribe member argument value.
(SqlKeyword)ctx.Read(), 
        // SqlDescribe member argument value.
(SqlName)ctx.Read(), 
        // SqlDescribe member argument value.
(SqlKeyword)ctx.Read(), 
        // SqlDescribe member argument value.
(SqlName)ctx.Read(), 
        0)
            // End of new instance creation.
            ;
            }



        }

        /// <summary>
        /// Represents a builder for instances of SqlDescribe type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<SqlDescribe>
        {
    // Optional override to use __opt__

        private Zenletia.Common.AST.BaseBuilder.Member<SqlName> name0;

        /// <summary>
        /// Only the two names are editable in the builder; the keywords come from the origin node
        /// or from SqlEmit.
        /// </summary>
        private Zenletia.Common.AST.BaseBuilder.Member<SqlName> name1;


            public Builder(SqlDescribe origin = null)
                : base(origin)
            {
                // Seeds the editable members from the origin so that building without edits gives
                // an equal copy.
                if (origin != null)
                {
                    name0.Value = origin.Name0;

                    name1.Value = origin.Name1;
                }
            }



            public override int TypeId => Miberia.AnsiSql.AST.SqlConstants.Describe;



            // Start of generation for optional member getter.


            public SqlName Name0
            {
                get
                {
                    return name0.Value;
                }
                set
                {
                    // Null is rejected here; an unset member is the only way for Name0 to stay
                    // empty.
                    name0.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name0 value can't be null."), this);
                }
            }

            // Member builder getter.
            public TBuilder GetName0Builder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Returns a builder for Name0, created through the given factory and stored in the
                // member.
                return GetBuilder(factory, ref name0);
            }

            // Member builder setter.
            public void SetName0Builder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName
            {
                // Puts a child builder in place of a direct value for Name0.
                name0.SetBuilder(builder, this);
            }


            public Zenletia.Common.AST.MemberProxy<SqlName> GetName0Slot()
            {
                // The static lambda returns the field by reference, so the proxy reads and writes
                // this builder's own member.
                return CreateMemberProxy(this, static builder => ref builder.name0);
            }

            public SqlName Name1
            {
                get
                {
                    return name1.Value;
                }
                set
                {
                    // Null is rejected here, as for Name0.
                    name1.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name1 value can't be null."), this);
                }
            }

            // Member builder getter.
            public TBuilder GetName1Builder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name1);
            }

            // Member builder setter.
            public void SetName1Builder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name1.SetBuilder(builder, this);
            }


            public Zenletia.Common.AST.MemberProxy<SqlName> GetName1Slot()
            {
                // By-reference access to name1, as for Name0.
                return CreateMemberProxy(this, static builder => ref builder.name1);
            }



            // End of generation for optional.

            protected override SqlDescribe BuildImpl()
            {
                if (Origin != null)
                {
                    // Edited names override the origin's names; unset members give null, and Copy
                    // then keeps the origin's value.
                    return Origin.Copy(
// Begin switching structure for optional member setter replacement ?
// SqlDescribe member setter body for optional member.
name0: name0.GetValue()
// SqlDescribe member setter body for optional member.
, name1: name1.GetValue(), trackerTokenSource: CopyTrackerToken);
// End of generation for optional.
                }
                try
                {
                    // Without an origin, both names must have been set; a missing one surfaces as
                    // ArgumentNullException from creation.
                    return SqlEmit.Instance.Describe(                                                name0.GetValue(),
                        name1.GetValue(),                        Comments);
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
