/*
 * Defines a syntax node that wraps a single SqlCompoundStat as a routine body, derived from
 * SqlRoutineBody and reporting BQLanguageServices as its services. Public constructors check the
 * child before protected constructors store it, GetSlot exposes it as slot 0, and Serializer
 * round-trips it. Copy and Replace produce new nodes through BQEmit. The nested Builder holds the
 * child either as a value or as a nested builder, and it builds the nested one first when one is
 * present.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
    public class BQRoutineBody : SqlRoutineBody, IBQAst
    {
        public readonly SqlCompoundStat RoutineBody;

        public const string NodeName = "RoutineBody";

        /// <summary>
        /// Every constructor reads this field, so the type's static initializers, including the
        /// read of BQLanguageServices.InitToken, have run before any instance exists.
        /// </summary>
        static readonly Nil InitToken = BQLanguageServices.InitToken;
    
        /// <summary>
        /// MemberValidation runs in the argument list and throws on null, so the ternary always
        /// forwards routineBody.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQRoutineBody(SqlCompoundStat routineBody) : this(MemberValidation(routineBody) ? routineBody : default, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlCompoundStat routineBody)
        {
            // When the child is null, the reported parameter name is NodeName, that is,
            // "RoutineBody".
            var noNullNodes = default(string) ??
                (routineBody == null ? NodeName : null) ??
                default(string);

            if (noNullNodes != null)
            {
                throw new ArgumentNullException(noNullNodes, "BQRoutineBody must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Serializer.CreateObject uses this overload, so deserialized nodes are not checked by
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQRoutineBody(SqlCompoundStat routineBody, int __filler) : base(0)
        {
            _ = InitToken;
            RoutineBody = routineBody;
        }

        [ExcludeFromCodeCoverage]
        internal BQRoutineBody(SqlCompoundStat routineBody, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(routineBody) ? routineBody : default)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQRoutineBody(ref LocationInfo locationInfo, SqlCompoundStat routineBody) : base(ref locationInfo, false)
        {
            _ = InitToken;
            RoutineBody = routineBody;
        }

        [ExcludeFromCodeCoverage]
        protected BQRoutineBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
            
        }

        [ExcludeFromCodeCoverage]
        protected internal BQRoutineBody(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node: passes true as the error flag and leaves RoutineBody null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQRoutineBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected BQRoutineBody(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.RoutineBody;

        /// <summary>
        /// Only index 0 exists, which matches a SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(RoutineBody);
            }
            
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        static NodeFactory factory = default;

        /// <summary>
        /// The new modifier hides an inherited Factory, so this one returns this type's factory. It
        /// is created on first access.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<BQRoutineBody, BQRoutineBody.Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Asks the wrapped SqlCompoundStat to copy itself with the given statements, exception
        /// section and end label, then wraps the result in a new node from BQEmit. The same token
        /// source goes to both the inner Copy and TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQRoutineBody Copy(Sequence<ISqlStatement> statements = null, Option<SqlExceptionHandlerSection>? exception = null, Option<SqlName>? endLabelName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = BQEmit.Instance.CreateRoutineBody(RoutineBody.Copy(statements, exception, endLabelName, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        private const long uniqueKey = 639276723730185312L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQRoutineBody>
        {
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(BQRoutineBody node, SerializerContext ctx)
            {
                ctx.Write(node.RoutineBody);
            }

            /// <summary>
            /// Reads back the single child that WriteChildren wrote.
            /// </summary>
            protected override BQRoutineBody CreateObject(SerializerContext ctx)
            {
                var routineBody = (SqlCompoundStat) ctx.Read();

                return new BQRoutineBody(routineBody, 0);
            }
        }

        /// <summary>
        /// Rebuilds the node with the child passed through ctx.Apply.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return BQEmit.Instance.CreateRoutineBody(
                ctx.Apply(RoutineBody));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => BQLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<BQRoutineBody, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override BQRoutineBody CreateErrorNode(ref LocationInfo location)
            {
                return new BQRoutineBody(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override BQRoutineBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQRoutineBody(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(BQRoutineBody node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<BQRoutineBody>
        {
            /// <summary>
            /// Holds either a finished SqlCompoundStat or a nested builder for it, and BuildImpl
            /// prefers the builder.
            /// </summary>
            BaseBuilder.Member<SqlCompoundStat> routineBody;

            public Builder(BQRoutineBody origin = default) : base(origin)
            {
                if (origin != null)
                {
                    routineBody.Value = origin.RoutineBody;
                }
            }

            public override int TypeId => BQConstants.RoutineBody;

            public SqlCompoundStat RoutineBody
            {
                get { return routineBody.Value; }
                // Null is refused whether or not the builder has an origin, and SetValue receives
                // this builder.
                set { routineBody.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RoutineBody value can't be null."), this); }
            }

            /// <summary>
            /// Returns a builder for the child made by the given factory, with GetBuilder working
            /// on the member by reference.
            /// </summary>
            public TBuilder GetRoutineBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCompoundStat where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref routineBody);
            }
            /// <summary>
            /// Uses SqlCompoundStat.Factory, so the returned builder is typed as
            /// SqlCompoundStat.Builder.
            /// </summary>
            public SqlCompoundStat.Builder GetRoutineBodyBuilder()
            {
                return GetRoutineBodyBuilder(SqlCompoundStat.Factory);
            }
            /// <summary>
            /// Lets a builder supplied by the caller stand in for the child until BuildImpl builds
            /// it.
            /// </summary>
            public void SetRoutineBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCompoundStat
            {
                routineBody.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the member through a ref-returning lambda, so it reads and writes
            /// this builder's own field.
            /// </summary>
            public MemberProxy<SqlCompoundStat> GetRoutineBodySlot()
            {
                return CreateMemberProxy(this, b => ref b.routineBody);
            }

            /// <summary>
            /// Origin is not consulted here. A nested builder is built first, with the stored value
            /// as the fallback, and BQEmit then makes a fresh node. A missing child surfaces as the
            /// exception from GetMissingMemberException.
            /// </summary>
            protected override BQRoutineBody BuildImpl()
            {
                try
                {
                    return BQEmit.Instance.RoutineBody(
                        routineBody.Builder?.Build() ?? routineBody.Value
                        );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
