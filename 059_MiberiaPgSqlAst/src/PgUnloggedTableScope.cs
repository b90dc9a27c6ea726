/*
 * Represents the PostgreSQL UNLOGGED table scope as a syntax node with a single keyword child. The
 * internal constructors null-check that keyword before storing it, and the protected ones store it
 * unchecked. GetSlot, Copy, Replace and the Serializer each deal only with that one child. The
 * Builder has no settable members: with an origin it copies that node, and otherwise PgEmit
 * creates the keyword.
 */
namespace Miberia.Pg.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    /// <summary>
    ///<para>Grammar rule:
    ///<code><![CDATA[ UnloggedTableScope:  UNLOGGED]]></code>
    ///</para>
    /// </summary>
    public class PgUnloggedTableScope : SqlTableScope
    
    {
        /// <summary>
        /// Grammar rule name of the node, matching the rule named in the summary above.
        /// </summary>
        public const string NodeName = "UnloggedTableScope";
        public PgKeyword Unlogged;
        
        /// <summary>
        /// Reading this in each constructor makes sure the static initializer, which reads
        /// PgLanguageServices.InitToken, has run before any instance exists.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken;
        [ExcludeFromCodeCoverage]
        internal PgUnloggedTableScope(PgKeyword unlogged)
            : this(MemberValidation(unlogged) ? unlogged : null, 0)
        { }

        /// <summary>
        /// Called in the constructor-chaining expression so that a null keyword throws before the
        /// base constructor runs. It otherwise always returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword unlogged)
        {
            var name = unlogged == null ? "Unlogged" : null;
            if(name != null)
            {
                throw new ArgumentNullException(name, $"PgUnloggedTableScope must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int only separates this unchecked overload from the validating one; the Serializer
        /// uses it, so deserialized nodes are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUnloggedTableScope(
            PgKeyword unlogged, int __filler) 
            : base(0)
        {
            _ = InitToken;
            this.Unlogged = unlogged;
        }

        [ExcludeFromCodeCoverage]
        internal PgUnloggedTableScope(
            PgKeyword unlogged, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(unlogged) ? unlogged : null)
        { }

        [ExcludeFromCodeCoverage]
        protected PgUnloggedTableScope(
            ref LocationInfo locationInfo, PgKeyword unlogged)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Unlogged = unlogged;
        }
        /// <summary>
        /// Error-node constructors leave Unlogged null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUnloggedTableScope(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal PgUnloggedTableScope(Sequence<PlainAtom> text) : base(text) 
        { 
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal PgUnloggedTableScope(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
        { 
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgUnloggedTableScope(PlainAtom node) : base(node) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.UnloggedTableScope;

        /// <summary>
        /// Slot 0 is the keyword. Any other index throws, which matches SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0)
            {
                return slot.Fill(this.Unlogged);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgUnloggedTableScope, Builder>
        {
            protected override PgUnloggedTableScope CreateErrorNode(ref LocationInfo location) 
                => new (ref location);
            protected override PgUnloggedTableScope CreateErrorNode(Sequence<PlainAtom> text) 
                => new (text);
            public override Builder CreateBuilder(PgUnloggedTableScope node) => new (node);
        }

        /// <summary>
        /// Created on first access and then reused for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgUnloggedTableScope, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        /// <summary>
        /// Takes no replacement arguments, because the keyword is the node's only content; the copy
        /// reuses this node's keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgUnloggedTableScope Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgUnloggedTableScope copy = PgEmit.Instance.CreateUnloggedTableScope(Unlogged);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// The replacer may substitute the keyword, and a new node is built around the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PgEmit.Instance.CreateUnloggedTableScope(ctx.Apply(this.Unlogged));
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Exported as ISerializerDelegate so it can be found through composition; Key tags this
        /// node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgUnloggedTableScope>
        {
            public override long Key => uniqueKey;
            private const long uniqueKey = 639276723731785821;
            protected override void WriteChildren(PgUnloggedTableScope node, SerializerContext ctx)
            {
                ctx.Write(node.Unlogged);
            }

            /// <summary>
            /// Reads the single child written by WriteChildren, through the unchecked constructor.
            /// </summary>
            protected override PgUnloggedTableScope CreateObject(SerializerContext ctx) => new PgUnloggedTableScope((PgKeyword)ctx.Read(), 0);
        }

        /// <summary>
        /// No members can be set, so building either copies the origin or asks PgEmit for a fresh
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgUnloggedTableScope>
        {
            public Builder(PgUnloggedTableScope origin = null)
                : base(origin)
            {
            }

            public override int TypeId => PgConstants.UnloggedTableScope;

            protected override PgUnloggedTableScope BuildImpl()
            {
                if(this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Only the builder's comments are passed, so PgEmit supplies the UNLOGGED
                        // keyword itself.
                        return PgEmit.Instance.UnloggedTableScope(this.Comments);
                    }
                    catch(ArgumentNullException ane)
                    {
                        // A null member reported by PgEmit is turned into the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(ane);
                    }
                }
            }
        }
    }
}
