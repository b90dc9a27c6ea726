/*
 * Defines an immutable syntax node for a routine's null-call clause. Its four children are a
 * choice between a SqlReturnsNull and a keyword, followed by the On, Null and Input keywords.
 * Internal constructors check every child for null and then chain to protected constructors that
 * only assign fields. GetSlot, the nested Serializer, Copy and Replace all handle the children in
 * declaration order. The mutable Builder stores only the choice child, and on build it either
 * copies its origin or has SqlEmit create a new node.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Represents a null call clause grammar element.
    /// </summary>
    public class SqlNullCallClause : SqlNullClauseRoutine
    {
        /// <summary>
        /// Holds either a SqlReturnsNull or a SqlKeyword. It is the only child that Copy accepts a
        /// replacement for, and the only one the Builder stores.
        /// </summary>
        public readonly Choice<SqlReturnsNull, SqlKeyword> ReturnsNullOrCalled;
        public readonly SqlKeyword On;
        public readonly SqlKeyword Null;
        public readonly SqlKeyword Input;

        public const string NodeName = "NullCallClause";

        private const long uniqueKey = 639276723486315265L;

        #region Factory

        /// <summary>
        /// Checks the four children in declaration order and throws ArgumentNullException naming
        /// the first one missing; for the choice, a null Value counts as missing. It never returns
        /// false. Example: with on and input both null, the check stops at On, so the exception's
        /// parameter name is "On".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(Choice<SqlReturnsNull, SqlKeyword> returnsNullOrCalled, SqlKeyword on, SqlKeyword @null, SqlKeyword input)
        {
            var name =   returnsNullOrCalled.Value == null ? "ReturnsNullOrCalled"
                       : on == null                        ? "On"
                       : @null == null                     ? "Null"
                       : input == null                     ? "Input"
                       : null;
            if (name != null)
                throw new ArgumentNullException(name, $"SqlNullCallClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// The conditional only runs MemberValidation before chaining. Because that method returns
        /// true or throws, the default branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNullCallClause(Choice<SqlReturnsNull, SqlKeyword> returnsNullOrCalled, SqlKeyword on, SqlKeyword @null, SqlKeyword input) : this(MemberValidation(returnsNullOrCalled, on, @null, input) ? returnsNullOrCalled : default, on, @null, input, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlNullCallClause(Choice<SqlReturnsNull, SqlKeyword> returnsNullOrCalled, SqlKeyword on, SqlKeyword @null, SqlKeyword input, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(returnsNullOrCalled, on, @null, input) ? returnsNullOrCalled : default, on, @null, input) { }

        /// <summary>
        /// Assigns the children without validation; the trailing int only separates this overload
        /// from the internal one. CreateObject in the Serializer reads through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNullCallClause(Choice<SqlReturnsNull, SqlKeyword> returnsNullOrCalled, SqlKeyword on, SqlKeyword @null, SqlKeyword input, int __filler) : 
            base(0)
        {
            this.ReturnsNullOrCalled = returnsNullOrCalled;
            this.On = on;
            this.Null = @null;
            this.Input = input;
        }

        [ExcludeFromCodeCoverage]
        protected SqlNullCallClause(ref LocationInfo locationInfo, Choice<SqlReturnsNull, SqlKeyword> returnsNullOrCalled, SqlKeyword on, SqlKeyword @null, SqlKeyword input) : 
            base(ref locationInfo, false)
        {
            this.ReturnsNullOrCalled = returnsNullOrCalled;
            this.On = on;
            this.Null = @null;
            this.Input = input;
        }

        /// <summary>
        /// This constructor and the ones below it set only base state, so the four children keep
        /// their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlNullCallClause(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlNullCallClause(Sequence<PlainAtom> text) : 
            base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlNullCallClause(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlNullCallClause(PlainAtom node) : 
            base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.NullCallClause; } }

        /// <summary>
        /// Maps index 0 to the choice, which fills the slot itself, and maps indexes 1 to 3 to On,
        /// Null and Input. Any other index throws, so these cases must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.ReturnsNullOrCalled.Fill(ref slot);
                case 1:
                    return slot.Fill(this.On);
                case 2:
                    return slot.Fill(this.Null);
                case 3:
                    return slot.Fill(this.Input);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlNullCallClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlNullCallClause, Builder>
        {
            protected override SqlNullCallClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlNullCallClause(ref location);
            }

            protected override SqlNullCallClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlNullCallClause(text);
            }

            public override Builder CreateBuilder(SqlNullCallClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported for composition as an ISerializerDelegate. WriteChildren and CreateObject must
        /// keep the same order (choice, On, Null, Input), or the keywords would be read back into
        /// the wrong fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))] // make compositional
        new internal class Serializer : Compound.CompoundSerializer<SqlNullCallClause>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlNullCallClause node, SerializerContext ctx)
            {
                node.ReturnsNullOrCalled.Serialize(ctx);
                ctx.Write(node.On            );
                ctx.Write(node.Null          );
                ctx.Write(node.Input         );
            }
            /// <summary>
            /// Uses the constructor that skips MemberValidation, so children are taken as read,
            /// without a null check.
            /// </summary>
            protected override SqlNullCallClause CreateObject(SerializerContext ctx)
            {
                return new SqlNullCallClause(
                Choice<SqlReturnsNull, SqlKeyword>.Read(ctx),
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                0);
            }
        }

        /// <summary>
        /// Rebuilds the node through SqlEmit and reuses On, Null and Input. If the passed choice
        /// has Kind 0 (the parameter's default is default(Choice&lt;...&gt;)), the node's own
        /// choice is kept; otherwise the argument replaces it. The new node is registered with
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlNullCallClause Copy(Choice<SqlReturnsNull, SqlKeyword> returnsNullOrCalled = default(Choice<SqlReturnsNull, SqlKeyword>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SqlEmit.Instance.CreateNullCallClause(
                            returnsNullOrCalled.Kind == 0 ? this.ReturnsNullOrCalled : returnsNullOrCalled,
                            this.On, 
                            this.Null, 
                            this.Input);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateNullCallClause(
                    ctx.Apply(this.ReturnsNullOrCalled),
                    ctx.Apply(this.On),
                    ctx.Apply(this.Null),
                    ctx.Apply(this.Input));
        }

        /// <summary>
        /// Represents the mutable version of SqlNullCallClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<SqlNullCallClause>
        {
            private Choice<SqlReturnsNull, SqlKeyword> returnsNullOrCalled;

            public Builder(SqlNullCallClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.returnsNullOrCalled = origin.ReturnsNullOrCalled;
                }
            }

            public override int TypeId { get { return SqlConstants.NullCallClause; } }

            // Sometimes we need to recursively build up collections,
            // if we can't rely on lambdas or some other construct.
            // In this case, we keep track of the builders we have handed out by the ReturnsNullOrCalledBuilder property.
            // those have to be built before we build this element.
            #region Properties
            private ChoiceBuilder<SqlReturnsNull, SqlKeyword> returnsNullOrCalledBuilder;
            /// <summary>
            /// Created lazily from the current choice and then cached. Once it has been handed out,
            /// BuildImpl builds it, and its result overrides the stored choice.
            /// </summary>
            public ChoiceBuilder<SqlReturnsNull, SqlKeyword> ReturnsNullOrCalledBuilder
            {
                get { return returnsNullOrCalledBuilder ?? (returnsNullOrCalledBuilder = this.CreateChoiceBuilder(this.returnsNullOrCalled)); }
            }
            public Choice<SqlReturnsNull, SqlKeyword> ReturnsNullOrCalled
            {
                get
                {
                    return this.returnsNullOrCalled;
                }
                set
                {
                    // A choice with a null Value is rejected only when the builder has no origin
                    // node; with an origin, it is stored as given.
                    if (this.Origin is null && value.Value == null)
                        throw new ArgumentNullException("value", "ReturnsNullOrCalled value can't be null.");
                    this.returnsNullOrCalled = value;
                    this.SetModified();
                    // Drops any sub-builder already handed out, so BuildImpl uses the value just
                    // set rather than building the older sub-builder.
                    this.returnsNullOrCalledBuilder = null;
                }
            }
            #endregion


            /// <summary>
            /// Creates a node from the current state of the builder.
            /// Does not perform child parent check.
            /// If the node had never been built before, then allocates a whole new node.
            /// If the node had been built before, then it performs a semantic copy using the given origin.
            /// </summary>
            protected override SqlNullCallClause BuildImpl()
            {
                // With an origin, the result is a tracked copy of that node in which only the
                // choice can differ; Copy keeps the origin's choice when TY has Kind 0.
                if (this.Origin != null)
                {
                    var node = this.Origin;
                    // Builds the handed-out sub-builder first and writes its result back into the
                    // field, so later reads of ReturnsNullOrCalled see it.
                    var TY = (returnsNullOrCalledBuilder != null) ? (this.returnsNullOrCalled = this.returnsNullOrCalledBuilder.Build()) : (this.returnsNullOrCalled);
                    return node.Copy(TY, this.CopyTrackerToken);
                }
                try
                {
                    var env = SqlEmit.Instance;
                    var TY = (returnsNullOrCalledBuilder != null) ? (this.returnsNullOrCalled = this.returnsNullOrCalledBuilder.Build()) : (this.returnsNullOrCalled);
                    return env.NullCallClause(TY, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while creating the node is rethrown as the
                    // base class's missing-member exception.
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
