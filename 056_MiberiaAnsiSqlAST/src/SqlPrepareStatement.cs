#pragma warning disable

using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Class that represents the declaration of a Sql construct (statement or type).
    /// </summary>
    [Category("Statement", true, false)]
    [GrammarElement("PREPARE", true, false)]
    public class SqlPrepareStatement: SqlStat, ISqlTopLevelStatement, ISqlCursor, ISqlNamedElement
    {
        /// <summary>
        /// The slot <c>Prepare</c> of the node.
        /// </summary>
        public readonly SqlKeyword Prepare;
        /// <summary>
        /// The slot <c>StatementName</c> of the node.
        /// </summary>
        public readonly SqlName StatementName;
        /// <summary>
        /// The slot <c>From</c> of the node.
        /// </summary>
        public readonly Option<SqlKeyword> From;
        /// <summary>
        /// The slot <c>StatementVariable</c> of the node.
        /// </summary>
        public readonly Option<SqlStatementVariable> StatementVariable;

        /// <summary>
        /// Value that identifies uniquely the current Sql construct.
        /// </summary>
        public const string NodeName = "PrepareStatement";
        /// <summary>
        /// Exposes the statement name for ISqlNamedElement. StatementName is never null on a node
        /// built through the validating constructors.
        /// </summary>
        public ISqlName GetName()
        {
            return this.StatementName;
        }

        /// <summary>
        /// Validates before delegating because an initializer cannot run statements. Prepare and
        /// StatementName are required, and From and StatementVariable are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPrepareStatement(SqlKeyword prepare, SqlName statementName, Option<SqlKeyword> from, Option<SqlStatementVariable> statementVariable) :
            this(MemberValidation(prepare, statementName) ? prepare : null, statementName, from, statementVariable, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword prepare, SqlName statementName)
        {
            // Prepare is checked first, so when both are null the exception names Prepare.
            string missingMember = prepare is null ? "Prepare" :
                                   statementName is null ? "StatementName" :
                                   null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlPrepareStatement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this non-validating overload from the validating
        /// internal one. The serializer calls it to rebuild without checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPrepareStatement(SqlKeyword prepare, SqlName statementName, Option<SqlKeyword> from, Option<SqlStatementVariable> statementVariable, int __filler) : base(0)
        {
            this.Prepare = prepare;
            this.StatementName = statementName;
            this.From = from;
            this.StatementVariable = statementVariable;
        }

        /// <summary>
        /// Validating overload that also records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPrepareStatement(SqlKeyword prepare, SqlName statementName, Option<SqlKeyword> from, Option<SqlStatementVariable> statementVariable, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(prepare, statementName) ? prepare : null, statementName, from, statementVariable)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlPrepareStatement(ref LocationInfo locationInfo, SqlKeyword prepare, SqlName statementName, Option<SqlKeyword> from, Option<SqlStatementVariable> statementVariable) : base(ref locationInfo, isError: false)
        {
            this.Prepare = prepare;
            this.StatementName = statementName;
            this.From = from;
            this.StatementVariable = statementVariable;
        }

        [ExcludeFromCodeCoverage]
        protected SqlPrepareStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlPrepareStatement(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node with a location and no members. StatementName is null here, so GetName
        /// returns null for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlPrepareStatement(ref LocationInfo locationInfo): base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlPrepareStatement(PlainAtom node) : base(node)
        {
        }

        #region Internal members
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.PrepareStatement;

        /// <summary>
        /// Slot order is 0 Prepare, 1 StatementName, 2 From, 3 StatementVariable. It must stay in
        /// step with SlotCount and the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Prepare);
                case 1: return slot.Fill(StatementName);
                case 2: return this.From.Fill(ref slot);
                case 3: return this.StatementVariable.Fill(ref slot);
                // Indexes outside 0 to 3 throw.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4 ;
        #endregion

        #region Factory
        /// <summary>
        /// Lazily created without locking. A race can only create extra equivalent factories.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlPrepareStatement, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        class NodeFactory: Factory<SqlPrepareStatement, Builder>
        {
            protected override SqlPrepareStatement CreateErrorNode(ref LocationInfo location)
            {
               return new SqlPrepareStatement(ref location);
            }

            protected override SqlPrepareStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
               return new SqlPrepareStatement(text);
            }

            public override Builder CreateBuilder(SqlPrepareStatement node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// A null statementName keeps the current one, so Copy cannot clear the required name. A
        /// null from keeps From, true inserts a fresh FROM keyword, and false drops it. An explicit
        /// empty Option clears StatementVariable.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlPrepareStatement Copy(SqlName statementName = null, bool? from = null, Option<SqlStatementVariable>? statementVariable = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreatePrepareStatement(
                Prepare, 
                statementName ?? StatementName, 
                from is null ? From : (from.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.From : (Option<SqlKeyword>)Option.Empty), 
                statementVariable ?? StatementVariable
           );
           // Records the copy relationship for the given tracker source.
           TrackCopy(result, trackerTokenSource);
           return result;
        }

        /// <summary>
        /// Rebuilds through the replacer with every slot, including the required keyword and name,
        /// in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreatePrepareStatement(
                ctx.Apply(Prepare),
                ctx.Apply(StatementName),
                ctx.Apply(From),
                ctx.Apply(StatementVariable)
           );
        }
        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlPrepareStatement>
        {
            /// <summary>
            /// Serialized type key. Altering it breaks reading existing streams for this type.
            /// </summary>
            const long uniqueKey = 639276723485664547L;

            public override long Key => uniqueKey;

            /// <summary>
            /// Required members are written directly and optional ones through Option.Serialize.
            /// The order must match CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlPrepareStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Prepare);
                ctx.Write(node.StatementName);
                node.From.Serialize(ctx);
                node.StatementVariable.Serialize(ctx);
            }

            /// <summary>
            /// Reads in write order and skips member validation.
            /// </summary>
            protected override SqlPrepareStatement CreateObject(SerializerContext ctx)
            {
                return new SqlPrepareStatement(
                    (SqlKeyword) ctx.Read(),
                    (SqlName) ctx.Read(),
                    Option<SqlKeyword> .Read(ctx),
                    Option<SqlStatementVariable> .Read(ctx),
                    0
                );
            }
        }
        #endregion

        #region Builder

        /// <summary>
        /// Builder class responsible for constructing objects of type <see cref="SqlPrepareStatement" />
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlPrepareStatement>
        {
            /// <summary>Constructor to create a builder</summary>
            /// <param name="origin">
            /// Instance that will be mapped as a builder. If is null, the builder will start empty.
            /// </param>
            public Builder(SqlPrepareStatement origin = null) : base(origin)
            {
                if (origin != null) {
                    // StatementName is copied unconditionally because it is required. The optional
                    // slots are copied only when present, so empty ones keep the builder's
                    // defaults.
                    this.statementName.Value = origin.StatementName;
                    if (origin.From.HasValue) {
                        // Only whether FROM was present is kept, not the original token. A later
                        // build with true creates a new FROM keyword.
                        this.from = origin.From.HasValue;
                    }
                    if (origin.StatementVariable.HasValue) {
                        this.statementVariable.Value = origin.StatementVariable.Value;
                    }
                }
            }

            /// <summary>
            /// Gets the node type id of the object being built
            /// </summary>
            public override int TypeId => SqlConstants.PrepareStatement;
            Member<SqlName> statementName;

            /// <summary>
            /// Property that represents the slot <c>StatementName</c> of the node.
            /// </summary>
            public SqlName StatementName
            {
                get { return statementName.Value;  }
                // Rejects null up front because StatementName is required. Optional slots accept
                // null.
                set { statementName.SetValue(value ?? throw new ArgumentNullException("value", "StatementName value can't be null."), this); }
            }

            /// <summary>
            /// Gets the <c>StatementName</c> slot builder,<br/>
            /// if the builder doesn't exist yet it's going to be created using the <paramref name="factory"/>;<br/>
            /// If the <c>StatementName</c> slot is already part of a modifying pipeling,<br/>
            /// it's going automatically declared as modified when creating the builder.<br/>
            /// If the <c>StatementName</c> slot have a value but isn't modified, that value will be used to create the builder using the factory.<br/>
            /// </summary>
            /// <typeparam name="TNode">Type of the slot</typeparam>
            /// <typeparam name="TBuilder">Type of the builder to create</typeparam>
            /// <param name="factory">Factory responisble for creating the builder if is necesary</param>
            public TBuilder GetStatementNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref statementName);

            /// <summary>
            /// Sets the builder of the <c>StatementName</c> slot.<br/>
            /// If the <c>StatementName</c> slot has already been automatically marked as modified by the GetBuilder method,<br/>
            /// the <paramref name="builder" /> parameter is only going to be accepted if it's of the same type as the builder returned by the factory;<br/>
            /// If they are not, the slot is going to be reset with the <paramref name="builder" /> when the build method is called.<br/>
            /// If the <c>StatementName</c> slot wasn't automatically marked as modified, the <paramref name="builder" /> is going to be used as the builder of the slot.
            /// </summary>
            /// <typeparam name="TNode">Type of the slot.</typeparam>
            /// <param name="builder">New builder of the slot</param>
            public void SetStatementNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
                => statementName.SetBuilder(builder, this);

            /// <summary>
            /// Gets a <see cref="MemberProxy<SqlName>" /> for generalizing the access to the <c>StatementName</c> slot 
            /// </summary>
            /// <returns>A <see cref="MemberProxy<SqlName>"/> for the slot</returns>
            public MemberProxy<SqlName> GetStatementNameSlot()
                => CreateMemberProxy(this, builder => ref builder.statementName);
            bool? from;

            /// <summary>
            /// Property that represents the slot <c>From</c> of the node.
            /// </summary>
            public bool? From {
                get { return from; }
                // Any assignment, including null, marks the builder as modified.
                set {
                    from = value;
                    SetModified();
                }
            }

            Member<SqlStatementVariable> statementVariable;

            /// <summary>
            /// Property that represents the slot <c>StatementVariable</c> of the node.
            /// </summary>
            public SqlStatementVariable StatementVariable
            {
                get { return statementVariable.Value;  }
                set { statementVariable.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the <c>StatementVariable</c> slot builder,<br/>
            /// if the builder doesn't exist yet it's going to be created using the <paramref name="factory"/>;<br/>
            /// If the <c>StatementVariable</c> slot is already part of a modifying pipeling,<br/>
            /// it's going automatically declared as modified when creating the builder.<br/>
            /// If the <c>StatementVariable</c> slot have a value but isn't modified, that value will be used to create the builder using the factory.<br/>
            /// </summary>
            /// <typeparam name="TNode">Type of the slot</typeparam>
            /// <typeparam name="TBuilder">Type of the builder to create</typeparam>
            /// <param name="factory">Factory responisble for creating the builder if is necesary</param>
            public TBuilder GetStatementVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlStatementVariable
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref statementVariable);

            /// <summary>
            /// Sets the builder of the <c>StatementVariable</c> slot.<br/>
            /// If the <c>StatementVariable</c> slot has already been automatically marked as modified by the GetBuilder method,<br/>
            /// the <paramref name="builder" /> parameter is only going to be accepted if it's of the same type as the builder returned by the factory;<br/>
            /// If they are not, the slot is going to be reset with the <paramref name="builder" /> when the build method is called.<br/>
            /// If the <c>StatementVariable</c> slot wasn't automatically marked as modified, the <paramref name="builder" /> is going to be used as the builder of the slot.
            /// </summary>
            /// <typeparam name="TNode">Type of the slot.</typeparam>
            /// <param name="builder">New builder of the slot</param>
            public void SetStatementVariableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlStatementVariable
                => statementVariable.SetBuilder(builder, this);

            /// <summary>
            /// Gets a <see cref="MemberProxy<SqlStatementVariable>" /> for generalizing the access to the <c>StatementVariable</c> slot 
            /// </summary>
            /// <returns>A <see cref="MemberProxy<SqlStatementVariable>"/> for the slot</returns>
            public MemberProxy<SqlStatementVariable> GetStatementVariableSlot()
                => CreateMemberProxy(this, builder => ref builder.statementVariable);
            /// <summary>
            /// Build the <see cref="SqlPrepareStatement" /> using the current state of the builder
            /// </summary>
            /// <remarks>
            /// <see cref="Build" /> can only be called more once if there is a origin and the builder wasn't modified
            /// </remarks>
            /// <returns>The <see cref = "SqlPrepareStatement" /> built</returns>
            protected override SqlPrepareStatement BuildImpl()
            {
                if (Origin != null)
                {
                    // Copy with an origin. GetValue uses the slot's builder or value. A null from
                    // keeps the origin's From. StatementVariable is always wrapped in Option.New,
                    // so a null value does not fall back to the origin's variable.
                    return Origin.Copy(this.statementName.GetValue(), this.from, Option.New(statementVariable.Builder?.Build() ?? statementVariable.Value), CopyTrackerToken);
                }
                // Without an origin, a missing StatementName surfaces as ArgumentNullException
                // from the emitter. It is converted below into the builder's missing-member error.
                try
                {
                    return SqlEmit.Instance.PrepareStatement(
                      this.statementName.GetValue(),
                      this.from,
                      statementVariable.Builder?.Build() ?? statementVariable.Value,
                      Comments
                    );
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
        #endregion
    }
}
