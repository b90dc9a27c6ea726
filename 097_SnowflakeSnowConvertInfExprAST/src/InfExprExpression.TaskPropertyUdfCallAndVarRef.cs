/*
 * Defines three InfExpr expression nodes: a property read on a task variable, a call through the
 * udf keyword with a comma-separated argument list, and a bare variable reference. All three
 * follow one pattern: readonly child fields, constructors that reject null children, GetSlot
 * exposing children in a fixed order, Copy and Replace that rebuild through InfExprEmit.Instance,
 * a serializer exported for discovery that writes and reads children in that same order, and a
 * Builder that edits a copy of an existing node or assembles a new one. The call and variable
 * nodes also answer value visitors, and the variable node reports itself as a named parameter
 * operand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.InfExpr.AST
{
    /// <summary>
    /// Represents a UD task property access expression, such as task.Message or ctx.FileSize.
    /// </summary>
    public class InfExprTaskPropertyAccess : InfExprExpression
    {
        /// <summary>
        /// Children are stored in source order (task reference, dot, property name), the same order
        /// GetSlot and the serializer use.
        /// </summary>
        public readonly InfExprVariableRef TaskRef;
        public readonly InfExprPunctuator Dot;
        public readonly InfExprIdent PropertyName;

        public const string NodeName = "TaskPropertyAccess";

        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key so that a serialized node of this type can be matched back to
        /// this serializer.
        /// </summary>
        private const long uniqueKey = 639276723443579570L;

        [ExcludeFromCodeCoverage]
        internal InfExprTaskPropertyAccess(InfExprVariableRef taskRef, InfExprPunctuator dot, InfExprIdent propertyName)
            : this(MemberValidation(taskRef, dot, propertyName) ? taskRef : null, dot, propertyName, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfExprVariableRef taskRef, InfExprPunctuator dot, InfExprIdent propertyName)
        {
            // Only the first null member is reported, checked in declaration order: if both dot
            // and propertyName are null, the exception names "Dot".
            string missing = taskRef is null ? "TaskRef"
                : dot is null ? "Dot"
                : propertyName is null ? "PropertyName"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "InfExprTaskPropertyAccess must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected InfExprTaskPropertyAccess(InfExprVariableRef taskRef, InfExprPunctuator dot, InfExprIdent propertyName, int __filler)
            : base(0)
        {
            TaskRef = taskRef;
            Dot = dot;
            PropertyName = propertyName;
        }

        [ExcludeFromCodeCoverage]
        internal InfExprTaskPropertyAccess(InfExprVariableRef taskRef, InfExprPunctuator dot, InfExprIdent propertyName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(taskRef, dot, propertyName) ? taskRef : null, dot, propertyName) { }

        [ExcludeFromCodeCoverage]
        protected InfExprTaskPropertyAccess(ref LocationInfo locationInfo, InfExprVariableRef taskRef, InfExprPunctuator dot, InfExprIdent propertyName)
            : base(ref locationInfo, false)
        {
            TaskRef = taskRef;
            Dot = dot;
            PropertyName = propertyName;
        }

        [ExcludeFromCodeCoverage]
        protected InfExprTaskPropertyAccess(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal InfExprTaskPropertyAccess(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal InfExprTaskPropertyAccess(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected InfExprTaskPropertyAccess(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => InfExprConstants.TaskPropertyAccess;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(TaskRef);
                case 1:
                    return slot.Fill(Dot);
                case 2:
                    return slot.Fill(PropertyName);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<InfExprTaskPropertyAccess, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public InfExprTaskPropertyAccess Copy(InfExprVariableRef taskRef = null, InfExprIdent propertyName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            InfExprTaskPropertyAccess copy = InfExprEmit.Instance.CreateTaskPropertyAccess(taskRef ?? TaskRef, Dot, propertyName ?? PropertyName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfExprEmit.Instance.CreateTaskPropertyAccess(
                ctx.Apply<InfExprVariableRef>(TaskRef),
                ctx.Apply<InfExprPunctuator>(Dot),
                ctx.Apply<InfExprIdent>(PropertyName));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfExprTaskPropertyAccess, Builder>
        {
            protected override InfExprTaskPropertyAccess CreateErrorNode(ref LocationInfo location)
            {
                return new InfExprTaskPropertyAccess(ref location);
            }

            protected override InfExprTaskPropertyAccess CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfExprTaskPropertyAccess(text);
            }

            public override Builder CreateBuilder(InfExprTaskPropertyAccess node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<InfExprTaskPropertyAccess>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(InfExprTaskPropertyAccess node, SerializerContext ctx)
            {
                ctx.Write<InfExprVariableRef>(node.TaskRef);
                ctx.Write<InfExprPunctuator>(node.Dot);
                ctx.Write<InfExprIdent>(node.PropertyName);
            }

            protected override InfExprTaskPropertyAccess CreateObject(SerializerContext ctx)
            {
                // Children are read back in the order they were written; the casts throw if the
                // stream holds a different node type in a slot.
                var taskRef = (InfExprVariableRef)ctx.Read();
                var dot = (InfExprPunctuator)ctx.Read();
                var propertyName = (InfExprIdent)ctx.Read();
                // The filler constructor is used, so the read members are assigned without
                // MemberValidation.
                return new InfExprTaskPropertyAccess(taskRef, dot, propertyName, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfExprTaskPropertyAccess>
        {
            private InfExprVariableRef taskRef;
            private InfExprIdent propertyName;

            public Builder(InfExprTaskPropertyAccess origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    taskRef = origin.TaskRef;
                    propertyName = origin.PropertyName;
                }
            }

            public override int TypeId => InfExprConstants.TaskPropertyAccess;

            public InfExprVariableRef TaskRef
            {
                get => taskRef;
                set
                {
                    // Null is refused only for a fresh builder; with an origin, null passes on to
                    // Copy, which falls back to the origin's child.
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException(nameof(value), "TaskRef value can't be null.");
                    }
                    taskRef = value;
                    SetModified();
                }
            }

            public InfExprIdent PropertyName
            {
                get => propertyName;
                set
                {
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException(nameof(value), "PropertyName value can't be null.");
                    }
                    propertyName = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, building is a tracked Copy; without one, the node is emitted from
            /// the editable parts plus any comments collected by the builder.
            /// </summary>
            protected override InfExprTaskPropertyAccess BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(taskRef, propertyName, CopyTrackerToken);
                }
                try
                {
                    return InfExprEmit.Instance.TaskPropertyAccess(taskRef, propertyName, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null child reported by the emit call is rethrown as the exception
                    // GetMissingMemberException produces, which replaces the raw argument error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Represents a UD function call expression, such as udf.MaxFileSize(), udf.Split(text, ','), or udf.UnzipFile(file).
    /// </summary>
    public class InfExprUdfCall : InfExprExpression
    {
        /// <summary>
        /// Children in source order: udf keyword, dot, function name, opening parenthesis, argument
        /// list, closing parenthesis.
        /// </summary>
        public readonly InfExprKeyword Udf;
        public readonly InfExprPunctuator Dot;
        public readonly InfExprIdent Name;
        public readonly InfExprPunctuator Lpar;
        /// <summary>
        /// Arguments interleaved with their separating commas; an empty list is still a non-null
        /// sequence.
        /// </summary>
        public readonly Sequence<InfExprExpression, InfExprComma> Args;
        public readonly InfExprPunctuator Rpar;

        public const string NodeName = "UdfCall";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723443581453L;

        /// <summary>
        /// Hands the visitor the function name text and the raw argument sequence; a node with no
        /// Name passes a null name.
        /// </summary>
        public override ValueNode Accept(IValueExpressionVisitor visitor)
        {
            return visitor.Call(Name?.Text, Args);
        }

        [ExcludeFromCodeCoverage]
        internal InfExprUdfCall(InfExprKeyword udf, InfExprPunctuator dot, InfExprIdent name, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar)
            : this(MemberValidation(udf, dot, name, lpar, args, rpar) ? udf : null, dot, name, lpar, args, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfExprKeyword udf, InfExprPunctuator dot, InfExprIdent name, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar)
        {
            // The first null in this order is the one reported.
            string missing = udf is null ? "Udf"
                : dot is null ? "Dot"
                : name is null ? "Name"
                : lpar is null ? "Lpar"
                : args is null ? "Args"
                : rpar is null ? "Rpar"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "InfExprUdfCall must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected InfExprUdfCall(InfExprKeyword udf, InfExprPunctuator dot, InfExprIdent name, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar, int __filler)
            : base(0)
        {
            Udf = udf;
            Dot = dot;
            Name = name;
            Lpar = lpar;
            Args = args;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal InfExprUdfCall(InfExprKeyword udf, InfExprPunctuator dot, InfExprIdent name, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(udf, dot, name, lpar, args, rpar) ? udf : null, dot, name, lpar, args, rpar) { }

        [ExcludeFromCodeCoverage]
        protected InfExprUdfCall(ref LocationInfo locationInfo, InfExprKeyword udf, InfExprPunctuator dot, InfExprIdent name, InfExprPunctuator lpar, Sequence<InfExprExpression, InfExprComma> args, InfExprPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Udf = udf;
            Dot = dot;
            Name = name;
            Lpar = lpar;
            Args = args;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected InfExprUdfCall(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal InfExprUdfCall(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal InfExprUdfCall(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected InfExprUdfCall(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => InfExprConstants.UdfCall;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Udf);
                case 1:
                    return slot.Fill(Dot);
                case 2:
                    return slot.Fill(Name);
                case 3:
                    return slot.Fill(Lpar);
                case 4:
                    // Unlike the other slots, the argument list fills the slot itself, so the
                    // sequence decides how its items and commas are exposed.
                    return Args.Fill(ref slot);
                case 5:
                    return slot.Fill(Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        [ExcludeFromCodeCoverage]
        public static Factory<InfExprUdfCall, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public InfExprUdfCall Copy(InfExprIdent name = null, Sequence<InfExprExpression, InfExprComma> args = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            InfExprUdfCall copy = InfExprEmit.Instance.CreateUdfCall(Udf, Dot, name ?? Name, Lpar, args ?? Args, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfExprEmit.Instance.CreateUdfCall(
                ctx.Apply<InfExprKeyword>(Udf),
                ctx.Apply<InfExprPunctuator>(Dot),
                ctx.Apply<InfExprIdent>(Name),
                ctx.Apply<InfExprPunctuator>(Lpar),
                ctx.Apply<InfExprExpression, InfExprComma>(Args),
                ctx.Apply<InfExprPunctuator>(Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfExprUdfCall, Builder>
        {
            protected override InfExprUdfCall CreateErrorNode(ref LocationInfo location)
            {
                return new InfExprUdfCall(ref location);
            }

            protected override InfExprUdfCall CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfExprUdfCall(text);
            }

            public override Builder CreateBuilder(InfExprUdfCall node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<InfExprUdfCall>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(InfExprUdfCall node, SerializerContext ctx)
            {
                ctx.Write<InfExprKeyword>(node.Udf);
                ctx.Write<InfExprPunctuator>(node.Dot);
                ctx.Write<InfExprIdent>(node.Name);
                ctx.Write<InfExprPunctuator>(node.Lpar);
                // The argument list is written through the sequence helper and read back with
                // Sequence.Read, keeping it in the fifth position between the two parentheses.
                SequenceExt.Serialize<InfExprExpression, InfExprComma>(node.Args, ctx);
                ctx.Write<InfExprPunctuator>(node.Rpar);
            }

            protected override InfExprUdfCall CreateObject(SerializerContext ctx)
            {
                var udf = (InfExprKeyword)ctx.Read();
                var dot = (InfExprPunctuator)ctx.Read();
                var name = (InfExprIdent)ctx.Read();
                var lpar = (InfExprPunctuator)ctx.Read();
                var args = Sequence<InfExprExpression, InfExprComma>.Read(ctx);
                var rpar = (InfExprPunctuator)ctx.Read();
                // Built through the filler constructor, so the six read children are stored
                // without MemberValidation.
                return new InfExprUdfCall(udf, dot, name, lpar, args, rpar, 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfExprUdfCall>
        {
            private InfExprIdent name;
            private Sequence<InfExprExpression, InfExprComma> args;
            /// <summary>
            /// Created lazily from the current args; once it exists, its result takes precedence
            /// over args when building.
            /// </summary>
            private SequenceBuilder<InfExprExpression, InfExprComma> argsBuilder;

            public Builder(InfExprUdfCall origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    name = origin.Name;
                    args = origin.Args;
                }
            }

            public override int TypeId => InfExprConstants.UdfCall;

            public InfExprIdent Name
            {
                get => name;
                set
                {
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException(nameof(value), "Name value can't be null.");
                    }
                    name = value;
                    SetModified();
                }
            }

            /// <summary>
            /// First access copies the current args into a new sequence builder; later accesses
            /// return the same builder.
            /// </summary>
            public SequenceBuilder<InfExprExpression, InfExprComma> ArgsBuilder =>
                argsBuilder ?? (argsBuilder = CreateSequenceBuilder<InfExprExpression, InfExprComma>(args));

            public Sequence<InfExprExpression, InfExprComma> Args
            {
                get => args;
                // Assigning a whole list drops any sequence builder, so edits made through an
                // earlier ArgsBuilder are discarded rather than overriding this value.
                set
                {
                    args = value;
                    SetModified();
                    argsBuilder = null;
                }
            }

            protected override InfExprUdfCall BuildImpl()
            {
                // The argument list comes from the sequence builder if one was created, otherwise
                // from args; with an origin and neither set, null is passed and Copy keeps the
                // origin's arguments.
                var builtArgs = ((BaseBuilder<Sequence<InfExprExpression, InfExprComma>>)argsBuilder)?.Build() ?? args;
                if (Origin is not null)
                {
                    return Origin.Copy(name, builtArgs, CopyTrackerToken);
                }
                try
                {
                    // A fresh call is emitted from only the name, the arguments and the comments.
                    return InfExprEmit.Instance.UdfCall(name, builtArgs, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Represents a variable reference access expression, such as db, kafka, msg, stg, ctx, udf, or local variable names.
    /// </summary>
    public class InfExprVarRefAccess : InfExprExpression, INamedOperand
    {
        /// <summary>
        /// The single child: the referenced variable token.
        /// </summary>
        public readonly InfExprVariableRef VarRef;

        public const string NodeName = "VarRefAccess";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723443582776L;

        /// <summary>
        /// Returns the variable's text, or null when the node has no VarRef, as error nodes do.
        /// </summary>
        public string GetSimpleName()
        {
            return VarRef is null ? null : VarRef.Text;
        }

        /// <summary>
        /// There is no qualifier to add, so the qualified name is the same text as the simple name.
        /// </summary>
        public string GetQualifiedName()
        {
            return GetSimpleName();
        }

        /// <summary>
        /// Variable references are presented to value visitors as parameters named by the variable
        /// text.
        /// </summary>
        public override ValueNode Accept(IValueExpressionVisitor visitor)
        {
            return visitor.Parameter(VarRef?.Text);
        }

        /// <summary>
        /// Mining sees every variable reference as a parameter, named by GetMiningValueName.
        /// </summary>
        public override EtlMiningValueKind GetMiningValueKind()
        {
            return EtlMiningValueKind.Parameter;
        }

        public override string GetMiningValueName()
        {
            return GetSimpleName();
        }

        [ExcludeFromCodeCoverage]
        internal InfExprVarRefAccess(InfExprVariableRef varRef)
            : this(MemberValidation(varRef) ? varRef : null, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfExprVariableRef varRef)
        {
            if (varRef is null)
            {
                throw new ArgumentNullException("VarRef", "InfExprVarRefAccess must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected InfExprVarRefAccess(InfExprVariableRef varRef, int __filler)
            : base(0)
        {
            VarRef = varRef;
        }

        [ExcludeFromCodeCoverage]
        internal InfExprVarRefAccess(InfExprVariableRef varRef, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(varRef) ? varRef : null) { }

        [ExcludeFromCodeCoverage]
        protected InfExprVarRefAccess(ref LocationInfo locationInfo, InfExprVariableRef varRef)
            : base(ref locationInfo, false)
        {
            VarRef = varRef;
        }

        [ExcludeFromCodeCoverage]
        protected InfExprVarRefAccess(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal InfExprVarRefAccess(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal InfExprVarRefAccess(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected InfExprVarRefAccess(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => InfExprConstants.VarRefAccess;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, matching SlotCount of 1.
            if (index == 0)
            {
                return slot.Fill(VarRef);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<InfExprVarRefAccess, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public InfExprVarRefAccess Copy(InfExprVariableRef varRef = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            InfExprVarRefAccess copy = InfExprEmit.Instance.CreateVarRefAccess(varRef ?? VarRef);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfExprEmit.Instance.CreateVarRefAccess(ctx.Apply<InfExprVariableRef>(VarRef));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfExprVarRefAccess, Builder>
        {
            protected override InfExprVarRefAccess CreateErrorNode(ref LocationInfo location)
            {
                return new InfExprVarRefAccess(ref location);
            }

            protected override InfExprVarRefAccess CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfExprVarRefAccess(text);
            }

            public override Builder CreateBuilder(InfExprVarRefAccess node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<InfExprVarRefAccess>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(InfExprVarRefAccess node, SerializerContext ctx)
            {
                ctx.Write<InfExprVariableRef>(node.VarRef);
            }

            protected override InfExprVarRefAccess CreateObject(SerializerContext ctx)
            {
                // Reads the one child and builds through the filler constructor, skipping the null
                // check.
                return new InfExprVarRefAccess((InfExprVariableRef)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfExprVarRefAccess>
        {
            private InfExprVariableRef varRef;

            public Builder(InfExprVarRefAccess origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    varRef = origin.VarRef;
                }
            }

            public override int TypeId => InfExprConstants.VarRefAccess;

            public InfExprVariableRef VarRef
            {
                get => varRef;
                set
                {
                    // As in the other builders, null is rejected only without an origin; with one,
                    // null makes Copy keep the origin's variable.
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException(nameof(value), "VarRef value can't be null.");
                    }
                    varRef = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, a tracked Copy is built. Otherwise the node is emitted from the
            /// variable alone, and unlike the other two builders no comments are passed.
            /// </summary>
            protected override InfExprVarRefAccess BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(varRef, CopyTrackerToken);
                }
                try
                {
                    return InfExprEmit.Instance.VarRefAccess(varRef);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
