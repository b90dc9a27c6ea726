/*
 * Models a STORE IN ( tablespace list ) clause as an immutable syntax-tree node that holds its
 * four tokens and one child list in source order. The validating constructors reject any null
 * member before the fields are set. The protected constructors, used by deserialization and by
 * error recovery, skip that check. Tree walkers reach the children through GetSlot and SlotCount,
 * and the nested Serializer writes and reads them in one fixed order. The Builder edits only the
 * tablespace list and produces a new node, either by copying its origin or by creating one through
 * OraEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraStoreIn : OraCompound
    {
        /// <summary>
        /// The fields are readonly and set once in a constructor; the error-node constructors leave
        /// all five null.
        /// </summary>
        public readonly OraKeyword Store;
        public readonly SqlKeyword In;
        public readonly SqlPunctuator Lpar;
        public readonly SqlNameList Tablespaces;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "StoreIn";
        /// <summary>
        /// Filled on first access by the Factory property and reused after that.
        /// </summary>
        private static OraStoreIn.NodeFactory factory = null;
        /// <summary>
        /// Identifies this node type to the serialization layer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723778857181L;

        /// <summary>
        /// Validation runs inside the constructor-chaining argument, so a null member throws before
        /// any base constructor work. MemberValidation only ever returns true, so store is passed
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraStoreIn(OraKeyword store, SqlKeyword @in, SqlPunctuator lpar, SqlNameList tablespaces, SqlPunctuator rpar)
          : this(OraStoreIn.MemberValidation(store, @in, lpar, tablespaces, rpar) ? store : null, @in, lpar, tablespaces, rpar, 0)
        {
        }

        /// <summary>
        /// Checks the members in source order and reports only the first null one. For example, a
        /// null In together with a null Rpar gives an ArgumentNullException whose parameter name is
        /// "In".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword store, SqlKeyword @in, SqlPunctuator lpar, SqlNameList tablespaces, SqlPunctuator rpar)
        {
            string str = store == null ? nameof (Store) : (@in == null ? nameof (In) : (lpar == null ? nameof (Lpar) : (tablespaces == null ? nameof (Tablespaces) : (rpar == null ? nameof (Rpar) : null))));
            if (str != null)
                throw new ArgumentNullException(str, "OraStoreIn must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler argument gives this non-validating constructor a signature distinct
        /// from the internal validating one. The serializer passes 0 here, so deserialized nodes
        /// are rebuilt without the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraStoreIn(
          OraKeyword store,
          SqlKeyword @in,
          SqlPunctuator lpar,
          SqlNameList tablespaces,
          SqlPunctuator rpar,
          int __filler)
          : base(0)
        {
            this.Store = store;
            this.In = @in;
            this.Lpar = lpar;
            this.Tablespaces = tablespaces;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the first constructor, but the node also receives source location
        /// info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraStoreIn(
          OraKeyword store,
          SqlKeyword @in,
          SqlPunctuator lpar,
          SqlNameList tablespaces,
          SqlPunctuator rpar,
          ref LocationInfo locationInfo)
          : this(ref locationInfo, OraStoreIn.MemberValidation(store, @in, lpar, tablespaces, rpar) ? store : null, @in, lpar, tablespaces, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraStoreIn(
          ref LocationInfo locationInfo,
          OraKeyword store,
          SqlKeyword @in,
          SqlPunctuator lpar,
          SqlNameList tablespaces,
          SqlPunctuator rpar)
          : base(ref locationInfo, false)
        {
            this.Store = store;
            this.In = @in;
            this.Lpar = lpar;
            this.Tablespaces = tablespaces;
            this.Rpar = rpar;
        }

        /// <summary>
        /// With isError true the node is an error placeholder whose member fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraStoreIn(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraStoreIn(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses this for error nodes that carry only
        /// a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraStoreIn(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraStoreIn(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.StoreIn;
            }
        }

        /// <summary>
        /// Index order must match source order and SlotCount. The tablespace list is filled as a
        /// compound child, while the tokens are filled as atoms. Any index outside 0..4 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom) this.Store);
                case 1:
                    return slot.Fill((Atom) this.In);
                case 2:
                    return slot.Fill((Atom) this.Lpar);
                case 3:
                    return slot.Fill((ICompound) this.Tablespaces);
                case 4:
                    return slot.Fill((Atom) this.Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases handled in GetSlot.
                return 5;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraStoreIn, OraStoreIn.Builder> Factory
        {
            get
            {
                return OraStoreIn.factory ?? (OraStoreIn.factory = new OraStoreIn.NodeFactory());
            }
        }

        /// <summary>
        /// Only the tablespace list can be replaced: null keeps the current list, and the four
        /// tokens are reused as they are. TrackCopy links the result to this node through the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraStoreIn Copy(SqlNameList tablespaces = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraStoreIn tgt = OraEmit.Instance.CreateStoreIn(this.Store, this.In, this.Lpar, tablespaces ?? this.Tablespaces, this.Rpar);
            this.TrackCopy(tgt, trackerTokenSource);
            return tgt;
        }

        /// <summary>
        /// Each member goes through the replacer context and a new node is created from the
        /// results, so this node is left unmodified.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateStoreIn(ctx.Apply<OraKeyword>(this.Store), ctx.Apply<SqlKeyword>(this.In), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlNameList>(this.Tablespaces), ctx.Apply<SqlPunctuator>(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraStoreIn, OraStoreIn.Builder>
        {
            protected override OraStoreIn CreateErrorNode(ref LocationInfo location)
            {
                return new OraStoreIn(ref location);
            }

            protected override OraStoreIn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraStoreIn(text);
            }

            public override OraStoreIn.Builder CreateBuilder(OraStoreIn node)
            {
                return new OraStoreIn.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraStoreIn>
        {
            public override long Key
            {
                get
                {
                    return OraStoreIn.uniqueKey;
                }
            }

            /// <summary>
            /// This write order is the read order in CreateObject; changing one without the other
            /// makes the casts there mismatch.
            /// </summary>
            protected override void WriteChildren(OraStoreIn node, SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.Store);
                ctx.Write<SqlKeyword>(node.In);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SqlNameList>(node.Tablespaces);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override OraStoreIn CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so the members are taken as read, with no
                // null check.
                return new OraStoreIn((OraKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlPunctuator) ctx.Read(), (SqlNameList) ctx.Read(), (SqlPunctuator) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraStoreIn>
        {
            /// <summary>
            /// Holds either a plain value or a pending child builder; BuildImpl prefers the
            /// builder's output when one exists.
            /// </summary>
            private BaseBuilder.Member<SqlNameList> tablespaces;

            public Builder(OraStoreIn origin = null)
              : base(origin)
            {
                if (origin == null)
                    return;
                this.tablespaces.Value = origin.Tablespaces;
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.StoreIn;
                }
            }

            public SqlNameList Tablespaces
            {
                get
                {
                    return this.tablespaces.Value;
                }
                set
                {
                    // Null is rejected here, so a missing list can only show up at build time, and
                    // only when the list was never set.
                    this.tablespaces.SetValue(value != null ? value : throw new ArgumentNullException(nameof (value), "Tablespaces value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a builder for the tablespace list that is kept in the member, so BuildImpl
            /// uses what it builds.
            /// </summary>
            public TBuilder GetTablespacesBuilder<TNode, TBuilder>(
              IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlNameList
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder) this).GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref this.tablespaces);
            }

            public SqlNameList.Builder GetTablespacesBuilder()
            {
                return this.GetTablespacesBuilder<SqlNameList, SqlNameList.Builder>(SqlNameList.Factory);
            }

            public void SetTablespacesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameList
            {
                this.tablespaces.SetBuilder((IAstBuilder<SqlNameList>) builder, this);
            }

            public MemberProxy<SqlNameList> GetTablespacesSlot()
            {
                // The proxy reads and writes the tablespaces member by reference, so edits made
                // through it change this builder directly.
                return BaseBuilder.CreateMemberProxy<OraStoreIn.Builder, SqlNameList>(this, builder => ref builder.tablespaces);
            }
            protected override OraStoreIn BuildImpl()
            {
                // With an origin the node is copied and keeps its tokens. Otherwise a new node is
                // created through OraEmit with the builder's comments.
                if (this.Origin != null)
                    return this.Origin.Copy(this.tablespaces.Builder?.Build() ?? this.tablespaces.Value, this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.StoreIn(this.tablespaces.Builder?.Build() ?? this.tablespaces.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null argument raised during creation becomes the builder's missing-member
                    // exception, for example when Tablespaces was never set.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
