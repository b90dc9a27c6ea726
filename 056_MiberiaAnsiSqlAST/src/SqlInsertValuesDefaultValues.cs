/*
 * An immutable syntax node for the DEFAULT VALUES form of an INSERT source, holding only the two
 * keyword children. The internal constructors check that both keywords are non-null before
 * chaining to protected constructors that store them. The error-node constructors set no members.
 * GetSlot and the Serializer both handle Default first, then Values. The Builder has no settable
 * members, so it either copies its origin or asks SqlEmit for a node with only comments attached.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlInsertValuesDefaultValues : SqlInsertIntoValues
    {
        public readonly SqlKeyword Default;
        public readonly SqlKeyword Values;
        public const string NodeName = "InsertValuesDefaultValues";
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, so it tags serialized data of this node type.
        /// </summary>
        const long uniqueKey = 639276723485949423L;
        [ExcludeFromCodeCoverage]
        internal SqlInsertValuesDefaultValues(SqlKeyword @default, SqlKeyword values) : this(MemberValidation(@default, values) ? @default : null, values, 0) { }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @default, SqlKeyword values)
        {
            // Default is checked before Values, so with both null the exception names "Default".
            var error = false ? null
                : @default == null ? "Default"
                : values == null ? "Values"
                : null;
            if(error != null)
            {
                throw new ArgumentNullException(error, "SqlInsertValuesDefaultValues must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores both keywords without checks; Serializer.CreateObject relies on this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertValuesDefaultValues(SqlKeyword @default, SqlKeyword values, int __filler) : base(0)
        {
            this.Default = @default;
            this.Values = values;
        }
        /// <summary>
        /// Validates both keywords, then records the location as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsertValuesDefaultValues(SqlKeyword @default, SqlKeyword values, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@default, values) ? @default : null, values) { }
        [ExcludeFromCodeCoverage]
        protected SqlInsertValuesDefaultValues(ref LocationInfo locationInfo, SqlKeyword @default, SqlKeyword values) : base(ref locationInfo, false)
        {
            this.Default = @default;
            this.Values = values;
        }
        /// <summary>
        /// Lets subclasses choose the error flag; both keywords stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertValuesDefaultValues(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }
        /// <summary>
        /// Error node from raw text, with both keywords left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlInsertValuesDefaultValues(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Error node at a location, with isError forced to true; NodeFactory.CreateErrorNode uses
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlInsertValuesDefaultValues(ref LocationInfo locationInfo) : base(ref locationInfo,true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlInsertValuesDefaultValues(PlainAtom node) : base(node)
        { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.InsertValuesDefaultValues; } }
        /// <summary>
        /// Index 0 is Default and 1 is Values; any other index throws ArgumentException, which
        /// matches SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0) { return slot.Fill(this.Default); }
            if(index == 1) { return slot.Fill(this.Values); }
            throw new System.ArgumentException("Index out of bounds");
        }
        /// <summary> Gets the number of descendant nodes. </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2;  } }
        [ExcludeFromCodeCoverage]
        public static Factory<SqlInsertValuesDefaultValues, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Takes no member overrides, so the copy always reuses this node's two keywords; only copy
        /// tracking differs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlInsertValuesDefaultValues Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateInsertValuesDefaultValues(this.Default, this.Values);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Applies the replacer to Default and then Values and builds a fresh node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateInsertValuesDefaultValues(ctx.Apply(Default), ctx.Apply(Values));
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlInsertValuesDefaultValues, Builder>
        {
            protected override SqlInsertValuesDefaultValues CreateErrorNode(ref LocationInfo location)
            {
                return new SqlInsertValuesDefaultValues(ref location);
            }
            protected override SqlInsertValuesDefaultValues CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlInsertValuesDefaultValues(text);
            }
            public override Builder CreateBuilder(SqlInsertValuesDefaultValues node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it is discovered rather than
        /// registered by hand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlInsertValuesDefaultValues>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlInsertValuesDefaultValues node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Default);
                ctx.Write(node.Values);
            }
            protected override SqlInsertValuesDefaultValues CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes the first Read return Default, matching
                // the write order.
                return new SqlInsertValuesDefaultValues((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Has no member fields, so nothing set on it can change the keywords of the built node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlInsertValuesDefaultValues>
        {
            public Builder(SqlInsertValuesDefaultValues origin = null) : base(origin)
            { }
            public override int TypeId { get { return SqlConstants.InsertValuesDefaultValues; } }
            /// <summary>
            /// With an origin the result is a tracked copy of it. Otherwise SqlEmit gets only
            /// Comments, and any ArgumentNullException becomes the builder's missing-member
            /// exception.
            /// </summary>
            protected override SqlInsertValuesDefaultValues BuildImpl()
            {
                if(this.Origin != null)
                {
                    return this.Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.InsertValuesDefaultValues(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
