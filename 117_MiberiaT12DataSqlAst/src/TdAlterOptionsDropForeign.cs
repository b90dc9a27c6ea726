/*
 * Models the alter-table option that drops a foreign-key constraint. Its children are a required
 * DROP keyword, an optional CONSTRAINT keyword, an optional constraint name and a required
 * referential constraint definition. Only the two required children are null-checked by the
 * validating constructors; the optional ones are held as Option values that fill slots, serialize
 * and read themselves. Copy can add or remove the CONSTRAINT keyword from a nullable flag and
 * replace the name with any Option. The nested builder maps its flag, name and definition onto
 * either a Copy of its origin or a fresh node from the emitter, and the exported serializer writes
 * and reads the four children in slot order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using StringBytes = System.ArraySegment<byte>;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast
{
    public class TdAlterOptionsDropForeign : TdAlterTableAlterOptions
    {
        #region Members
        public readonly SqlKeyword Drop;
        /// <summary>
        /// An empty Option stands for an absent keyword or name, which is why Constraint and Name
        /// are left out of MemberValidation.
        /// </summary>
        public readonly Option<SqlKeyword> Constraint;
        public readonly Option<SqlName> Name;
        public readonly SqlReferentialConstraintDefinition ForeignNode;
        #endregion Members

        #region Class constants
        public const string NodeName = "AlterOptionsDropForeign";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623397621L;
        #endregion Class constants


        #region Construction
        
        [ExcludeFromCodeCoverage]
        internal TdAlterOptionsDropForeign(SqlKeyword drop, Option<SqlKeyword> constraint, Option<SqlName> name, SqlReferentialConstraintDefinition foreignNode): this(MemberValidation(drop, foreignNode) ? drop : null, constraint, name, foreignNode, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlReferentialConstraintDefinition foreignNode)
        {
            // Drop is checked before ForeignNode, so when both are null the exception names
            // "Drop".
            string nullMemberName = 
                drop == null ? "Drop" :
                foreignNode == null ? "ForeignNode" :
                null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "TdAlterOptionsDropForeign must not contain null members.");
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdAlterOptionsDropForeign(SqlKeyword drop, Option<SqlKeyword> constraint, Option<SqlName> name, SqlReferentialConstraintDefinition foreignNode, int __filler): base(0)
        {
            this.Drop = drop;
            this.Constraint = constraint;
            this.Name = name;
            this.ForeignNode = foreignNode;
        }

        
        [ExcludeFromCodeCoverage]
        internal TdAlterOptionsDropForeign(SqlKeyword drop, Option<SqlKeyword> constraint, Option<SqlName> name, SqlReferentialConstraintDefinition foreignNode, ref LocationInfo locationInfo)
            :
            this(ref locationInfo, MemberValidation(drop, foreignNode) ? drop : null, constraint, name, foreignNode)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterOptionsDropForeign(ref LocationInfo locationInfo, SqlKeyword drop, Option<SqlKeyword> constraint, Option<SqlName> name, SqlReferentialConstraintDefinition foreignNode)
            :
            base(ref locationInfo, false)
        {
            this.Drop = drop;
            this.Constraint = constraint;
            this.Name = name;
            this.ForeignNode = foreignNode;
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterOptionsDropForeign(ref LocationInfo locationInfo, bool isError)
            :
            base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdAlterOptionsDropForeign(Sequence<PlainAtom> text): base(text)
        {
        }

        
        [ExcludeFromCodeCoverage]
        protected internal TdAlterOptionsDropForeign(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterOptionsDropForeign(PlainAtom node)
            : base(node)
        {
        }
        #endregion Construction

        #region ISyntaxNode members
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.AlterOptionsDropForeign; }
        }
        #endregion ISyntaxNode members

        #region IReadOnlyBuilt members
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots 1 and 2 are filled by the Option values themselves, so their empty case is
            // handled by Option.Fill. Slot 3 is the definition, and any index outside 0 to 3
            // throws ArgumentException.
            switch (index)
            {
            case 0:
            return slot.Fill(this.Drop);
            case 1:
            return this.Constraint.Fill(ref slot);
            case 2:
            return this.Name.Fill(ref slot);
            case 3:
            return slot.Fill(this.ForeignNode);
            default:
            throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }
        #endregion IReadOnlyBuilt members

        #region Factory methods
        [ExcludeFromCodeCoverage]
        public static Factory<TdAlterOptionsDropForeign, Builder> Factory
        {
            // The factory is created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TdAlterOptionsDropForeign, Builder>
        {
            protected override TdAlterOptionsDropForeign CreateErrorNode(ref LocationInfo location)
            {
                return new TdAlterOptionsDropForeign(ref location);
            }

            protected override TdAlterOptionsDropForeign CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAlterOptionsDropForeign(text);
            }

            public override Builder CreateBuilder(TdAlterOptionsDropForeign node)
            {
                return new Builder(node);
            }
        }
                
        [ExcludeFromCodeCoverage]
        public TdAlterOptionsDropForeign Copy(bool? constraint = null, Option<SqlName>? name = null, SqlReferentialConstraintDefinition foreignNode = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result =
                TdEmit.Instance.CreateAlterOptionsDropForeign(this.Drop, constraint.HasValue ? constraint.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Constraint : Option.Empty : this.Constraint, name.HasValue ? name.Value : this.Name, foreignNode ?? this.ForeignNode);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            =>
            TdEmit.Instance.CreateAlterOptionsDropForeign(ctx.Apply(this.Drop), ctx.Apply(this.Constraint), ctx.Apply(this.Name), ctx.Apply(this.ForeignNode));
        
        #endregion Factory methods

        #region Serialization support
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<TdAlterOptionsDropForeign>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdAlterOptionsDropForeign node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                // Optional children are written by their own Serialize and read back with
                // Option<T>.Read. The write order here must therefore match the argument order in
                // CreateObject.
                node.Constraint.Serialize(ctx);
                node.Name.Serialize(ctx);
                ctx.Write(node.ForeignNode);
            }

            protected override TdAlterOptionsDropForeign CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, which reads Drop, Constraint, Name and
                // ForeignNode in written order. The non-validating constructor means null required
                // children raise no exception here.
                return new TdAlterOptionsDropForeign((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlName>.Read(ctx), (SqlReferentialConstraintDefinition)ctx.Read(), 0);
            }
        }
        #endregion Serialization support
        
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdAlterOptionsDropForeign>
        {
            /// <summary>
            /// Null means the flag was never set and is passed to Copy unchanged, which keeps the
            /// origin's Constraint; true adds the keyword and false removes it.
            /// </summary>
            private bool? constraint;
            private Member<SqlName> name;
            private Member<SqlReferentialConstraintDefinition> foreignNode;
            
            public Builder(TdAlterOptionsDropForeign origin = null): base(origin)
            {
                if (origin != null)
                {
                    // Only an origin that has the keyword sets the flag, and always to true. An
                    // origin without it leaves the flag null, which Copy treats as keep and so
                    // yields the same empty Option.
                    if (origin.Constraint.HasValue)
                    {
                        this.constraint = origin.Constraint.HasValue;
                    }

                    // A missing origin name leaves the member unset rather than storing null.
                    if (origin.Name.HasValue)
                    {
                        this.name.Value = origin.Name.Value;
                    }

                    this.foreignNode.Value = origin.ForeignNode;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.AlterOptionsDropForeign;
                }
            }

            public bool? Constraint
            {
                get
                {
                    return this.constraint;
                }

                set
                {
                    // The flag is a plain field, not a Member, so SetModified is called here
                    // directly after it is stored.
                    this.constraint = value;
                    SetModified();
                }
            }

            public SqlName Name
            {
                get
                {
                    return this.name.Value;
                }

                set
                {
                    // Unlike the ForeignNode setter, this setter accepts null.
                    this.name.SetValue(value, this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
                =>
                ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot() =>
                CreateMemberProxy(this, builder => ref builder.name);
            public SqlReferentialConstraintDefinition ForeignNode
            {
                get
                {
                    return this.foreignNode.Value;
                }

                set
                {
                    // The definition is required, so null throws ArgumentNullException here
                    // instead of at build time.
                    this.foreignNode.SetValue(value ?? throw new ArgumentNullException("value", "ForeignNode value can't be null."), this);
                }
            }

            public TBuilder GetForeignNodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlReferentialConstraintDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode>
                =>
                ((IBaseBuilder)this).GetBuilder<SqlReferentialConstraintDefinition, TNode, TBuilder>(factory, ref foreignNode);

            /// <summary>
            /// This convenience overload uses the definition type's own factory to create the child
            /// builder.
            /// </summary>
            public SqlReferentialConstraintDefinition.Builder GetForeignNodeBuilder()
                =>
                GetForeignNodeBuilder(SqlReferentialConstraintDefinition.Factory);

            public void SetForeignNodeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlReferentialConstraintDefinition
            {
                this.foreignNode.SetBuilder(builder, this);
            }

            public MemberProxy<SqlReferentialConstraintDefinition> GetForeignNodeSlot() =>
                CreateMemberProxy(this, builder => ref builder.foreignNode);
            
            protected override TdAlterOptionsDropForeign BuildImpl()
            {
                if (Origin != null)
                {
                    // The origin path always passes a non-null Option<SqlName>? to Copy, so the
                    // builder's name replaces the origin's rather than being kept. A name builder
                    // is built when one is present; otherwise the stored name value is used. The
                    // flag and definition are passed as they stand, and null still means keep.
                    return Origin.Copy(this.constraint, Option.New(((IBuilder<SqlName>)name.Builder)?.Build() ?? name.Value), foreignNode.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, the emitter takes the definition first, then the
                        // nullable flag, the name and the comments, an order that differs from the
                        // slot order. Any ArgumentNullException is converted into the builder's
                        // missing-member exception.
                        return TdEmit.Instance.AlterOptionsDropForeign(foreignNode.GetValue(), this.constraint, ((IBuilder<SqlName>)name.Builder)?.Build() ?? name.Value, Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
