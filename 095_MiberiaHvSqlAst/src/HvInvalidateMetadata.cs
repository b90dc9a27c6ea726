/*
 * Represents an INVALIDATE METADATA statement as an immutable syntax-tree node with two keyword
 * children and an optional name. The internal constructors check that both keywords are non-null
 * before passing on to protected constructors that assign the fields, while the error constructors
 * build a node from a location or raw text alone. GetSlot and SlotCount expose the three children
 * by index in the same order the Serializer writes and reads them. Copy and Replace produce new
 * nodes through HvEmit instead of changing this one, and the nested Builder collects a name, then
 * either copies its origin or emits a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
    [CategoryAttribute("Statement")]
    [GrammarElementAttribute("INVALIDATE METADATA")]
    public class HvInvalidateMetadata: HvCompound, ISqlQuery, ISqlDml, ISqlTopLevelStatement
    {
        [ExcludeFromCodeCoverage]
        internal HvInvalidateMetadata(HvKeyword invalidate, HvKeyword metadata, Option<SqlName> name)
            : this(MemberValidation(invalidate, metadata)? invalidate:null, metadata, name, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(HvKeyword invalidate, HvKeyword metadata)
        {
            {
                // Invalidate is tested first, so when both keywords are null the exception names
                // only "Invalidate".
                string missingArg=
                    invalidate == null? "Invalidate":
                    metadata == null? "Metadata":
                    null;
                if(missingArg != null)
                {
                    throw new ArgumentNullException(missingArg, "HvInvalidateMetadata must not contain null members.");
                }
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected HvInvalidateMetadata(HvKeyword invalidate, HvKeyword metadata, Option<SqlName> name, int __filler)
            : base(0)
        {
            Invalidate = invalidate;
            Metadata = metadata;
            Name = name;
        }

        public readonly HvKeyword Invalidate;
        public readonly HvKeyword Metadata;
        public readonly Option<SqlName> Name;

        [ExcludeFromCodeCoverage]
        internal HvInvalidateMetadata(HvKeyword invalidate, HvKeyword metadata, Option<SqlName> name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(invalidate, metadata)? invalidate:null, metadata, name)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvInvalidateMetadata(ref LocationInfo locationInfo, HvKeyword invalidate, HvKeyword metadata, Option<SqlName> name)
            : base(ref locationInfo, false)
        {
            Invalidate = invalidate;
            Metadata = metadata;
            Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected HvInvalidateMetadata(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal HvInvalidateMetadata(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal HvInvalidateMetadata(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvInvalidateMetadata(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return HvConstants.InvalidateMetadata; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 and 1 fill the keywords and index 2 lets the Option fill the slot itself;
            // any index outside 0 to 2 throws, matching SlotCount of 3.
            switch(index)
            {
                case 0:     return slot.Fill(Invalidate);
                case 1:     return slot.Fill(Metadata);
                case 2:     return Name.Fill(ref slot);
                default:    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        public const string NodeName = "InvalidateMetadata";

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<HvInvalidateMetadata, HvInvalidateMetadata.Builder>
        {
            protected override HvInvalidateMetadata CreateErrorNode(ref LocationInfo location)
            {
                return new HvInvalidateMetadata(ref location);
            }

            protected override HvInvalidateMetadata CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvInvalidateMetadata(text);
            }

            public override HvInvalidateMetadata.Builder CreateBuilder(HvInvalidateMetadata node)
            {
                return new HvInvalidateMetadata.Builder(node);
            }
        }

        private static HvInvalidateMetadata.NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<HvInvalidateMetadata, Builder> Factory
        {
            get
            {
                // The factory is created on first access and then reused for every later call.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public HvInvalidateMetadata Copy(Option<SqlName>? name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The nullable parameter separates "not given" from "given": null, the default, keeps
            // the current Name, while any supplied Option, even an empty one, replaces it. Both
            // keywords are reused as they are.
            HvInvalidateMetadata node = HvEmit.Instance.CreateInvalidateMetadata(Invalidate, Metadata, name.HasValue ? name.Value : Name);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the three children goes through ctx.Apply, so a replacement for any child
            // ends up in the new node.
            return HvEmit.Instance.CreateInvalidateMetadata(ctx.Apply(Invalidate), ctx.Apply(Metadata), ctx.Apply(Name));
        }

        private const long uniqueKey = 639276723729518825L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<HvInvalidateMetadata>
        {
            /// <summary>
            /// The Key identifies this serializer's records in serialized data, so changing
            /// uniqueKey breaks reading data written with the old value.
            /// </summary>
            public override long Key
            {
                get { return HvInvalidateMetadata.uniqueKey; }
            }

            protected override void WriteChildren(HvInvalidateMetadata node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject: Invalidate, then
                // Metadata, then Name.
                ctx.Write(node.Invalidate);
                ctx.Write(node.Metadata);
                node.Name.Serialize(ctx);
            }

            protected override HvInvalidateMetadata CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the two casts read the keywords in the
                // order they were written, followed by the Name option.
                return new HvInvalidateMetadata((HvKeyword)ctx.Read(), (HvKeyword)ctx.Read(), Option<SqlName>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<HvInvalidateMetadata>
        {
            public Builder(HvInvalidateMetadata origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    // Only the name is copied into the builder; the keywords come from Origin when
                    // Copy runs at build time.
                    if(origin.Name.HasValue)
                    {
                        name.Value = origin.Name.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return HvConstants.InvalidateMetadata; }
            }

            public SqlName Name
            {
                get
                {
                    return name.Value;
                }
                set
                {
                    name.SetValue(value, this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlName
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlName
            {
                name.SetBuilder(builder, this);
            }

            private static MemberAccessor<SqlName, Builder> nameAccessor;

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The accessor is created once and shared by every Builder; its lambda returns a
                // reference to the name field so the proxy can both read and write it.
                return CreateMemberProxy<Builder, SqlName>(this, nameAccessor ?? (nameAccessor = new MemberAccessor<SqlName, Builder>(builder => ref builder.name)));
            }

            BaseBuilder.Member<SqlName> name;

            protected override HvInvalidateMetadata BuildImpl()
            {
                if(Origin != null)
                {
                    // A pending child builder for the name takes priority over a directly set
                    // value. With an origin, the result is a copy of it carrying the new name and
                    // the builder's tracking token.
                    return Origin.Copy(Option.New(((IBuilder<SqlName>)name.Builder)?.Build() ?? name.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin the node is emitted from the name and the builder's
                    // Comments; an ArgumentNullException from emission is turned into a
                    // missing-member exception by GetMissingMemberException.
                    return HvEmit.Instance.InvalidateMetadata(((IBuilder<SqlName>)name.Builder)?.Build() ?? name.Value, Comments);
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
