/*
 * Models an add-or-drop credential clause as an immutable tree node with three children: an
 * add/drop keyword, a credential keyword and a credential name. Nodes come from validating
 * constructors, from error constructors that hold only a location or raw text, from the
 * serializer, or from the nested builder. Children are exposed through numbered slots in a fixed
 * order, and the serializer writes and reads them in that same order. Copy, Replace and the
 * builder each produce a new node rather than changing an existing one.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public class TSqlAddDropCredential : TSqlCompound, ISqlAlterLoginBody
    {
        public readonly TSqlAddDropKeyword Keyword;
        public readonly TSqlKeyword Credential;
        public readonly SqlName CredentialName;

        public const string NodeName = "AddDropCredential";

        /// <summary>
        /// Serializer key for this node type, returned by the nested Serializer's Key property.
        /// </summary>
        private const long uniqueKey = 639276723842003876L;

        /// <summary>
        /// Validating constructor: MemberValidation runs inside the chained call's argument list,
        /// so it throws before any field is set; it only returns true or throws, so the null branch
        /// of the conditional is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAddDropCredential(TSqlAddDropKeyword keyword, TSqlKeyword credential, SqlName credentialName)
            : this(MemberValidation(keyword, credential, credentialName) ? keyword : null, credential, credentialName, 0)
        { }
        /// <summary>
        /// Checks the members in declaration order and reports only the first null one; for
        /// example, with keyword and credential both null the exception names "Keyword".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlAddDropKeyword keyword, TSqlKeyword credential, SqlName credentialName)
        {
            string __missingMember__ = null;
            if (keyword is null)
            {
                __missingMember__ = "Keyword";
            } else
            if (credential is null)
            {
                __missingMember__ = "Credential";
            } else
            if (credentialName is null)
            {
                __missingMember__ = "CredentialName";
            }
            return __missingMember__ is null ? true : throw new System.ArgumentNullException(__missingMember__, "TSqlAddDropCredential must not contain null members.");
        }
        /// <summary>
        /// The int parameter only sets this overload apart from the validating one with the same
        /// first three parameters; passing it, as the serializer does with 0, skips validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAddDropCredential(TSqlAddDropKeyword keyword, TSqlKeyword credential, SqlName credentialName, int __filler = default)
            : base(0)
        {
            Keyword = keyword;
            Credential = credential;
            CredentialName = credentialName;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlAddDropCredential(TSqlAddDropKeyword keyword, TSqlKeyword credential, SqlName credentialName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, credential, credentialName) ? keyword : null, credential, credentialName)
        {
        }

        /// <summary>
        /// Passes false as the error flag, so this builds a well-formed node that carries a source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAddDropCredential(ref LocationInfo locationInfo, TSqlAddDropKeyword keyword, TSqlKeyword credential, SqlName credentialName)
            : base(ref locationInfo, false)
        {
            Keyword = keyword;
            Credential = credential;
            CredentialName = credentialName;
        }
        /// <summary>
        /// Lets a subclass choose the error flag itself; no children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAddDropCredential(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; all three children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAddDropCredential(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node: passes true as the error flag and sets no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAddDropCredential(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlAddDropCredential(PlainAtom node)
            : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.AddDropCredential;} }

        /// <summary>
        /// Index 0 to 2 maps to Keyword, Credential and CredentialName, matching SlotCount of 3;
        /// any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Keyword);
                case 1: return slot.Fill(Credential);
                // The `as` cast yields null if the name object does not implement ICompound.
                case 2: return slot.Fill(CredentialName as ICompound);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Filled on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlAddDropCredential, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory());}
        }

        /// <summary>
        /// A null argument means "keep the current child", so Copy cannot clear a member, and
        /// Credential is always carried over unchanged; the new node is registered through
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAddDropCredential Copy(TSqlAddDropKeyword keyword = null, SqlName credentialName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TSqlEmit.Instance.CreateAddDropCredential(keyword ?? this.Keyword, Credential, credentialName ?? CredentialName);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        
        /// <summary>
        /// Unlike Copy, every child, Credential included, goes through the context before a fresh
        /// node is built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateAddDropCredential(ctx.Apply<TSqlAddDropKeyword>(Keyword), ctx.Apply<TSqlKeyword>(Credential), ctx.Apply<SqlName>(CredentialName));
        }

        /// <summary>
        /// Error-node hooks build nodes flagged as errors; CreateBuilder seeds a builder from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlAddDropCredential, Builder>
        {
            protected override TSqlAddDropCredential CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlAddDropCredential(ref location);
            }
            protected override TSqlAddDropCredential CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlAddDropCredential(text);
            }

            public override Builder CreateBuilder(TSqlAddDropCredential node)
            {
                return new Builder(node);
            }

        }

        /// <summary>
        /// The Export attribute registers this class as an ISerializerDelegate for composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlAddDropCredential>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlAddDropCredential node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.Credential);
                ctx.Write(node.CredentialName);
            }

            protected override TSqlAddDropCredential CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads return children in the
                // order WriteChildren wrote them; the trailing 0 selects the non-validating
                // constructor.
                return new TSqlAddDropCredential((TSqlAddDropKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlAddDropCredential>
        {
            /// <summary>
            /// Seeds keyword and name from the origin; the builder has no Credential member to
            /// seed.
            /// </summary>
            public Builder(TSqlAddDropCredential origin = null)
                : base(origin)
            { if (origin is not null) { keyword = origin.Keyword;  this.credentialName.Value = origin.CredentialName; } }
            public override int TypeId { get { return TSqlConstants.AddDropCredential; } }


            private TSqlAddDropKeyword keyword;
            /// <summary>
            /// Null is rejected only when there is no origin; with an origin a null Keyword is
            /// allowed, and BuildImpl's Copy then falls back to the origin's keyword.
            /// </summary>
            public TSqlAddDropKeyword Keyword { get => keyword; set { if (Origin is null) if (value is null) throw new System.ArgumentNullException(nameof(value), "Keyword value can't be null."); keyword = value; SetModified(); } }


            public SqlName CredentialName { get => credentialName.Value; set { credentialName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "CredentialName value can't be null."), this); } }
            private BaseBuilder.Member<SqlName> credentialName;
            public TBuilder GetCredentialNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref credentialName);
            }
            public void SetCredentialNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                credentialName.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches credentialName by reference, so writes through it land in this
            /// builder's own member.
            /// </summary>
            public MemberProxy<SqlName> GetCredentialNameSlot()
            {
                return CreateMemberProxy(this, b => ref b.credentialName);
            }


            /// <summary>
            /// With an origin, builds through Copy so unchanged members come from the origin and
            /// copy tracking applies; otherwise calls the emitter with keyword, name and Comments,
            /// turning a null-argument failure into the builder's missing-member exception.
            /// </summary>
            protected override TSqlAddDropCredential BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(keyword, credentialName.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.AddDropCredential(
                        keyword, credentialName.GetValue(), Comments);
                }
                catch (System.ArgumentNullException nex)
                {
                    throw GetMissingMemberException(nex);
                }
            }
        }
    }
}
