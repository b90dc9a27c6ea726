/*
 * Represents an ARRAY data type node in the SQL syntax tree. It holds four children in source
 * order: the ARRAY keyword, an opening punctuator, the element data type and a closing punctuator.
 * Nodes come from the internal constructors that reject null children, from the nested NodeFactory
 * for error nodes, or from Builder and Copy, which both go through SqlEmit. GetSlot, SlotCount and
 * the nested Serializer all walk the four children in the same order, so that order must stay the
 * same in each of them. Builder can change only the element type; the keyword and punctuators come
 * from the origin node or from SqlEmit.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using System.Collections.Generic;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    [Category("Data Type", true, false)]
    [GrammarElement("ARRAY", true, false)]
    public class SqlArrayType : SqlDataType, ISqlArrayType
    {
        /// <summary>
        /// Children in source order: indices 0 to 3 in GetSlot and the write and read order in
        /// Serializer follow this same sequence.
        /// </summary>
        public readonly SqlKeyword Array;
        public readonly SqlPunctuator Ltype;
        public readonly SqlDataType DataType;
        public readonly SqlPunctuator Rtype;
        /// <summary>
        /// new hides a NodeName declared on a base type, and GetName returns this string whatever
        /// NameFormat is asked for.
        /// </summary>
        public new const string NodeName = "ArrayType";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to identify this node type to the serialization layer.
        /// </summary>
        private const long uniqueKey = 639276723486526813L;

        public override SqlType Value => SqlType.Array;

        public override string GetName(NameFormat format)
        {
            return NodeName;
        }

        /// <summary>
        /// Delegates to the element type, so the result is the element's type name rather than this
        /// node's NodeName.
        /// </summary>
        public string GetDataTypeName()
        {
            return DataType.GetTypeName();
        }

        public override IEnumerable<string> Names
        {
            get
            {
                yield return string.Empty;
            }
        }

        public string GetDataTypeName(NameFormat format)
        {
            return DataType.GetName(format);
        }

        /// <summary>
        /// Validates all four children before chaining. MemberValidation throws if any is null, and
        /// when it returns true the ternary passes array through unchanged, so default(SqlKeyword)
        /// is never actually stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlArrayType(SqlKeyword array, SqlPunctuator ltype, SqlDataType dataType, SqlPunctuator rtype)
            : this(MemberValidation(array, ltype, dataType, rtype) ? array : default(SqlKeyword), ltype, dataType, rtype, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword array, SqlPunctuator ltype, SqlDataType dataType, SqlPunctuator rtype)
        {
            // Checks the children in the order Array, Ltype, DataType, Rtype and reports only the
            // first null one; if both ltype and rtype are null, the exception names Ltype.
            string name = array is null ? "Array" : ltype is null ? "Ltype" : dataType is null ? "DataType" : rtype is null ? "Rtype" : null;
            if (!(name is null))
            {
                throw new ArgumentNullException(name, "SqlArrayType must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without validation. The unused __filler argument only gives this
        /// overload a signature distinct from the validating internal constructor.
        /// Serializer.CreateObject uses this overload, so deserialized children do not pass through
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlArrayType(SqlKeyword array, SqlPunctuator ltype, SqlDataType dataType, SqlPunctuator rtype, int __filler)
            : base(0)
        {
            Array = array;
            Ltype = ltype;
            DataType = dataType;
            Rtype = rtype;
        }

        [ExcludeFromCodeCoverage]
        internal SqlArrayType(SqlKeyword array, SqlPunctuator ltype, SqlDataType dataType, SqlPunctuator rtype, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(array, ltype, dataType, rtype) ? array : default(SqlKeyword), ltype, dataType, rtype) { }

        /// <summary>
        /// Putting locationInfo first keeps this unvalidated overload apart from the validating
        /// one, which takes it last; false is passed as isError, while the error-node constructors
        /// below pass true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlArrayType(ref LocationInfo locationInfo, SqlKeyword array, SqlPunctuator ltype, SqlDataType dataType, SqlPunctuator rtype)
            : base(ref locationInfo, false)
        {
            Array = array;
            Ltype = ltype;
            DataType = dataType;
            Rtype = rtype;
        }

        [ExcludeFromCodeCoverage]
        protected SqlArrayType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        /// <summary>
        /// Error-node constructors used by NodeFactory assign no children, so Array, Ltype,
        /// DataType and Rtype stay null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlArrayType(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlArrayType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlArrayType(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ArrayType;

        /// <summary>
        /// Maps a child index to its node for generic tree walking. Valid indices are 0 to
        /// SlotCount - 1, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Array);
                case 1: return slot.Fill(Ltype);
                case 2: return slot.Fill(DataType);
                case 3: return slot.Fill(Rtype);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlArrayType, Builder> Factory
        {
            get
            {
                // Created on first access and reused afterwards.
                return (factory) ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null dataType keeps the current element type. The keyword and punctuators are reused
        /// from this node, and the new node built by SqlEmit is then registered through TrackCopy
        /// with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlArrayType Copy(SqlDataType dataType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateArrayType(Array, Ltype, dataType ?? DataType, Rtype);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over every child, punctuators included, and rebuilds the node from
            // the results.
            return SqlEmit.Instance.CreateArrayType(ctx.Apply(Array), ctx.Apply(Ltype), ctx.Apply(DataType), ctx.Apply(Rtype));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlArrayType, Builder>
        {
            protected override SqlArrayType CreateErrorNode(ref LocationInfo location)
            {
                return new SqlArrayType(ref location);
            }

            protected override SqlArrayType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlArrayType(text);
            }

            public override Builder CreateBuilder(SqlArrayType node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlArrayType>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject, because children are
            /// read back by position and cast to their expected types.
            /// </summary>
            protected override void WriteChildren(SqlArrayType node, SerializerContext ctx)
            {
                ctx.Write(node.Array);
                ctx.Write(node.Ltype);
                ctx.Write(node.DataType);
                ctx.Write(node.Rtype);
            }

            protected override SqlArrayType CreateObject(SerializerContext ctx)
            {
                var param0 = (SqlKeyword)ctx.Read();
                var param1 = (SqlPunctuator)ctx.Read();
                var param2 = (SqlDataType)ctx.Read();
                var param3 = (SqlPunctuator)ctx.Read();
                return new SqlArrayType(param0, param1, param2, param3, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlArrayType>
        {
            /// <summary>
            /// Only the element type is editable; the builder holds no member for the keyword or
            /// punctuators.
            /// </summary>
            Member<SqlDataType> dataType;

            public Builder(SqlArrayType origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    dataType.Value = origin.DataType;
                }
            }

            public override int TypeId => SqlConstants.ArrayType;
            /// <summary>
            /// The setter rejects null with ArgumentNullException, so an unset element type can
            /// only come from never assigning one.
            /// </summary>
            public SqlDataType DataType { get { return dataType.Value; } set { dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this); } }
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref dataType); }
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType { dataType.SetBuilder(builder, this); }
            public MemberProxy<SqlDataType> GetDataTypeSlot() { return CreateMemberProxy(this, _1 => ref _1.dataType); }

            protected override SqlArrayType BuildImpl()
            {
                // With an origin, the copy keeps the origin's keyword and punctuators and takes
                // the builder's element type. Without one, SqlEmit supplies the whole node
                // together with the collected Comments.
                if (Origin != null)
                    return Origin.Copy(dataType.GetValue(), CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.ArrayType(dataType.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
