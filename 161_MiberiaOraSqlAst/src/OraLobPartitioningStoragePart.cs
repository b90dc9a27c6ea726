/*
 * Represents a syntax node with four optional children: a LOB segment name, an opening
 * parenthesis, a tablespace clause and a closing parenthesis. Each is held in an Option and
 * exposed as slots 0 to 3 in that order. No child is required, so construction performs no null
 * checks. Nodes come from OraEmit, Copy, Replace, the exported Serializer or the nested Builder,
 * and the NodeFactory supplies error nodes and builders. The Builder keeps the name and tablespace
 * as value-or-builder members but the parentheses only as bool? flags, which Copy turns into a
 * standard punctuator token or an empty Option.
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
    /// Custom AST support for the Oracle SQL language.
    /// Estos son los Ast propios del lenguaje Sql 
    /// </summary>
    public class OraLobPartitioningStoragePart : OraCompound
    {
        public readonly Option<SqlName> LobSegname;
        public readonly Option<SqlPunctuator> Lpar;
        public readonly Option<OraTablespaceClause> Tablespace;
        public readonly Option<SqlPunctuator> Rpar;
        public const string NodeName = "LobPartitioningStoragePart";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723778606756L;

        /// <summary>
        /// Always returns true, since every child is optional and there is nothing to reject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            return true;
        }

        /// <summary>
        /// Chains to the filler overload. The trailing 0 only selects that overload, whose other
        /// parameters match this one's.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraLobPartitioningStoragePart(Option<SqlName> lobSegname, Option<SqlPunctuator> lpar, Option<OraTablespaceClause> tablespace, Option<SqlPunctuator> rpar) : this(MemberValidation() ? lobSegname : default, lpar, tablespace, rpar, 0) { }

        /// <summary>
        /// Chains to the located constructor, which passes false for the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraLobPartitioningStoragePart(Option<SqlName> lobSegname, Option<SqlPunctuator> lpar, Option<OraTablespaceClause> tablespace, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? lobSegname : default, lpar, tablespace, rpar) { }

        [ExcludeFromCodeCoverage]
        protected OraLobPartitioningStoragePart(Option<SqlName> lobSegname, Option<SqlPunctuator> lpar, Option<OraTablespaceClause> tablespace, Option<SqlPunctuator> rpar, int __filler) : base(0)
        {
            LobSegname = lobSegname;
            Lpar = lpar;
            Tablespace = tablespace;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraLobPartitioningStoragePart(ref LocationInfo locationInfo, Option<SqlName> lobSegname, Option<SqlPunctuator> lpar, Option<OraTablespaceClause> tablespace, Option<SqlPunctuator> rpar) : base(ref locationInfo, false)
        {
            LobSegname = lobSegname;
            Lpar = lpar;
            Tablespace = tablespace;
            Rpar = rpar;
        }

        /// <summary>
        /// This and the following error constructors leave all four children as default Options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLobPartitioningStoragePart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraLobPartitioningStoragePart(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always flags an error. NodeFactory.CreateErrorNode calls it with a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraLobPartitioningStoragePart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraLobPartitioningStoragePart(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.LobPartitioningStoragePart;

        /// <summary>
        /// Slot order is LobSegname, Lpar, Tablespace, Rpar, and it must agree with SlotCount of 4.
        /// Indexes outside 0 to 3 throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return LobSegname.Fill(ref slot);
                case 1:
                    return Lpar.Fill(ref slot);
                case 2:
                    return Tablespace.Fill(ref slot);
                case 3:
                    return Rpar.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<OraLobPartitioningStoragePart, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Every argument left null keeps this node's child. For lpar and rpar, true inserts a
        /// parenthesis token and false removes it. For example, Copy(lpar: false, rpar: false)
        /// gives a node with both parentheses empty and the same name and tablespace. The copy is
        /// built through OraEmit and passed to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraLobPartitioningStoragePart Copy(Option<SqlName>? lobSegname = default, bool? lpar = default, Option<OraTablespaceClause>? tablespace = default, bool? rpar = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // True yields a token converted from Punctuator.Lpar, not this node's existing Lpar,
            // and false yields Option.Empty.
            Option<SqlPunctuator> lparValue = lpar.HasValue
                ? (lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Lpar : Option.Empty)
                : Lpar;
            Option<SqlPunctuator> rparValue = rpar.HasValue
                ? (rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Rpar : Option.Empty)
                : Rpar;
            var copy = OraEmit.Instance.CreateLobPartitioningStoragePart(lobSegname ?? LobSegname, lparValue, tablespace ?? Tablespace, rparValue);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to each child in slot order and builds a fresh node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateLobPartitioningStoragePart(ctx.Apply<SqlName>(LobSegname), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<OraTablespaceClause>(Tablespace), ctx.Apply<SqlPunctuator>(Rpar));
        }

        /// <summary>
        /// Backs the static Factory property with error-node and builder creation for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraLobPartitioningStoragePart, Builder>
        {
            protected override OraLobPartitioningStoragePart CreateErrorNode(ref LocationInfo location)
            {
                return new OraLobPartitioningStoragePart(ref location);
            }

            protected override OraLobPartitioningStoragePart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraLobPartitioningStoragePart(text);
            }

            public override Builder CreateBuilder(OraLobPartitioningStoragePart node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraLobPartitioningStoragePart>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// This write order must match the read order in CreateObject, because each Option is
            /// read back positionally.
            /// </summary>
            protected override void WriteChildren(OraLobPartitioningStoragePart node, SerializerContext ctx)
            {
                node.LobSegname.Serialize(ctx);
                node.Lpar.Serialize(ctx);
                node.Tablespace.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }

            protected override OraLobPartitioningStoragePart CreateObject(SerializerContext ctx)
            {
                // Reads the four children in written order and uses the filler constructor
                // directly.
                return new OraLobPartitioningStoragePart(Option<SqlName>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<OraTablespaceClause>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraLobPartitioningStoragePart>
        {
            /// <summary>
            /// Value-or-builder holder. A builder attached through GetLobSegnameBuilder or
            /// SetLobSegnameBuilder is preferred over the plain value in BuildImpl.
            /// </summary>
            private BaseBuilder.Member<SqlName> lobSegname;
            /// <summary>
            /// Parentheses are tracked only as present or absent, and null means unset.
            /// </summary>
            private bool? lpar;
            private BaseBuilder.Member<OraTablespaceClause> tablespace;
            private bool? rpar;

            /// <summary>
            /// From an origin, present name and tablespace values are copied in, and each present
            /// parenthesis becomes true. Absent children leave their fields default or null.
            /// </summary>
            public Builder(OraLobPartitioningStoragePart origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.LobSegname.HasValue)
                    {
                        lobSegname.Value = origin.LobSegname.Value;
                    }
                    if (origin.Lpar.HasValue)
                    {
                        lpar = true;
                    }
                    if (origin.Tablespace.HasValue)
                    {
                        tablespace.Value = origin.Tablespace.Value;
                    }
                    if (origin.Rpar.HasValue)
                    {
                        rpar = true;
                    }
                }
            }

            public override int TypeId => OraConstants.LobPartitioningStoragePart;

            public SqlName LobSegname
            {
                get => lobSegname.Value;
                set => lobSegname.SetValue(value, this);
            }

            /// <summary>
            /// Returns a typed sub-builder from the given factory, bound to the lobSegname member
            /// by reference, so its result is what BuildImpl later prefers.
            /// </summary>
            public TBuilder GetLobSegnameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref lobSegname);
            }

            public void SetLobSegnameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                lobSegname.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            /// <summary>
            /// The lambda returns the field by reference, so the proxy works on this builder's own
            /// member rather than on a copy of it.
            /// </summary>
            public MemberProxy<SqlName> GetLobSegnameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.lobSegname);
            }

            /// <summary>
            /// Unlike the name and tablespace setters, which go through SetValue, these flag
            /// setters call SetModified themselves.
            /// </summary>
            public bool? Lpar
            {
                get => lpar;
                set
                {
                    lpar = value;
                    SetModified();
                }
            }

            public OraTablespaceClause Tablespace
            {
                get => tablespace.Value;
                set => tablespace.SetValue(value, this);
            }

            /// <summary>
            /// Same pattern as GetLobSegnameBuilder, bound to the tablespace member.
            /// </summary>
            public TBuilder GetTablespaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraTablespaceClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraTablespaceClause, TNode, TBuilder>(factory, ref tablespace);
            }

            public void SetTablespaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTablespaceClause
            {
                tablespace.SetBuilder((IAstBuilder<OraTablespaceClause>)builder, this);
            }

            /// <summary>
            /// Returns the tablespace field by reference for the same reason as GetLobSegnameSlot.
            /// </summary>
            public MemberProxy<OraTablespaceClause> GetTablespaceSlot()
            {
                return CreateMemberProxy<Builder, OraTablespaceClause>(this, builder => ref builder.tablespace);
            }

            public bool? Rpar
            {
                get => rpar;
                set
                {
                    rpar = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, each member's builder result, or its value when there is no builder,
            /// is wrapped with Option.New and passed to Copy in place of the origin's name and
            /// tablespace. A null parenthesis flag keeps the origin's token. For example, an origin
            /// with an opening but no closing parenthesis gives lpar true and rpar null, so the
            /// copy again has only the opening one.
            /// </summary>
            protected override OraLobPartitioningStoragePart BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(
                        Option.New<SqlName>(((IBuilder<SqlName>)lobSegname.Builder)?.Build() ?? lobSegname.Value),
                        lpar,
                        Option.New<OraTablespaceClause>(((IBuilder<OraTablespaceClause>)tablespace.Builder)?.Build() ?? tablespace.Value),
                        rpar,
                        CopyTrackerToken);
                }
                // Without an origin, the resolved values, the raw flags and the builder's Comments
                // go to OraEmit. A null-member ArgumentNullException from there is rethrown
                // through GetMissingMemberException.
                try
                {
                    return OraEmit.Instance.LobPartitioningStoragePart(
                        ((IBuilder<SqlName>)lobSegname.Builder)?.Build() ?? lobSegname.Value,
                        lpar,
                        ((IBuilder<OraTablespaceClause>)tablespace.Builder)?.Build() ?? tablespace.Value,
                        rpar,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
