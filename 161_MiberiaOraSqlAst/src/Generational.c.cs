/*
 * Defines an immutable syntax-tree node with three children (an agent keyword, an in keyword and
 * an argument list) and the framework pieces around it. Constructors validate the children and
 * store them in readonly fields. GetSlot and SlotCount expose the children by index, and the
 * nested Serializer writes and reads them in a fixed order. Replace and Copy rebuild the node
 * through OraEmit.Instance. The nested Builder edits only the argument list: with an origin node
 * it copies that node and keeps its keywords, otherwise it asks OraEmit for a new node from the
 * arguments and comments.
 */
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlCDeclarationAgentInClause : OraCompound
    {
        public readonly OraKeyword Agent;
        public readonly SqlKeyword In;
        public readonly SqlArgumentList Arguments;
        public const string NodeName = "PlCDeclarationAgentInClause";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized output.
        /// </summary>
        private const long uniqueKey = 639276723780299391L;
        /// <summary>
        /// The MemberValidation call sits inside the initializer, so a null child throws before
        /// delegation reaches the base constructor. It always returns true when it returns, so
        /// agent is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCDeclarationAgentInClause(OraKeyword agent, SqlKeyword @in, SqlArgumentList arguments) : this(MemberValidation(agent, @in, arguments) ? agent : null, @in, arguments, 0)
        {
        }

        /// <summary>
        /// Checks the children in declaration order and reports only the first null one. For
        /// example, a non-null agent with a null in keyword throws with parameter name "In", even
        /// when arguments is null as well. Returns a bool only so that it can sit in a conditional
        /// inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword agent, SqlKeyword @in, SqlArgumentList arguments)
        {
            var memberName = agent == null
                ? "Agent"
                : @in == null
                ? "In"
                : arguments == null
                ? "Arguments"
                : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "OraPlCDeclarationAgentInClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the children without any null check. The unused __filler parameter only separates
        /// this signature from the validating three-argument overload. Serializer.CreateObject uses
        /// it for deserialized children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationAgentInClause(OraKeyword agent, SqlKeyword @in, SqlArgumentList arguments, int __filler) : base(0)
        {
            Agent = agent;
            In = @in;
            Arguments = arguments;
        }

        /// <summary>
        /// Validates like the first constructor, then hands the location to the base with the error
        /// flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlCDeclarationAgentInClause(OraKeyword agent, SqlKeyword @in, SqlArgumentList arguments, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(agent, @in, arguments) ? agent : null, @in, arguments)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationAgentInClause(ref LocationInfo locationInfo, OraKeyword agent, SqlKeyword @in, SqlArgumentList arguments) : base(ref locationInfo, false)
        {
            Agent = agent;
            In = @in;
            Arguments = arguments;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationAgentInClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlCDeclarationAgentInClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true as the base error flag and leaves all three children null;
        /// NodeFactory.CreateErrorNode(ref LocationInfo) uses this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlCDeclarationAgentInClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlCDeclarationAgentInClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PlCDeclarationAgentInClause; } }
        /// <summary>
        /// Index 0 is Agent, 1 is In and 2 is Arguments, matching SlotCount 3; any other index
        /// throws ArgumentException. Moving a child here changes what slot-based traversal finds at
        /// that index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Agent);
                case 1: return slot.Fill(In);
                case 2: return slot.Fill(Arguments);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        /// <summary>
        /// The factory is created on first access and cached in the static field, so later reads
        /// return the same NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlCDeclarationAgentInClause, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Keeps Agent and In and replaces Arguments only when a non-null list is passed, so Copy()
        /// with no arguments gives a node with the same children. TrackCopy then records the new
        /// node against the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlCDeclarationAgentInClause Copy(SqlArgumentList arguments = default(SqlArgumentList), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var result = OraEmit.Instance.CreatePlCDeclarationAgentInClause(Agent, In, arguments ?? Arguments);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and emits a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlCDeclarationAgentInClause(
                ctx.Apply<OraKeyword>(Agent),
                ctx.Apply<SqlKeyword>(In),
                ctx.Apply<SqlArgumentList>(Arguments)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlCDeclarationAgentInClause, Builder>
        {
            protected override OraPlCDeclarationAgentInClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlCDeclarationAgentInClause(ref location);
            }

            protected override OraPlCDeclarationAgentInClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlCDeclarationAgentInClause(text);
            }

            public override Builder CreateBuilder(OraPlCDeclarationAgentInClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlCDeclarationAgentInClause>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraPlCDeclarationAgentInClause node, SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.Agent);
                ctx.Write<SqlKeyword>(node.In);
                ctx.Write<SqlArgumentList>(node.Arguments);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them (Agent, In, Arguments).
            /// Reordering either method alone would cast the wrong child. Uses the unvalidated
            /// constructor.
            /// </summary>
            protected override OraPlCDeclarationAgentInClause CreateObject(SerializerContext ctx)
            {
                return new OraPlCDeclarationAgentInClause((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlArgumentList)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Agent and In have no setters here; they come only from an origin node or from OraEmit
        /// when no origin exists.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlCDeclarationAgentInClause>
        {
            /// <summary>
            /// Holds either a value or a nested builder; BuildImpl prefers the nested builder's
            /// result when one is set.
            /// </summary>
            private Member<SqlArgumentList> arguments;

            public Builder(OraPlCDeclarationAgentInClause origin = default(OraPlCDeclarationAgentInClause)) : base(origin)
            {
                if (origin != null)
                {
                    arguments.Value = origin.Arguments;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.PlCDeclarationAgentInClause; }
            }

            public SqlArgumentList Arguments
            {
                get
                {
                    return arguments.Value;
                }

                set
                {
                    arguments.SetValue(value ?? throw new System.ArgumentNullException("value", "Arguments value can't be null."), this);
                }
            }

            public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlArgumentList, TNode, TBuilder>(factory, ref arguments);
            }

            public SqlArgumentList.Builder GetArgumentsBuilder()
            {
                return this.GetArgumentsBuilder(SqlArgumentList.Factory);
            }

            public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList
            {
                arguments.SetBuilder(builder, this);
            }

            public MemberProxy<SqlArgumentList> GetArgumentsSlot()
            {
                return CreateMemberProxy(this, x => ref x.arguments);
            }

            /// <summary>
            /// With an origin, Copy keeps the origin's keywords and passes CopyTrackerToken along.
            /// Without an origin, the node is emitted from the arguments and Comments, and an
            /// ArgumentNullException is rethrown as the framework's missing-member exception.
            /// </summary>
            protected override OraPlCDeclarationAgentInClause BuildImpl()
            {
                if (Origin != null)
                {
                    return
                        Origin.Copy(arguments.Builder?.Build() ?? arguments.Value, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.PlCDeclarationAgentInClause(arguments.Builder?.Build() ?? arguments.Value, Comments);
                    }
                    catch (System.ArgumentNullException nullEx)
                    {
                        throw GetMissingMemberException(nullEx);
                    }
                }
            }
        }
    }
}
