/*
 * Represents one materialized view column alias as an immutable node made of a required SqlName
 * and an optional OraColumnEncrypt held in an Option. The internal constructors check only
 * ColumnAlias for null, because the Option expresses a missing Encrypt. Slots, Replace and the
 * Serializer all visit ColumnAlias first and Encrypt second, and they handle Encrypt through the
 * Option's own Fill, Serialize and Read. The nested Builder keeps each child in a
 * BaseBuilder.Member, which carries either an assigned value or a nested builder. BuildImpl
 * resolves those into either a copy of the origin or a new node from OraEmit.Instance.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// <code>
    /// &lt;alias&gt; ::=
    ///                     &lt;<see cref="SqlName"/>&gt;
    ///                     [ &lt;<see cref="OraColumnEncrypt"/>&gt; ]
    /// </code>
    /// </summary>
    public class OraMaterializedViewColumnAlias : OraMaterializedViewColumnElement
    {
        public readonly SqlName ColumnAlias;

        /// <summary>
        /// Optional child, so its absence is carried by the Option rather than by a null reference,
        /// both in GetSlot and in the serializer.
        /// </summary>
        public readonly Option<OraColumnEncrypt> Encrypt;

        public const string NodeName = "MaterializedViewColumnAlias";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723778455653L;

        /// <summary>
        /// Only ColumnAlias is checked. MemberValidation throws or returns true, so columnAlias is
        /// always forwarded unchanged, and encrypt passes through whether or not it has a value.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMaterializedViewColumnAlias
        (
            SqlName columnAlias,
            Option<OraColumnEncrypt> encrypt
        )
            : this
            (
                MemberValidation(columnAlias) ? columnAlias : default,
                encrypt,
                0
            )
        {
        }

        /// <summary>
        /// Throws ArgumentNullException named ColumnAlias when the alias is null. Otherwise it
        /// returns true, so it can sit inside the conditional in the constructor chain.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation
        (
            SqlName columnAlias
        )
        {
            if (columnAlias == null)
            {
                throw new ArgumentNullException("ColumnAlias", $"{nameof(OraMaterializedViewColumnAlias)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating constructor that the serializer calls directly. The Int32 argument is
        /// ignored and only separates this signature from the validating one.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMaterializedViewColumnAlias
        (
            SqlName columnAlias,
            Option<OraColumnEncrypt> encrypt,
            Int32 __filler
        )
            : base(0)
        {
            this.ColumnAlias = columnAlias;
            this.Encrypt = encrypt;
        }

        /// <summary>
        /// Runs the same alias check as the first constructor and also records a source location
        /// that is passed by reference.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMaterializedViewColumnAlias
        (
            SqlName columnAlias,
            Option<OraColumnEncrypt> encrypt,
            ref LocationInfo locationInfo
        )
            : this
            (
                ref locationInfo,
                MemberValidation(columnAlias) ? columnAlias : default,
                encrypt
            )
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMaterializedViewColumnAlias
        (
            ref LocationInfo locationInfo,
            SqlName columnAlias,
            Option<OraColumnEncrypt> encrypt
        )
            : base(ref locationInfo, false)
        {
            this.ColumnAlias = columnAlias;
            this.Encrypt = encrypt;
        }

        /// <summary>
        /// Forwards the error flag to the base and sets no children, so ColumnAlias stays null and
        /// Encrypt keeps its default.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMaterializedViewColumnAlias
        (
            ref LocationInfo locationInfo,
            bool isError
        )
            : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraMaterializedViewColumnAlias(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Always builds an error node, and NodeFactory.CreateErrorNode uses it for a location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraMaterializedViewColumnAlias(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMaterializedViewColumnAlias(PlainAtom node)
            : base(node) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return OraConstants.MaterializedViewColumnAlias; } }

        /// <summary>
        /// Position 0 is ColumnAlias and 1 is Encrypt, which matches the SlotCount of 2, and any
        /// other index throws ArgumentException. The Option fills slot 1 itself, so a missing
        /// Encrypt is handled there and not in this switch.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.ColumnAlias);
                case 1: return this.Encrypt.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 2; } }

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraMaterializedViewColumnAlias, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Each null argument keeps this node's child: columnAlias falls back through ??, and a
        /// null encrypt keeps this.Encrypt, otherwise encrypt.Value is used. For example,
        /// Copy(columnAlias: x) returns a node with alias x and the same Encrypt as this one. The
        /// result goes to TrackCopy with the optional token source before it is returned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraMaterializedViewColumnAlias Copy
        (
            SqlName columnAlias = default,
            Option<OraColumnEncrypt>? encrypt = default,
            ICopyTrackerTokenSource trackerTokenSource = default
        )
        {
            var copyResult = OraEmit.Instance.CreateMaterializedViewColumnAlias
            (
                columnAlias ?? this.ColumnAlias,
                encrypt == null ? this.Encrypt : encrypt.Value
            );
            this.TrackCopy(copyResult, trackerTokenSource);
            return copyResult;
        }

        /// <summary>
        /// Rebuilds the node after passing each child through ctx.Apply, starting with ColumnAlias.
        /// Encrypt is handed to ctx.Apply as the Option itself.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateMaterializedViewColumnAlias
            (
                ctx.Apply<SqlName>(this.ColumnAlias),
                ctx.Apply<OraColumnEncrypt>(this.Encrypt)
            );
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraMaterializedViewColumnAlias, OraMaterializedViewColumnAlias.Builder>
        {
            protected override OraMaterializedViewColumnAlias CreateErrorNode(ref LocationInfo location)
            {
                return new OraMaterializedViewColumnAlias(ref location);
            }

            protected override OraMaterializedViewColumnAlias CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraMaterializedViewColumnAlias(text);
            }

            public override OraMaterializedViewColumnAlias.Builder CreateBuilder(OraMaterializedViewColumnAlias node)
            {
                return new OraMaterializedViewColumnAlias.Builder(node);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraMaterializedViewColumnAlias>
        {
            public override Int64 Key
            { get { return uniqueKey; } }

            /// <summary>
            /// ColumnAlias is written through ctx and Encrypt through the Option's own Serialize.
            /// CreateObject reads them back in the same order, so both methods must change
            /// together.
            /// </summary>
            protected override void WriteChildren
            (
                OraMaterializedViewColumnAlias node,
                SerializerContext ctx
            )
            {
                ctx.Write(node.ColumnAlias);
                node.Encrypt.Serialize(ctx);
            }

            /// <summary>
            /// Named arguments are evaluated left to right, so the alias is read before
            /// Option&lt;OraColumnEncrypt&gt;.Read, which matches WriteChildren. The filler
            /// constructor skips MemberValidation.
            /// </summary>
            protected override OraMaterializedViewColumnAlias CreateObject(SerializerContext ctx)
            {
                return new OraMaterializedViewColumnAlias
                (
                    columnAlias: (SqlName) ctx.Read(),
                    encrypt: Option<OraColumnEncrypt>.Read(ctx),
                    0
                );
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraMaterializedViewColumnAlias>
        {
            #region Data Members

            /// <summary>
            /// Each Member holds either a value assigned through the matching property or a nested
            /// builder attached through SetBuilder, and BuildImpl chooses between the two.
            /// </summary>
            private BaseBuilder.Member<SqlName> columnAlias;
            private BaseBuilder.Member<OraColumnEncrypt> encrypt;
            #endregion

            #region Constructors

            /// <summary>
            /// Constructs the builder using an optional origin.
            /// </summary>
            /// <param name="origin">Optional origin node. May be null.</param>
            public Builder(OraMaterializedViewColumnAlias origin = null)
            : base(origin)
            {
                // Copies the origin's children so that an unchanged builder rebuilds the origin.
                // Encrypt is copied only when the Option has a value; otherwise the Member keeps
                // its default.
                if (origin != null)
                {
                    this.columnAlias.Value = origin.ColumnAlias;
                    if (origin.Encrypt.HasValue)
                    {
                        this.encrypt.Value = origin.Encrypt.Value;
                    }
                }
            }
            #endregion

            #region Properties

            public override Int32 TypeId
            {
                get { return OraConstants.MaterializedViewColumnAlias; }
            }

            public SqlName ColumnAlias
            {
                get
                {
                    return this.columnAlias.Value;
                }
                set
                {
                    // Unlike Encrypt, the alias rejects null in every case, even when the builder
                    // has an origin, which matches the node's own null check on ColumnAlias.
                    this.columnAlias.SetValue(value ?? throw new ArgumentNullException("value", "ColumnAlias value can't be null."), this);
                }
            }

            /// <summary>
            /// Passes the field by reference, so the base GetBuilder works on this builder's own
            /// Member and not on a copy.
            /// </summary>
            public TBuilder GetColumnAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.columnAlias);
            }

            public void SetColumnAliasBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
            {
                this.columnAlias.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetColumnAliasSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes this
                // builder's Member in place.
                return CreateMemberProxy(this, builder => ref builder.columnAlias);
            }

            public OraColumnEncrypt Encrypt
            {
                get
                {
                    return this.encrypt.Value;
                }
                set
                {
                    // Null is accepted here because Encrypt is optional on the node.
                    this.encrypt.SetValue(value, this);
                }
            }

            public TBuilder GetEncryptBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraColumnEncrypt
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.encrypt);
            }

            public void SetEncryptBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : OraColumnEncrypt
            {
                this.encrypt.SetBuilder(builder, this);
            }

            public MemberProxy<OraColumnEncrypt> GetEncryptSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.encrypt);
            }
            #endregion

            #region Methods
            /// <summary>
            /// For Encrypt, a nested builder's Build() result is used when a builder is attached
            /// and returns non-null; otherwise the stored value is used. With an origin, that
            /// Encrypt is wrapped by Option.New and passed to Copy with the tracker token. Without
            /// an origin, OraEmit.Instance.MaterializedViewColumnAlias creates the node, and any
            /// ArgumentNullException is rethrown as the exception from GetMissingMemberException.
            /// </summary>
            protected override OraMaterializedViewColumnAlias BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy
                    (
                        columnAlias : this.columnAlias.GetValue(),
                        encrypt : Option.New(this.encrypt.Builder?.Build() ?? this.encrypt.Value),
                        trackerTokenSource : this.CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.MaterializedViewColumnAlias
                        (
                            columnAlias : this.columnAlias.GetValue(),
                            encrypt : this.encrypt.Builder?.Build() ?? this.encrypt.Value
                        );
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
            #endregion
        }
    }
}
