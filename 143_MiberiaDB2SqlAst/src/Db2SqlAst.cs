/*
 * Defines two immutable DB2 SQL syntax-tree nodes, each with one required child, together with a
 * factory, a serializer and a builder for each node. The public construction paths check the child
 * for null through MemberValidation and then chain to protected constructors that store it. The
 * error-node constructors (location or raw text) build a node that never receives a child.
 * Builders gather the child and produce nodes through Db2Emit. Copy and Replace also rebuild
 * through Db2Emit. The serializers write the single child and read it back through the unchecked
 * filler constructor.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.Serialization;
#pragma warning disable 169,1591
namespace Miberia.DB2.Sql.Ast {
    /// <summary>
    /// Update option node with a single child in slot 0. Nodes made through the error constructors
    /// leave WithValue null.
    /// </summary>
    public class Db2UpdateWithOption : SqlUpdateOption, IDb2Ast {
        /// <summary>
        /// The only child of this node. It is assigned only in constructors and stays null on error
        /// nodes.
        /// </summary>
        public readonly Db2WithIsolationLevel WithValue;
        public new const string NodeName = "UpdateWithOption";
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<Db2UpdateWithOption, Builder> Factory {
            get {
                // The factory is created on first access and cached in the static field below.
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        
        internal Db2UpdateWithOption(Db2WithIsolationLevel withValue) : this(
            MemberValidation(withValue) ? withValue : null, 
            0) {
        }
        
        [ExcludeFromCodeCoverage]
        
        private static bool MemberValidation(Db2WithIsolationLevel withValue) {
            // Each null member is tested in turn, and the ?? keeps the first name found, so the
            // exception names the first null member. With one member this is either "WithValue" or
            // nothing.
            string errorMember = null;
            errorMember = errorMember ?? ((withValue == null) ? "WithValue" : null);
            if ((errorMember != null)) {
                throw new ArgumentNullException(errorMember, "Db2UpdateWithOption must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        
        protected Db2UpdateWithOption(
                    Db2WithIsolationLevel withValue, int __filler) : base(
                    0) {
            // The discard read touches InitToken, which the static constructor fills from
            // Db2LanguageServices.InitToken. The value itself is not used.
            _ = InitToken;
            this.WithValue = withValue;
        }
        
        [ExcludeFromCodeCoverage]
        
        internal Db2UpdateWithOption(
                    Db2WithIsolationLevel withValue, ref LocationInfo locationInfo) : this(
                    ref locationInfo, 
                    MemberValidation(withValue) ? withValue : null) {
        }
        [ExcludeFromCodeCoverage]
        
        protected Db2UpdateWithOption(
                    ref LocationInfo locationInfo, Db2WithIsolationLevel withValue) : base(
                    ref locationInfo, 
                    false) {
            _ = InitToken;
            this.WithValue = withValue;
        }
        [ExcludeFromCodeCoverage]
        
        protected Db2UpdateWithOption(ref LocationInfo locationInfo, bool isError) : base(
                    ref locationInfo, isError) {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        
        protected internal Db2UpdateWithOption(Sequence<PlainAtom> text) : base(
                    text) {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        
        protected internal Db2UpdateWithOption(ref LocationInfo locationInfo) : base(
                    ref locationInfo, true) {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        
        protected Db2UpdateWithOption(PlainAtom node) : base(node) {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return Db2Constants.UpdateWithOption;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if ((index == 0)) {
                return slot.Fill(this.WithValue);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 1;
            }
        }
        [ExcludeFromCodeCoverage]
        public Db2UpdateWithOption Copy(IsolationLevelKeyword? keyword = default, ICopyTrackerTokenSource trackerTokenSource = null) {
            var NewNode = Db2Emit.Instance.CreateUpdateWithOption(this.WithValue.Copy(keyword, trackerTokenSource));
            this.TrackCopy(NewNode, trackerTokenSource);
            return NewNode;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Replace builds a new node whose child is the result of ctx.Apply on the current
            // child.
            return Db2Emit.Instance.CreateUpdateWithOption(ctx.Apply(this.WithValue));
        }
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services {
            get {
                return Db2LanguageServices.Instance;
            }
        }
        static Db2UpdateWithOption() {
            InitToken = Db2LanguageServices.InitToken;
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<Db2UpdateWithOption, Builder> {
            protected override Db2UpdateWithOption CreateErrorNode(
                        ref LocationInfo location) {
                return new Db2UpdateWithOption(
                            ref location);
            }
            protected override Db2UpdateWithOption CreateErrorNode(
                        Sequence<PlainAtom> text) {
                return new Db2UpdateWithOption(
                            text);
            }
            public override Builder CreateBuilder(Db2UpdateWithOption node) {
                return new Builder(
                            node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2UpdateWithOption> {
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(Db2UpdateWithOption node, SerializerContext ctx) {
                ctx.Write(node.WithValue);
            }
            protected override Db2UpdateWithOption CreateObject(SerializerContext ctx) {
                return new Db2UpdateWithOption(((Db2WithIsolationLevel)(ctx.Read())), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2UpdateWithOption> {
            /// <summary>
            /// The Member wrapper can hold either a finished child or a nested builder for it, set
            /// through SetWithValueBuilder.
            /// </summary>
            private Member<Db2WithIsolationLevel> withValue;
            /// <summary>
            /// When an origin is given, the builder starts from the origin's current child.
            /// </summary>
            public Builder(Db2UpdateWithOption origin = null) : base(origin) {
                if ((origin != null)) {
                    this.withValue.Value = origin.WithValue;
                }
            }
            public override int TypeId {
                get {
                    return Db2Constants.UpdateWithOption;
                }
            }
            public Db2WithIsolationLevel WithValue {
                get {
                    return this.withValue.Value;
                }
                set {
                    // Null is rejected at once, even when the builder has an origin. This differs
                    // from the Keyword setter of Db2AssignConstant.
                    this.withValue.SetValue((value ?? throw new System.ArgumentNullException("value", "WithValue value can\'t be null.")), this);
                }
            }
            public TBuilder GetWithValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : Db2WithIsolationLevel
                        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // GetBuilder receives the field by ref so that it can read and update the wrapper
                // in place.
                return this.GetBuilder(factory, ref this.withValue);
            }
            public void SetWithValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2WithIsolationLevel {
                this.withValue.SetBuilder(builder, this);
            }

            public MemberProxy<Db2WithIsolationLevel> GetWithValueSlot() {
                // The ref-returning lambda lets the proxy read and write this builder's withValue
                // field directly.
                return CreateMemberProxy<Builder, Db2WithIsolationLevel>(this, (Builder builder) => ref builder.withValue);
            }
            protected override Db2UpdateWithOption BuildImpl() {
                try {
                    // There is no origin shortcut: every build goes through Db2Emit with the
                    // current child. An ArgumentNullException raised here is turned into the base
                    // class's missing-member exception.
                    return Db2Emit.Instance.UpdateWithOption(this.withValue.GetValue());
                }
                catch (System.ArgumentNullException e) {
                    throw base.GetMissingMemberException(e);
                }
            }
        }
        private static readonly Zenletia.Common.Nil InitToken;
        private static Db2UpdateWithOption.NodeFactory factory;
        private const long uniqueKey = 639276723740845217L;
    }
}
namespace Miberia.DB2.Sql.Ast {
    /// <summary>
    /// Column definition option node with a single Keyword child in slot 0. Unlike the update
    /// option node, it has no Services override and no InitToken.
    /// </summary>
    public class Db2AssignConstant : Db2Compound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption {
        public readonly Db2DefaultConstantKeyword Keyword;
        public new const string NodeName = "AssignConstant";
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<Db2AssignConstant, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        
        internal Db2AssignConstant(Db2DefaultConstantKeyword keyword) : this(
            MemberValidation(keyword) ? keyword : null, 
            0) {
        }
        
        [ExcludeFromCodeCoverage]
        
        private static bool MemberValidation(Db2DefaultConstantKeyword keyword) {
            string errorMember = null;
            // This follows the same first-null-member pattern, naming "Keyword".
            errorMember = errorMember ?? ((keyword == null) ? "Keyword" : null);
            if ((errorMember != null)) {
                throw new ArgumentNullException(errorMember, "Db2AssignConstant must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        
        protected Db2AssignConstant(
                    Db2DefaultConstantKeyword keyword, int __filler) : base(
                    0) {
            // This overload stores the keyword without validation and is used by the serializer.
            this.Keyword = keyword;
        }
        
        [ExcludeFromCodeCoverage]
        
        internal Db2AssignConstant(
                    Db2DefaultConstantKeyword keyword, ref LocationInfo locationInfo) : this(
                    ref locationInfo, 
                    MemberValidation(keyword) ? keyword : null) {
        }
        [ExcludeFromCodeCoverage]
        
        protected Db2AssignConstant(
                    ref LocationInfo locationInfo, Db2DefaultConstantKeyword keyword) : base(
                    ref locationInfo, 
                    false) {
            this.Keyword = keyword;
        }
        [ExcludeFromCodeCoverage]
        
        protected Db2AssignConstant(ref LocationInfo locationInfo, bool isError) : base(
                    ref locationInfo, isError) {
        }
        [ExcludeFromCodeCoverage]
        
        protected internal Db2AssignConstant(Sequence<PlainAtom> text) : base(
                    text) {
        }
        [ExcludeFromCodeCoverage]
        
        protected internal Db2AssignConstant(ref LocationInfo locationInfo) : base(
                    ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        
        protected Db2AssignConstant(PlainAtom node) : base(node) {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return Db2Constants.AssignConstant;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            if ((index == 0)) {
                // Slot 0 holds Keyword. Any other index throws, which matches SlotCount returning
                // 1.
                return slot.Fill(this.Keyword);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 1;
            }
        }
        [ExcludeFromCodeCoverage]
        public Db2AssignConstant Copy(Db2DefaultConstantKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var NewNode = Db2Emit.Instance.CreateAssignConstant((null == keyword) ? this.Keyword : keyword);
            this.TrackCopy(NewNode, trackerTokenSource);
            return NewNode;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Replace builds a new node from ctx.Apply on the keyword.
            return Db2Emit.Instance.CreateAssignConstant(ctx.Apply(this.Keyword));
        }
        [ExcludeFromCodeCoverage]
        
        private class NodeFactory : Zenletia.Common.AST.Factory<Db2AssignConstant, Builder> {
            protected override Db2AssignConstant CreateErrorNode(
                        ref LocationInfo location) {
                return new Db2AssignConstant(
                            ref location);
            }
            protected override Db2AssignConstant CreateErrorNode(
                        Sequence<PlainAtom> text) {
                return new Db2AssignConstant(
                            text);
            }
            public override Builder CreateBuilder(Db2AssignConstant node) {
                return new Builder(
                            node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2AssignConstant> {
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(Db2AssignConstant node, SerializerContext ctx) {
                ctx.Write(node.Keyword);
            }
            protected override Db2AssignConstant CreateObject(SerializerContext ctx) {
                // The value read back is cast to the keyword type and passed to the filler
                // constructor, so null is not checked here.
                return new Db2AssignConstant(((Db2DefaultConstantKeyword)(ctx.Read())), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2AssignConstant> {
            /// <summary>
            /// This is a plain field rather than a Member wrapper, so no nested builder can be
            /// attached.
            /// </summary>
            private Db2DefaultConstantKeyword keyword;
            public Builder(Db2AssignConstant origin = null) : base(origin) {
                if ((origin != null)) {
                    this.keyword = origin.Keyword;
                }
            }
            public override int TypeId {
                get {
                    return Db2Constants.AssignConstant;
                }
            }
            public Db2DefaultConstantKeyword Keyword {
                get {
                    return this.keyword;
                }
                set {
                    // Null is allowed only when the builder has an origin, because BuildImpl then
                    // passes it to Origin.Copy, where null means keep the origin's keyword. For
                    // example, setting Keyword to null on a builder seeded from a node builds a
                    // copy holding that node's Keyword.
                    if (((this.Origin == null) 
                                && (value == null))) {
                        throw new ArgumentNullException("value", "Keyword value can\'t be null.");
                    }
                    this.keyword = value;
                    // The builder is marked modified after every accepted assignment.
                    this.SetModified();
                }
            }
            protected override Db2AssignConstant BuildImpl() {
                // A builder with an origin builds through Copy, using CopyTrackerToken so the
                // result is tracked against the origin. Without an origin, a keyword that was
                // never set makes Db2Emit throw ArgumentNullException, which is converted into a
                // missing-member exception.
                if ((this.Origin != null)) {
                    return this.Origin.Copy(this.keyword, this.CopyTrackerToken);
                }
                try {
                    return Db2Emit.Instance.AssignConstant(this.keyword);
                }
                catch (System.ArgumentNullException e) {
                    throw base.GetMissingMemberException(e);
                }
            }
        }
        private static Db2AssignConstant.NodeFactory factory;
        /// <summary>
        /// This key identifies the node type to its serializer.
        /// </summary>
        private const long uniqueKey = 639276723740847027L;
    }
}
