/*
 * Represents a parsed unique-option clause as an immutable syntax node with two children, a
 * keyword and a mode, and supplies what is needed to build, copy, rewrite and serialize it. The
 * nested NodeFactory creates error nodes and builders. The Serializer writes the children in the
 * order Unique then Mode and reads them back in that same order. The Builder holds a mutable Mode
 * and produces a node either by copying its origin or by calling OraEmit. Internal constructors
 * run MemberValidation before chaining to protected constructors that assign the fields, while the
 * error-node constructors leave both fields at their default null.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using static Miberia.Ora.Sql.Ast.OraConstants;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Make a class for the following grammar:
    /// <code>
    ///    cell_unique_option: _
    ///      Kw__unique_ _
    ///        cell_unique_mode
    /// </code>
    /// </summary>
    public class OraCellUniqueOption : OraCompound
    {
        public readonly SqlKeyword Unique;
        public readonly IOraCellUniqueMode Mode;

        public const string NodeName = "CellUniqueOption";

        private static NodeFactory? factory = null;

        /// <summary>
        /// Returned as the serializer Key, so it tags serialized data of this node type; it differs
        /// from the key in OraCellUniqueSingle.
        /// </summary>
        private const long uniqueKey = 639276723780658220L;

        /// <summary>
        ///  This gets a method that instances of Ast builders for CellUniqueOption
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraCellUniqueOption, OraCellUniqueOption.Builder> Factory
        {
            get
            {
                // The node factory is created on the first read of this property and the same
                // instance is returned on later reads.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCellUniqueOption, OraCellUniqueOption.Builder>
        {
            /// <summary>
            /// Goes through the single-argument location constructor, which passes isError true to
            /// the base and assigns no members.
            /// </summary>
            protected override OraCellUniqueOption CreateErrorNode(ref LocationInfo location)
            {
                return new OraCellUniqueOption(ref location);
            }

            protected override OraCellUniqueOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCellUniqueOption(text);
            }

            public override OraCellUniqueOption.Builder CreateBuilder(OraCellUniqueOption node)
            {
                return new OraCellUniqueOption.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCellUniqueOption>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraCellUniqueOption node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, because the casts
                // there assume Unique comes first and Mode second.
                ctx.Write(node.Unique);
                ctx.Write(node.Mode);
            }

            protected override OraCellUniqueOption CreateObject(SerializerContext ctx)
            {
                SqlKeyword unique = (SqlKeyword)ctx.Read()!;
                IOraCellUniqueMode mode = (IOraCellUniqueMode)ctx.Read()!;
                // The filler overload skips MemberValidation and carries no location, so a
                // deserialized node is rebuilt without null checks.
                return new OraCellUniqueOption( unique, mode,0);
            }
        }

        /// <summary>
        /// Returns a copy of this node, optionally replacing its members
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCellUniqueOption Copy( IOraCellUniqueMode? mode = null, ICopyTrackerTokenSource? trackerTokenSource = null )
        {
            // Unique is always reused from this node. A null mode means keep the current Mode, so
            // Copy cannot be used to clear Mode.
            var copy = OraEmit.Instance
                        .CreateCellUniqueOption(
                            Unique,
                            mode != null ? mode : Mode);
            TrackCopy(copy,trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context and a fresh node is built from the
            // results, rather than this node being changed.
            return OraEmit.Instance
                        .CreateCellUniqueOption(
                            ctx.Apply(Unique),
                            ctx.Apply(Mode));
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword unique, IOraCellUniqueMode mode)
        {
            // Unique is tested before Mode, so when both are null the exception names "Unique".
            var invalidMember = unique == null ? "Unique" : mode == null ? "Mode" : null;
            if( invalidMember != null )
            {
                // The parameter name carries the member name; Builder.BuildImpl catches this
                // exception type and converts it.
                throw new ArgumentNullException(invalidMember,$"{nameof(OraCellUniqueOption)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validation runs inside the constructor initializer, because no statement can precede the
        /// chained call. It either throws or returns true, so unique passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCellUniqueOption(SqlKeyword unique,IOraCellUniqueMode mode) : 
                this(MemberValidation(unique, mode) ? unique : null,mode ,0) {}

        /// <summary>
        /// The int parameter only makes this signature differ from the internal two-argument
        /// constructor; its value is ignored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCellUniqueOption(SqlKeyword unique,IOraCellUniqueMode mode, int __filler) : 
            base(0)
        {
            Unique = unique;
            Mode = mode;
        }

        [ExcludeFromCodeCoverage]
        internal OraCellUniqueOption(SqlKeyword unique,IOraCellUniqueMode mode,ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(unique, mode) ? unique : null,mode) { }

        [ExcludeFromCodeCoverage]
        protected OraCellUniqueOption(ref LocationInfo locationInfo,SqlKeyword unique,IOraCellUniqueMode mode) : 
            base( ref locationInfo, false)
        {
            Unique = unique;
            Mode = mode;
        }

        [ExcludeFromCodeCoverage]
        protected OraCellUniqueOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraCellUniqueOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new node instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCellUniqueOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCellUniqueOption(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return CellUniqueOption; 
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow the serializer order (0 is Unique, 1 is Mode) and must stay in
            // step with SlotCount.
            if (index == 0) return slot.Fill(Unique);
            if (index == 1) return slot.Fill(Mode);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCellUniqueOption>
        {
            /// <summary>
            /// Only Mode is tracked; the builder has no Unique member, so a node built from an
            /// origin keeps the origin's keyword.
            /// </summary>
            private Member<IOraCellUniqueMode> mode;

            public Builder(OraCellUniqueOption? origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Starts the builder from the origin's current child, so building without
                    // changes reproduces the same Mode.
                    mode.Value = origin.Mode;
                }
            }

            public override int TypeId => CellUniqueOption;

            /// <summary>
            /// Gets and sets the Mode member for this builder.
            /// </summary>
            public IOraCellUniqueMode Mode
            {
                get { return mode.Value; }
                set
                {
                    // Rejects null before SetValue, which matches the non-null rule that
                    // MemberValidation enforces on the node.
                    _ = value ?? throw new ArgumentNullException(nameof(value),"Mode value can't be null.");
                    mode.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets the builder object for the <see cref = "Mode"/> member. 
            /// This allows controlled mutations on fields that are settable by another builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the tree node (i.e. a class implementing <see cref = "IOraCellUniqueMode"/>).</typeparam>
            /// <typeparam name="TBuilder">The builder type the factory produces</typeparam>
            /// <param name="factory"> A builder factory for creating builders of node kind <c> TNode </c>.
            /// The common denominator for its builders is set by the constraint <typeparam name = "TBuilder">TBuilder</typeparam>.</param>
            /// <returns>A builder of type TBuilder, ready to be mutated.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, IOraCellUniqueMode
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the mode field by reference so the base class can switch the member from
                // a plain value to a nested builder.
                return GetBuilder<IOraCellUniqueMode, TNode, TBuilder>(factory, ref mode);
            }

            /// <summary>
            /// Sets a new builder for the member <see cref="Mode"/>.
            /// This allows controlled mutations on fields.
            /// </summary>
            /// <param name="builder">The new builder for <see cref = "Mode"/>.</param>
            [ExcludeFromCodeCoverage]
            public void SetModeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, IOraCellUniqueMode
            {
                mode.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<IOraCellUniqueMode> GetModeSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's mode field
                // in place.
                return CreateMemberProxy(this,
                    builder => ref builder.mode);
            }

            #region build methods

            protected override OraCellUniqueOption BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the result is a Copy carrying the current mode and tracker
                    // token; Comments are not passed on this path.
                    return Origin.Copy(mode.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.CellUniqueOption(
                        mode.GetValue(),
                        Comments);
                }
                catch (ArgumentNullException exc)
                {
                    // Any ArgumentNullException raised while creating the node is reported as a
                    // missing-member error instead.
                    throw GetMissingMemberException(exc);
                }
            }

            #endregion
        }
    }
}
