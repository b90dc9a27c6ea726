using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Represents the children of &lt;see cref="Zenletia.Common.AST.Compound"/&gt; of type ColumnAlterationDropGenerated.
    /// </summary>
    /// <remarks>This type is intended to be created by &lt;see cref="IAstBuilder.Build"/&gt;.</remarks>
    public class Db2ColumnAlterationDropGenerated: SqlAlterColumnAction, IDb2Ast
    {
        private static readonly Nil InitToken = Db2LanguageServices.InitToken;
        
        #region Children members

        /// <summary>
        /// Initializes a new instance of the &lt;see cref="Db2ColumnAlterationDropGenerated"/&gt; class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationDropGenerated(SqlKeyword drop, SqlKeyword generated)
            : this(MemberValidation(drop, generated) ? drop : default, generated, default)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword generated)
        {
            // The first null member found wins, so with both keywords null only Drop is reported
            // as the faulty parameter.
            string faultyMember = drop is null ? nameof(Drop) : generated is null ? nameof(Generated) : default;
            if (faultyMember is not null)
            {
                throw new ArgumentNullException(faultyMember, "Db2ColumnAlterationDropGenerated must not contain null members.");
            }
            // Always true when it returns; constructors call this inside a conditional so
            // validation runs before the chained constructor, since a constructor initializer
            // cannot hold statements.
            return true;
        }

        /// <summary>
        /// The unused int only tells this overload apart from the public two-keyword one; it skips
        /// null validation so deserialization can rebuild a node exactly as written.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationDropGenerated(SqlKeyword drop, SqlKeyword generated, int __filler)
            : base(0)
        {
            // Reading the static field forces the type initializer, which pulls in the Db2
            // language services before any instance exists.
            _ = InitToken;      // it must be here to ensure the type is initialized.
            Drop = drop;
            Generated = generated;
        }
        
        /// <summary>
        /// Validates both keywords, then forwards the location by ref to the protected constructor
        /// that marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationDropGenerated(SqlKeyword drop, SqlKeyword generated, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, generated) ? drop : default, generated)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationDropGenerated(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword generated)
            : base(ref locationInfo, false)
        {
            _ = InitToken;      // it must be here to ensure the type is initialized.
            Drop = drop;
            Generated = generated;
        }

        /// <summary>
        /// isError comes from the caller here; Drop and Generated stay null, so slot access on such
        /// a node returns empty children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationDropGenerated(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;      // it must be here to ensure the type is initialized.
        }

        /// <summary>
        /// Error node built from raw text that could not be parsed; it carries no keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ColumnAlterationDropGenerated(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;      // it must be here to ensure the type is initialized.
        }
        
        /// <summary>
        /// Error node at a location: the base receives true, and both keywords stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ColumnAlterationDropGenerated(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;      // it must be here to ensure the type is initialized.
        }
        
        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationDropGenerated(PlainAtom node)
            : base(node)
        {
            _ = InitToken;      // it must be here to ensure the type is initialized.
        }

        #endregion Children members

        #region Entrails

        /// <summary>
        /// TypeId of this default: node <see cref="Db2ColumnAlterationDropGenerated"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.ColumnAlterationDropGenerated;

        /// <summary>
        /// Returns the child of the slot at the given index.
        /// </summary>
        /// <param name="index">Index of the slot whose child is to be returned.</param>
        /// <param name="slot">Output buffer where the Slot is returned.</param>
        /// <returns>Child of the slot at the given index.</returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must match WriteChildren and the order the emitter takes its arguments:
            // Drop at 0, Generated at 1.
            if (index == 0)
                return slot.Fill(Drop);
            if (index == 1)
                return slot.Fill(Generated);
            // Any index outside 0..1 throws, so callers must stay below SlotCount.
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Count of the slots this &lt;see cref="Compound"/&gt; contains.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion Entrails

        #region Node factory

        /// <summary>
        /// Lazily created on first access; two threads racing here may each build a factory, and
        /// either result is equivalent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2ColumnAlterationDropGenerated, Db2ColumnAlterationDropGenerated.Builder> Factory => factory ??= new NodeFactory();

        private static NodeFactory factory;
        private class NodeFactory : Factory<Db2ColumnAlterationDropGenerated, Db2ColumnAlterationDropGenerated.Builder>
        {
            protected override Db2ColumnAlterationDropGenerated CreateErrorNode(ref LocationInfo location)
                => new(ref location);

            protected override Db2ColumnAlterationDropGenerated CreateErrorNode(Sequence<PlainAtom> text)
                => new(text);

            public override Db2ColumnAlterationDropGenerated.Builder CreateBuilder(Db2ColumnAlterationDropGenerated node)
                => new(node);
        }

        #endregion Node factory

        #region Copy factory

        [ExcludeFromCodeCoverage]
        public new Db2ColumnAlterationDropGenerated Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copying goes through the emitter, so the copy shares the same keyword instances
            // rather than cloned ones.
            Db2ColumnAlterationDropGenerated copy = Db2Emit.Instance.CreateColumnAlterationDropGenerated(Drop, Generated);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Each child is passed through the replacer first, so a replaced keyword ends up in the
        /// rebuilt node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => 
            Db2Emit.Instance.CreateColumnAlterationDropGenerated(ctx.Apply(Drop), ctx.Apply(Generated));

        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<Db2ColumnAlterationDropGenerated>
        {
            /// <summary>
            /// The key identifies this node type in serialized data; changing uniqueKey makes
            /// previously written data unreadable for this type.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(Db2ColumnAlterationDropGenerated node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Generated);
            }

            /// <summary>
            /// Reads must follow the write order, Drop then Generated; the trailing 0 selects the
            /// unvalidated constructor.
            /// </summary>
            protected override Db2ColumnAlterationDropGenerated CreateObject(SerializerContext ctx) =>
                new((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
        }

        private const long uniqueKey = 639276723739910469L;

        #endregion Serializer

        #region Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<Db2ColumnAlterationDropGenerated>
        {
            public Builder(Db2ColumnAlterationDropGenerated origin = default)
                : base(origin)
            {
            }
            
            public override int TypeId => Db2Constants.ColumnAlterationDropGenerated;

            /// <summary>
            /// With an origin the builder just copies it; otherwise the node is built from the
            /// emitter using only the builder comments, since this builder exposes no keyword
            /// members.
            /// </summary>
            protected override Db2ColumnAlterationDropGenerated BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return Db2Emit.Instance.ColumnAlterationDropGenerated(Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null argument from the emitter is rethrown as a missing-member error, so
                    // the caller sees which part was left unset.
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion Builder

        #region Public members

        /// <summary>
        /// Name of the node; a string containing "ColumnAlterationDropGenerated".
        /// </summary>
        public const string NodeName = "ColumnAlterationDropGenerated";
        /// <summary>
        /// Null only on error nodes or deserialized data; the validated constructors reject null.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Generated;
        #endregion Public members
    }
}
