/*
 * Represents a DB2 ALTER TABLE action made of an ADD keyword followed by a security policy. The
 * two children are readonly fields, and generic tree walkers reach them through GetSlot and
 * SlotCount. The internal constructors validate both children and then hand off to protected
 * constructors that only assign fields. The remaining constructors build error nodes and leave the
 * children null. The Serializer writes and reads the children positionally. The Builder edits only
 * SecurityPolicy and produces a node either by copying its origin or through Db2Emit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2AlterTableAddSecurityPolicy : SqlAlterTableAction, IDb2Ast
    {
        /// <summary>
        /// The Serializer writes Add then SecurityPolicy, and CreateObject reads them back in that
        /// same order, so reordering these members requires changing both methods together.
        /// </summary>
        public readonly SqlKeyword Add;
        public readonly Db2SecurityPolicy SecurityPolicy;

        public const string NodeName = "AlterTableAddSecurityPolicy";

        /// <summary>
        /// Assigned once in the static constructor from Db2LanguageServices.InitToken; every
        /// instance constructor reads it into a discard.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Returned as Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723739974199L;

        /// <summary>
        /// Validation runs inside the chained-constructor argument because a constructor
        /// initializer cannot hold statements; MemberValidation either throws or returns true, so
        /// add is always passed through unchanged, and the trailing 0 selects the assigning
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AlterTableAddSecurityPolicy(SqlKeyword add, Db2SecurityPolicy securityPolicy)
            : this(MemberValidation(add, securityPolicy) ? add : null
               , securityPolicy
               , 0
               )
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword add, Db2SecurityPolicy securityPolicy)
        {
            // The chained conditional reports only the first null in declaration order: if both
            // add and securityPolicy are null, the exception names "Add".
            var missingMember = add == null ? "Add"
                   : securityPolicy == null ? "SecurityPolicy"

                               : null
                               ;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "Db2AlterTableAddSecurityPolicy must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter exists only to give this overload a different signature from the
        /// validating one; it assigns without checks and is what the Serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterTableAddSecurityPolicy(SqlKeyword add, Db2SecurityPolicy securityPolicy, int __filler)
            : base(0)
        {
            _ = InitToken;
            Add = add;
            SecurityPolicy = securityPolicy;
        }

        /// <summary>
        /// Same validation as the keyword-only constructor, but the location is forwarded to the
        /// base and the node is marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AlterTableAddSecurityPolicy(SqlKeyword add, Db2SecurityPolicy securityPolicy, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(add, securityPolicy) ? add : null, securityPolicy)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2AlterTableAddSecurityPolicy(ref LocationInfo locationInfo, SqlKeyword add, Db2SecurityPolicy securityPolicy)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Add = add;
            SecurityPolicy = securityPolicy;
        }

        /// <summary>
        /// Leaves Add and SecurityPolicy null; the caller chooses the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterTableAddSecurityPolicy(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text, used by NodeFactory; its children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2AlterTableAddSecurityPolicy(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location, with isError passed as true; NodeFactory creates error nodes
        /// through this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2AlterTableAddSecurityPolicy(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2AlterTableAddSecurityPolicy(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.AlterTableAddSecurityPolicy; } }

        /// <summary>
        /// Index 0 yields Add and 1 yields SecurityPolicy, matching SlotCount of 2; any other
        /// index, negative included, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Add);
                case 1:
                    return slot.Fill(SecurityPolicy);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        public static Factory<Db2AlterTableAddSecurityPolicy, Db2AlterTableAddSecurityPolicy.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2AlterTableAddSecurityPolicy, Db2AlterTableAddSecurityPolicy.Builder>
        {
            protected override Db2AlterTableAddSecurityPolicy CreateErrorNode(ref LocationInfo location)
            {
                return new Db2AlterTableAddSecurityPolicy(ref location);
            }

            protected override Db2AlterTableAddSecurityPolicy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AlterTableAddSecurityPolicy(text);
            }

            public override Db2AlterTableAddSecurityPolicy.Builder CreateBuilder(Db2AlterTableAddSecurityPolicy node)
            {
                return new Db2AlterTableAddSecurityPolicy.Builder(node);
            }
        }

        /// <summary>
        /// Add is always carried over; a null securityPolicy keeps the current one, so Copy cannot
        /// clear the policy. The result is passed to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2AlterTableAddSecurityPolicy Copy(Db2SecurityPolicy securityPolicy = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateAlterTableAddSecurityPolicy(Add
                    , securityPolicy ?? SecurityPolicy
                    );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child is passed through the replacer context in slot order, and a fresh node is
        /// built from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateAlterTableAddSecurityPolicy(
                  ctx.Apply(Add)
                , ctx.Apply(SecurityPolicy)
                );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        { get { return Db2LanguageServices.Instance; } }

        static Db2AlterTableAddSecurityPolicy()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that a composition container can
        /// discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2AlterTableAddSecurityPolicy>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(Db2AlterTableAddSecurityPolicy node, SerializerContext ctx)
            {
                ctx.Write(node.Add);
                ctx.Write(node.SecurityPolicy);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them and uses the non-validating
            /// constructor, so null children read back are not rejected here.
            /// </summary>
            protected override Db2AlterTableAddSecurityPolicy CreateObject(SerializerContext ctx)
            {
                return new Db2AlterTableAddSecurityPolicy(
                    (SqlKeyword)ctx.Read(),
                    (Db2SecurityPolicy)ctx.Read(),
                    0
                    );
            }
        }

        /// <summary>
        /// Only SecurityPolicy is editable; Add is not held by the builder at all.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2AlterTableAddSecurityPolicy>
        {
            private static MemberAccessor<Db2SecurityPolicy, Builder> securityPolicyAccessor;

            private BaseBuilder.Member<Db2SecurityPolicy> securityPolicy;

            /// <summary>
            /// With an origin, the current policy is preloaded so that BuildImpl can copy from it.
            /// </summary>
            public Builder(Db2AlterTableAddSecurityPolicy origin = null) : base(origin)
            {
                if (origin != null)
                {
                    securityPolicy.Value = origin.SecurityPolicy;
                }
            }

            public override int TypeId
            {
                get { return Db2Constants.AlterTableAddSecurityPolicy; }
            }

            public Db2SecurityPolicy SecurityPolicy
            {
                get { return securityPolicy.Value; }
                set
                {
                    // Null is rejected with an ArgumentNullException named "value".
                    securityPolicy.SetValue(value ?? throw new ArgumentNullException("value", "SecurityPolicy value can't be null."), this);
                }
            }
            public TBuilder GetSecurityPolicyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2SecurityPolicy where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<Db2SecurityPolicy, TNode, TBuilder>(factory, ref securityPolicy);
            }

            public void SetSecurityPolicyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2SecurityPolicy
            {
                securityPolicy.SetBuilder(builder, this);
            }
            public MemberProxy<Db2SecurityPolicy> GetSecurityPolicySlot()
            {
                // The accessor is stored in a static field, so one instance serves all builders.
                return CreateMemberProxy(this, securityPolicyAccessor ?? (securityPolicyAccessor = new MemberAccessor<Db2SecurityPolicy, Builder>(builder => ref builder.securityPolicy)));
            }
            /// <summary>
            /// With an origin, the node is copied and the copy tracker token is passed along;
            /// otherwise Db2Emit builds a new node with the builder's Comments, and any
            /// ArgumentNullException is rethrown through GetMissingMemberException.
            /// </summary>
            protected override Db2AlterTableAddSecurityPolicy BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(securityPolicy.GetValue(), CopyTrackerToken
                    );
                }
                try
                {
                    return Db2Emit.Instance.AlterTableAddSecurityPolicy(securityPolicy.GetValue()
                    , Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
