/*
 * Holds, as an immutable syntax node, a cast argument that begins with a SQL data type, followed
 * by an optional punctuator and a comma-separated run of data type attributes. The internal
 * constructors require both DataType and DataAttributes. Deserialization goes through the
 * unchecked filler-int constructor. Slots, Replace and the serializer all take the members in one
 * order: data type, comma, attributes. Changed nodes come from Copy or from the nested Builder,
 * which prefers sub-builder results and turns missing-member null errors into builder errors.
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
    public class TdCastArgumentByType : TdCastArgumentValue
    {
        public readonly SqlDataType DataType;
        public readonly Option<SqlPunctuator> Comma;
        public readonly Sequence<TdDataTypeAttribute, SqlComma> DataAttributes;
        public const string NodeName = "CastArgumentByType";

        /// <summary>
        /// Created on first use by the Factory property and then shared by all instances.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723623422823L;
        /// <summary>
        /// Validation runs inside the initializer's argument, so a null member throws before any
        /// field is assigned. When both arguments are null, the exception names DataType, because
        /// that check comes first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCastArgumentByType(SqlDataType dataType, Option<SqlPunctuator> comma, Sequence<TdDataTypeAttribute, SqlComma> dataAttributes)
        : this(MemberValidation(dataType, dataAttributes) ? dataType : null, comma, dataAttributes, 0)
        {
        }

        /// <summary>
        /// Checks DataType before DataAttributes and reports only the first null one; Comma is not
        /// checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDataType dataType, Sequence<TdDataTypeAttribute, SqlComma> dataAttributes)
        {
            string parameterName = dataType == null ? "DataType" : dataAttributes == null ? "DataAttributes" : null;
            if ((parameterName) != (null))
            {
                throw (new ArgumentNullException(parameterName, ("TdCastArgumentByType must not contain null members.")));
            }
            return true;
        }

        /// <summary>
        /// The unused int only gives this overload a distinct signature. It assigns the members
        /// without null checks, and Serializer.CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCastArgumentByType(SqlDataType dataType, Option<SqlPunctuator> comma, Sequence<TdDataTypeAttribute, SqlComma> dataAttributes, int __filler)
        : base(0)
        {
            this.DataType = dataType;
            this.Comma = comma;
            this.DataAttributes = dataAttributes;
        }

        /// <summary>
        /// Runs the same validation as the plain internal constructor, but also records the source
        /// location and passes false to the base so the node is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCastArgumentByType(SqlDataType dataType, Option<SqlPunctuator> comma, Sequence<TdDataTypeAttribute, SqlComma> dataAttributes, ref LocationInfo locationInfo)
        : this(ref (locationInfo), MemberValidation(dataType, dataAttributes) ? dataType : null, comma, dataAttributes)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCastArgumentByType(ref LocationInfo locationInfo, SqlDataType dataType, Option<SqlPunctuator> comma, Sequence<TdDataTypeAttribute, SqlComma> dataAttributes)
        : base(ref (locationInfo), false)
        {
            this.DataType = dataType;
            this.Comma = comma;
            this.DataAttributes = dataAttributes;
        }

        /// <summary>
        /// This and the following constructors leave all members at their default values. The
        /// location-only overload passes isError true, and NodeFactory uses it and the text
        /// overload for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCastArgumentByType(ref LocationInfo locationInfo, bool isError)
        : base(ref (locationInfo), isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCastArgumentByType(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCastArgumentByType(ref LocationInfo locationInfo)
        : base(ref (locationInfo), true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCastArgumentByType(PlainAtom node)
        : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.CastArgumentByType;
            }
        }

        /// <summary>
        /// Slot 0 fills the data type through slot.Fill directly, while the Option and Sequence
        /// members fill themselves. Indexes outside 0 to 2 throw ArgumentException, so SlotCount
        /// must match the cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    {
                        return slot.Fill(this.DataType);
                    }

                case 1:
                    {
                        return this.Comma.Fill(ref slot);
                    }

                case 2:
                    {
                        return this.DataAttributes.Fill(ref slot);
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
        public static Factory<TdCastArgumentByType, Builder> Factory
        {
            get
            {
                return TdCastArgumentByType.factory ?? (TdCastArgumentByType.factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Null arguments keep the current values, so Copy(dataType: t) keeps Comma and
        /// DataAttributes. comma has three states: null keeps, true adds and false clears. Neither
        /// dataType nor dataAttributes can be cleared, because null falls back to this node's
        /// value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCastArgumentByType Copy(SqlDataType dataType = null, bool? comma = null, Sequence<TdDataTypeAttribute, SqlComma> dataAttributes = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateCastArgumentByType(dataType ?? this.DataType, comma == null ? this.Comma : (comma.Value ? (Option<SqlPunctuator>)((SqlPunctuator)(Punctuator.Comma)) : ((Option<SqlPunctuator>)(Option.Empty))), dataAttributes ?? this.DataAttributes);
            base.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to each member in slot order and builds a new node from the
            // results.
            return TdEmit.Instance.CreateCastArgumentByType(ctx.Apply(this.DataType), ctx.Apply(this.Comma), ctx.Apply(this.DataAttributes));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCastArgumentByType, Builder>
        {
            protected override TdCastArgumentByType CreateErrorNode(ref LocationInfo location)
            {
                return new TdCastArgumentByType(ref (location));
            }

            protected override TdCastArgumentByType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCastArgumentByType(text);
            }

            public override TdCastArgumentByType.Builder CreateBuilder(TdCastArgumentByType node)
            {
                return new TdCastArgumentByType.Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute makes this serializer discoverable through
        /// System.ComponentModel.Composition as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdCastArgumentByType>
        {
            public override long Key
            {
                get
                {
                    return TdCastArgumentByType.uniqueKey;
                }
            }

            /// <summary>
            /// This write order must match the read order in CreateObject (data type, comma,
            /// attributes); changing only one side would misread stored data.
            /// </summary>
            protected override void WriteChildren(TdCastArgumentByType node, SerializerContext ctx)
            {
                ctx.Write(node.DataType);
                node.Comma.Serialize(ctx);
                node.DataAttributes.Serialize(ctx);
            }

            protected override TdCastArgumentByType CreateObject(SerializerContext ctx)
            {
                // The first value read is cast to SqlDataType, so an object of any other type
                // fails with InvalidCastException. The filler constructor skips the null checks.
                return new TdCastArgumentByType(((SqlDataType)(ctx.Read())), Option<SqlPunctuator>.Read(ctx), Sequence<TdDataTypeAttribute, SqlComma>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node; BuildImpl uses a sub-builder's result in place of the
        /// stored value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<TdCastArgumentByType>
        {
            private BaseBuilder.Member<SqlDataType> dataType;
            private bool? comma;
            private Sequence<TdDataTypeAttribute, SqlComma> dataAttributes;
            private SequenceBuilder<TdDataTypeAttribute, SqlComma> dataAttributesBuilder;

            public Builder(TdCastArgumentByType origin = null)
            : base(origin)
            {
                if ((Origin) != (null))
                {
                    this.dataType.Value = Origin.DataType;
                    // Comma is true when the origin has one and null otherwise, so an untouched
                    // builder keeps the origin's Comma through Copy's null rule.
                    this.comma = Origin.Comma.HasValue ? true : null;
                    this.dataAttributes = Origin.DataAttributes;
                }
            }

            override public int TypeId
            {
                get
                {
                    return TdConstants.CastArgumentByType;
                }
            }

            public SqlDataType DataType
            {
                get
                {
                    return this.dataType.Value;
                }
                set
                {
                    // Rejects null at once, so the required data type cannot be unset through this
                    // property; SetDataTypeBuilder is the other way to supply it.
                    this.dataType.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "DataType value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a data type builder from the given factory and keeps it in the member for
            /// BuildImpl to build.
            /// </summary>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                            where TNode : SqlDataType
                            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.dataType);
            }

            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                            where TNode : SqlDataType
            {
                this.dataType.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDataType> GetDataTypeSlot()
            {
                // The static lambda returns a ref to the dataType field of the builder it is
                // given, so the proxy works on this builder's own member.
                return CreateMemberProxy<TdCastArgumentByType.Builder, SqlDataType>(this, static accessor => ref accessor.dataType);
            }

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

            public SequenceBuilder<TdDataTypeAttribute, SqlComma> DataAttributesBuilder
            {
                get
                {
                    // Created lazily from the current sequence. Once it exists, BuildImpl takes
                    // its result instead of the plain field.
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
                    // BuildImpl uses.
                    this.dataAttributesBuilder = null;
                }
            }

            protected override TdCastArgumentByType BuildImpl()
            {
                if ((Origin) != (null))
                {
                    // If the data type member yields null, Copy keeps the origin's DataType
                    // through its null rule. This path does not pass the builder's Comments.
                    return Origin.Copy(this.dataType.GetValue(), this.comma, dataAttributesBuilder?.Build() ?? this.dataAttributes, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, a missing data type or attribute sequence raises
                        // ArgumentNullException, which is rethrown as the builder's missing-member
                        // exception.
                        return TdEmit.Instance.CastArgumentByType(this.dataType.GetValue(), this.comma, dataAttributesBuilder?.Build() ?? this.dataAttributes, this.Comments);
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
