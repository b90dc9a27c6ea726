/*
 * Models a Snowflake table-scope AST node holding an optional global-or-local scope and a
 * TEMPORARY keyword, exposed to generic tree code as two slots. Nodes come from the validating
 * internal constructors, the unvalidated protected ones used by the serializer and error paths,
 * the lazily created factory, or the Builder. Copy and Replace produce new nodes through
 * SfEmit.Instance.CreateTableScope and keep Temporary from the current node or the replacer. The
 * serializer writes the scope first and then the keyword, and reads them back in that order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
namespace Miberia.SnowFlake.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class SfTableScope : SqlTableScope
    {
        public new const string NodeName = "TableScope";
        public readonly Option<SfGlobalOrLocal> Scope;
        public readonly SqlKeyword Temporary;
        private static readonly Nil InitToken = SfLanguageServices.InitToken;
        /// <summary>
        /// Returned as the serializer Key, so it is the number under which serialized nodes of this
        /// type are matched to this serializer.
        /// </summary>
        private const long uniqueKey = 639276724023077291L;
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword temporary
        )
        {
            // Only Temporary is checked here; Scope is an Option value and is passed through
            // without validation.
            string errorParam = null;
            if (temporary == null) errorParam = "Temporary";
            if (errorParam != null) throw new ArgumentNullException(errorParam, "SfTableScope must not contain null members.");
            return true;
        }
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes scope
        /// on; its only effect is to reject a null Temporary before the unvalidated constructor
        /// runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfTableScope(Option<SfGlobalOrLocal> scope, SqlKeyword temporary) : this(MemberValidation(temporary) ? scope : default, temporary, 0) { }

        [ExcludeFromCodeCoverage]
        internal SfTableScope(Option<SfGlobalOrLocal> scope, SqlKeyword temporary, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(temporary) ? scope : default, temporary) { }

        /// <summary>
        /// The unused int only tells this overload apart from the public ones; it skips validation
        /// and is the constructor the serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfTableScope(
            Option<SfGlobalOrLocal> scope,
            SqlKeyword temporary,
            int __filler
        ) : base(0)
        {
            // Reading the static field makes sure the static initializer, which reads
            // SfLanguageServices.InitToken, has run before any instance is built.
            _ = InitToken;
        
            Scope = scope;
            Temporary = temporary;
        }
        [ExcludeFromCodeCoverage]
        protected SfTableScope(
            ref LocationInfo locationInfo,
            Option<SfGlobalOrLocal> scope,
            SqlKeyword temporary
        ) : base(ref locationInfo, false)
        {
            _ = InitToken;
        
            Scope = scope;
            Temporary = temporary;
        }
        /// <summary>
        /// Leaves Scope empty and Temporary null, so code handling error nodes must not assume
        /// Temporary is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfTableScope(
            ref LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal SfTableScope(
            Sequence<PlainAtom> text
        ) : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Error node built from a location alone, with isError fixed to true; the members stay at
        /// their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfTableScope(
            ref LocationInfo locationInfo
        ) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected SfTableScope(
            PlainAtom node
        ) : base(node)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.TableScope; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow SlotCount: 0 is Scope and 1 is Temporary, and any other index
            // throws.
            switch (index)
            {
                case 0:
                    // Scope fills the slot itself, so an empty option can be reported differently
                    // from a present value.
                    return Scope.Fill(ref slot);
                case 1:
                    return slot.Fill(Temporary);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #region Factory
        /// <summary>
        /// Supplies error nodes from a location or from raw text, and Builder instances seeded from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfTableScope, Builder>
        {
            protected override SfTableScope CreateErrorNode(
                ref LocationInfo location
            )
            {
                return new SfTableScope(ref location);
            }
            protected override SfTableScope CreateErrorNode(
                Sequence<PlainAtom> text
            )
            {
                return new SfTableScope(text);
            }
            public override Builder CreateBuilder(SfTableScope node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SfTableScope, Builder> Factory
        {
            get
            {
                // Created on first access and then reused for later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }
        #endregion Factory
        #region Copy
        [ExcludeFromCodeCoverage]
        public SfTableScope Copy(
            Option<SfGlobalOrLocal>? scope = default(Option<SfGlobalOrLocal>?),
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // A null scope argument keeps the current Scope, while passing an option with no value
            // clears it; for example Copy() duplicates the node as is. Temporary is always carried
            // over unchanged.
            var copy = SfEmit.Instance.CreateTableScope(
                (scope != null) ? scope.Value : Scope,
                Temporary
            );
            // Records the link between this node and the copy, using the caller's token source
            // when one is given.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
    
        #endregion
        #region Replace
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context in slot order, and the rebuilt node is
            // returned in place of this one.
            return SfEmit.Instance.CreateTableScope(
                ctx.Apply(Scope),
                ctx.Apply(Temporary)
            );
        }
        #endregion
        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfTableScope>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(
                SfTableScope node,
                SerializerContext ctx
            )
            {
                // This write order must match the read order in CreateObject: scope option first,
                // then the keyword.
                node.Scope.Serialize(ctx);
                ctx.Write(node.Temporary);
            }
            protected override SfTableScope CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so a null keyword read back is not rejected
                // by MemberValidation.
                return new SfTableScope(
                    Option<SfGlobalOrLocal>.Read(ctx),
                    ((SqlKeyword)ctx.Read()),
                    0
                );
            }
        }
        #endregion Serializer
        #region Services
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }
        #endregion Services
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfTableScope>
        {
            /// <summary>
            /// The builder holds only the scope member; Temporary is not editable here and comes
            /// from the origin through Copy when there is one.
            /// </summary>
            private BaseBuilder.Member<SfGlobalOrLocal> scope;
            public Builder(SfTableScope origin = null): base(origin)
            {
                if (origin != null)
                {
                    // An origin without a scope leaves the member unset rather than assigning an
                    // empty value.
                    if (origin.Scope.HasValue) scope.Value = origin.Scope.Value;
                }
            }
            public override int TypeId { get { return SfConstants.TableScope; } }
            #region Properties
            public SfGlobalOrLocal Scope
            {
                get
                {
                    return scope.Value;
                }
    
                set
                {
                    scope.SetValue(value, this);
                }
            }
            #endregion
            #region Methods
            public TBuilder GetScopeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SfGlobalOrLocal
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets a builder for the scope member from the given factory, working directly on
                // the stored scope member by reference.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SfGlobalOrLocal, TNode, TBuilder>(factory, ref scope);
            }
            public void SetScopeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SfGlobalOrLocal
            {
                // Attaching a child builder here means BuildImpl uses that builder's output ahead
                // of any value set through Scope.
                scope.SetBuilder((IAstBuilder<SfGlobalOrLocal>)builder, this);
            }
            public MemberProxy<SfGlobalOrLocal> GetScopeSlot()
            {
                return CreateMemberProxy(this, b => ref b.scope);
            }
            #endregion
            /// <summary>
            /// A nested scope builder's output takes priority over the stored value in both
            /// branches; with an origin, the result is a copy of that node carrying this builder's
            /// copy tracker token.
            /// </summary>
            protected override SfTableScope BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        Option.New<SfGlobalOrLocal>(
                            (scope.Builder != null
                                    ? scope.Builder.Build()
                                    : null
                            ) ?? scope.Value
                        ),
                        CopyTrackerToken
                    );
                }
                // Without an origin a fresh node is emitted from the scope and the builder's
                // comments; a missing required member shows up as ArgumentNullException and is
                // rethrown as the builder's missing-member exception.
                try
                {
                    return SfEmit.Instance.TableScope(
                        (scope.Builder != null
                                ? scope.Builder.Build()
                                : null
                        ) ?? scope.Value,
                        Comments
                    );
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
        #endregion Builder
    }
}
