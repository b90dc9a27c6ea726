#pragma warning disable

using System;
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
    [GrammarElement("DEALLOCATE PREPARE", true, false)]
    public class SqlDeallocatePrepared: SqlStat, ISqlTopLevelStatement
    {
        /// <summary>
        /// The slot <c>Deallocate</c> of the node.
        /// </summary>
        public readonly SqlKeyword Deallocate;
        /// <summary>
        /// The slot <c>Prepare</c> of the node.
        /// </summary>
        public readonly Option<SqlKeyword> Prepare;
        /// <summary>
        /// The slot <c>Name</c> of the node.
        /// </summary>
        public readonly Option<SqlName> Name;

        /// <summary>
        /// Value that identifies uniquely the current Sql construct.
        /// </summary>
        public const string NodeName = "DeallocatePrepared";
        /// <summary>
        /// Validates before delegating because a constructor initializer cannot run statements.
        /// MemberValidation throws for a null Deallocate and otherwise returns true, so the
        /// conditional always passes the argument through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDeallocatePrepared(SqlKeyword deallocate, Option<SqlKeyword> prepare, Option<SqlName> name) :
            this(MemberValidation(deallocate) ? deallocate : null, prepare, name, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword deallocate)
        {
            // Names the first missing required member so the exception's parameter name points at
            // it. Prepare and Name are Option values, so only Deallocate is checked.
            string missingMember = deallocate is null ? "Deallocate" :
                                   null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlDeallocatePrepared must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only tells this overload apart from the validating internal one
        /// with the same three node arguments. It stores the members without checking them, which
        /// the serializer relies on when rebuilding from a stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDeallocatePrepared(SqlKeyword deallocate, Option<SqlKeyword> prepare, Option<SqlName> name, int __filler) : base(0)
        {
            this.Deallocate = deallocate;
            this.Prepare = prepare;
            this.Name = name;
        }

        /// <summary>
        /// Same validation as the location-free overload, but it keeps the source location so the
        /// node can be mapped back to the input text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDeallocatePrepared(SqlKeyword deallocate, Option<SqlKeyword> prepare, Option<SqlName> name, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(deallocate) ? deallocate : null, prepare, name)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDeallocatePrepared(ref LocationInfo locationInfo, SqlKeyword deallocate, Option<SqlKeyword> prepare, Option<SqlName> name) : base(ref locationInfo, isError: false)
        {
            this.Deallocate = deallocate;
            this.Prepare = prepare;
            this.Name = name;
        }

        /// <summary>
        /// The isError flag is passed straight to the base, so a derived type can choose whether a
        /// located node is marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDeallocatePrepared(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDeallocatePrepared(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node with a location and no members. All slots stay unset, so code
        /// reading an error node must not assume Deallocate is present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDeallocatePrepared(ref LocationInfo locationInfo): base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDeallocatePrepared(PlainAtom node) : base(node)
        {
        }

        #region Internal members
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.DeallocatePrepared;

        /// <summary>
        /// Slot order is 0 Deallocate, 1 Prepare, 2 Name, and it must match SlotCount and the
        /// serializer's write order. Optional slots fill through the Option, so an empty Prepare or
        /// Name is handled there.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Deallocate);
                case 1: return this.Prepare.Fill(ref slot);
                case 2: return this.Name.Fill(ref slot);
                // Any index outside 0 to 2 throws here rather than returning an empty slot.
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3 ;
        #endregion

        #region Factory
        /// <summary>
        /// Created lazily on first access without locking. Two threads may each create a factory,
        /// but both are stateless and equivalent.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDeallocatePrepared, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        class NodeFactory: Factory<SqlDeallocatePrepared, Builder>
        {
            protected override SqlDeallocatePrepared CreateErrorNode(ref LocationInfo location)
            {
               return new SqlDeallocatePrepared(ref location);
            }

            protected override SqlDeallocatePrepared CreateErrorNode(Sequence<PlainAtom> text)
            {
               return new SqlDeallocatePrepared(text);
            }

            public override Builder CreateBuilder(SqlDeallocatePrepared node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// A null prepare keeps the current Prepare, true forces a fresh PREPARE keyword, and false
        /// removes it. A null name keeps Name, while an explicit empty Option clears it. Deallocate
        /// is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDeallocatePrepared Copy(bool? prepare = null, Option<SqlName>? name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateDeallocatePrepared(
                Deallocate, 
                prepare is null ? Prepare : (prepare.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Prepare : (Option<SqlKeyword>)Option.Empty), 
                name ?? Name
           );
           // Links the copy to this node for the given tracker source so later passes can relate
           // the two.
           TrackCopy(result, trackerTokenSource);
           return result;
        }

        /// <summary>
        /// Rebuilds the node with each slot passed through the replacer, in slot order. Deallocate
        /// goes through Apply as well, so a replacement may change even the required keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDeallocatePrepared(
                ctx.Apply(Deallocate),
                ctx.Apply(Prepare),
                ctx.Apply(Name)
           );
        }
        #endregion

        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlDeallocatePrepared>
        {
            /// <summary>
            /// Identifies this node type in serialized data. Changing it makes previously written
            /// streams unreadable for this type.
            /// </summary>
            const long uniqueKey = 639276723485662012L;

            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject: Deallocate, then Prepare,
            /// then Name.
            /// </summary>
            protected override void WriteChildren(SqlDeallocatePrepared node, SerializerContext ctx)
            {
                ctx.Write(node.Deallocate);
                node.Prepare.Serialize(ctx);
                node.Name.Serialize(ctx);
            }

            /// <summary>
            /// Uses the non-validating constructor, so a stream holding a null Deallocate produces
            /// a node without throwing.
            /// </summary>
            protected override SqlDeallocatePrepared CreateObject(SerializerContext ctx)
            {
                return new SqlDeallocatePrepared(
                    (SqlKeyword) ctx.Read(),
                    Option<SqlKeyword> .Read(ctx),
                    Option<SqlName>.Read(ctx),
                    0
                );
            }
        }
        #endregion

        #region Builder

        /// <summary>
        /// Builder class responsible for constructing objects of type <see cref="SqlDeallocatePrepared" />
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDeallocatePrepared>
        {
            /// <summary>Constructor to create a builder</summary>
            /// <param name="origin">
            /// Instance that will be mapped as a builder. If is null, the builder will start empty.
            /// </param>
            public Builder(SqlDeallocatePrepared origin = null) : base(origin)
            {
                if (origin != null) {
                    // The builder keeps only whether PREPARE was present as a bool, not the
                    // keyword token. When no origin is given, prepare stays null, meaning
                    // unchanged.
                    if (origin.Prepare.HasValue) {
                        this.prepare = origin.Prepare.HasValue;
                    }
                    if (origin.Name.HasValue) {
                        this.name.Value = origin.Name.Value;
                    }
                }
            }

            /// <summary>
            /// Gets the node type id of the object being built
            /// </summary>
            public override int TypeId => SqlConstants.DeallocatePrepared;
            bool? prepare;

            /// <summary>
            /// Property that represents the slot <c>Prepare</c> of the node.
            /// </summary>
            public bool? Prepare {
                get { return prepare; }
                // Setting any value, including null, marks the builder as modified.
                set {
                    prepare = value;
                    SetModified();
                }
            }

            Member<SqlName> name;

            /// <summary>
            /// Property that represents the slot <c>Name</c> of the node.
            /// </summary>
            public SqlName Name
            {
                get { return name.Value;  }
                set { name.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the <c>Name</c> slot builder,<br/>
            /// if the builder doesn't exist yet it's going to be created using the <paramref name="factory"/>;<br/>
            /// If the <c>Name</c> slot is already part of a modifying pipeling,<br/>
            /// it's going automatically declared as modified when creating the builder.<br/>
            /// If the <c>Name</c> slot have a value but isn't modified, that value will be used to create the builder using the factory.<br/>
            /// </summary>
            /// <typeparam name="TNode">Type of the slot</typeparam>
            /// <typeparam name="TBuilder">Type of the builder to create</typeparam>
            /// <param name="factory">Factory responisble for creating the builder if is necesary</param>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref name);

            /// <summary>
            /// Sets the builder of the <c>Name</c> slot.<br/>
            /// If the <c>Name</c> slot has already been automatically marked as modified by the GetBuilder method,<br/>
            /// the <paramref name="builder" /> parameter is only going to be accepted if it's of the same type as the builder returned by the factory;<br/>
            /// If they are not, the slot is going to be reset with the <paramref name="builder" /> when the build method is called.<br/>
            /// If the <c>Name</c> slot wasn't automatically marked as modified, the <paramref name="builder" /> is going to be used as the builder of the slot.
            /// </summary>
            /// <typeparam name="TNode">Type of the slot.</typeparam>
            /// <param name="builder">New builder of the slot</param>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
                => name.SetBuilder(builder, this);

            /// <summary>
            /// Gets a <see cref="MemberProxy<SqlName>" /> for generalizing the access to the <c>Name</c> slot 
            /// </summary>
            /// <returns>A <see cref="MemberProxy<SqlName>"/> for the slot</returns>
            public MemberProxy<SqlName> GetNameSlot()
                => CreateMemberProxy(this, builder => ref builder.name);
            /// <summary>
            /// Build the <see cref="SqlDeallocatePrepared" /> using the current state of the builder
            /// </summary>
            /// <remarks>
            /// <see cref="Build" /> can only be called more once if there is a origin and the builder wasn't modified
            /// </remarks>
            /// <returns>The <see cref = "SqlDeallocatePrepared" /> built</returns>
            protected override SqlDeallocatePrepared BuildImpl()
            {
                // With an origin, the build is a Copy: a null prepare keeps the origin's keyword.
                // Name is always wrapped in Option.New, so a null name value here passes a new
                // Option rather than null, which keeps the origin's Name from being reused.
                if (Origin != null)
                {
                    return Origin.Copy(this.prepare, Option.New(name.Builder?.Build() ?? name.Value), CopyTrackerToken);
                }
                // Without an origin, the emitter reports a missing required member as
                // ArgumentNullException. It is translated below into the builder's own
                // missing-member error.
                try
                {
                    return SqlEmit.Instance.DeallocatePrepared(
                      this.prepare,
                      name.Builder?.Build() ?? name.Value,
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
