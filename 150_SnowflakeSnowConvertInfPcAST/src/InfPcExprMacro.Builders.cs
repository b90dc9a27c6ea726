/*
 * Lets an InfPcExprMacro node be made as an error node, written to and read back from a serializer
 * context, and edited through a mutable builder. The Serializer writes the ten members in a fixed
 * order, and CreateObject reads them back in that same order, so the two must change together. The
 * Builder is seeded from an optional origin node. It keeps each literal member in a Member slot
 * that may hold a plain value or a nested builder, and keeps each sequence as a value plus a
 * lazily made sequence builder. BuildImpl resolves every slot, preferring a nested builder's
 * result over a stored value, and then either copies the origin or emits a new node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.Etl.AST;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public partial class InfPcExprMacro
    {
        #region Inner Types
        /// <summary>
        /// Hooks the node into the shared Factory machinery, and the static Factory property hands
        /// out one lazily created instance. The two CreateErrorNode overloads make error nodes from
        /// a location or from raw text, and CreateBuilder wraps an existing node so it can be
        /// edited.
        /// </summary>
        private class NodeFactory : Factory<InfPcExprMacro, Builder>
        {
            protected override InfPcExprMacro CreateErrorNode(ref LocationInfo location) => new InfPcExprMacro(ref location);
            protected override InfPcExprMacro CreateErrorNode(Sequence<PlainAtom> text) => new InfPcExprMacro(text);
            public override Builder CreateBuilder(InfPcExprMacro node) => new Builder(node);
        }

        /// <summary>
        /// The MEF Export under ISerializerDelegate lets a composition container discover this
        /// serializer by that contract type.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcExprMacro>
        {
            /// <summary>
            /// Reports the class-level uniqueKey constant, which ties serialized records to this
            /// node type.
            /// </summary>
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order is Name, Description, ObjectVersion, Prototype, Expression,
            /// MacroType, ReturnType, VersionNumber, MacroArguments, MacroDependencies. The two
            /// required literals go through ctx.Write, while options and sequences serialize
            /// themselves. Reordering any line here without matching CreateObject would misassign
            /// every later member.
            /// </summary>
            protected override void WriteChildren(InfPcExprMacro node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.Description.Serialize(ctx);
                node.ObjectVersion.Serialize(ctx);
                node.Prototype.Serialize(ctx);
                ctx.Write(node.Expression);
                node.MacroType.Serialize(ctx);
                node.ReturnType.Serialize(ctx);
                node.VersionNumber.Serialize(ctx);
                node.MacroArguments.Serialize(ctx);
                node.MacroDependencies.Serialize(ctx);
            }
            /// <summary>
            /// C# evaluates arguments left to right, so the reads follow the exact order
            /// WriteChildren used. A required slot holding anything but an InfPcLiteral fails the
            /// cast with InvalidCastException. The trailing 0 picks the protected constructor that
            /// takes __filler, which assigns the fields directly without running MemberValidation.
            /// </summary>
            protected override InfPcExprMacro CreateObject(SerializerContext ctx) => new InfPcExprMacro((InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), (InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Sequence<InfPcMacroArgument>.Read(ctx), Sequence<InfPcNamedElement>.Read(ctx), 0);
        }

        public class Builder : CompoundBuilder<InfPcExprMacro>
        {
            /// <summary>
            /// name and expression are the required members: their property setters reject null,
            /// and BuildImpl reads them with GetValue instead of the value-or-builder fallback used
            /// for the optional slots.
            /// </summary>
            private Member<InfPcLiteral> name;
            private Member<InfPcLiteral> description;
            private Member<InfPcLiteral> objectVersion;
            private Member<InfPcLiteral> prototype;
            private Member<InfPcLiteral> expression;
            private Member<InfPcLiteral> macroType;
            private Member<InfPcLiteral> returnType;
            private Member<InfPcLiteral> versionNumber;
            /// <summary>
            /// The current sequence value; macroArgumentsBuilder is created from it on first use
            /// and thrown away whenever this field is replaced.
            /// </summary>
            private Sequence<InfPcMacroArgument> macroArguments;
            private SequenceBuilder<InfPcMacroArgument> macroArgumentsBuilder;
            private Sequence<InfPcNamedElement> macroDependencies;
            private SequenceBuilder<InfPcNamedElement> macroDependenciesBuilder;

            /// <summary>
            /// With an origin, each member is seeded from it. An optional member is copied only
            /// when it HasValue, so an absent option leaves its slot empty. Without an origin,
            /// every slot starts empty and BuildImpl must emit a fresh node.
            /// </summary>
            public Builder(InfPcExprMacro origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Writes the slot directly instead of going through the Name setter, so
                    // neither the null check nor the SetValue call with this builder runs while
                    // seeding.
                    name.Value = origin.Name;
                    if (origin.Description.HasValue) description.Value = origin.Description.Value;
                    if (origin.ObjectVersion.HasValue) objectVersion.Value = origin.ObjectVersion.Value;
                    if (origin.Prototype.HasValue) prototype.Value = origin.Prototype.Value;
                    expression.Value = origin.Expression;
                    if (origin.MacroType.HasValue) macroType.Value = origin.MacroType.Value;
                    if (origin.ReturnType.HasValue) returnType.Value = origin.ReturnType.Value;
                    if (origin.VersionNumber.HasValue) versionNumber.Value = origin.VersionNumber.Value;
                    macroArguments = origin.MacroArguments;
                    macroDependencies = origin.MacroDependencies;
                }
            }

            /// <summary>
            /// Matches the node's AstType, so a builder and the node it yields report the same type
            /// constant.
            /// </summary>
            public override int TypeId => InfPcConstants.ExprMacro;
            /// <summary>
            /// The setter throws on null because Name is required. GetNameBuilder obtains a nested
            /// builder for the slot from the given factory, SetNameBuilder installs one, and
            /// GetNameSlot exposes the field by reference through a proxy. The same four members
            /// repeat for every literal slot below.
            /// </summary>
            public InfPcLiteral Name { get => name.Value; set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory< TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref name);
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => name.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetNameSlot() => CreateMemberProxy(this, a => ref a.name);
            /// <summary>
            /// Unlike Name, this setter passes null through, since Description is optional on the
            /// node.
            /// </summary>
            public InfPcLiteral Description { get => description.Value; set => description.SetValue(value, this); }
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory< TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref description);
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => description.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetDescriptionSlot() => CreateMemberProxy(this, a => ref a.description);
            public InfPcLiteral ObjectVersion { get => objectVersion.Value; set => objectVersion.SetValue(value, this); }
            public TBuilder GetObjectVersionBuilder<TNode, TBuilder>(IBuilderFactory< TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref objectVersion);
            public void SetObjectVersionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => objectVersion.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetObjectVersionSlot() => CreateMemberProxy(this, a => ref a.objectVersion);
            public InfPcLiteral Prototype { get => prototype.Value; set => prototype.SetValue(value, this); }
            public TBuilder GetPrototypeBuilder<TNode, TBuilder>(IBuilderFactory< TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref prototype);
            public void SetPrototypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => prototype.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetPrototypeSlot() => CreateMemberProxy(this, a => ref a.prototype);
            /// <summary>
            /// Expression is the second required member, and its setter throws on null for the same
            /// reason as Name.
            /// </summary>
            public InfPcLiteral Expression { get => expression.Value; set => expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expression value can't be null."), this); }
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory< TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref expression);
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => expression.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetExpressionSlot() => CreateMemberProxy(this, a => ref a.expression);
            public InfPcLiteral MacroType { get => macroType.Value; set => macroType.SetValue(value, this); }
            public TBuilder GetMacroTypeBuilder<TNode, TBuilder>(IBuilderFactory< TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref macroType);
            public void SetMacroTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => macroType.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetMacroTypeSlot() => CreateMemberProxy(this, a => ref a.macroType);
            public InfPcLiteral ReturnType { get => returnType.Value; set => returnType.SetValue(value, this); }
            public TBuilder GetReturnTypeBuilder<TNode, TBuilder>(IBuilderFactory< TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref returnType);
            public void SetReturnTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => returnType.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetReturnTypeSlot() => CreateMemberProxy(this, a => ref a.returnType);
            public InfPcLiteral VersionNumber { get => versionNumber.Value; set => versionNumber.SetValue(value, this); }
            public TBuilder GetVersionNumberBuilder<TNode, TBuilder>(IBuilderFactory< TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref versionNumber);
            public void SetVersionNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => versionNumber.SetBuilder(builder, this);
            public MemberProxy<InfPcLiteral> GetVersionNumberSlot() => CreateMemberProxy(this, a => ref a.versionNumber);
            /// <summary>
            /// The first access creates a sequence builder from the current macroArguments, and
            /// later accesses return that same builder. Edits made through it reach the node only
            /// when BuildImpl builds it.
            /// </summary>
            public SequenceBuilder<InfPcMacroArgument> MacroArgumentsBuilder => macroArgumentsBuilder ?? (macroArgumentsBuilder = CreateSequenceBuilder(macroArguments));
            public Sequence<InfPcMacroArgument> MacroArguments
            {
                get => macroArguments;
                // Dropping the builder after the replace matters: BuildImpl prefers a live
                // builder's output. Without the reset, edits made against the old sequence would
                // silently override the new value.
                set
                {
                    macroArguments = value;
                    SetModified();
                    macroArgumentsBuilder = null;
                }
            }

            /// <summary>
            /// Same lazy scheme as MacroArgumentsBuilder, applied to the dependency list.
            /// </summary>
            public SequenceBuilder<InfPcNamedElement> MacroDependenciesBuilder => macroDependenciesBuilder ?? (macroDependenciesBuilder = CreateSequenceBuilder(macroDependencies));
            public Sequence<InfPcNamedElement> MacroDependencies
            {
                get => macroDependencies;
                set
                {
                    macroDependencies = value;
                    // As with MacroArguments, the stale builder is cleared so the next
                    // MacroDependenciesBuilder access starts from the value just set.
                    SetModified();
                    macroDependenciesBuilder = null;
                }
            }

            /// <summary>
            /// Every optional slot resolves as builder?.Build() ?? Value. In the origin branch,
            /// wrapping each one with Option.New makes the nullable Copy argument present, so Copy
            /// takes the builder's state for every optional member instead of falling back to the
            /// origin's. The trackerTokenSource argument lets Copy record the link to the origin.
            /// </summary>
            protected override InfPcExprMacro BuildImpl()
            {
                if (Origin != null) return Origin.Copy(
                    name: name.GetValue(),
                    description: Option.New(description.Builder?.Build() ?? description.Value),
                    objectVersion: Option.New(objectVersion.Builder?.Build() ?? objectVersion.Value),
                    prototype: Option.New(prototype.Builder?.Build() ?? prototype.Value),
                    expression: expression.GetValue(),
                    macroType: Option.New(macroType.Builder?.Build() ?? macroType.Value),
                    returnType: Option.New(returnType.Builder?.Build() ?? returnType.Value),
                    versionNumber: Option.New(versionNumber.Builder?.Build() ?? versionNumber.Value),
                    macroArguments: macroArgumentsBuilder?.Build() ?? macroArguments,
                    macroDependencies: macroDependenciesBuilder?.Build() ?? macroDependencies,
                    trackerTokenSource: CopyTrackerToken
                );
                // Only the emit path sits inside the try, so exceptions from the origin branch
                // propagate unchanged. Here an ArgumentNullException raised while creating the
                // node is rethrown as the exception GetMissingMemberException builds from it.
                try
                {
                    return InfPcEmit.Instance.ExprMacro(
                        name: name.GetValue(),
                        description: description.Builder?.Build() ?? description.Value,
                        objectVersion: objectVersion.Builder?.Build() ?? objectVersion.Value,
                        prototype: prototype.Builder?.Build() ?? prototype.Value,
                        expression: expression.GetValue(),
                        macroType: macroType.Builder?.Build() ?? macroType.Value,
                        returnType: returnType.Builder?.Build() ?? returnType.Value,
                        versionNumber: versionNumber.Builder?.Build() ?? versionNumber.Value,
                        macroArguments: macroArgumentsBuilder?.Build() ?? macroArguments,
                        macroDependencies: macroDependenciesBuilder?.Build() ?? macroDependencies
                    );
                }
                catch (ArgumentNullException ex) 
                { 
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
