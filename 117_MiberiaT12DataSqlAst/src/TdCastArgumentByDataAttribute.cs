/*
 * Holds, as an immutable syntax node, a cast argument made of a comma-separated run of data type
 * attributes, optionally followed by a punctuator and a nested by-type cast argument. The internal
 * constructors check that the attribute sequence is not null. The filler-int constructor used by
 * deserialization assigns the fields without any check. Slots, Replace and the serializer all take
 * the members in one order: attributes, comma, by-type argument. Changed nodes come from Copy or
 * from the nested Builder, which either copies its origin or creates a node through TdEmit and
 * turns missing-member null errors into builder errors.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
    public class TdCastArgumentByDataAttribute : TdCastArgumentValue
    {
        /// <summary>
        /// DataAttributes is the only required member; Comma and CastArgumentByType may be empty
        /// options.
        /// </summary>
        public readonly Sequence<TdDataTypeAttribute, SqlComma> DataAttributes;
        public readonly Option<SqlPunctuator> Comma;
        public readonly Option<TdCastArgumentByType> CastArgumentByType;
        public const string NodeName = "CastArgumentByDataAttribute";

        /// <summary>
        /// Created on first use by the Factory property and then shared by all instances.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723623421641L;
        /// <summary>
        /// MemberValidation runs inside the initializer's argument, so a null sequence throws
        /// before the chained constructor runs. The ternary's null branch is never taken, because
        /// validation either throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCastArgumentByDataAttribute(Sequence<TdDataTypeAttribute, SqlComma> dataAttributes, Option<SqlPunctuator> comma, Option<TdCastArgumentByType> castArgumentByType)
        : this(MemberValidation(dataAttributes) ? dataAttributes : null, comma, castArgumentByType, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming DataAttributes when the sequence is null, and
        /// otherwise returns true so it can sit inside a constructor initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<TdDataTypeAttribute, SqlComma> dataAttributes)
        {
            string parameterName = dataAttributes == null ? "DataAttributes" : null;
            if ((parameterName) != (null))
            {
                throw (new ArgumentNullException(parameterName, ("TdCastArgumentByDataAttribute must not contain null members.")));
            }
            return true;
        }

        /// <summary>
        /// The unused int only gives this overload a distinct signature. It assigns the members
        /// without null checks, and Serializer.CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCastArgumentByDataAttribute(Sequence<TdDataTypeAttribute, SqlComma> dataAttributes, Option<SqlPunctuator> comma, Option<TdCastArgumentByType> castArgumentByType, int __filler)
        : base(0)
        {
            this.DataAttributes = dataAttributes;
            this.Comma = comma;
            this.CastArgumentByType = castArgumentByType;
        }

        /// <summary>
        /// Runs the same validation as the plain internal constructor, but also records the source
        /// location and passes false to the base so the node is not marked as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCastArgumentByDataAttribute(Sequence<TdDataTypeAttribute, SqlComma> dataAttributes, Option<SqlPunctuator> comma, Option<TdCastArgumentByType> castArgumentByType, ref LocationInfo locationInfo)
        : this(ref (locationInfo), MemberValidation(dataAttributes) ? dataAttributes : null, comma, castArgumentByType)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCastArgumentByDataAttribute(ref LocationInfo locationInfo, Sequence<TdDataTypeAttribute, SqlComma> dataAttributes, Option<SqlPunctuator> comma, Option<TdCastArgumentByType> castArgumentByType)
        : base(ref (locationInfo), false)
        {
            this.DataAttributes = dataAttributes;
            this.Comma = comma;
            this.CastArgumentByType = castArgumentByType;
        }

        /// <summary>
        /// This and the following constructors leave all three members at their default values. The
        /// location-only overload passes isError true, and NodeFactory uses it and the text
        /// overload to make error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCastArgumentByDataAttribute(ref LocationInfo locationInfo, bool isError)
        : base(ref (locationInfo), isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCastArgumentByDataAttribute(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCastArgumentByDataAttribute(ref LocationInfo locationInfo)
        : base(ref (locationInfo), true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCastArgumentByDataAttribute(PlainAtom node)
        : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.CastArgumentByDataAttribute;
            }
        }

        /// <summary>
        /// Slot indexes follow the declaration order: 0 is the attributes, 1 the comma, 2 the
        /// by-type argument. Any other index, such as 3 or a negative one, throws
        /// ArgumentException, so SlotCount must stay equal to the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    {
                        return this.DataAttributes.Fill(ref slot);
                    }

                case 1:
                    {
                        return this.Comma.Fill(ref slot);
                    }

                case 2:
                    {
                        return this.CastArgumentByType.Fill(ref slot);
                    }
            } // switch
            throw (new System.ArgumentException(("Index out of bounds")));
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Creates the NodeFactory on first access and returns the same instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdCastArgumentByDataAttribute, Builder> Factory
        {
            get
            {
                return TdCastArgumentByDataAttribute.factory ?? (TdCastArgumentByDataAttribute.factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Null arguments keep this node's current values. comma has three states: null keeps
        /// Comma, true sets a comma punctuator and false clears it, so Copy(comma: false) on a node
        /// with a comma yields one without. castArgumentByType is a nullable Option, so passing an
        /// empty Option clears the nested argument. dataAttributes can only be replaced, never
        /// cleared, because null falls back to the current sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCastArgumentByDataAttribute Copy(Sequence<TdDataTypeAttribute, SqlComma> dataAttributes = null, bool? comma = null, Option<TdCastArgumentByType>? castArgumentByType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateCastArgumentByDataAttribute(dataAttributes ?? this.DataAttributes, comma == null ? this.Comma : (comma.Value ? (Option<SqlPunctuator>)((SqlPunctuator)(Punctuator.Comma)) : ((Option<SqlPunctuator>)(Option.Empty))), castArgumentByType == null ? this.CastArgumentByType : castArgumentByType.Value);
            base.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to each member in slot order and builds a new node from the
            // results.
            return TdEmit.Instance.CreateCastArgumentByDataAttribute(ctx.Apply(this.DataAttributes), ctx.Apply(this.Comma), ctx.Apply(this.CastArgumentByType));
        }

        /// <summary>
        /// Supplies error nodes for a location or for raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCastArgumentByDataAttribute, Builder>
        {
            protected override TdCastArgumentByDataAttribute CreateErrorNode(ref LocationInfo location)
            {
                return new TdCastArgumentByDataAttribute(ref (location));
            }

            protected override TdCastArgumentByDataAttribute CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCastArgumentByDataAttribute(text);
            }

            public override TdCastArgumentByDataAttribute.Builder CreateBuilder(TdCastArgumentByDataAttribute node)
            {
                return new TdCastArgumentByDataAttribute.Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute makes this serializer discoverable through
        /// System.ComponentModel.Composition as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdCastArgumentByDataAttribute>
        {
            public override long Key
            {
                get
                {
                    return TdCastArgumentByDataAttribute.uniqueKey;
                }
            }

            /// <summary>
            /// This write order must match the read order in CreateObject (attributes, comma,
            /// by-type argument); changing only one side would misread stored data.
            /// </summary>
            protected override void WriteChildren(TdCastArgumentByDataAttribute node, SerializerContext ctx)
            {
                node.DataAttributes.Serialize(ctx);
                node.Comma.Serialize(ctx);
                node.CastArgumentByType.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members in write order and uses the filler constructor, so no null check
            /// runs on deserialized data.
            /// </summary>
            protected override TdCastArgumentByDataAttribute CreateObject(SerializerContext ctx)
            {
                return new TdCastArgumentByDataAttribute(Sequence<TdDataTypeAttribute, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<TdCastArgumentByType>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node that holds plain values or sub-builders for its members;
        /// BuildImpl uses a sub-builder's result in place of the stored value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<TdCastArgumentByDataAttribute>
        {
            private Sequence<TdDataTypeAttribute, SqlComma> dataAttributes;
            private SequenceBuilder<TdDataTypeAttribute, SqlComma> dataAttributesBuilder;
            private bool? comma;
            private BaseBuilder.Member<TdCastArgumentByType> castArgumentByType;

            public Builder(TdCastArgumentByDataAttribute origin = null)
            : base(origin)
            {
                if ((Origin) != (null))
                {
                    this.dataAttributes = Origin.DataAttributes;
                    // Comma is stored as true when the origin has one and as null otherwise, so an
                    // untouched builder keeps the origin's Comma through Copy's null rule.
                    this.comma = Origin.Comma.HasValue ? true : null;
                    // The nested argument is copied only when present; otherwise the member stays
                    // empty.
                    if (Origin.CastArgumentByType.HasValue)
                    {
                        this.castArgumentByType.Value = Origin.CastArgumentByType.Value;
                    }
                }
            }

            override public int TypeId
            {
                get
                {
                    return TdConstants.CastArgumentByDataAttribute;
                }
            }

            public SequenceBuilder<TdDataTypeAttribute, SqlComma> DataAttributesBuilder
            {
                get
                {
                    // Created lazily from the current sequence. Once it exists, BuildImpl takes
                    // its result instead of the plain dataAttributes field.
                    return this.dataAttributesBuilder ?? (this.dataAttributesBuilder = CreateSequenceBuilder(this.dataAttributes));
                }
            }

            public Sequence<TdDataTypeAttribute, SqlComma> DataAttributes
            {
                get
                {
                    return dataAttributes;
                }
                set
                {
                    this.dataAttributes = value;
                    SetModified();
                    // Dropping the sequence builder makes the newly assigned sequence the one
                    // BuildImpl uses; otherwise an earlier builder's result would override it.
                    this.dataAttributesBuilder = null;
                }
            }

            /// <summary>
            /// Has the same three states as Copy's comma parameter: with an origin, null keeps the
            /// origin's comma, true requests one and false removes it.
            /// </summary>
            public bool? Comma
            {
                get
                {
                    return comma;
                }
                set
                {
                    this.comma = value;
                    SetModified();
                }
            }

            public TdCastArgumentByType CastArgumentByType
            {
                get
                {
                    return this.castArgumentByType.Value;
                }
                set
                {
                    this.castArgumentByType.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets a builder for the nested argument from the given factory and keeps it in the
            /// member, so BuildImpl builds it instead of using the plain value.
            /// </summary>
            public TBuilder GetCastArgumentByTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                            where TNode : TdCastArgumentByType
                            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.castArgumentByType);
            }

            public TdCastArgumentByType.Builder GetCastArgumentByTypeBuilder()
            {
                return GetCastArgumentByTypeBuilder(TdCastArgumentByType.Factory);
            }

            public void SetCastArgumentByTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                            where TNode : TdCastArgumentByType
            {
                this.castArgumentByType.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a ref to the castArgumentByType field of the builder it is
            /// given, so the proxy reads and writes this builder's own member.
            /// </summary>
            public MemberProxy<TdCastArgumentByType> GetCastArgumentByTypeSlot()
            {
                return CreateMemberProxy<TdCastArgumentByDataAttribute.Builder, TdCastArgumentByType>(this, static accessor => ref accessor.castArgumentByType);
            }

            protected override TdCastArgumentByDataAttribute BuildImpl()
            {
                if ((Origin) != (null))
                {
                    // With an origin, the result goes through Copy, so unchanged members fall back
                    // to the origin's values and the copy is tracked with CopyTrackerToken. This
                    // path does not pass the builder's Comments.
                    return Origin.Copy(dataAttributesBuilder?.Build() ?? this.dataAttributes, this.comma, Option.New(this.castArgumentByType.Builder?.Build() ?? this.castArgumentByType.Value), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin there is nothing to fall back on. A missing required
                        // member surfaces as ArgumentNullException and is rethrown as the
                        // builder's missing-member exception.
                        return TdEmit.Instance.CastArgumentByDataAttribute(dataAttributesBuilder?.Build() ?? this.dataAttributes, this.comma, this.castArgumentByType.Builder?.Build() ?? this.castArgumentByType.Value, this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw (base.GetMissingMemberException(e));
                    }
                }
            }
        }
    }
}
