/*
 * Models a DROP TRIGGER statement in the T12Data SQL syntax tree, with three children: the DROP
 * keyword, the TRIGGER keyword and the trigger name. The internal constructors reject null
 * children through MemberValidation before chaining to protected constructors that store them,
 * while the error-node constructors leave all three null. GetSlot, Serializer.WriteChildren and
 * Serializer.CreateObject all use the order Drop, Trigger, Name. Builder exposes only the name,
 * and BuildImpl either copies an origin node with that name or asks TdEmit for a fresh node.
 */
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;

using System;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common;

namespace Miberia.T12Data.Sql.Ast
{
    [Category("DDL")]
    [GrammarElement("DROP TRIGGER")]
    public class TdDropTrigger : SqlDataDefinitionLanguage, IT12DataAst
    {
        public readonly SqlKeyword Drop;

        public readonly SqlKeyword Trigger;

        public readonly SqlName Name;

        public new const string NodeName = @"DropTrigger";

        /// <summary>
        /// Fixed category string reported for this node, independent of the trigger name.
        /// </summary>
        public string CodeUnitCategory => "TRIGGER";

        /// <summary>
        /// Declared with new, not override, so a call made through a base-typed reference runs the
        /// base method instead of this one.
        /// </summary>
        public new ElementKind GetElementKind() => ElementKind.DropTrigger;

        static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// Validation runs inside the constructor initializer and throws before any base
        /// constructor runs; the trailing 0 picks the unvalidated overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdDropTrigger(SqlKeyword drop, SqlKeyword trigger, SqlName name)
          : this(MemberValidation(drop, trigger, name) ? drop : null, trigger, name, 0)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword drop, SqlKeyword trigger, SqlName name)
        {
            // Names the first null in the order Drop, Trigger, Name: with trigger and name both
            // null, the exception reports "Trigger".
            var relatedName = drop is null ? "Drop": trigger is null ? "Trigger": name is null ? "Name": null;
            if (relatedName is not null)
            {
                throw new ArgumentNullException(
                     relatedName,
                     $"{nameof(TdDropTrigger)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The __filler parameter only tells this overload apart from the validated one.
        /// Serializer.CreateObject calls it directly, so deserialized nodes skip validation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdDropTrigger(SqlKeyword drop, SqlKeyword trigger, SqlName name, int __filler) : base(0)
        {
            _=InitToken;
            this.Drop=drop;
            this.Trigger=trigger;
            this.Name=name;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdDropTrigger(SqlKeyword drop, SqlKeyword trigger, SqlName name, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(drop, trigger, name) ? drop : null, trigger, name)
        {}

        /// <summary>
        /// Passes isError as false for a normal node; the error-node constructor below passes true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdDropTrigger(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword trigger, SqlName name)
          : base(ref locationInfo, false)
        {
            _=InitToken;
            this.Drop=drop;
            this.Trigger=trigger;
            this.Name=name;
        }

        /// <summary>
        /// Error-node constructor that assigns none of Drop, Trigger or Name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdDropTrigger(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            _=InitToken;
        }

        /// <summary>
        /// Error node built from raw plain atoms; NodeFactory.CreateErrorNode(text) uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdDropTrigger(Sequence<PlainAtom> text) : base(text)
        {
            _=InitToken;
        }

        /// <summary>
        /// NodeFactory.CreateErrorNode(ref location) uses it; it marks the node as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdDropTrigger(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            _=InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdDropTrigger(PlainAtom node) : base(node)
        {
            _=InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get => TdConstants.DropTrigger; }

        /// <summary>
        /// The slot order must match the serializer order and SlotCount; indices beyond 2 throw
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0 : return slot.Fill(Drop);
                case 1 : return slot.Fill(Trigger);
                case 2 : return slot.Fill(Name);
                default: throw new ArgumentException(@"Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 3; }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory = null;

        /// <summary>
        /// Serialization key for this node type, returned by Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723624363274;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public static Factory<TdDropTrigger, Builder> Factory { get => factory??(factory=new NodeFactory()); }

        /// <summary>
        /// Only the name can be replaced, and null keeps the current one. Drop and Trigger are
        /// reused from this node, and the clone is recorded through TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdDropTrigger Copy(SqlName name=null, ICopyTrackerTokenSource trackerTokenSource=null)
        {
            var clone = TdEmit.Instance.CreateDropTrigger(this.Drop, this.Trigger, name??this.Name);
            this.TrackCopy(clone,trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// Each of the three children is passed through the replacer context before TdEmit rebuilds
        /// the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateDropTrigger(ctx.Apply<SqlKeyword>(this.Drop), ctx.Apply<SqlKeyword>(this.Trigger), ctx.Apply<SqlName>(this.Name));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdDropTrigger, Builder>
        {

            protected override TdDropTrigger CreateErrorNode(ref LocationInfo location)
            {
                return new TdDropTrigger(ref location);
            }

            protected override TdDropTrigger CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDropTrigger(text);
            }

            public override Builder CreateBuilder(TdDropTrigger node)
            {
                return new Builder(node);
            }

        }

        /// <summary>
        /// Exported as an ISerializerDelegate; the read order in CreateObject must mirror
        /// WriteChildren.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDropTrigger>
        {
            public override long Key { get => uniqueKey; }

            protected override void WriteChildren(TdDropTrigger node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Trigger);
                ctx.Write(node.Name);
            }

            protected override TdDropTrigger CreateObject(SerializerContext ctx)
            {
                return new TdDropTrigger((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdDropTrigger>
        {
            /// <summary>
            /// Holds the name either as a value or through a nested builder attached with
            /// SetNameBuilder.
            /// </summary>
            Member<SqlName> name = default;

            public Builder(TdDropTrigger origin=null) : base(origin)
            {
                if (origin is not null) {
                    this.name.Value=origin.Name;
                }
            }

            public override int TypeId { get => TdConstants.DropTrigger; }

            /// <summary>
            /// Rejects null at once with an ArgumentNullException naming "value", so a cleared name
            /// cannot be stored through this property.
            /// </summary>
            public SqlName Name { get  => name.Value; set { name.SetValue(value??throw new ArgumentNullException("value", $"{nameof(Name)} value can't be null."), this);} }

            /// <summary>
            /// Obtains a nested builder for the name from the given factory, bound to the name
            /// member by reference.
            /// </summary>
            public TBuilder GetNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the name field by ref, so edits through it change this builder's
            /// member directly.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot() { return CreateMemberProxy(this, builder =>ref builder.name); }

            protected override TdDropTrigger BuildImpl()
            {
                if (this.Origin is not null) {
                    // With an origin, the name from name.GetValue() replaces the origin's name,
                    // and the keywords are kept.
                    return this.Origin.Copy(this.name.GetValue(), this.CopyTrackerToken);
                }
                try {
                    // Without an origin, TdEmit creates the keywords and attaches comments; an
                    // ArgumentNullException, for example from an unset name, is rethrown as the
                    // builder's missing-member exception.
                    return TdEmit.Instance.DropTrigger(this.name.GetValue(), this.Comments);
                }
                catch(ArgumentNullException e) {
                    throw this.GetMissingMemberException(e);
                }
            }

        }
    }

}
