/*
 * Represents one script statement with an optional trailing semicolon, and provides the code that
 * creates, copies, rewrites, serializes and builds such nodes. The internal constructors check the
 * statement for null before chaining to protected ones that store both members. Copy, Replace and
 * a builder with no origin create their nodes through the TdsEmit emitter. The slots expose the
 * two children in the order statement then semicolon, which is also the order the serializer
 * writes and reads them. The builder either copies its origin node with any changed members or
 * asks the emitter for a new node, and it reports a missing statement as a missing-member error.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.T12Data.Sql.Ast;
    using SnowFlake.Common.Script.Ast;

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1503:CurlyBracketsMustNotBeOmitted")]
    public class TdsStatementSColon : TdsStat, IScriptStatWithTermination
    {
        /// <summary>
        /// The wrapped statement; the internal constructors refuse null, but the protected and
        /// serializer paths do not check it.
        /// </summary>
        public readonly IScriptTopLevelElement Statement;
        /// <summary>
        /// Empty when the statement has no terminating semicolon; HasTerminationToken reads only
        /// this.
        /// </summary>
        public readonly Option<TdsPunctuator> Semicolon;

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public new const string NodeName = "StatementSColon";

        /// <summary>
        /// Every instance reports the SqlStatement kind, whatever the wrapped statement is.
        /// </summary>
        public RelationKind RelationKind
            => RelationKind.SqlStatement;

        public IScriptTopLevelElement GetStat()
            => Statement;

        /// <summary>
        /// This is true only when a semicolon token is present; the statement itself is not
        /// inspected.
        /// </summary>
        public bool HasTerminationToken()
            => Semicolon.HasValue;

        /// <summary>
        /// Created on first access of Factory and cached in this field for all later calls.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1201:ElementsMustAppearInTheCorrectOrder")]
        private static NodeFactory factory;

        /// <summary>
        /// The serializer returns this as its key, so every serialized node of this type is tagged
        /// with it.
        /// </summary>
        private const long uniqueKey = 639276723738797879L;

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsStatementSColon" /> class.
        /// </summary>
        /// <param name="statement">The statement.</param>
        /// <param name="semicolon">The semicolon.</param>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal TdsStatementSColon(IScriptTopLevelElement statement, Option<TdsPunctuator> semicolon)
            : this(MemberValidation(statement) ? statement : null, semicolon, 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor initializer, so a null statement throws before any chained
        /// constructor stores members; it returns true, so the conditional always passes the
        /// statement through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(IScriptTopLevelElement statement)
        {
            // The parameter name reported is "Statement", not the lowercase constructor argument.
            if (statement == null) throw new System.ArgumentNullException("Statement", $"{nameof(TdsStatementSColon)} must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatementSColon(IScriptTopLevelElement statement, Option<TdsPunctuator> semicolon, int __filler)
            : base(0)
        {
            // This member-only form skips MemberValidation and takes the statement as given.
            this.Statement = statement;
            this.Semicolon = semicolon;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsStatementSColon" /> class.
        /// </summary>
        /// <param name="statement">The statement.</param>
        /// <param name="semicolon">The semicolon.</param>
        /// <param name="locationInfo">The location information.</param>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal TdsStatementSColon(IScriptTopLevelElement statement, Option<TdsPunctuator> semicolon, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(statement) ? statement : null, semicolon)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TdsStatementSColon" /> class.
        /// </summary>
        /// <param name="locationInfo">The location information.</param>
        /// <param name="statement">The statement.</param>
        /// <param name="semicolon">The semicolon.</param>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatementSColon(ref LocationInfo locationInfo, IScriptTopLevelElement statement, Option<TdsPunctuator> semicolon)
            : base(ref locationInfo, false)
        {
            // The located form stores both members and marks the node as not an error.
            this.Statement = statement;
            this.Semicolon = semicolon;
        }

        /// <summary>
        /// The error form forwards isError as given and leaves both members unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatementSColon(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// The raw-text form is used by the factory's CreateErrorNode and sets neither member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected internal TdsStatementSColon(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always creates an error node by passing true; the factory's located CreateErrorNode uses
        /// this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected internal TdsStatementSColon(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected TdsStatementSColon(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// The node type id comes from TdsConstants, the same value the builder reports as TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]get { return TdsConstants.StatementSColon; } }

        /// <summary>
        /// Maps a child index to a slot, and index numbering must match SlotCount below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot 0 always holds the statement.
                case 0: return slot.Fill(Statement);
                // Slot 1 is filled from the option itself, so its empty case is handled by
                // Option's own Fill.
                case 1: return Semicolon.Fill(ref slot);
                // Any index other than 0 or 1 throws, which matches SlotCount being 2.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// The two slots are the statement and the semicolon; changing the members means changing
        /// both this and GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Gets the factory for <see cref="TdsStatementSColon"/> date type instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdsStatementSColon, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Copies the specified <see cref="TdsStatementSColon"/>
        /// by overriding the <see cref="TdsEmit"/> values if provided.
        /// </summary>
        /// <param name="statement">Null to use the original value.</param>
        /// <param name="semicolon">Null to use the original value.</param>
        /// <param name="trackerTokenSource">The tracker token source.</param>
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TdsStatementSColon Copy(
            IScriptTopLevelElement statement = null,
            bool? semicolon = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null statement keeps the current one. For semicolon, null keeps the current
            // option, true makes a new Semicolon punctuator, and false makes it empty; for
            // example, Copy(semicolon: false) on "x;" yields "x" with no terminator.
            var result = TdsEmit.Instance.CreateStatementSColon(
                statement ?? Statement,
                semicolon.HasValue ? (semicolon.Value ? (Option<TdsPunctuator>)(TdsPunctuator)Punctuator.Semicolon : Option.Empty) : Semicolon);
            // The copy is registered with the tracker token source, which may be null, after the
            // emitter has built it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context, and the emitter builds a new node
            // from the results rather than changing this one.
            return TdsEmit.Instance.CreateStatementSColon(
                ctx.Apply(Statement),
                ctx.Apply(Semicolon));
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly")]
        private class NodeFactory : Factory<TdsStatementSColon, TdsStatementSColon.Builder>
        {
            /// <summary>
            /// The factory supplies error nodes and builders; its two error paths take a location
            /// or raw text and match the two public error constructors.
            /// </summary>
            [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
            protected override TdsStatementSColon CreateErrorNode(ref LocationInfo location)
            {
                // Uses the location-only constructor, which always sets isError to true.
                return new TdsStatementSColon(ref location);
            }
            protected override TdsStatementSColon CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsStatementSColon(text);
            }

            /// <summary>
            /// The builder starts from the given node, and that node becomes its origin.
            /// </summary>
            public override TdsStatementSColon.Builder CreateBuilder(TdsStatementSColon node)
            {
                return new TdsStatementSColon.Builder(node);
            }
        }

        /// <summary>
        /// Serializer for <see cref="TdsStatementSColon"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsStatementSColon>
        {
            /// <summary>
            /// The key comes from the class constant, so the serializer and node type stay paired.
            /// </summary>
            public override long Key
                => uniqueKey;

            protected override void WriteChildren(TdsStatementSColon node, SerializerContext ctx)
            {
                // The statement is written first, and CreateObject must read it first.
                ctx.Write(node.Statement);
                // The semicolon option writes itself second and is read back with Option.Read in
                // the same position.
                node.Semicolon.Serialize(ctx);
            }

            protected override TdsStatementSColon CreateObject(SerializerContext ctx)
            {
                // Uses the protected member-only constructor, so the statement read back does not
                // go through MemberValidation.
                return new TdsStatementSColon(
                    (IScriptTopLevelElement)ctx.Read(),
                    Zenletia.Common.AST.Option<TdsPunctuator>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// Builder for <see cref="TdsStatementSColon"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdsStatementSColon>
        {
            /// <summary>
            /// Holds either a statement value or a nested builder for it.
            /// </summary>
            private Member<IScriptTopLevelElement> statement;
            /// <summary>
            /// Null means the builder keeps whatever the origin had; true adds a semicolon and
            /// false removes it when built.
            /// </summary>
            private bool? semicolon;

            /// <summary>
            /// Initializes a new instance of the <see cref="TdsStatementSColon.Builder" /> class.
            /// </summary>
            /// <param name="origin">The origin.</param>
            public Builder(TdsStatementSColon origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The statement is always taken from the origin, so GetValue in BuildImpl
                    // returns it unless it is replaced.
                    statement.Value = origin.Statement;
                    // The flag is copied only when the origin has a semicolon, which leaves it
                    // null otherwise; building that origin again then keeps its empty semicolon
                    // through the null case of Copy.
                    if (origin.Semicolon.HasValue)
                    {
                        semicolon = origin.Semicolon.HasValue;
                    }
                }
            }

            /// <summary>
            /// Gets converted to an identifier in the runtime environment.
            /// </summary>
            /// <value>
            /// The identifier in the runtime environment.
            /// </value>
            [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
            public override int TypeId => TdsConstants.StatementSColon;

            /// <summary>
            /// Gets or sets the statement.
            /// </summary>
            /// <exception cref="System.ArgumentNullException">value - Statement value can't be null.</exception>
            /// <value>
            /// Builder value.
            /// </value>
            public IScriptTopLevelElement Statement
            {
                get
                {
                    return statement.Value;
                }
                set
                {
                    // Null is refused here with ArgumentNullException, so the builder only holds a
                    // missing statement when none was ever given.
                    statement.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Statement value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the statement builder.
            /// </summary>
            /// <exception cref="KeyNotFoundException">Node not found in members container.</exception>
            /// <typeparam name="TNode"></typeparam>
            /// <typeparam name="TBuilder"></typeparam>
            /// <param name="factory"></param>
            /// <returns></returns>
            public TBuilder GetStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, IScriptTopLevelElement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Resolves a typed builder for the statement through the base builder, working on
                // the statement member by reference.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<IScriptTopLevelElement, TNode, TBuilder>(factory, ref statement);
            }

            /// <summary>
            /// Sets the statement builder.
            /// </summary>
            /// <typeparam name="TNode"></typeparam>
            /// <param name="builder"></param>
            public void SetStatementBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, IScriptTopLevelElement
            {
                // Stores a nested builder in place of a value; the cast widens it to the statement
                // interface type.
                statement.SetBuilder((IAstBuilder<IScriptTopLevelElement>)builder, this);
            }

            /// <summary>
            /// Gets a proxy object for setting or replacing the value for the specified member.
            /// </summary>
            /// <returns>Proxy object.</returns>
            public MemberProxy<IScriptTopLevelElement> GetStatementSlot()
            {
                // The proxy gets a by-reference accessor to the statement field, so writes through
                // it reach this builder directly.
                return CreateMemberProxy<TdsStatementSColon.Builder, IScriptTopLevelElement>(this, _ => ref _.statement);
            }

            /// <summary>
            /// Gets or sets the semicolon.
            /// </summary>
            /// <value>
            /// The semicolon.
            /// </value>
            public bool? Semicolon
            {
                get
                {
                    return semicolon;
                }

                set
                {
                    semicolon = value;
                    // Any assignment marks the builder as modified, even when the value is
                    // unchanged.
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the builder copies it with the current statement and semicolon flag
            /// and passes the copy tracker token. Without one, it asks the emitter for a new node
            /// that carries the builder's comments.
            /// </summary>
            protected override TdsStatementSColon BuildImpl()
            {
                if (this.Origin != null)
                {
                    // The builder's statement is always passed, while a null semicolon flag keeps
                    // the origin's option.
                    return this.Origin.Copy(
                        statement.GetValue(),
                        semicolon,
                        this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // The emitter receives the nullable flag directly rather than a punctuator
                        // option.
                        return TdsEmit.Instance.StatementSColon(
                            statement.GetValue(),
                            semicolon,
                            this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // A null argument rejected by the emitter, such as a statement that was
                        // never set, is rethrown as the builder's missing-member exception.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            } // Build
        }
    }
}
