/*
 * Represents an optional EXTERNAL keyword followed by a required security clause as an immutable
 * syntax-tree node that also serves as a routine characteristic. The internal constructors reject
 * a null security clause, while the protected overloads and the error-node constructors store
 * whatever they are given. Generic tree walkers reach the children through GetSlot in a fixed
 * order, External at index 0 and SecurityClause at index 1, and the nested Serializer writes and
 * reads them in that same order. Copy, Replace and the nested Builder never change a node; they
 * produce new ones through PgEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Describes a external_security_clause production in <see cref="PgGrammarAst.yy"/>
    /// </summary>

    public class PgExternalSecurityClause
        : SqlCompound, ISqlRoutineCharacteristic, ISqlOrderSensitiveOption
    {
        /// <summary>
        /// Empty when the EXTERNAL keyword is absent; Copy maps a true flag to the ANSI External
        /// keyword and false to an empty option.
        /// </summary>
        public readonly Option<SqlKeyword> External;
        /// <summary>
        /// Required child; error nodes never assign it, so it stays null on them.
        /// </summary>
        public readonly SqlSecurityClause SecurityClause;

        public const string NodeName = "ExternalSecurityClause";
        /// <summary>
        /// Assigned once in the static constructor from PgLanguageServices; each instance
        /// constructor reads it into a discard.
        /// </summary>
        static readonly Nil InitToken;
        [ExcludeFromCodeCoverage]
        internal PgExternalSecurityClause(Option<SqlKeyword> external, SqlSecurityClause securityClause) : this(MemberValidation(securityClause) ? external : default, securityClause, 0) { }

        /// <summary>
        /// Same validation as the overload above, but keeps the supplied source location for the
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgExternalSecurityClause(Option<SqlKeyword> external, SqlSecurityClause securityClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(securityClause) ? external : default, securityClause) { }

        [ExcludeFromCodeCoverage]
        protected PgExternalSecurityClause(Option<SqlKeyword> external, SqlSecurityClause securityClause, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.External = external;
            this.SecurityClause = securityClause;
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlSecurityClause securityClause) {
            if (securityClause == null)
                throw new System.ArgumentNullException("SecurityClause", "PgExternalSecurityClause must not contain null members.");

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PgExternalSecurityClause(ref LocationInfo locationInfo, Option<SqlKeyword> external, SqlSecurityClause securityClause)
                : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.External = external;
            this.SecurityClause = securityClause;
        }

        [ExcludeFromCodeCoverage]
        protected PgExternalSecurityClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
                _ = InitToken;
            }

        [ExcludeFromCodeCoverage]
        protected internal PgExternalSecurityClause(Sequence<PlainAtom> text)
            : base(text) {
                _ = InitToken;
            }

        [ExcludeFromCodeCoverage]
        protected internal PgExternalSecurityClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
                _ = InitToken;
            }
        
        [ExcludeFromCodeCoverage]
        protected PgExternalSecurityClause(PlainAtom node)
            : base(node) {
                _ = InitToken;
            }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.ExternalSecurityClause; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.External.Fill(ref slot);
                case 1: return slot.Fill(this.SecurityClause);

                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        //
        // Copy methods
        //

        static Factory<PgExternalSecurityClause, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PgExternalSecurityClause, Builder> Factory {
            // Created on first access and cached in the static field for later calls.
            get {
                return (factory ?? (factory = new NodeFactory()));
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgExternalSecurityClause, Builder>
        {
            protected override PgExternalSecurityClause CreateErrorNode(ref LocationInfo location)
            {
				                return new PgExternalSecurityClause(ref location);
            }

            protected override PgExternalSecurityClause CreateErrorNode(Sequence<PlainAtom> text)
            {
				                return new PgExternalSecurityClause(text);
            }

            public override Builder CreateBuilder(PgExternalSecurityClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public PgExternalSecurityClause Copy(bool? external = null, SqlSecurityClause securityClause = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = PgEmit.Instance.CreateExternalSecurityClause(
                                       (external != null ?
                                           external.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.External : (Option<SqlKeyword>)Option.Empty :
                                           this.External),
                                       securityClause ?? this.SecurityClause);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return PgEmit.Instance.CreateExternalSecurityClause(
                ctx.Apply<SqlKeyword>(this.External),
                ctx.Apply<SqlSecurityClause>(this.SecurityClause));
        }       

        //
        // Export
        //

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }


        static PgExternalSecurityClause()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        //
        // Serialization
        //
        private const long uniqueKey = 639276723732171862L;
        /// <summary>
        /// PgExternalSecurityClause serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgExternalSecurityClause>
        {
            /// <summary>
            /// Returns the type's uniqueKey constant, which ties serialized records to this
            /// serializer.
            /// </summary>
            public override long Key { get { return PgExternalSecurityClause.uniqueKey; } }

            /// <summary>
            /// Writes External before SecurityClause; CreateObject reads them back in this same
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(PgExternalSecurityClause node, SerializerContext ctx) {

                node.External.Serialize(ctx);
                ctx.Write(node.SecurityClause);
            }

            protected override PgExternalSecurityClause CreateObject(SerializerContext ctx) {
                // Goes through the protected constructor with the filler argument, which bypasses
                // MemberValidation.
                return new PgExternalSecurityClause(Option<SqlKeyword>.Read(ctx),
                                                    (SqlSecurityClause)ctx.Read(),
                                                    0);
            }

        }


        /// <summary>
        /// PgExternalSecurityClause builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgExternalSecurityClause>
        {

            /// <summary>
            /// Tri-state flag: null leaves the choice open (Copy keeps the origin's option), true
            /// adds EXTERNAL, false drops it.
            /// </summary>
            private bool? external;
            private Member<SqlSecurityClause> securityClause;


            public Builder(PgExternalSecurityClause origin = null)
                : base(origin)
            {
                if (origin != null) {
                    // Only a present keyword is carried over, as true; an origin without EXTERNAL
                    // leaves the flag null, which Copy treats as keeping its empty option.
                    if (origin.External.HasValue)
                        this.external = origin.External.HasValue; 
                    this.securityClause.Value = origin.SecurityClause;
                }
            }

            public override int TypeId {
                get { return PgConstants.ExternalSecurityClause; }
            }

            public bool? External
            {
                get { return this.external; }
                set { this.external = value;
                      this.SetModified(); 
               }
            }
            public SqlSecurityClause SecurityClause
            {
                get
                {
                    return this.securityClause.Value;
                }
                set
                {
                    // Null is rejected here; the nested-builder methods below are the other way to
                    // fill this member.
                    this.securityClause.SetValue(value ?? throw new ArgumentNullException("value", "SecurityClause value can't be null."), this);
                }
            }
            
            public TBuilder GetSecurityClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSecurityClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the child, created through the given factory and
                // held in the securityClause member.
                return this.GetBuilder<SqlSecurityClause, TNode, TBuilder>(factory, ref securityClause);
            }

            public void SetSecurityClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSecurityClause
            {
                securityClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlSecurityClause> GetSecurityClauseSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's member
                // field in place.
                return CreateMemberProxy(this, (PgExternalSecurityClause.Builder builder) => ref builder.securityClause);
            }

            protected override PgExternalSecurityClause BuildImpl()
            {
                // A builder seeded from an existing node copies it, passing null for untouched
                // parts; otherwise a fresh node is made through the emitter, which checks the
                // required parts.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.external, this.securityClause.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // parts checks are done in sql emitter
                    return PgEmit.Instance.ExternalSecurityClause(
                        securityClause: this.securityClause.GetValue(),
                        external: this.external,
                        comments: this.Comments);
                }
                catch (System.ArgumentNullException exc)
                {
                    // A null-argument failure from the emitter is rethrown as the base builder's
                    // missing-member exception.
                    throw base.GetMissingMemberException(exc);
                }
            }
        }


    }
}
