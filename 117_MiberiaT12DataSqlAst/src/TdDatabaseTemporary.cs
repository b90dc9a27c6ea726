/*
 * Represents a TEMPORARY database option as a syntax node holding the SQL TEMPORARY keyword and a
 * storage option. The internal constructors throw if either child is null, while the protected
 * overloads used by the serializer and the error paths assign without checking. GetSlot orders the
 * children Temporary then StorageOption, the same order the serializer writes and reads. Copy,
 * Replace and the nested Builder produce new nodes through TdEmit, with StorageOption the only
 * member a caller can replace.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    using Miberia.AnsiSql.AST;

    public partial class TdDatabaseTemporary : TdOption
    {
        #region Members

        /// <summary>
        /// The children are readonly, so any change produces a new node instead of mutating this
        /// one.
        /// </summary>
        public readonly SqlKeyword Temporary;

        public readonly TdStorageOption StorageOption;
        
        #endregion

        public const string NodeName = "DatabaseTemporary";

        /// <summary>
        /// Key that Serializer reports as its Key to identify serialized records of this node type.
        /// </summary>
        private const long uniqueKey = 639276723624174947L;

        /// <summary>
        /// Validation is folded into the first chained argument since C# allows no statement before
        /// this(...). It either throws or yields temporary unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDatabaseTemporary(SqlKeyword temporary, TdStorageOption storageOption) : this(
            MemberValidation(temporary, storageOption) ? temporary : null,
            storageOption,
            0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword temporary, TdStorageOption storageOption)
        {
            // Names the first null in the order Temporary, StorageOption; when both are null, the
            // exception names Temporary.
            var paramName = temporary == null ? nameof (Temporary) : storageOption == null ? nameof (StorageOption) : null;
            if (paramName != null) throw new ArgumentNullException(paramName, "TdDatabaseTemporary must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler only separates this unchecked overload from the validating one with the same
        /// children. The serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDatabaseTemporary(SqlKeyword temporary, TdStorageOption storageOption, int __filler) : base(0)
        {
            this.Temporary = temporary;
            this.StorageOption = storageOption;
        }

        [ExcludeFromCodeCoverage]
        internal TdDatabaseTemporary(SqlKeyword temporary, TdStorageOption storageOption, ref LocationInfo locationInfo) : this(
            ref locationInfo,
            MemberValidation(temporary, storageOption) ? temporary : null,
            storageOption)
        {
        }

        /// <summary>
        /// Non-error construction with a source location; the base receives isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDatabaseTemporary(ref LocationInfo locationInfo, SqlKeyword temporary, TdStorageOption storageOption) : base(ref locationInfo, false)
        {
            this.Temporary = temporary;
            this.StorageOption = storageOption;
        }

        [ExcludeFromCodeCoverage]
        protected TdDatabaseTemporary(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdDatabaseTemporary(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Builds an error node at a location, with both children left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDatabaseTemporary(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdDatabaseTemporary(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.DatabaseTemporary;

        /// <summary>
        /// Index 0 is Temporary and 1 is StorageOption. Any other index throws, in line with a
        /// SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill (this.Temporary);
            if (index == 1) return slot.Fill (this.StorageOption);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        private static NodeFactory factory;

        /// <summary>
        /// Created on first access and cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdDatabaseTemporary, Builder> Factory => factory ?? (factory = new NodeFactory ());

        /// <summary>
        /// Keeps Temporary and takes storageOption only when it is non-null, so Copy() with no
        /// arguments yields a node with the same children. The new node goes to TrackCopy with the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDatabaseTemporary Copy(TdStorageOption storageOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var replacement = TdEmit.Instance.CreateDatabaseTemporary(
                this.Temporary,
                storageOption ?? this.StorageOption
                );
            this.TrackCopy (replacement, trackerTokenSource);
            return replacement;
        }

        /// <summary>
        /// Applies the replacer context to each child and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateDatabaseTemporary(
                ctx.Apply(this.Temporary),
                ctx.Apply(this.StorageOption)
                );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDatabaseTemporary, Builder>
        {
            protected override TdDatabaseTemporary CreateErrorNode(ref LocationInfo location)
            {
                return new TdDatabaseTemporary(ref location);
            }
            protected override TdDatabaseTemporary CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDatabaseTemporary(text);
            }

            public override Builder CreateBuilder(TdDatabaseTemporary node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDatabaseTemporary>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdDatabaseTemporary node, SerializerContext ctx)
            {
                ctx.Write(node.Temporary);
                ctx.Write(node.StorageOption);
            }
            /// <summary>
            /// Reads in write order, Temporary then StorageOption, through the unvalidated
            /// constructor. The casts throw InvalidCastException if the stream holds other types.
            /// </summary>
            protected override TdDatabaseTemporary CreateObject(SerializerContext ctx)
            {
                return new TdDatabaseTemporary((SqlKeyword)ctx.Read(), (TdStorageOption)ctx.Read(), 0);
            }
        }
    }

    public partial class TdDatabaseTemporary
    {
        /// <summary>
        /// Only StorageOption is editable; Temporary is not a builder member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDatabaseTemporary>
        {
            /// <summary>
            /// Seeded from the origin's storage option when an origin is given.
            /// </summary>
            public Builder(TdDatabaseTemporary origin = null) : base (origin)
            {
                if (origin != null)
                {
                    this.storageOption.Value = origin.StorageOption;
                }
            }
            public override int TypeId => TdConstants.DatabaseTemporary;
            public TdStorageOption StorageOption
            {
                get { return this.storageOption.Value; }
                // Rejects null on assignment, so a missing option surfaces at the setter.
                set { this.storageOption.SetValue(value ?? throw new ArgumentNullException(nameof (value), "StorageOption value can't be null."), this); }
            }
            public TBuilder GetStorageOptionBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : TdStorageOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
			    return this.GetBuilder (factory, ref this.storageOption);
            }
            public void SetStorageOptionBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : TdStorageOption
            {
                this.storageOption.SetBuilder(builder, this);
            }
            private Member<TdStorageOption> storageOption;
            /// <summary>
            /// The accessor lambda returns the field by ref, giving the proxy in-place access to
            /// the builder's member.
            /// </summary>
            public MemberProxy<TdStorageOption> GetStorageOptionSlot() => CreateMemberProxy(
                this,
                new MemberAccessor<TdStorageOption, Builder>(builder => ref builder.storageOption)
                );

            /// <summary>
            /// With an origin, copies it with the builder's storage option while keeping the
            /// origin's Temporary. Otherwise the storage option and comments go to TdEmit, and an
            /// ArgumentNullException is rethrown through GetMissingMemberException.
            /// </summary>
            protected override TdDatabaseTemporary BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(this.storageOption.GetValue(), this.CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.DatabaseTemporary(
                        this.storageOption.GetValue(),
                        this.Comments
                        );
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
