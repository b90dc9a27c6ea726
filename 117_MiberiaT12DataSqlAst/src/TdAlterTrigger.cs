/*
 * Represents an ALTER TRIGGER statement as an immutable syntax node with four children: the ALTER
 * and TRIGGER keywords, the trigger name, and an execution-status keyword. The internal
 * constructors validate all four members and then chain to protected constructors that assign the
 * fields, while the error and text constructors leave the members unset. GetSlot and the
 * Serializer both walk the children in the same order: Alter, Trigger, Name, AlterTriggerKeyword.
 * Builder edits only the name and the execution-status kind, and BuildImpl either copies its
 * origin node or emits a new one through TdEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.T12Data.Sql.Ast
{
    [Category("DDL", true, false)]
    [GrammarElement("ALTER TRIGGER", true, false)]
    public class TdAlterTrigger : SqlAlterStatement, IT12DataAst
    {
        public string CodeUnitCategory => "TRIGGER";

        public const string NodeName = "AlterTrigger";
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Trigger;
        public readonly SqlName Name;
        public readonly TdTriggerExecutionStatusKeyword AlterTriggerKeyword;
        private static readonly Nil InitToken;
        private static TdAlterTrigger.NodeFactory factory;
        private const long uniqueKey = 639276723624360635;

        public override ElementKind GetElementKind() => ElementKind.AlterTrigger;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer so the check happens before the
        /// chained constructor. It either throws or returns true, so the ternary always passes
        /// `alter` through unchanged.
        /// </summary>
        internal TdAlterTrigger(
          SqlKeyword alter,
          SqlKeyword trigger,
          SqlName name,
          TdTriggerExecutionStatusKeyword alterTriggerKeyword)
          : this(TdAlterTrigger.MemberValidation(alter, trigger, name, alterTriggerKeyword) ? alter : null, trigger, name, alterTriggerKeyword, 0)
        {
        }

        private static bool MemberValidation(
          SqlKeyword alter,
          SqlKeyword trigger,
          SqlName name,
          TdTriggerExecutionStatusKeyword alterTriggerKeyword)
        {
            // Reports only the first null member in declaration order. For example, with alter set
            // and both trigger and name null, the exception names "Trigger".
            string str = alter == null ? "Alter" : (trigger == null ? "Trigger" : (name == null ? "Name" : (alterTriggerKeyword == null ? "AlterTriggerKeyword" : null)));
            if (str != null)
                throw new ArgumentNullException(str, "TdAlterTrigger must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused `__filler` argument gives this constructor a signature distinct from the
        /// validating internal one. It skips validation, and the serializer's CreateObject builds
        /// nodes through it.
        /// </summary>
        protected TdAlterTrigger(
          SqlKeyword alter,
          SqlKeyword trigger,
          SqlName name,
          TdTriggerExecutionStatusKeyword alterTriggerKeyword,
          int __filler)
          : base(0)
        {
         Nil initToken = TdAlterTrigger.InitToken;
         this.Alter = alter;
         this.Trigger = trigger;
         this.Name = name;
         this.AlterTriggerKeyword = alterTriggerKeyword;
        }

        internal TdAlterTrigger(
          SqlKeyword alter,
          SqlKeyword trigger,
          SqlName name,
          TdTriggerExecutionStatusKeyword alterTriggerKeyword,
          ref LocationInfo locationInfo)
          : this(ref locationInfo, TdAlterTrigger.MemberValidation(alter, trigger, name, alterTriggerKeyword) ? alter : null, trigger, name, alterTriggerKeyword)
        {
        }

        protected TdAlterTrigger(
          ref LocationInfo locationInfo,
          SqlKeyword alter,
          SqlKeyword trigger,
          SqlName name,
          TdTriggerExecutionStatusKeyword alterTriggerKeyword)
          : base(ref locationInfo, false)
        {
            Nil initToken = TdAlterTrigger.InitToken;
            this.Alter = alter;
            this.Trigger = trigger;
            this.Name = name;
            this.AlterTriggerKeyword = alterTriggerKeyword;
        }

        /// <summary>
        /// The caller decides through `isError` whether this location-only node is flagged as an
        /// error; the four members stay null.
        /// </summary>
        protected TdAlterTrigger(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            Nil initToken = TdAlterTrigger.InitToken;
        }

        /// <summary>
        /// Builds an error node from raw atom text with no structured members; NodeFactory uses it
        /// for that error case.
        /// </summary>
        protected internal TdAlterTrigger(Sequence<PlainAtom> text)
          : base(text)
        {
            Nil initToken = TdAlterTrigger.InitToken;
        }

        /// <summary>
        /// Location-only error node; the base is told `isError` is true and all members remain
        /// null.
        /// </summary>
        protected internal TdAlterTrigger(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            Nil initToken = TdAlterTrigger.InitToken;
        }

        protected TdAlterTrigger(PlainAtom node)
          : base(node)
        {
            Nil initToken = TdAlterTrigger.InitToken;
        }

        protected override int AstType => TdConstants.AlterTrigger;

        /// <summary>
        /// The slot order here must match SlotCount and the Serializer's write order. The casts
        /// pick the Fill overload: the keywords go in as Atom and Name as ICompound.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)this.Alter);
                case 1:
                    return slot.Fill((Atom)this.Trigger);
                case 2:
                    return slot.Fill((ICompound)this.Name);
                case 3:
                    return slot.Fill((Atom)this.AlterTriggerKeyword);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 4;

        /// <summary>
        /// The factory is created on first access and reused afterwards.
        /// </summary>
        public static Factory<TdAlterTrigger, TdAlterTrigger.Builder> Factory =>
          (TdAlterTrigger.factory ?? (TdAlterTrigger.factory = new TdAlterTrigger.NodeFactory()));

        /// <summary>
        /// Null arguments keep the current name or keyword, and Alter and Trigger are always
        /// carried over. An enum value for the keyword becomes a fresh keyword node with empty
        /// Comments. For example, Copy(alterTriggerKeyword: k) keeps Name and builds a new keyword
        /// from k.
        /// </summary>
        public TdAlterTrigger Copy(
          SqlName name = null,
          TriggerExecutionStatusKeyword? alterTriggerKeyword = null,
          ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdAlterTrigger tdAlterTrigger = TdEmit.Instance.CreateAlterTrigger(this.Alter, this.Trigger, name ?? this.Name, !alterTriggerKeyword.HasValue ? this.AlterTriggerKeyword : TdEmit.Instance.TriggerExecutionStatusKeyword(alterTriggerKeyword.Value, new Comments()));
            TrackCopy(tdAlterTrigger, trackerTokenSource);
            return tdAlterTrigger;
        }

        /// <summary>
        /// Each child goes through the replacer context, and the results are passed to
        /// CreateAlterTrigger to rebuild the node.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) =>
          TdEmit.Instance.CreateAlterTrigger(ctx.Apply<SqlKeyword>(this.Alter), ctx.Apply<SqlKeyword>(this.Trigger), ctx.Apply<SqlName>(this.Name), ctx.Apply<TdTriggerExecutionStatusKeyword>(this.AlterTriggerKeyword));

        public override LanguageServices Services => TdLanguageServices.Instance;

        /// <summary>
        /// Copies the language-wide InitToken once, when the type initializes; each instance
        /// constructor then reads this field.
        /// </summary>
        static TdAlterTrigger() => TdAlterTrigger.InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// Supplies error nodes through the error constructors and builders seeded from an existing
        /// node.
        /// </summary>
        private class NodeFactory : Factory<TdAlterTrigger, TdAlterTrigger.Builder>
        {
            protected override TdAlterTrigger CreateErrorNode(ref LocationInfo location) => new TdAlterTrigger(ref location);

            protected override TdAlterTrigger CreateErrorNode(Sequence<PlainAtom> text) => new TdAlterTrigger(text);

            public override TdAlterTrigger.Builder CreateBuilder(TdAlterTrigger node) => new TdAlterTrigger.Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so the serialization system can discover it; Key ties
        /// serialized data to this node type.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdAlterTrigger>
        {
            public override long Key => TdAlterTrigger.uniqueKey;

            protected override void WriteChildren(TdAlterTrigger node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Alter);
                ctx.Write<SqlKeyword>(node.Trigger);
                ctx.Write<SqlName>(node.Name);
                ctx.Write<TdTriggerExecutionStatusKeyword>(node.AlterTriggerKeyword);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the four Read calls consume the children in
            /// the order WriteChildren wrote them. Going through the filler constructor means no
            /// null check on read.
            /// </summary>
            protected override TdAlterTrigger CreateObject(SerializerContext ctx) =>
              new TdAlterTrigger((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (TdTriggerExecutionStatusKeyword)ctx.Read(), 0);
        }

        /// <summary>
        /// Only Name and the execution-status kind can be edited; the ALTER and TRIGGER keywords
        /// come from the origin node or from TdEmit.
        /// </summary>
        public class Builder : CompoundBuilder<TdAlterTrigger>
        {
            private BaseBuilder.Member<SqlName> name;
            private TriggerExecutionStatusKeyword alterTriggerKeyword;

            public Builder(TdAlterTrigger origin = null)
              : base(origin)
            {
                if (origin == null)
                    return;
                this.name.Value = origin.Name;
                // Converts the keyword node's Kind to the enum through an int cast, so both must
                // share numeric values.
                this.alterTriggerKeyword = (TriggerExecutionStatusKeyword)(int)origin.AlterTriggerKeyword.Kind;
            }

            public override int TypeId => TdConstants.AlterTrigger;

            public SqlName Name
            {
                get => this.name.Value;
                // Null is rejected here, so a name can be cleared only by never setting it.
                set => this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => this.name.SetBuilder((IAstBuilder<SqlName>)builder, this);

            /// <summary>
            /// The proxy reaches the builder's name member through a ref-returning lambda, so edits
            /// made through it land in this builder.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot() => BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);

            public TriggerExecutionStatusKeyword AlterTriggerKeyword
            {
                get => this.alterTriggerKeyword;
                set
                {
                  this.alterTriggerKeyword = value;
                  // Setting the enum directly bypasses any member tracking, so the builder is
                  // marked modified explicitly.
                  this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the enum is wrapped as a non-null nullable, so Copy always emits a
            /// new keyword node even when the kind is unchanged. Without an origin, a missing
            /// member such as an unset name surfaces as ArgumentNullException from TdEmit, and
            /// GetMissingMemberException turns it into the builder's missing-member error.
            /// </summary>
            protected override TdAlterTrigger BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.name.GetValue(), new TriggerExecutionStatusKeyword?(this.alterTriggerKeyword), this.CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.AlterTrigger(this.name.GetValue(), this.alterTriggerKeyword, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
