/*
 * Represents a two-child syntax node: a keyword followed by a choice between a row-id range and a
 * partition/subpartition keyword. The class covers how the node is created, walked, copied,
 * rewritten, serialized and built. The internal constructors check for null members before storing
 * children, while the serializer restores nodes through an unchecked protected constructor.
 * GetSlot, SlotCount and the serializer all use the same child order: By, then ByOptions. The
 * nested Builder holds a replacement choice and, on Build, either copies an existing node through
 * Copy or asks OraEmit for a new node.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    #region Node_Creation
    public class OraInmemoryDistributeBy : OraCompound
    {
        public readonly SqlKeyword By;
        /// <summary>
        /// Choice is a value type here (it is created with new as a default parameter), so an unset
        /// choice has Kind 0 rather than being null.
        /// </summary>
        public readonly Choice<OraRowIdRange, OraPartitionSubpartitionKeyword> ByOptions;

        public const string NodeName = "InmemoryDistributeBy";

        static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key, so it is the identifier that ties serialized data to
        /// this node type.
        /// </summary>
        const long uniqueKey = 639276723778735469;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards by.
        /// It sits in the argument list so the check runs before the chained constructor stores
        /// anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraInmemoryDistributeBy(SqlKeyword by, Choice<OraRowIdRange, OraPartitionSubpartitionKeyword> byOptions) :
            this(MemberValidation(by, byOptions) ? by : null, byOptions, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword by, Choice<OraRowIdRange, OraPartitionSubpartitionKeyword> byOptions)
        {
            // Names the first null member in declaration order; a choice counts as null when its
            // Value is null. For example, a non-null keyword with an empty choice throws naming
            // ByOptions.
            string argumentName = by == null ? "By" :
                byOptions.Value == null ? "ByOptions" :
                null;
            
            if (argumentName != null)
            {
                throw new ArgumentNullException(argumentName, "OraInmemoryDistributeBy must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked constructor. The unused int only gives it a signature distinct from the
        /// validating one, and the serializer uses it to rebuild nodes without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraInmemoryDistributeBy(SqlKeyword by, Choice<OraRowIdRange, OraPartitionSubpartitionKeyword> byOptions, int __filler) : base(0)
        {
            this.By = by;
            this.ByOptions = byOptions;
        }

        /// <summary>
        /// Same validation as the plain internal constructor, but it also records the source
        /// location through the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraInmemoryDistributeBy(SqlKeyword by, Choice<OraRowIdRange, OraPartitionSubpartitionKeyword> byOptions, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(by, byOptions) ? by : null, byOptions) { }

        [ExcludeFromCodeCoverage]
        protected OraInmemoryDistributeBy(ref LocationInfo locationInfo, SqlKeyword by, Choice<OraRowIdRange, OraPartitionSubpartitionKeyword> byOptions) : base(ref locationInfo, false)
        {
            this.By = by;
            this.ByOptions = byOptions;
        }

        /// <summary>
        /// Error-node constructors like this one assign no children, so By stays null and ByOptions
        /// stays at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraInmemoryDistributeBy(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraInmemoryDistributeBy(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraInmemoryDistributeBy(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Special constructor to avoid that the inner single child of a completed rule
        /// shows in the generated project a default constructor marked as obsolete.
        /// For example, a new constructor is generated instead for:
        /// 
        ///	completed rule Prog
        ///		decl Procedure
        ///		completed rule Expr
        ///			attr ObsoleteConstructor
        /// 
        /// using GenerateObjectOrientedAST or UseOnlyObjectOrientedAST.
        /// </summary>
        /// <param name="node">Obsolete constructor type.</param>
        [ExcludeFromCodeCoverage]
        protected OraInmemoryDistributeBy(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.InmemoryDistributeBy; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index order must match SlotCount and the serializer's write order; any index outside
            // 0 to 1 throws.
            switch (index)
            {
                case 0: return slot.Fill(this.By);
                // The choice fills the slot itself, with whichever alternative it currently holds.
                case 1: return this.ByOptions.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public static Factory<OraInmemoryDistributeBy, Builder> Factory
        {
            // Created on first access and then reused as a single static instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public OraInmemoryDistributeBy Copy(Choice<OraRowIdRange, OraPartitionSubpartitionKeyword> byOptions = new Choice<OraRowIdRange, OraPartitionSubpartitionKeyword>(), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // By is always taken from this node. A byOptions argument with Kind 0, which is the
            // parameter's default, means "keep the current ByOptions".
            var copied = OraEmit.Instance.CreateInmemoryDistributeBy(this.By, byOptions.Kind == 0 ? ByOptions : byOptions);
            TrackCopy(copied, trackerTokenSource);
            return copied;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context, and a new node is built from the
            // results, so this node itself is left unchanged.
            return OraEmit.Instance.CreateInmemoryDistributeBy(ctx.Apply(this.By), ctx.Apply(this.ByOptions));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraInmemoryDistributeBy, Builder>
        {
            /// <summary>
            /// Error nodes made here carry a location or raw text but no children.
            /// </summary>
            protected override OraInmemoryDistributeBy CreateErrorNode(ref LocationInfo location)
            {
                return new OraInmemoryDistributeBy(ref location);
            }

            protected override OraInmemoryDistributeBy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraInmemoryDistributeBy(text);
            }

            public override Builder CreateBuilder(OraInmemoryDistributeBy node)
            {
                return new Builder(node);
            }
        }

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraInmemoryDistributeBy>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraInmemoryDistributeBy node, SerializerContext ctx)
            {
                // By is written first and ByOptions second; CreateObject reads them back in
                // exactly this order.
                ctx.Write(node.By);
                node.ByOptions.Serialize(ctx);
            }

            protected override OraInmemoryDistributeBy CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked constructor, so a null read back from the stream is stored
                // without an exception.
                return new OraInmemoryDistributeBy((SqlKeyword)ctx.Read(), Choice<OraRowIdRange, OraPartitionSubpartitionKeyword>.Read(ctx), 0);
            }
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraInmemoryDistributeBy>
        {
            /// <summary>
            /// Holds the pending choice; when the builder wraps an existing node, this starts as
            /// that node's ByOptions.
            /// </summary>
            Choice<OraRowIdRange, OraPartitionSubpartitionKeyword> byOptions;
            ChoiceBuilder<OraRowIdRange, OraPartitionSubpartitionKeyword> byOptionsBuilder;

            public Builder(OraInmemoryDistributeBy origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.byOptions = origin.ByOptions;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.InmemoryDistributeBy; }
            }

            public ChoiceBuilder<OraRowIdRange, OraPartitionSubpartitionKeyword> ByOptionsBuilder
            {
                // Made lazily from the current choice. Once it exists, BuildImpl builds from it
                // instead of from byOptions.
                get { return byOptionsBuilder ?? (byOptionsBuilder = this.CreateChoiceBuilder(byOptions)); }
            }

            public Choice<OraRowIdRange, OraPartitionSubpartitionKeyword> ByOptions
            {
                get { return byOptions; }
                set
                {
                    // A null choice is rejected only when building from scratch. With an origin,
                    // Copy falls back to the origin's value when the choice has Kind 0.
                    if (Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException("value", "ByOptions value can't be null.");
                    }
                    byOptions = value;
                    SetModified();
                    // Drops any sub-builder, so a value set here is not overwritten by a stale
                    // sub-builder at build time.
                    byOptionsBuilder = null;
                }
            }

            protected override OraInmemoryDistributeBy BuildImpl()
            {
                if (Origin != null)
                {
                    // The assignment keeps the built choice in byOptions, so later reads of
                    // ByOptions see what was built.
                    return Origin.Copy(byOptionsBuilder != null ? byOptions = byOptionsBuilder.Build() : byOptions, CopyTrackerToken);
                }

                try
                {
                    // Only the choice and the comments are passed; the By keyword is not supplied
                    // from the builder.
                    return OraEmit.Instance.InmemoryDistributeBy(byOptionsBuilder != null ? byOptions = byOptionsBuilder.Build() : byOptions, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null member reported by node creation is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
