/*
 * Defines three expression node types for one abstract syntax tree: access to a table name through
 * a variable reference, a literal value, and a lookup call with a name and comma-separated
 * arguments. Each node keeps its children in readonly fields and exposes them by position through
 * GetSlot and SlotCount. New nodes come from InfExprEmit, called directly, through the nested
 * Builder, through Copy, or through Replace. Each nested Serializer writes children in field
 * order, and CreateObject reads them back in that same order. The literal and lookup nodes also
 * turn themselves into ValueNode results for a visitor and report their mining kind, name and
 * arguments.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Testbed.Contracts;
using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.InfExpr.AST
{
    /// <summary>
    /// Node made of three children in fixed order: a variable reference, the At punctuator and a
    /// table-name identifier.
    /// </summary>
    public class InfExprInstanceTableNameAccess : InfExprExpression
    {
        /// <summary>
        /// Readonly children are assigned only in the constructors. Error nodes built from a
        /// location or from text never assign them, so they stay null there.
        /// </summary>
        public readonly InfExprVariableRef VarRef;
        public readonly InfExprPunctuator At;
        public readonly InfExprIdent TableName;

        /// <summary>
        /// Builder works in two modes. With an origin it edits a copy of that node. Without one it
        /// assembles a new node from members set one by one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfExprInstanceTableNameAccess>
        {
            public Builder(InfExprInstanceTableNameAccess origin = null) :
                base(origin)
            {
                // Seeds the builder from the origin so the getters show current values. At has no
                // builder property, so an edited node always keeps the origin's At through Copy.
                if (origin != null)
                {
                    varRef = origin.VarRef;
                    tableName = origin.TableName;
                }
            }

            public override int TypeId { get { return InfExprConstants.InstanceTableNameAccess; } }

            private InfExprVariableRef varRef;
            public InfExprVariableRef VarRef
            {
                get { return varRef; }
                set
                {
                    // A null is rejected only for a fresh builder. With an origin, null is allowed
                    // because Copy treats a null argument as "keep the origin's child".
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "VarRef value can't be null.");
                    }
                    varRef = value;
                    // Records the change through the base class after the field is stored.
                    SetModified();
                }
            }

            private InfExprIdent tableName;
            public InfExprIdent TableName
            {
                get { return tableName; }
                set
                {
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "TableName value can't be null.");
                    }
                    tableName = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Origin path: Copy keeps the origin's At and substitutes only the non-null fields.
            /// Fresh path: the node is emitted from scratch together with the builder's Comments.
            /// </summary>
            protected override InfExprInstanceTableNameAccess BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(varRef, tableName, CopyTrackerToken);
                }
                try
                {
                    // If a required member was never set, InfExprEmit throws
                    // ArgumentNullException. The catch below rethrows it as whatever
                    // GetMissingMemberException builds from it.
                    return InfExprEmit.Instance.InstanceTableNameAccess(varRef, tableName, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        public const string NodeName = "InstanceTableNameAccess";

        /// <summary>
        /// Returned as this node's serializer Key.
        /// </summary>
        private const long uniqueKey = 639276723443559019L;

        /// <summary>
        /// Factory used by the shared node machinery to create error placeholders, from a location
        /// or from raw text, and builders for existing nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfExprInstanceTableNameAccess, Builder>
        {
            protected override InfExprInstanceTableNameAccess CreateErrorNode(ref LocationInfo location)
            {
                return new InfExprInstanceTableNameAccess(ref location);
            }
            protected override InfExprInstanceTableNameAccess CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfExprInstanceTableNameAccess(text);
            }
            public override Builder CreateBuilder(InfExprInstanceTableNameAccess node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<InfExprInstanceTableNameAccess, Builder> Factory
        {
            // Creates the factory on first access and returns the cached instance after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// The MEF Export attribute makes this serializer discoverable as an ISerializerDelegate
        /// when parts are composed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfExprInstanceTableNameAccess>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Children are written in declaration order. CreateObject depends on that exact order
            /// to read them back.
            /// </summary>
            protected override void WriteChildren(InfExprInstanceTableNameAccess node, SerializerContext ctx)
            {
                ctx.Write<InfExprVariableRef>(node.VarRef);
                ctx.Write<InfExprPunctuator>(node.At);
                ctx.Write<InfExprIdent>(node.TableName);
            }
            protected override InfExprInstanceTableNameAccess CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads happen in write order:
                // VarRef, At, TableName. The filler constructor skips MemberValidation, so null
                // children are not checked here.
                return new InfExprInstanceTableNameAccess((InfExprVariableRef)ctx.Read(), (InfExprPunctuator)ctx.Read(), (InfExprIdent)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Validating constructor. MemberValidation runs inside the chained call, before any field
        /// is set. It either throws or returns true, so varRef always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprInstanceTableNameAccess(InfExprVariableRef varRef, InfExprPunctuator at, InfExprIdent tableName) :
            this(MemberValidation(varRef, at, tableName) ? varRef : null, at, tableName, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfExprVariableRef varRef, InfExprPunctuator at, InfExprIdent tableName)
        {
            string name;
            // The nested conditional names the first null child in declaration order. For example,
            // with a non-null varRef and a null at, name becomes "At" and the exception reports
            // that parameter.
            if ((name = varRef == null ? "VarRef" : at == null ? "At" : tableName == null ? "TableName" : null) != null)
            {
                throw new ArgumentNullException(name, "InfExprInstanceTableNameAccess must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter gives this constructor a signature different from the
        /// validating one, which takes the same three nodes. base(0) is used where there is no
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfExprInstanceTableNameAccess(InfExprVariableRef varRef, InfExprPunctuator at, InfExprIdent tableName, int __filler) :
            base(0)
        {
            this.VarRef = varRef;
            this.At = at;
            this.TableName = tableName;
        }

        /// <summary>
        /// Validating constructor with a location. It checks the children first and then chains to
        /// the protected location constructor, which passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprInstanceTableNameAccess(InfExprVariableRef varRef, InfExprPunctuator at, InfExprIdent tableName, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(varRef, at, tableName) ? varRef : null, at, tableName) { }

        [ExcludeFromCodeCoverage]
        protected InfExprInstanceTableNameAccess(ref LocationInfo locationInfo, InfExprVariableRef varRef, InfExprPunctuator at, InfExprIdent tableName) :
            base(ref locationInfo, false)
        {
            this.VarRef = varRef;
            this.At = at;
            this.TableName = tableName;
        }

        /// <summary>
        /// Lets a subclass choose the error flag itself. The children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfExprInstanceTableNameAccess(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {

        }

        /// <summary>
        /// Error node built from raw text, used by NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfExprInstanceTableNameAccess(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node at a location: isError is passed as true and no children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfExprInstanceTableNameAccess(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected InfExprInstanceTableNameAccess(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return InfExprConstants.InstanceTableNameAccess; } }

        /// <summary>
        /// Maps slot indexes 0 to 2 to the children in field order. Any other index throws, so
        /// SlotCount must stay at 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(VarRef);
                case 1: return slot.Fill(At);
                case 2: return slot.Fill(TableName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Each null argument falls back to this node's current child. For example, Copy(tableName:
        /// t) keeps VarRef and At and replaces only the table name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfExprInstanceTableNameAccess Copy(InfExprVariableRef varRef = null, InfExprIdent tableName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = InfExprEmit.Instance.CreateInstanceTableNameAccess(varRef == null ? VarRef : varRef, At,
                    tableName == null ? TableName : tableName);
            // Passes the new node and the optional token source to TrackCopy, the same token
            // source the Builder supplies as CopyTrackerToken.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Unlike Copy, Replace runs every child through the context, At included, and creates a
        /// new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfExprEmit.Instance.CreateInstanceTableNameAccess(ctx.Apply(VarRef), ctx.Apply(At),
                    ctx.Apply(TableName));
        }
    }

    /// <summary>
    /// Node wrapping a single literal value. It also serves as an ILiteralOperand.
    /// </summary>
    public class InfExprLiteralExpr : InfExprExpression, ILiteralOperand
    {
        public readonly InfExprLiteralValue Value;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfExprLiteralExpr>
        {
            public Builder(InfExprLiteralExpr origin = null) :
                base(origin)
            {
                if (origin != null)
                {
                    // Copies the origin's value so that building without changes reproduces the
                    // same literal.
                    value = origin.Value;
                }
            }

            public override int TypeId { get { return InfExprConstants.LiteralExpr; } }

            private InfExprLiteralValue value;
            public InfExprLiteralValue Value
            {
                get { return value; }
                set
                {
                    // A fresh builder rejects null. With an origin, null makes Copy keep the
                    // origin's Value.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Value value can't be null.");
                    }
                    this.value = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Origin path copies with the new value. Fresh path emits a new literal, and a missing
            /// value surfaces through GetMissingMemberException.
            /// </summary>
            protected override InfExprLiteralExpr BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(value, CopyTrackerToken);
                }
                try
                {
                    return InfExprEmit.Instance.LiteralExpr(value);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        public const string NodeName = "LiteralExpr";

        private const long uniqueKey = 639276723443560866L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfExprLiteralExpr, Builder>
        {
            protected override InfExprLiteralExpr CreateErrorNode(ref LocationInfo location)
            {
                return new InfExprLiteralExpr(ref location);
            }
            protected override InfExprLiteralExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfExprLiteralExpr(text);
            }
            public override Builder CreateBuilder(InfExprLiteralExpr node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<InfExprLiteralExpr, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfExprLiteralExpr>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(InfExprLiteralExpr node, SerializerContext ctx)
            {
                // Only one child is written, and CreateObject reads exactly one back.
                ctx.Write<InfExprLiteralValue>(node.Value);
            }
            protected override InfExprLiteralExpr CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized Value is not checked for null.
                return new InfExprLiteralExpr((InfExprLiteralValue)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Validating constructor: a null value throws ArgumentNullException naming "Value".
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprLiteralExpr(InfExprLiteralValue value) :
            this(MemberValidation(value) ? value : null, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfExprLiteralValue value)
        {
            string name;
            if ((name = value == null ? "Value" : null) != null)
            {
                throw new ArgumentNullException(name, "InfExprLiteralExpr must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected InfExprLiteralExpr(InfExprLiteralValue value, int __filler) :
            base(0)
        {
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal InfExprLiteralExpr(InfExprLiteralValue value, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(value) ? value : null) { }

        [ExcludeFromCodeCoverage]
        protected InfExprLiteralExpr(ref LocationInfo locationInfo, InfExprLiteralValue value) :
            base(ref locationInfo, false)
        {
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected InfExprLiteralExpr(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {

        }

        [ExcludeFromCodeCoverage]
        protected internal InfExprLiteralExpr(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal InfExprLiteralExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected InfExprLiteralExpr(PlainAtom node) : base(node) { }

        /// <summary>
        /// For string literals the first and last characters are dropped, whatever they are. For
        /// example, raw "'abc'" (length 5) gives Substring(1, 3) = "abc". Other kinds, and strings
        /// shorter than 2 characters, come back unchanged.
        /// </summary>
        public string GetUnquotedLiteral()
        {
            string raw = GetRawLiteral();
            // The length guard keeps Substring from failing on a string literal of 0 or 1
            // characters.
            if (Value != null && Value.Kind == LiteralKind.String && raw.Length >= 2)
            {
                return raw.Substring(1, raw.Length - 2);
            }
            return raw;
        }

        public string GetRawLiteral()
        {
            // Error nodes have a null Value, so they yield an empty string rather than throwing.
            return Value != null ? Value.Text : string.Empty;
        }

        /// <summary>
        /// Hands the visitor the raw text and a flag that is true only for string literals. A null
        /// Value gives null text and false, because a null Kind never equals String.
        /// </summary>
        public override ValueNode Accept(IValueExpressionVisitor visitor)
        {
            return visitor.Literal(Value?.Text, Value?.Kind == LiteralKind.String);
        }

        public override EtlMiningValueKind GetMiningValueKind()
        {
            return EtlMiningValueKind.Literal;
        }

        /// <summary>
        /// Literals report their unquoted text as the mining name. Quoting is removed for string
        /// kinds only.
        /// </summary>
        public override string GetMiningValueName()
        {
            return GetUnquotedLiteral();
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return InfExprConstants.LiteralExpr; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot 0 is the only slot, which matches SlotCount 1.
                case 0: return slot.Fill(Value);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public InfExprLiteralExpr Copy(InfExprLiteralValue value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current Value, so Copy() with no arguments gives an
            // equivalent node.
            var node = InfExprEmit.Instance.CreateLiteralExpr(value == null ? Value : value);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfExprEmit.Instance.CreateLiteralExpr(ctx.Apply(Value));
        }
    }

    /// <summary>
    /// Lookup call laid out as keyword, Dot, Name, Lpar, comma-separated Args, Rpar, in that slot
    /// order.
    /// </summary>
    public class InfExprLookupCall : InfExprExpression
    {
        public readonly InfExprKeyword Lkp;
        public readonly InfExprPunctuator Dot;
        public readonly InfExprIdent Name;
        public readonly InfExprPunctuator Lpar;
        /// <summary>
        /// Argument expressions together with their comma separators. The enumerators below visit
        /// only the expressions.
        /// </summary>
        public readonly Sequence<InfExprExpression, InfExprComma> Args;
        public readonly InfExprPunctuator Rpar;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfExprLookupCall>
        {
            public Builder(InfExprLookupCall origin = null) :
                base(origin)
            {
                // Only Name and Args can be edited. The keyword and the punctuators always come
                // from the origin through Copy.
                if (origin != null)
                {
                    name = origin.Name;
                    args = origin.Args;
                }
            }

            public override int TypeId { get { return InfExprConstants.LookupCall; } }

            private InfExprIdent name;
            public InfExprIdent Name
            {
                get { return name; }
                set
                {
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Name value can't be null.");
                    }
                    name = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Created from the current args on first access. Editing through it overrides args at
            /// build time.
            /// </summary>
            private SequenceBuilder<InfExprExpression, InfExprComma> argsBuilder;
            public SequenceBuilder<InfExprExpression, InfExprComma> ArgsBuilder
            {
                get { return argsBuilder ?? (argsBuilder = CreateSequenceBuilder<InfExprExpression, InfExprComma>(args)); }
            }

            private Sequence<InfExprExpression, InfExprComma> args;
            public Sequence<InfExprExpression, InfExprComma> Args
            {
                get { return args; }
                set
                {
                    // The Args setter has no null check. Assigning a new sequence drops any
                    // sequence builder so that ArgsBuilder starts again from the new value.
                    args = value;
                    SetModified();
                    argsBuilder = null;
                }
            }

            protected override InfExprLookupCall BuildImpl()
            {
                if (Origin != null)
                {
                    // Uses the built sequence when ArgsBuilder was touched, and args otherwise.
                    // Copy then falls back to the origin's Args if both are null.
                    return Origin.Copy(name, argsBuilder?.Build() ?? args, CopyTrackerToken);
                }
                try
                {
                    // Fresh path: a null name or args makes InfExprEmit throw, which is turned
                    // into a missing-member exception below.
                    return InfExprEmit.Instance.LookupCall(name, argsBuilder?.Build() ?? args, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        public const string NodeName = "LookupCall";

        private const long uniqueKey = 639276723443563735L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfExprLookupCall, Builder>
        {
            protected override InfExprLookupCall CreateErrorNode(ref LocationInfo location)
            {
                return new InfExprLookupCall(ref location);
            }
            protected override InfExprLookupCall CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfExprLookupCall(text);
            }
            public override Builder CreateBuilder(InfExprLookupCall node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<InfExprLookupCall, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfExprLookupCall>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(InfExprLookupCall node, SerializerContext ctx)
            {
                ctx.Write<InfExprKeyword>(node.Lkp);
                ctx.Write<InfExprPunctuator>(node.Dot);
                ctx.Write<InfExprIdent>(node.Name);
                ctx.Write<InfExprPunctuator>(node.Lpar);
                // The sequence serializes itself, separators included, between Lpar and Rpar.
                // Sequence.Read in CreateObject reads it back at the same position.
                node.Args.Serialize(ctx);
                ctx.Write<InfExprPunctuator>(node.Rpar);
            }
            protected override InfExprLookupCall CreateObject(SerializerContext ctx)
            {
                // The six reads run left to right and match the write order of WriteChildren
                // exactly.
                return new InfExprLookupCall((InfExprKeyword)ctx.Read(), (InfExprPunctuator)ctx.Read(), (InfExprIdent)ctx.Read(), (InfExprPunctuator)ctx.Read(), Sequence<InfExprExpression, InfExprComma>.Read(ctx), (InfExprPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Visits each argument in order, then wraps the results in a function node. For example,
        /// Name "GET_RATE" with two arguments gives Function(":LKP.GET_RATE", [a1, a2]).
        /// </summary>
        public override ValueNode Accept(IValueExpressionVisitor visitor)
        {
            List<ValueNode> argNodes = new List<ValueNode>();
            foreach (InfExprExpression arg in Args)
            {
                argNodes.Add(arg.Accept(visitor));
            }
            // A null Name concatenates as an empty string, so the function name becomes just
            // ":LKP.".
            string name = Name != null ? Name.Text : null;
            return ValueNode.Function(":LKP." + name, argNodes);
        }

        public override EtlMiningValueKind GetMiningValueKind()
        {
            return EtlMiningValueKind.Call;
        }

        /// <summary>
        /// The mining name is the bare identifier text, without the ":LKP." prefix that Accept
        /// adds.
        /// </summary>
        public override string GetMiningValueName()
        {
            return Name == null ? null : Name.Text;
        }

        /// <summary>
        /// Returns the argument expressions themselves, in source order, with one entry for each
        /// item Args enumerates.
        /// </summary>
        public override IReadOnlyList<IEtlMiningValueShape> GetMiningValueArguments()
        {
            List<IEtlMiningValueShape> arguments = new List<IEtlMiningValueShape>();
            foreach (InfExprExpression argument in Args)
            {
                arguments.Add(argument);
            }
            return arguments;
        }

        [ExcludeFromCodeCoverage]
        internal InfExprLookupCall(InfExprKeyword lkp, InfExprPunctuator dot, InfExprIdent name, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar) :
            this(MemberValidation(lkp, dot, name, lpar, args, rpar) ? lkp : null, dot, name, lpar, args, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfExprKeyword lkp, InfExprPunctuator dot, InfExprIdent name, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar)
        {
            string name1;
            // Reports the first null child in slot order, from Lkp to Rpar. Its name is held in
            // name1 because name is already a parameter.
            if ((name1 = lkp == null ? "Lkp" : dot == null ? "Dot" : name == null ? "Name" : lpar == null ? "Lpar" : args == null ? "Args" : rpar == null ? "Rpar" : null) != null)
            {
                throw new ArgumentNullException(name1, "InfExprLookupCall must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Non-validating constructor used by deserialization. The int only tells it apart from the
        /// validating overload with the same six children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfExprLookupCall(InfExprKeyword lkp, InfExprPunctuator dot, InfExprIdent name, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar, int __filler) :
            base(0)
        {
            this.Lkp = lkp;
            this.Dot = dot;
            this.Name = name;
            this.Lpar = lpar;
            this.Args = args;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validates all six children before chaining to the location constructor, which sets
        /// isError to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprLookupCall(InfExprKeyword lkp, InfExprPunctuator dot, InfExprIdent name, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(lkp, dot, name, lpar, args, rpar) ? lkp : null, dot, name, lpar, args, rpar) { }

        [ExcludeFromCodeCoverage]
        protected InfExprLookupCall(ref LocationInfo locationInfo, InfExprKeyword lkp, InfExprPunctuator dot, InfExprIdent name, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar) :
            base(ref locationInfo, false)
        {
            this.Lkp = lkp;
            this.Dot = dot;
            this.Name = name;
            this.Lpar = lpar;
            this.Args = args;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected InfExprLookupCall(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {

        }

        [ExcludeFromCodeCoverage]
        protected internal InfExprLookupCall(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node at a location. Args stays null, so members that enumerate Args depend on a
        /// non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfExprLookupCall(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected InfExprLookupCall(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return InfExprConstants.LookupCall; } }

        /// <summary>
        /// Slots follow declaration order. Slot 4 lets the sequence fill the slot itself instead of
        /// going through slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lkp);
                case 1: return slot.Fill(Dot);
                case 2: return slot.Fill(Name);
                case 3: return slot.Fill(Lpar);
                case 4: return Args.Fill(ref slot);
                case 5: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        [ExcludeFromCodeCoverage]
        public InfExprLookupCall Copy(InfExprIdent name = null, Sequence<InfExprExpression, InfExprComma> args = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Lkp, Dot, Lpar and Rpar always come from this node. A null name or args keeps the
            // current one.
            var node = InfExprEmit.Instance.CreateLookupCall(Lkp, Dot,
                    name == null ? Name : name,
                    Lpar,
                    (args ?? Args),
                    Rpar);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, the keyword and punctuators included, is run through the context. The
            // new node is built from whatever Apply returns.
            return InfExprEmit.Instance.CreateLookupCall(ctx.Apply(Lkp), ctx.Apply(Dot),
                    ctx.Apply(Name), ctx.Apply(Lpar),
                    ctx.Apply(Args), ctx.Apply(Rpar));
        }
    }
}
