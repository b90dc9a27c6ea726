/*
 * Models a DB2 cursor parameter list's enclosing node, here the condition declaration: readonly
 * fields hold the DECLARE keyword, the condition name, the CONDITION keyword, an optional FOR
 * keyword and an optional state body. The validating constructors check the three required members
 * and then hand off to protected constructors that only assign fields, while the error
 * constructors build placeholder nodes from a location or raw text. GetSlot, Replace and the
 * nested Serializer all visit the members in the same order. Changes never touch an existing node:
 * Copy and the nested Builder both produce a new node through Db2Emit.
 */
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2ConditionDeclaration : SqlStat, IDb2Ast , ILocatable
    {
    public readonly SqlKeyword Declare;
    public readonly SqlName ConditionName;
    public readonly SqlKeyword Condition;
    public readonly Option<SqlKeyword> For;
    public readonly Option<SqlErrorStateCondition> StateBody;
        
        public const string NodeName = "ConditionDeclaration";

        /// <summary>
        /// Filled by the static constructor from Db2LanguageServices, so every constructor that
        /// reads it depends on that static setup having run.
        /// </summary>
        private static readonly Nil InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// Returned as Key by the nested Serializer to tag this node type.
        /// </summary>
        private const long uniqueKey = 639276723740849607L;
        
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null required member
        /// throws before any field is assigned; the trailing 0 only selects the non-validating
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ConditionDeclaration(SqlKeyword declare, SqlName conditionName, SqlKeyword condition, Option<SqlKeyword> @for, Option<SqlErrorStateCondition> stateBody) : this(MemberValidation(declare, conditionName, condition) ? declare : null, conditionName, condition, @for, stateBody, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword declare, SqlName conditionName, SqlKeyword condition)
        {
            // Checks run in member order and report only the first null, e.g. a non-null declare
            // with a null conditionName gives "ConditionName" even when condition is null as well.
            string paramName = declare == null ? "Declare" : (conditionName == null ? "ConditionName" : (condition == null ? "Condition" : null));
            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "Db2ConditionDeclaration must not contain null members.");
            // Returning true lets the call sit in a conditional expression inside a constructor
            // initializer, where statements are not allowed.
            return true;
        }

        /// <summary>
        /// Assigns without any null check; both the deserializer and the validating overload above
        /// end up here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ConditionDeclaration(SqlKeyword declare, SqlName conditionName, SqlKeyword condition, Option<SqlKeyword> @for, Option<SqlErrorStateCondition> stateBody, int __filler) : base(0)
        {
            _ = InitToken; //Force initialization
            Declare = declare;
            ConditionName = conditionName;
            Condition = condition;
            For = @for;
            StateBody = stateBody;
        }
        
        /// <summary>
        /// Same validation as the plain constructor, but the node also records the given source
        /// location and is marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ConditionDeclaration(SqlKeyword declare, SqlName conditionName, SqlKeyword condition, Option<SqlKeyword> @for, Option<SqlErrorStateCondition> stateBody, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(declare, conditionName, condition) ? declare : null, conditionName, condition, @for, stateBody)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2ConditionDeclaration(ref LocationInfo locationInfo, SqlKeyword declare, SqlName conditionName, SqlKeyword condition, Option<SqlKeyword> @for, Option<SqlErrorStateCondition> stateBody) : base(ref locationInfo, false)
        {
            _ = InitToken; //Force initialization
            Declare = declare;
            ConditionName = conditionName;
            Condition = condition;
            For = @for;
            StateBody = stateBody;
        }

        /// <summary>
        /// Leaves every member at its default and lets the caller decide through isError whether
        /// the node is an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ConditionDeclaration(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken; //Force initialization
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2ConditionDeclaration(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken; //Force initialization
        }

        /// <summary>
        /// Used by NodeFactory for error nodes built from a location; the base always receives
        /// isError = true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ConditionDeclaration(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken; //Force initialization
        }

        [ExcludeFromCodeCoverage]
        protected Db2ConditionDeclaration(PlainAtom node) : base(node)
        {
            _ = InitToken; //Force initialization
        }

        /// <summary>
        /// Reading Db2LanguageServices.InitToken makes the runtime run that type's static
        /// initialization before this type is used.
        /// </summary>
        static Db2ConditionDeclaration()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.ConditionDeclaration; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices follow field order 0 to 4; the two optional members fill the slot through
            // their Option wrapper, and any other index reaches the exception below.
            switch(index)
            {
                case 0:
                    return slot.Fill(Declare);
                case 1:
                    return slot.Fill(ConditionName);
                case 2:
                    return slot.Fill(Condition);
                case 3:
                    return For.Fill(ref slot);
                case 4:
                    return StateBody.Fill(ref slot);
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot.
            get { return 5; }
        }

        [ExcludeFromCodeCoverage]
        public new static Factory<Db2ConditionDeclaration, Db2ConditionDeclaration.Builder> Factory
        {
            // Created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public Db2ConditionDeclaration Copy(SqlName conditionName = null, bool? @for = null, Option<SqlErrorStateCondition>? stateBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current value; @for is tri-state: true inserts the FOR
            // keyword, false drops it, null keeps For unchanged. Declare and Condition are always
            // reused from this node.
            var result = Db2Emit.Instance.CreateConditionDeclaration(Declare, conditionName ?? ConditionName, Condition, @for.HasValue ? (@for.Value ? (Option<SqlKeyword>) (SqlKeyword) Miberia.AnsiSql.AST.Keyword.For : Option.Empty) : For, stateBody ?? StateBody);
            // Records the new node as a copy of this one, using the optional token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, required or optional, is passed through the replacer context in slot
            // order before a new node is emitted.
            return Db2Emit.Instance.CreateConditionDeclaration(ctx.Apply(Declare), ctx.Apply(ConditionName), ctx.Apply(Condition), ctx.Apply(For), ctx.Apply(StateBody));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return Db2LanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2ConditionDeclaration, Db2ConditionDeclaration.Builder>
        {
            protected override Db2ConditionDeclaration CreateErrorNode(ref LocationInfo location)
            {
                return new Db2ConditionDeclaration(ref location);
            }
            
            protected override Db2ConditionDeclaration CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2ConditionDeclaration(text);
            }

            public override Builder CreateBuilder(Db2ConditionDeclaration node)
            {
                return new Db2ConditionDeclaration.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export (typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2ConditionDeclaration>
        {
            public override long Key
            {
                get { return uniqueKey; } //ConditionDeclaration
            }

            protected override void WriteChildren(Db2ConditionDeclaration node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject.
                ctx.Write(node.Declare);
                ctx.Write(node.ConditionName);
                ctx.Write(node.Condition);
                node.For.Serialize(ctx);
                node.StateBody.Serialize(ctx);
            }

            protected override Db2ConditionDeclaration CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so members read back from the stream are not
                // null-checked.
                return new Db2ConditionDeclaration((SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), (SqlKeyword) ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlErrorStateCondition>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2ConditionDeclaration>
        {
            /// <summary>
            /// Only the condition name, the FOR flag and the state body are editable; Declare and
            /// Condition are not held by the builder.
            /// </summary>
            private Member<SqlName> conditionName;

            private bool? @for;

            private Member<SqlErrorStateCondition> stateBody;

            public Builder (Db2ConditionDeclaration origin = null) : base(origin)
            {
                if (origin != null)
                {
                    conditionName.Value = origin.ConditionName;
                    if (origin.For.HasValue)
                    {
                        // For is kept only as a flag: true when the origin has the keyword,
                        // otherwise left null so that building from the origin keeps its For as it
                        // was.
                        @for = origin.For.HasValue;
                    }
                    if (origin.StateBody.HasValue)
                    {
                        stateBody.Value = origin.StateBody.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return Db2Constants.ConditionDeclaration;
                }
            }

            public SqlName ConditionName
            {
                get { return conditionName.Value; }
                set
                {
                    // Null is rejected at once instead of at build time.
                    conditionName.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ConditionName value can't be null."), this);
                }
            }

            public TBuilder GetConditionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
	          	where TNode : SqlName
	          	where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder) this).GetBuilder(factory, ref conditionName);
            }

	        public void SetConditionNameBuilder<TNode>(IAstBuilder<TNode> builder)
	          	where TNode : SqlName
            {
                conditionName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetConditionNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.conditionName); 
            }

            public bool? For
            {
                get { return @for; }
                set
                {
                    @for = value;
                    // @for is a plain field, not a Member, so the builder has to be marked
                    // modified by hand.
                    SetModified();
                }
            }

            public SqlErrorStateCondition StateBody
            {
                get { return stateBody.Value; }
                set
                {
                    stateBody.SetValue(value, this);
                }
            }

            public TBuilder GetStateBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
	          	where TNode : SqlErrorStateCondition
	          	where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder) this).GetBuilder(factory, ref stateBody);
            }

	        public void SetStateBodyBuilder<TNode>(IAstBuilder<TNode> builder)
	          	where TNode : SqlErrorStateCondition
            {
                stateBody.SetBuilder(builder, this);
            }

            public MemberProxy<SqlErrorStateCondition> GetStateBodySlot()
            {
                return CreateMemberProxy<Builder, SqlErrorStateCondition>(this, builder => ref builder.stateBody); 
            }

            protected override Db2ConditionDeclaration BuildImpl()
            {
                // With an origin the result is a copy of it; a nested state-body builder, when one
                // was set, takes precedence over the stored value.
                if ((object) this.Origin != null)
                    return this.Origin.Copy(conditionName.GetValue(), this.@for, Option.New(stateBody.Builder?.Build() ?? stateBody.Value), CopyTrackerToken);
                try
                {
                    // Without an origin the node is emitted from the builder values plus its
                    // comments; an ArgumentNullException from a missing member is rethrown through
                    // GetMissingMemberException.
                    return Db2Emit.Instance.ConditionDeclaration(conditionName.GetValue(), @for, stateBody.Builder?.Build() ?? stateBody.Value, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
