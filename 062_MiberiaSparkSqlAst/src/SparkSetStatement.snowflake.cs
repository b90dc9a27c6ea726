/*
 * Builds and holds the syntax node for a Spark SET statement: the SET keyword followed by a
 * comma-separated sequence of SparkSetItem entries. It follows the same pattern as the other
 * nodes: validating internal constructors, assigning protected ones, error-node constructors,
 * positional slots, Replace, Copy, a fixed-order Serializer and a Builder. It differs in being a
 * top-level statement that returns SparkLanguageServices.Instance as its Services. Every
 * constructor also references InitToken.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;

namespace Miberia.Spark.Sql.Ast
{
    [Miberia.Assessment.AssessmentMode.Attributes.Category("Statement", true, false)]
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("SET", true, false)]
    public class SparkSetStatement : SqlStat, ISqlTopLevelStatement, IScriptTopLevelElement, ISparkAst, Miberia.Hv.Sql.Ast.IHvAst
    {
        public readonly SqlKeyword Set;
        public readonly Sequence<SparkSetItem, SqlComma> Value;

        private const long uniqueKey = 639276723765320958L;

        /// <summary>
        /// Every constructor refers to this static field. That guarantees its initializer, and so
        /// the read of SparkLanguageServices.InitToken, has run before any instance exists.
        /// </summary>
        private static readonly Nil InitToken = SparkLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        internal SparkSetStatement(SqlKeyword @set, Sequence<SparkSetItem, SqlComma> value)
            : this(MemberValidation(@set, value) ? @set : null, value, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @set, Sequence<SparkSetItem, SqlComma> value)
        {
            // Set is checked before Value, so when both are null the exception names "Set".
            var memberName = @set == null ? "Set" : value == null ? "Value" : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "SparkSetStatement must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns with no null checks. The serializer's CreateObject reaches this overload
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetStatement(SqlKeyword @set, Sequence<SparkSetItem, SqlComma> value, int __filler)
            : base(0)
        {
            // GC.KeepAlive gives the InitToken reference a real use, so the static initialization
            // step is tied to building the node.
            GC.KeepAlive(InitToken);

            this.Set = @set;
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal SparkSetStatement(SqlKeyword @set, Sequence<SparkSetItem, SqlComma> value, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@set, value) ? @set : null, value)
        {
        }

        /// <summary>
        /// Passing false to the base marks a normal, non-error node that carries the given
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetStatement(ref LocationInfo locationInfo, SqlKeyword @set, Sequence<SparkSetItem, SqlComma> value)
            : base(ref locationInfo, false)
        {
            GC.KeepAlive(InitToken);

            this.Set = @set;
            this.Value = value;
        }

        /// <summary>
        /// Error-capable constructor that leaves Set and Value null. The caller decides through
        /// isError whether the node counts as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkSetStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            GC.KeepAlive(InitToken);
        }

        /// <summary>
        /// Error node from unparsed text. Set and Value stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkSetStatement(Sequence<PlainAtom> text) : base(text)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkSetStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected SparkSetStatement(PlainAtom node) : base(node)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SparkConstants.SetStatement;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Set);
                case 1:
                    return this.Value.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must stay equal to the number of cases GetSlot handles.
            get { return 2; }
        }

        public const string NodeName = "SetStatement";

        [ExcludeFromCodeCoverage]
        public static Factory<SparkSetStatement, Builder> Factory
        {
            get
            {
                // Created on first access and cached in the static field for later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public SparkSetStatement Copy(Sequence<SparkSetItem, SqlComma> value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The SET keyword is always taken from this node. A null value argument keeps the
            // current list.
            var ret = SparkEmit.Instance.CreateSetStatement(Set, value ?? this.Value);
            // Links the new node to this one as its copy, using the optional token source.
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkSetStatement, Builder>
        {
            protected override SparkSetStatement CreateErrorNode(ref LocationInfo location)
            {
                // Error nodes come from the location-only or text-only constructors, so their
                // children are null.
                return new SparkSetStatement(ref location);
            }

            protected override SparkSetStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkSetStatement(text);
            }

            public override Builder CreateBuilder(SparkSetStatement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs both children through the replacer context and builds a new node rather than
            // changing this one.
            return SparkEmit.Instance.CreateSetStatement(ctx.Apply<SqlKeyword>(Set), ctx.Apply<SparkSetItem, SqlComma>(Value));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                // Ties this statement to the Spark language services, the same type that supplies
                // InitToken.
                return SparkLanguageServices.Instance;
            }
        }

        [ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkSetStatement>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SparkSetStatement node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The keyword is written first and then the sequence. CreateObject must read them
                // back in this same order.
                ctx.Write<SqlKeyword>(node.Set);
                SequenceExt.Serialize<SparkSetItem, SqlComma>(node.Value, ctx);
            }

            protected override SparkSetStatement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the keyword is read before the
                // sequence. The __filler constructor skips null checks.
                return new SparkSetStatement((SqlKeyword)ctx.Read(), Sequence<SparkSetItem, SqlComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkSetStatement>
        {
            /// <summary>
            /// Only the item list is editable. The SET keyword is not held by the builder.
            /// </summary>
            private Sequence<SparkSetItem, SqlComma> value;
            private SequenceBuilder<SparkSetItem, SqlComma> valueBuilder;

            public Builder(SparkSetStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.value = origin.Value;
                }
            }

            public override int TypeId
            {
                get { return SparkConstants.SetStatement; }
            }

            public SequenceBuilder<SparkSetItem, SqlComma> ValueBuilder
            {
                get
                {
                    // Created on first read and seeded from the current list. Once it exists,
                    // BuildImpl uses its output in place of value.
                    return valueBuilder ?? (valueBuilder = CreateSequenceBuilder(this.value));
                }
            }

            public Sequence<SparkSetItem, SqlComma> Value
            {
                get
                {
                    return value;
                }
                set
                {
                    // Replacing the list drops any sequence builder, so its pending edits no
                    // longer reach BuildImpl.
                    this.value = value;
                    SetModified();
                    valueBuilder = null;
                }
            }

            protected override SparkSetStatement BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, Copy keeps the origin's SET keyword and its copy tracking.
                    return this.Origin.Copy(this.valueBuilder?.Build() ?? this.value, this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the items and comments are passed, so
                    // SparkEmit.SetStatement supplies the SET keyword itself.
                    return SparkEmit.Instance.SetStatement(this.valueBuilder?.Build() ?? this.value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null list reaches here as ArgumentNullException and is turned into the
                    // base builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
