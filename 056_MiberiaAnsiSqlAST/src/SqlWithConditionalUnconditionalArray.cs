/*
 * Represents a wrapper behavior as an immutable syntax node: a required WITH keyword, followed by
 * an optional conditional/unconditional keyword and an optional ARRAY keyword. The internal
 * constructors reject a null With before chaining to storing constructors. GetSlot, Replace and
 * the serializer all visit the three children in the same order. Copy and the nested Builder
 * describe the optional parts as a nullable enum and a bool rather than as nodes, and never change
 * With.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public class SqlWithConditionalUnconditionalArray : SqlWrapperBehavior {
       
        /// <summary>
        /// Required. Both validating constructors throw ArgumentNullException when it is null.
        /// </summary>
        public readonly SqlKeyword With;
        
        /// <summary>
        /// Copy and the Builder handle this as a ConditionalUnconditionalKeyword value; the Builder
        /// reads it back from the node's Kind.
        /// </summary>
        public readonly Option<SqlConditionalUnconditionalKeyword> ConKeyword;
        
        /// <summary>
        /// Only presence matters to Copy and the Builder: true maps to Keyword.Array and false to
        /// an empty option.
        /// </summary>
        public readonly Option<SqlKeyword> Array;
        
        public const string NodeName = "WithConditionalUnconditionalArray";

        [ExcludeFromCodeCoverage]
        internal SqlWithConditionalUnconditionalArray(SqlKeyword @with, Option<SqlConditionalUnconditionalKeyword> conKeyword, Option<SqlKeyword> array) :
                this(MemberValidation(@with) ? @with : null, conKeyword, array, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @with)
        {
            string paramName = @with is null ? "With" : null;
            if (paramName != null) {
                throw new ArgumentNullException(paramName, $"{nameof(SqlWithConditionalUnconditionalArray)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the members without validation. The int parameter only separates this signature
        /// from the validating one, and the serializer's CreateObject is the caller that uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWithConditionalUnconditionalArray(SqlKeyword @with, Option<SqlConditionalUnconditionalKeyword> conKeyword, Option<SqlKeyword> array, int __filler) : base(0)
        {
            this.With = @with;
            this.ConKeyword = conKeyword;
            this.Array = array;
        }

        [ExcludeFromCodeCoverage]
        internal SqlWithConditionalUnconditionalArray(SqlKeyword @with, Option<SqlConditionalUnconditionalKeyword> conKeyword, Option<SqlKeyword> array, ref LocationInfo locationInfo) :
                this(ref locationInfo, MemberValidation(@with) ? @with : null, conKeyword, array)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlWithConditionalUnconditionalArray(ref LocationInfo locationInfo, SqlKeyword @with, Option<SqlConditionalUnconditionalKeyword> conKeyword, Option<SqlKeyword> array) : base(ref locationInfo, false)
        {
            this.With = @with;
            this.ConKeyword = conKeyword;
            this.Array = array;
        }

        /// <summary>
        /// The error and placeholder constructors leave all three members unset. NodeFactory uses
        /// the location and text variants.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWithConditionalUnconditionalArray(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlWithConditionalUnconditionalArray(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlWithConditionalUnconditionalArray(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlWithConditionalUnconditionalArray(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.WithConditionalUnconditionalArray; }}

        /// <summary>
        /// Index 0 is the With keyword, 1 the conditional keyword and 2 the array keyword. Any
        /// other index throws, which is consistent with SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
             switch (index) {
                case 0: return slot.Fill(With);
                case 1: return ConKeyword.Fill(ref slot);
                case 2: return Array.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; }}

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlWithConditionalUnconditionalArray, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// With is always taken from this node, and a null argument keeps the current value. A
        /// given conKeyword is wrapped as a keyword node; array true adds ARRAY and false removes
        /// it. For example, Copy(array: false) on WITH CONDITIONAL ARRAY yields WITH CONDITIONAL.
        /// No argument value clears ConKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWithConditionalUnconditionalArray Copy(ConditionalUnconditionalKeyword? conKeyword = null, bool? array = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateWithConditionalUnconditionalArray(
                this.With, 
                conKeyword.HasValue ? (Option<SqlConditionalUnconditionalKeyword>)(SqlConditionalUnconditionalKeyword)conKeyword.Value : this.ConKeyword, 
                array.HasValue ? array.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Array : (Option<SqlKeyword>)Option.Empty : this.Array);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with each child passed through ctx.Apply. Unlike Copy, this path can
        /// replace With.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateWithConditionalUnconditionalArray(
                ctx.Apply(this.With), 
                ctx.Apply(this.ConKeyword), 
                ctx.Apply(this.Array));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWithConditionalUnconditionalArray, Builder>
        {
            protected override SqlWithConditionalUnconditionalArray CreateErrorNode(ref LocationInfo location)
            {
                return new SqlWithConditionalUnconditionalArray(ref location);
            }

            protected override SqlWithConditionalUnconditionalArray CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlWithConditionalUnconditionalArray(text);
            }

            public override Builder CreateBuilder(SqlWithConditionalUnconditionalArray node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWithConditionalUnconditionalArray>
        {
            public override long Key { get { return uniqueKey; }}

            /// <summary>
            /// Writes With and then the two options; CreateObject must read them back in the same
            /// order.
            /// </summary>
            protected override void WriteChildren(SqlWithConditionalUnconditionalArray node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                node.ConKeyword.Serialize(ctx);
                node.Array.Serialize(ctx);
            }

            protected override SqlWithConditionalUnconditionalArray CreateObject(SerializerContext ctx)
            {
                return new SqlWithConditionalUnconditionalArray((SqlKeyword)ctx.Read(), Option<SqlConditionalUnconditionalKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723485961141;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWithConditionalUnconditionalArray>
        {
            /// <summary>
            /// Only the optional parts are copied into the builder, because With has no builder
            /// member. When a keyword is absent, its field stays null, which Copy reads as keeping
            /// the origin's absent value.
            /// </summary>
            public Builder(SqlWithConditionalUnconditionalArray origin = null) : base(origin)
            {
                if (origin is object)
                {
                    if (origin.ConKeyword.HasValue)
                    {
                        // Recovers the enum by casting the keyword node's Kind, which reverses the
                        // cast Copy performs.
                        this.conKeyword = (ConditionalUnconditionalKeyword)origin.ConKeyword.Value.Kind;
                    }
                    if (origin.Array.HasValue)
                    {
                        this.array = origin.Array.HasValue;
                    }
                }
            }

            public override int TypeId { get { return SqlConstants.WithConditionalUnconditionalArray; }}

            /// <summary>
            /// Null means unspecified; with an origin, that keeps the origin's keyword. The setter
            /// marks the builder modified.
            /// </summary>
            private ConditionalUnconditionalKeyword? conKeyword;
            public ConditionalUnconditionalKeyword? ConKeyword {
                get { return conKeyword; }
                set { conKeyword = value; this.SetModified(); }
            }

            private bool? array;
            public bool? Array { 
                get { return array; }
                set { array = value; this.SetModified(); }
            }

            /// <summary>
            /// With an origin, this delegates to Copy with the tracker token. Otherwise it asks
            /// SqlEmit for a new node from the two optional values and the comments, turning an
            /// ArgumentNullException into the builder's missing-member exception.
            /// </summary>
            protected override SqlWithConditionalUnconditionalArray BuildImpl()
            {
                if (this.Origin is object)
                {
                    return this.Origin.Copy(
                        this.conKeyword, 
                        this.array, 
                        this.CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.WithConditionalUnconditionalArray(
                        this.conKeyword, 
                        this.array, 
                        this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
