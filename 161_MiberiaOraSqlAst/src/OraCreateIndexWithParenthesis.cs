/*
 * Models a create-index statement wrapped in parentheses as an immutable syntax-tree node with
 * three children in a fixed order: left punctuator, the SqlCreateIndex, and right punctuator. The
 * public constructors null-check all three, while the filler-argument constructor and the error
 * constructors skip the check. Slot access, Replace and the serializer all walk the children in
 * that same order. The nested Builder edits only the inner create-index. It either copies an
 * origin node, keeping its punctuators, or asks OraEmit for a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Use this node to create a <see cref="OraCreateIndexWithParenthesis"/> tree node. 
    /// </summary>
    public class OraCreateIndexWithParenthesis : OraUsingIndexElement
    {
        /// <summary>
        /// A chained constructor call cannot be preceded by statements, so validation runs inside
        /// the argument expression. MemberValidation either throws or returns true, so the
        /// conditional always passes lpar through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateIndexWithParenthesis(SqlPunctuator lpar, SqlCreateIndex createIndex, SqlPunctuator rpar)
            : this(MemberValidation(lpar, createIndex, rpar) ? lpar : null, createIndex, rpar, 0)
        {
        }

        /// <summary>
        /// Checks the members in order Lpar, CreateIndex, Rpar and throws for the first null one.
        /// For example, if both lpar and rpar are null, the exception names "Lpar".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, SqlCreateIndex createIndex, SqlPunctuator rpar)
        {
             if (lpar == null) throw new ArgumentNullException("Lpar", "OraCreateIndexWithParenthesis must not contain null members.");
             if (createIndex == null) throw new ArgumentNullException("CreateIndex", "OraCreateIndexWithParenthesis must not contain null members.");
             if (rpar == null) throw new ArgumentNullException("Rpar", "OraCreateIndexWithParenthesis must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only gives this constructor a signature distinct from the internal one.
        /// It assigns the members without null checks, and the serializer's CreateObject relies on
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateIndexWithParenthesis(SqlPunctuator lpar, SqlCreateIndex createIndex, SqlPunctuator rpar, int __filler)
            : base(0)
        {
                Lpar = lpar;
                CreateIndex = createIndex;
                Rpar = rpar;
        }

        /// <summary>
        /// This is the same validated path as the first constructor, but it also records the given
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateIndexWithParenthesis(SqlPunctuator lpar, SqlCreateIndex createIndex, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, createIndex, rpar) ? lpar : null, createIndex, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateIndexWithParenthesis(ref LocationInfo locationInfo, SqlPunctuator lpar, SqlCreateIndex createIndex, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
                Lpar = lpar;
                CreateIndex = createIndex;
                Rpar = rpar;
        }

        /// <summary>
        /// This and the following constructors set no members, so Lpar, CreateIndex and Rpar stay
        /// null. NodeFactory uses the location and text variants to make error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateIndexWithParenthesis(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateIndexWithParenthesis(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes isError as true, so a node built here is marked as an error node at the given
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateIndexWithParenthesis(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateIndexWithParenthesis(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.CreateIndexWithParenthesis; }
        }

        /// <summary>
        /// Slot indices 0, 1 and 2 map to Lpar, CreateIndex and Rpar, which matches SlotCount of 3.
        /// Any other index, including a negative one, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Lpar);
                case 1:
                    return slot.Fill(CreateIndex);
                case 2:
                    return slot.Fill(Rpar);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// The NodeFactory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraCreateIndexWithParenthesis, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null createIndex argument means keep the current one, so Copy cannot clear the member.
        /// Lpar and Rpar are always carried over from this node. TrackCopy links the new node to
        /// this one through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateIndexWithParenthesis Copy(SqlCreateIndex createIndex = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var resultNode = OraEmit.Instance.CreateCreateIndexWithParenthesis(Lpar, createIndex == null ? CreateIndex : createIndex, Rpar);
            TrackCopy(resultNode, trackerTokenSource);

            return resultNode;
        }

        /// <summary>
        /// Each child is passed through the replacer context in slot order, and the node is rebuilt
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateCreateIndexWithParenthesis(ctx.Apply(Lpar), ctx.Apply(CreateIndex), ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateIndexWithParenthesis, Builder>
        {
            protected override OraCreateIndexWithParenthesis CreateErrorNode(ref LocationInfo location)
            {
                return new OraCreateIndexWithParenthesis(ref location);
            }

            protected override OraCreateIndexWithParenthesis CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCreateIndexWithParenthesis(text);
            }

            public override Builder CreateBuilder(OraCreateIndexWithParenthesis node)
            {
                return new OraCreateIndexWithParenthesis.Builder(node);
            }
        }

        public const string NodeName = "CreateIndexWithParenthesis";

        /// <summary>
        /// The node is exported through MEF as an ISerializerDelegate, and Key ties serialized data
        /// to this type. WriteChildren and CreateObject must use the same order. C# evaluates
        /// arguments left to right, so the three Read calls return Lpar, CreateIndex and Rpar in
        /// turn.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateIndexWithParenthesis>
        {
            public override long Key 
            { 
                get { return OraCreateIndexWithParenthesis.uniqueKey; } 
            }

            protected override void WriteChildren(OraCreateIndexWithParenthesis node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.CreateIndex);
                ctx.Write(node.Rpar);
            }

            protected override OraCreateIndexWithParenthesis CreateObject(SerializerContext ctx)
            {
                return new OraCreateIndexWithParenthesis((SqlPunctuator)ctx.Read(), (SqlCreateIndex)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// This value is returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723778361601;

        public readonly SqlPunctuator Lpar;

        public readonly SqlCreateIndex CreateIndex;

        public readonly SqlPunctuator Rpar;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreateIndexWithParenthesis>
        {
            /// <summary>
            /// Only CreateIndex is copied from the origin, because the builder does not expose the
            /// punctuators.
            /// </summary>
            public Builder(OraCreateIndexWithParenthesis origin = null) : base(origin)
            {
                if (origin != null)
                {
                    createIndex.Value = origin.CreateIndex;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.CreateIndexWithParenthesis; }
            }

            public SqlCreateIndex CreateIndex
            {
                get
                {
                    return this.createIndex.Value;
                }

                // Null is rejected whether or not there is an origin. SetValue also receives this
                // builder so the member can notify its owner.
                set
                {
                    if (value == null) 
                        throw new System.ArgumentNullException("value", 
                            "CreateIndex value can't be null.");
                    this.createIndex.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a builder for the inner create-index made by the given factory, and keeps it
            /// in the createIndex member so BuildImpl picks up its edits.
            /// </summary>
            public TBuilder GetCreateIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SqlCreateIndex 
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.createIndex);
            }

            public SqlCreateIndex.Builder GetCreateIndexBuilder()
            {
                return GetCreateIndexBuilder(SqlCreateIndex.Factory);
            }

            public void SetCreateIndexBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : SqlCreateIndex
            {
                this.createIndex.SetBuilder(builder, this);
            }

            /// <summary>
            /// The accessor lambda returns a reference to the builder's field and is cached in a
            /// static field, so it is created only once per process.
            /// </summary>
            public MemberProxy<SqlCreateIndex> GetCreateIndexSlot()
            {
                return CreateMemberProxy(this, _BuilderAccessor.createIndexAccessor ?? (_BuilderAccessor.createIndexAccessor = new MemberAccessor<SqlCreateIndex, Builder>(builder => ref builder.createIndex)));
            }

            /// <summary>
            /// When an origin exists, the result is a copy of it with the current create-index, so
            /// the origin's parentheses are kept. Otherwise a new node is emitted with the
            /// builder's comments. An ArgumentNullException from that call, for example when
            /// CreateIndex was never set, is rethrown as the missing-member exception.
            /// </summary>
            protected override OraCreateIndexWithParenthesis BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.createIndex.GetValue(), CopyTrackerToken);
                }
            
                try
                {
                    return OraEmit.Instance.CreateIndexWithParenthesis(createIndex.GetValue(), Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            private Member<SqlCreateIndex> createIndex;

            private static class _BuilderAccessor
            {
                internal static MemberAccessor<SqlCreateIndex, Builder> createIndexAccessor;
            }
        }
    }
}
