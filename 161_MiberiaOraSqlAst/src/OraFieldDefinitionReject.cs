/*
 * Represents a fixed run of six keywords (Reject, Rows, With, All, Null, Fields) as an immutable
 * syntax node that can appear as one item of an OraFieldDefinitions sequence. The internal
 * constructors check every keyword for null before handing off to a storing overload, while the
 * filler and location overloads store values as given. GetSlot, the serializer and Replace all
 * walk the six keywords in the same order, so enumeration, writing and rebuilding stay aligned.
 * New nodes come from OraEmit through Copy, Replace or the nested Builder, and the static Factory
 * supplies error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraFieldDefinitionReject : OraFieldDefinitionsItem
    {
        public readonly OraKeyword Reject;
        public readonly SqlKeyword Rows;
        public readonly SqlKeyword With;
        public readonly SqlKeyword All;
        public readonly SqlKeyword Null;
        public readonly OraKeyword Fields;

        /// <summary>
        /// Validation runs inside the constructor initializer: MemberValidation either throws or
        /// returns true, so reject passes through unchanged and the filler overload does the
        /// storing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFieldDefinitionReject(OraKeyword reject, SqlKeyword rows, SqlKeyword with, SqlKeyword all, SqlKeyword @null, OraKeyword fields)
            : this(MemberValidation(reject, rows, with, all, @null, fields) ? reject : null, rows, with, all, @null, fields, 0)
        { }

        /// <summary>
        /// Keywords are tested in declaration order and only the first null is reported; for
        /// example, with rows and all both null, the exception names "Rows".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword reject, SqlKeyword rows, SqlKeyword with, SqlKeyword all, SqlKeyword @null, OraKeyword fields)
        {
            var nullMemberName = reject == null ? "Reject" : rows == null ? "Rows" : with == null ? "With" : all == null ? "All" : @null == null ? "Null" : fields == null ? "Fields" : null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "OraFieldDefinitionReject must not contain null members.");
            return true;
        }

        /// <summary>
        /// The trailing int only separates this signature from the validating one; the keywords are
        /// stored without null checks, and the serializer calls this overload with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionReject(OraKeyword reject, SqlKeyword rows, SqlKeyword with, SqlKeyword all, SqlKeyword @null, OraKeyword fields, int __filler)
            : base(0)
        {
            this.Reject = reject;
            this.Rows = rows;
            this.With = with;
            this.All = all;
            this.Null = @null;
            this.Fields = fields;
        }

        #region Constructors

        /// <summary>
        /// Same validation step as the first constructor, but the keywords go to the located
        /// overload so the node keeps its source position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraFieldDefinitionReject(OraKeyword reject, SqlKeyword rows, SqlKeyword with, SqlKeyword all, SqlKeyword @null, OraKeyword fields, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(reject, rows, with, all, @null, fields) ? reject : null, rows, with, all, @null, fields)
        { }

        /// <summary>
        /// Passing false as the error flag marks a normal, well-formed node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionReject(ref LocationInfo locationInfo, OraKeyword reject, SqlKeyword rows, SqlKeyword with, SqlKeyword all, SqlKeyword @null, OraKeyword fields)
            : base(ref locationInfo, false)
        {
            this.Reject = reject;
            this.Rows = rows;
            this.With = with;
            this.All = all;
            this.Null = @null;
            this.Fields = fields;
        }

        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionReject(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory uses it for text-based error recovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFieldDefinitionReject(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location: the error flag is forced to true and every keyword field stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraFieldDefinitionReject(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraFieldDefinitionReject(PlainAtom node)
            : base(node)
        { }

        #endregion

        public const string NodeName = "FieldDefinitionReject";

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.FieldDefinitionReject; } }

        /// <summary>
        /// Indexes 0 to 5 follow field order, matching SlotCount and the serializer's write order;
        /// any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Reject);
                case 1: return slot.Fill(this.Rows);
                case 2: return slot.Fill(this.With);
                case 3: return slot.Fill(this.All);
                case 4: return slot.Fill(this.Null);
                case 5: return slot.Fill(this.Fields);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        #region Factory

        /// <summary>
        /// Created on the first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraFieldDefinitionReject, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraFieldDefinitionReject, Builder>
        {
            protected override OraFieldDefinitionReject CreateErrorNode(ref LocationInfo location)
            {
                return new OraFieldDefinitionReject(ref location);
            }

            protected override OraFieldDefinitionReject CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraFieldDefinitionReject(text);
            }

            public override Builder CreateBuilder(OraFieldDefinitionReject node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer

        /// <summary>
        /// Exported as an ISerializerDelegate, and Key identifies this node type in serialized
        /// data.
        /// </summary>
        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraFieldDefinitionReject>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Reads in CreateObject are positional, so this write order must match them exactly;
            /// swapping two writes would put a keyword into the wrong field or fail a cast between
            /// OraKeyword and SqlKeyword.
            /// </summary>
            protected override void WriteChildren(OraFieldDefinitionReject node, SerializerContext ctx)
            {
                ctx.Write(node.Reject);
                ctx.Write(node.Rows);
                ctx.Write(node.With);
                ctx.Write(node.All);
                ctx.Write(node.Null);
                ctx.Write(node.Fields);
            }

            protected override OraFieldDefinitionReject CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so deserialized nodes skip the null checks.
                return new OraFieldDefinitionReject(
                    (OraKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (OraKeyword)ctx.Read(),
                    0);
            }
        }

        #endregion Serializer

        #region Copy constructor


        /// <summary>
        /// Emits a new node from the same six keywords through OraEmit, then records the copy
        /// relation with TrackCopy using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraFieldDefinitionReject Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateFieldDefinitionReject(this.Reject, this.Rows, this.With, this.All, this.Null, this.Fields);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs the replacer over each keyword in turn and emits a new node from the results,
        /// leaving this node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateFieldDefinitionReject(ctx.Apply(this.Reject), ctx.Apply(this.Rows), ctx.Apply(this.With), ctx.Apply(this.All), ctx.Apply(this.Null), ctx.Apply(this.Fields));
        }

        #endregion

        private const long uniqueKey = 639276723778531852L;

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraFieldDefinitionReject>
        {
            public Builder(OraFieldDefinitionReject origin = null)
                : base(origin)
            { }

            public override int TypeId { get { return OraConstants.FieldDefinitionReject; } }

            /// <summary>
            /// A builder with an origin copies it and passes its copy-tracker token. Otherwise an
            /// ArgumentNullException thrown while emitting is turned into the base's missing-member
            /// exception.
            /// </summary>
            protected override OraFieldDefinitionReject BuildImpl()
            {
                if (base.Origin != null) return base.Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.FieldDefinitionReject(this.Comments);

                }
                catch (ArgumentNullException ane) { throw base.GetMissingMemberException(ane); }
            }
        }
        #endregion
    }
}
