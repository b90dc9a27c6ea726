/*
 * Defines the syntax-tree node for a TPT execute statement with four children in fixed order: an
 * execute keyword, a table name, an actions keyword and a semicolon. The validating internal
 * constructors and the Serializer end in protected constructors that store the four readonly
 * fields. Copy, Replace and the Builder create nodes through TdsEmit instead. GetSlot, the
 * constructor parameters and the serializer's write and read steps all list the children in the
 * same order, so changing one of them means changing the others to match.
 */
using System;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using ReplacerContext = Zenletia.Common.Tools.ReplacerContext;
using ICopyTrackerTokenSource = Zenletia.Common.Tools.ICopyTrackerTokenSource;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTptExecuteStatement : TdsCompound, ITptAst
        , IAst
        , Zenletia.Common.Visitor.IVisitable<IAst>
        , ILocatable
    {
        public readonly TdsExecExecuteKeyword Execute;

        public readonly TdsTableName Name;

        public readonly TdsActionsKeyword Action;

        public readonly TdsPunctuator Semicolon;

        public const string NodeName = "TptExecuteStatement";

        /// <summary>
        /// Validates that all four members are non-null and then delegates to the unchecked filler
        /// overload. MemberValidation either returns true or throws, so the conditional always
        /// yields execute; it exists only to run the check inside the constructor initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsTptExecuteStatement(TdsExecExecuteKeyword execute
            , TdsTableName name
            , TdsActionsKeyword action
            , TdsPunctuator semicolon)
            : this(MemberValidation(execute
            , name
            , action
            , semicolon ) ? execute : null
            , name
            , action
            , semicolon
            , 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsExecExecuteKeyword execute
            , TdsTableName name
            , TdsActionsKeyword action
            , TdsPunctuator semicolon
            ) 
        {
            // Members are checked in declaration order and only the first null one is reported:
            // with execute set but name and action both null, the exception names "Name".
            var paramName = execute == null ? "Execute" : name == null ? "Name" : action == null ? "Action" : semicolon == null ? "Semicolon" : null;
            if (paramName != null) 
            {
                throw new ArgumentNullException(paramName, "TdsTptExecuteStatement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one. It stores the
        /// members without any null check, and Serializer.CreateObject uses it to rebuild nodes
        /// from the children it reads.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTptExecuteStatement(TdsExecExecuteKeyword execute
            , TdsTableName name
            , TdsActionsKeyword action
            , TdsPunctuator semicolon
            , int __filler)
            : base(0)
        {
            this.Execute = execute;
            this.Name = name;
            this.Action = action;
            this.Semicolon = semicolon;
        }

        /// <summary>
        /// Runs the same validation as the first internal constructor, but the node also takes the
        /// given location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsTptExecuteStatement(TdsExecExecuteKeyword execute
            , TdsTableName name
            , TdsActionsKeyword action
            , TdsPunctuator semicolon
            , ref LocationInfo locationInfo)
            : this(ref locationInfo
            , MemberValidation(execute
            , name
            , action
            , semicolon)? execute: null
            , name
            , action
            , semicolon)
        {
        }

        /// <summary>
        /// Stores the members with location info and passes false as the error flag to the base;
        /// like the filler overload, it does no null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTptExecuteStatement(
            ref LocationInfo locationInfo, TdsExecExecuteKeyword execute
            , TdsTableName name
            , TdsActionsKeyword action
            , TdsPunctuator semicolon)
            : base(ref locationInfo, false)
        {
            this.Execute = execute;
            this.Name = name;
            this.Action = action;
            this.Semicolon = semicolon;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTptExecuteStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory.CreateErrorNode uses this for text-based error nodes; all four members stay
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsTptExecuteStatement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag and leaves every member null; NodeFactory uses it for
        /// error nodes known only by location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsTptExecuteStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsTptExecuteStatement(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.TptExecuteStatement; }
        }

        /// <summary>
        /// Exposes the children by position for generic traversal. Indices 0 to 3 match SlotCount,
        /// and any other index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Execute);
                case 1: return slot.Fill(Name);
                case 2: return slot.Fill(Action);
                case 3: return slot.Fill(Semicolon);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Hides the base Factory. The NodeFactory is created on first access and then reused from
        /// the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<TdsTptExecuteStatement, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptExecuteStatement, Builder>
        {
            protected override TdsTptExecuteStatement CreateErrorNode(ref LocationInfo location) { return new TdsTptExecuteStatement(ref location); }
            protected override TdsTptExecuteStatement CreateErrorNode(Sequence<PlainAtom> text) { return new TdsTptExecuteStatement(text); }
            public override Builder CreateBuilder(TdsTptExecuteStatement node) { return new Builder(node); }
        }

        /// <summary>
        /// A null argument means keep the current child, so Copy cannot clear a member. The
        /// semicolon has no parameter and is always carried over. For example, Copy(name: other)
        /// yields this node's execute, action and semicolon with the other table name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsTptExecuteStatement Copy(TdsExecExecuteKeyword execute = null
            , TdsTableName name = null
            , TdsActionsKeyword action = null 
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateTptExecuteStatement(execute ?? this.Execute
                , name ?? this.Name
                , action ?? this.Action
                , this.Semicolon);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and emits a fresh node from the
        /// results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTptExecuteStatement(ctx.Apply(this.Execute)
                , ctx.Apply(this.Name)
                , ctx.Apply(this.Action)
                , ctx.Apply(this.Semicolon)
            );
        }

        /// <summary>
        /// Execute and action are plain fields, while name is a Member that can hold either a
        /// finished table name or a nested builder. There is no semicolon member: new nodes get
        /// only execute, name, action and Comments passed to the emitter, and Copy keeps the
        /// origin's semicolon.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTptExecuteStatement>
        {
            private TdsExecExecuteKeyword execute;

            private BaseBuilder.Member<TdsTableName> name;

            private TdsActionsKeyword action;

            /// <summary>
            /// Seeding from the origin lets untouched members carry the origin's children into the
            /// built node.
            /// </summary>
            public Builder(TdsTptExecuteStatement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.execute = origin.Execute;
                    this.name.Value = origin.Name;
                    this.action = origin.Action;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.TptExecuteStatement; }
            }

            public TdsExecExecuteKeyword Execute
            {
                get { return this.execute; }
                set
                {
                    // Null is accepted only when an origin exists, because BuildImpl then goes
                    // through Copy, which reads null as keep the origin's execute.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "Execute value can't be null.");
                    }

                    this.execute = value;
                    SetModified();
                }
            }

            public TdsTableName Name
            {
                get { return this.name.Value; }
                set
                {
                    // Unlike Execute and Action, Name rejects null even when an origin exists.
                    this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsTableName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<TdsTableName, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTableName
            {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<TdsTableName> GetNameSlot()
            {
                // The static lambda returns a ref to the name field, so the proxy works on this
                // builder's own storage.
                return CreateMemberProxy(this, static self => ref self.name);
            }

            public TdsActionsKeyword Action
            {
                get { return this.action; }
                set
                {
                    // Same rule as Execute: null is only allowed when Copy can fall back to the
                    // origin's action.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "Action value can't be null.");
                    }

                    this.action = value;
                    SetModified();
                }
            }
            protected override TdsTptExecuteStatement BuildImpl()
            {
                // With an origin the result is a Copy, so members left null keep the origin's
                // children; CopyTrackerToken is passed as the token source.
                if (Origin != null)
                    return Origin.Copy(execute
                        , this.name.GetValue()
                        , action
                        , CopyTrackerToken);
                // Without an origin every member must have been set. An ArgumentNullException from
                // the emitter is rethrown as the exception built by GetMissingMemberException.
                try
                {
                    return TdsEmit.Instance.TptExecuteStatement(execute
                        , this.name.GetValue()
                        , action
                        , this.Comments);
                }
                catch (ArgumentNullException anex)
                {
                    throw GetMissingMemberException(anex);
                }
            }
        }

        private const long uniqueKey = 639276723739188736;

        /// <summary>
        /// The Export attribute registers this class with the composition container as an
        /// ISerializerDelegate. Children are written and read back in slot order, identified by the
        /// uniqueKey returned from Key.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptExecuteStatement>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
			
            protected override void WriteChildren(TdsTptExecuteStatement node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Execute);
                ctx.Write(node.Name);
                ctx.Write(node.Action);
                ctx.Write(node.Semicolon);
            }

            protected override TdsTptExecuteStatement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                var execute = (TdsExecExecuteKeyword)ctx.Read();
                var name = (TdsTableName)ctx.Read();
                var action = (TdsActionsKeyword)ctx.Read();
                var semicolon = (TdsPunctuator)ctx.Read();
                // Rebuilds the node through the filler constructor, so deserialized children are
                // not checked for null.
                return new TdsTptExecuteStatement(execute, name, action, semicolon, 0);
            }
        }
    }
}
