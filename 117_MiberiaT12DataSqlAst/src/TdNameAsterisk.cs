/*
 * Defines an SQL syntax-tree node holding exactly one SqlIdentifierPeriodAsterisk child, the
 * second kind of TdExprOrNameAsterisk. Normal nodes pass a null check in the internal
 * constructors, and error nodes carry only a location or raw text. The Serializer writes and reads
 * the single child, GetSlot exposes it, and Replace rebuilds around it. Copy copies the child
 * through the child's own Copy, and the Builder always builds a fresh node through TdEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

using Generated = Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdNameAsterisk : TdExprOrNameAsterisk
    {
        /// <summary>
        /// The only child and slot 0; it stays null on error nodes, whose constructors never assign
        /// it.
        /// </summary>
        public readonly SqlIdentifierPeriodAsterisk Name;
        public new const string NodeName = "NameAsterisk";
        #region Constructors

        /// <summary>
        /// MemberValidation throws on null or returns true, so the conditional always forwards name
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdNameAsterisk(SqlIdentifierPeriodAsterisk name)
            : this(MemberValidation(name) ? name : null,0)
        {

        }

		/// <summary>
		/// Same null check, after which the protected constructor stores name and the location and
		/// passes isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
        #pragma warning disable IDE0060
        internal TdNameAsterisk(SqlIdentifierPeriodAsterisk name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name) ? name : null)
        {

        }
        #pragma warning restore IDE0060
        #endregion

        #region Factory

        private static NodeFactory factory;
        
        /// <summary>
        /// Builds the NodeFactory on first access and returns the cached instance on every later
        /// access.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Generated.TdNameAsterisk, Generated.TdNameAsterisk.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates error nodes from a location or raw text and a Builder seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Generated.TdNameAsterisk, Generated.TdNameAsterisk.Builder>
        {
            protected override Generated.TdNameAsterisk CreateErrorNode(ref LocationInfo location)
            {
                return new Generated.TdNameAsterisk(ref location);
            }

            protected override Generated.TdNameAsterisk CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Generated.TdNameAsterisk(text);
            }

            public override Generated.TdNameAsterisk.Builder CreateBuilder(Generated.TdNameAsterisk node)
            {
                return new Generated.TdNameAsterisk.Builder(node);
            }
        }
        #endregion

        #region Validations
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlIdentifierPeriodAsterisk name)
        {
            // Uses the literal "Name" as the ArgumentNullException parameter name.
            var invalidMember = name == null ? "Name" : null;
            if (invalidMember != null) 
            {
                throw new ArgumentNullException(invalidMember, "TdNameAsterisk must not contain null members.");
            }
            return true;
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Returned as the Serializer's Key to tag TdNameAsterisk records.
        /// </summary>
        private const long uniqueKey = 639276723624044888L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Generated.TdNameAsterisk>
        {
            public override long Key { get { return Generated.TdNameAsterisk.uniqueKey; } }

            protected override void WriteChildren(Generated.TdNameAsterisk node, SerializerContext ctx)
            {
                // One child is written, so CreateObject reads back exactly one.
                ctx.Write(node.Name);
            }

            protected override Generated.TdNameAsterisk CreateObject(SerializerContext ctx)
            {
                // A read object that is not a SqlIdentifierPeriodAsterisk makes the cast throw
                // InvalidCastException, and this filler constructor skips the null check.
                return new Generated.TdNameAsterisk((SqlIdentifierPeriodAsterisk)ctx.Read(),0);
            }
        }
        #endregion

        #region AST implementation
        /// <summary>
        /// The ignored int only keeps this signature apart from the validating internal
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdNameAsterisk(SqlIdentifierPeriodAsterisk name, int __filler)
            : base(0)
        {
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected TdNameAsterisk(ref LocationInfo locationInfo, SqlIdentifierPeriodAsterisk name)
            : base(ref locationInfo, false)
        {
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected TdNameAsterisk(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal TdNameAsterisk(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Error-node constructor used by NodeFactory; Name stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdNameAsterisk(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected TdNameAsterisk(PlainAtom node) : base(node) {}


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.NameAsterisk; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, in step with SlotCount; other indexes throw
            // ArgumentException.
            if (index == 0) return slot.Fill(Name);
            else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }


        /// <summary>
        /// Always calls Name.Copy, so Name must be non-null, and on an error node this throws
        /// NullReferenceException. The asteriskedIdent argument and the token source are passed
        /// down to that child copy, and the rebuilt node from TdEmit is then handed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Generated.TdNameAsterisk Copy(SqlAsteriskedIdentifierChain asteriskedIdent = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateNameAsterisk(Name.Copy(asteriskedIdent, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The node is rebuilt from the child that ctx.Apply returns.
            return TdEmit.Instance.CreateNameAsterisk(
                    ctx.Apply(Name));
        }

        #endregion
        #region Builder
        /// <summary>
        /// Mutable counterpart of TdNameAsterisk; the child sits in a Member that takes either a
        /// value or a nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Generated.TdNameAsterisk>
        {
            Member<SqlIdentifierPeriodAsterisk> name;

            /// <summary>
            /// Copying origin.Name here lets an untouched builder reproduce the child.
            /// </summary>
            public Builder(Generated.TdNameAsterisk origin = null) : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            public override int TypeId { get { return TdConstants.NameAsterisk; } }

            public SqlIdentifierPeriodAsterisk Name
            {
                get { return name.Value; }
                // Null throws ArgumentNullException before SetValue, so the member cannot be
                // cleared through this setter.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIdentifierPeriodAsterisk where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref name);
            }

            /// <summary>
            /// Shortcut that passes the child type's own Factory to the generic overload, so
            /// callers need not name the node and builder types.
            /// </summary>
            public SqlIdentifierPeriodAsterisk.Builder GetNameBuilder()
            {
                return GetNameBuilder(SqlIdentifierPeriodAsterisk.Factory);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIdentifierPeriodAsterisk
            {
                name.SetBuilder(builder: builder, owner: this);
            }

            public MemberProxy<SqlIdentifierPeriodAsterisk> GetNameSlot()
            {
                // The ref accessor lets the proxy work on this builder's own name field.
                return CreateMemberProxy(this, accessor: (Builder builder) => ref builder.name);
            }

            /// <summary>
            /// Origin is not consulted, so even a builder made from an existing node yields a new
            /// node from TdEmit with the current member value.
            /// </summary>
            protected override Generated.TdNameAsterisk BuildImpl()
            {
                
                try
                {
                return TdEmit.Instance.NameAsterisk(name.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from construction is swapped for the exception
                    // GetMissingMemberException creates.
                    throw GetMissingMemberException(e);
                }
            }

        }
        #endregion
    }
}
