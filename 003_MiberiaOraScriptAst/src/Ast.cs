/*
 * Defines three syntax-tree node types for Oracle script SHOW options: the SHOW RECYCLEBIN option
 * with an optional literal, a single show option that is either a keyword or a literal, and an
 * error argument wrapping one error object. Each node has validating constructors, unvalidated
 * overloads told apart by an extra int parameter, and error-node constructors used by a lazily
 * created factory. Copy and Replace rebuild nodes through OrasEmit.Instance rather than mutating
 * them. A MEF-exported serializer writes members in slot order and reads them back into the
 * unvalidated constructor. A nested Builder gathers member values, or sub-builders, and BuildImpl
 * turns them into a node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using stComposition = System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Miberia.Ora.Script.Ast.OrasConstants;
namespace Miberia.Ora.Script.Ast
{
    /// <summary>
    /// <para>
    /// Class that represents the <c>show recyclebin</c> privilege option.
    /// </para>
    /// <para>
    /// <para>Syntax:</para>
    /// <para><c><![CDATA[SHOW RECYCLEBIN]]></c></para>
    /// </para>
    /// </summary>
    public class OrasShowRecyclebinOption: OrasShowOption
    {

        /// <summary>
        /// <para>
        /// Syntax family: Privilege option.
        /// </para>
        /// <para>
        /// Required trait: none.
        /// </para>
        /// </summary>
        public readonly OrasKeyword Recyclebin = null; // RECYCLEBIN
        /// <summary>
        /// Optional literal after the keyword; it is exposed as slot 1, and HasValue tells whether
        /// it was given.
        /// </summary>
        public readonly Option<OrasLiteralExpr> OriginalName = default; // OrasLiteralExpr

        public new const string NodeName = "ShowRecyclebinOption";
        /// <summary>
        /// Holds the single NodeFactory once the static Factory property first creates it.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key; WriteChildren and CreateObject for this type are paired
        /// through it.
        /// </summary>
        private const long uniqueKey = 639276724018052044L;


        /// <summary>
        /// <para>Used by the <see cref="OrasShowRecyclebinOption.Builder"/> class to initialize a node.</para>
        /// <para>Each argument will be validated and an exception will be raised if 
        /// one of them is invalid.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasShowRecyclebinOption(
          OrasKeyword recyclebin,
          Option<OrasLiteralExpr> originalName) : this(
            MemberValidation(recyclebin) ? recyclebin : null, 
            originalName,
            0)
        {
        }

        /// <summary>
        /// Either throws ArgumentNullException, naming "Recyclebin" as the parameter, or returns
        /// true. So the callers' "MemberValidation(x) ? x : null" always passes x on, and only
        /// serves to run the check before chaining. OriginalName is not checked because it is
        /// optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
          OrasKeyword recyclebin)
        {
            #region OrasShowRecyclebinOption Validation Code
            {
                var test0 = recyclebin == null ? "Recyclebin" : null;
                if (test0 != null)
                    throw new ArgumentNullException(test0, "OrasShowRecyclebinOption must not contain null members.");
            }
            #endregion
            return true;
        }

        /// <summary>
        /// Assigns members without validation; the unused int only gives this overload a distinct
        /// signature. Serializer.CreateObject calls it with 0, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasShowRecyclebinOption(
          OrasKeyword recyclebin,
          Option<OrasLiteralExpr> originalName,
          int __filler) : base(0)
        {
            this.Recyclebin = recyclebin;
            this.OriginalName = originalName;
        }

        /// <summary>
        /// <para>Used by <see cref="OrasShowRecyclebinOption.Builder"/> class to initialize a node.</para>
        /// <para>Each argument will be validated and an exception will be raised if 
        /// one of them is invalid.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasShowRecyclebinOption(
          OrasKeyword recyclebin,
          Option<OrasLiteralExpr> originalName,
          ref LocationInfo locationInfo) : this(
            ref locationInfo, 
            MemberValidation(recyclebin) ? recyclebin : null, 
            originalName)
        {
        }

        /// <summary>
        /// Same as the filler overload but records source location; the false flag passed to the
        /// base marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasShowRecyclebinOption(
          ref LocationInfo locationInfo,
          OrasKeyword recyclebin,
          Option<OrasLiteralExpr> originalName) : base(ref locationInfo, false)
        {
            this.Recyclebin = recyclebin;
            this.OriginalName = originalName;
        }

        /// <summary>
        /// Passes the caller's isError straight to the base and leaves both members at their null
        /// or default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasShowRecyclebinOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw token text; CreateErrorNode(Sequence&lt;PlainAtom&gt;) uses
        /// it, and Recyclebin stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasShowRecyclebinOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node for a location only: the base receives isError true, and the members keep
        /// their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasShowRecyclebinOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasShowRecyclebinOption(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Type id from OrasConstants; Builder.TypeId returns the same constant, so a builder and
        /// its nodes share one id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return ShowRecyclebinOption;
            }
        }
                
        /// <summary>
        /// Maps child positions to members: 0 is the keyword and 1 the optional literal, which
        /// fills the slot itself through Option.Fill. Any other index, such as 2, throws
        /// ArgumentException, matching SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Recyclebin);
                case 1:
                    return OriginalName.Fill(ref slot);
                    default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// <para>The node factory.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<OrasShowRecyclebinOption, OrasShowRecyclebinOption.Builder> Factory
        {
            get
            {
                // Created on first access and then reused from the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// <para>Reconstructs the node.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasShowRecyclebinOption Copy(
          System.Nullable<Option<OrasLiteralExpr>> originalName = default(System.Nullable<Option<OrasLiteralExpr>>),
          ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword is always carried over. OriginalName is replaced only when the nullable
            // argument has a value, so Copy() keeps the current option, while a supplied Option,
            // even one with HasValue false, replaces it.
            var ret = OrasEmit.Instance.CreateShowRecyclebinOption(
              this.Recyclebin, 
              originalName.HasValue ? originalName.Value : this.OriginalName);
            // Passes the new node and the optional token source to TrackCopy before returning it.
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// <para>Reconstructs the tree replacing the node members according the defined 
        /// context.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to each member in slot order and builds a new node from the
            // results; the current node is left unchanged.
            return OrasEmit.Instance.CreateShowRecyclebinOption(
                ctx.Apply(Recyclebin),
                ctx.Apply(OriginalName));
        }

        /// <summary>
        /// Supplies error nodes, from a location or from token text, and builders for this type; it
        /// is reached only through the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OrasShowRecyclebinOption, OrasShowRecyclebinOption.Builder>
        {
            protected override OrasShowRecyclebinOption CreateErrorNode(
                ref LocationInfo location)
            {
                return new OrasShowRecyclebinOption(ref location);
            }

            protected override OrasShowRecyclebinOption CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new OrasShowRecyclebinOption(text);
            }

            /// <summary>
            /// <para>Creates a new builder for the given node.</para>
            /// <para>If the node is <c>null</c> the builder will create new nodes.</para>
            /// <para>The <paramref name="node"/> can't be an error node.</para>
            /// </summary>
            public override OrasShowRecyclebinOption.Builder CreateBuilder(OrasShowRecyclebinOption node)
            {
                return new OrasShowRecyclebinOption.Builder(node);
            }

        }

        /// <summary>
        /// The MEF Export attribute registers this as an ISerializerDelegate so a composition
        /// container can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [stComposition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : 
          Compound.CompoundSerializer<OrasShowRecyclebinOption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(
              OrasShowRecyclebinOption node,
              Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes the keyword, then the optional literal; CreateObject reads them back in
                // this same order, so the two must change together.
                ctx.Write(node.Recyclebin);
                node.OriginalName.Serialize(ctx);
            }

            protected override OrasShowRecyclebinOption CreateObject(
              Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized members are not null-checked.
                return new OrasShowRecyclebinOption(
                    (OrasKeyword)ctx.Read(),
                    Option<OrasLiteralExpr>.Read(ctx),
                    0);
            }
        }
          
        /// <summary>
        /// <para>The token text can be accessed by using the <see cref="Artinsoft.Common.AST.Sequence`1.ToString"/> method.</para>
        /// <para>Syntax family: Privilege option.</para>
        /// <para>Required trait: none.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder: CompoundBuilder<OrasShowRecyclebinOption>
        {
            #region Members
                    /// <summary>
                    /// Holds either a direct value or a sub-builder for the optional literal. The
                    /// builder stores no keyword field, because the keyword comes from Origin or
                    /// from OrasEmit.
                    /// </summary>
                    private BaseBuilder.Member<OrasLiteralExpr> originalName;
            #endregion

            /// <summary>
            /// Caches one MemberAccessor per member, created on the first GetOriginalNameSlot call
            /// and shared by all builders of this type.
            /// </summary>
            private static class Members
            {
                public static MemberAccessor<OrasLiteralExpr, Builder> OriginalName;
            }

            /// <summary>
            /// When editing an existing node, copies its literal only if one is present. With no
            /// origin, or an origin without a literal, the member starts empty.
            /// </summary>
            public Builder (OrasShowRecyclebinOption origin = null) : base (origin)
            {
                if (origin != null)
                {
                    if(origin.OriginalName.HasValue)
                    {
                        this.originalName.Value = origin.OriginalName.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return ShowRecyclebinOption;
                }
            }

            /// <summary>
            /// Setting goes through SetValue with this builder, which lets the member record the
            /// change.
            /// </summary>
            public OrasLiteralExpr OriginalName
            {
                get
                {
                    return this.originalName.Value;
                }
                set
                {
                    this.originalName.SetValue(value, this);
                }
            }

            /// <summary>
            /// Returns a typed sub-builder for the literal, created by the given factory and
            /// tracked in the originalName member, so BuildImpl builds it later.
            /// </summary>
            public TBuilder GetOriginalNameBuilder<TNode, TBuilder>(
              IBuilderFactory<TNode, TBuilder> factory)
              where TNode : OrasLiteralExpr
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.originalName);
            }

            /// <summary>
            /// <para>Sets the builder given for the specified field.</para>
            /// <para>If the given builder is not for this field or doesn't represent a 
            /// valid grammar sequence this method will produce an error which will be thrown
            /// when you try to build this node.</para>
            /// </summary>
            public void SetOriginalNameBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : OrasLiteralExpr
            {
                // Puts a caller-made builder into the member; per the summary, a wrong or invalid
                // builder only surfaces as an error at Build time.
                this.originalName.SetBuilder(builder, this);
            }

            ///<summary>
            ///<para>Creates a node <see cref="MemberProxy{TNode}"/> for the specified member.</para>
            ///</summary>
            public MemberProxy<OrasLiteralExpr> GetOriginalNameSlot()
            {
                // The accessor lambda returns the builder's originalName field by ref, so the
                // proxy reads and writes that field directly.
                return CreateMemberProxy<OrasShowRecyclebinOption.Builder, OrasLiteralExpr>(
                    this, 
                    Members.OriginalName ?? (Members.OriginalName = new MemberAccessor<OrasLiteralExpr, Builder>(b => ref b.originalName)));
            }

            /// <summary>
            /// A sub-builder, if present, takes priority over a direct value. With an origin, the
            /// result is wrapped in Option.New and passed to Copy, so the copy's literal is always
            /// the builder's, which was seeded from the origin in the constructor.
            /// </summary>
            protected override OrasShowRecyclebinOption BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                            originalName: Option.New(this.originalName.Builder?.Build() ?? this.originalName.Value),
                            trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    // Without an origin, only the literal and the builder's comments are passed;
                    // the keyword is produced by OrasEmit.
                    return OrasEmit.Instance.ShowRecyclebinOption(
                        this.originalName.Builder?.Build() ?? this.originalName.Value,
                        this.Comments);
                }
                catch(ArgumentNullException e)
                {
                    // A null-member failure from node creation is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }

        }


    }

    /// <summary>
    /// Show option holding exactly one alternative, either a show-option keyword or a literal
    /// expression, stored as a single Choice in slot 0.
    /// </summary>
    public class OrasShowSingleOption : OrasShowOption
    {
        /// <summary>
        /// <para>
        /// Syntax family: Privilege option.
        /// </para>
        /// <para>
        /// Required trait: multiple allowed.
        /// </para>
        /// </summary>
        public readonly Choice<OrasShowOptionKeyword, OrasLiteralExpr> ShowOption; // Choice: OrasShowOptionKeyword, OrasLiteralExpr

        public new const string NodeName = "ShowSingleOption";
        /// <summary>
        /// Holds the single NodeFactory once the static Factory property first creates it.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276724018053444L;


        /// <summary>
        /// Rejects a choice whose Value is null; the parameter name reported is the base class's
        /// NodeName constant. Otherwise it returns true, so callers always pass the choice on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
          Choice<OrasShowOptionKeyword, OrasLiteralExpr> showOption)
        {
            #region OrasShowSingleOption Validation Code
            {
                var test0 = showOption.Value == null ? OrasShowOption.NodeName : null;
                if (test0 != null)
                    throw new ArgumentNullException(test0, "OrasShowSingleOption must not contain null members.");
            }
            #endregion
            return true;
        }

        /// <summary>
        /// Validates the choice and then chains to the unvalidated filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasShowSingleOption(Choice<OrasShowOptionKeyword, OrasLiteralExpr> showOption) : this(MemberValidation(showOption) ? showOption : default, 0) { }

        /// <summary>
        /// Validates the choice and then keeps the given source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasShowSingleOption(Choice<OrasShowOptionKeyword, OrasLiteralExpr> showOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(showOption) ? showOption : default) { }

        /// <summary>
        /// Unvalidated; used by Serializer.CreateObject. The int only distinguishes this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasShowSingleOption(
          Choice<OrasShowOptionKeyword, OrasLiteralExpr> showOption,
          int __filler) : base(0)
        {
            this.ShowOption = showOption;
        }

        [ExcludeFromCodeCoverage]
        protected OrasShowSingleOption(
          ref LocationInfo locationInfo,
          Choice<OrasShowOptionKeyword, OrasLiteralExpr> showOption) : base(ref locationInfo, false)
        {
            this.ShowOption = showOption;
        }

        /// <summary>
        /// Passes the caller's isError straight to the base; ShowOption keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasShowSingleOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OrasShowSingleOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node for a location only; the base receives isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasShowSingleOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasShowSingleOption(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return ShowSingleOption;
            }
        }
                
        /// <summary>
        /// Only index 0 exists; the Choice fills the slot itself through Fill. Index 1 or higher
        /// throws, matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return ShowOption.Fill(ref slot);
                    default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// <para>The node factory.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<OrasShowSingleOption, OrasShowSingleOption.Builder> Factory
        {
            get
            {
                // Created on first access and then reused from the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// <para>Reconstructs the node.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasShowSingleOption Copy(
          Choice<OrasShowOptionKeyword, OrasLiteralExpr> showOption = default(Choice<OrasShowOptionKeyword, OrasLiteralExpr>),
          ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A Kind of 0 in the argument, which the default parameter supplies, keeps this node's
            // ShowOption; any other Kind replaces it.
            var ret = OrasEmit.Instance.CreateShowSingleOption(
              showOption.Kind == 0 ? this.ShowOption : showOption);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// <para>Reconstructs the tree replacing the node members according the defined 
        /// context.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to the one choice and emits a new node from it.
            return OrasEmit.Instance.CreateShowSingleOption(
                ctx.Apply(ShowOption));
        }

        /// <summary>
        /// Supplies error nodes and builders for this type through the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OrasShowSingleOption, OrasShowSingleOption.Builder>
        {
            protected override OrasShowSingleOption CreateErrorNode(
                ref LocationInfo location)
            {
                return new OrasShowSingleOption(ref location);
            }

            protected override OrasShowSingleOption CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new OrasShowSingleOption(text);
            }

            /// <summary>
            /// <para>Creates a new builder for the given node.</para>
            /// <para>If the node is <c>null</c> the builder will create new nodes.</para>
            /// <para>The <paramref name="node"/> can't be an error node.</para>
            /// </summary>
            public override OrasShowSingleOption.Builder CreateBuilder(OrasShowSingleOption node)
            {
                return new OrasShowSingleOption.Builder(node);
            }

        }

        /// <summary>
        /// Registered through MEF as an ISerializerDelegate; the choice serializes and reads
        /// itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [stComposition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : 
          Compound.CompoundSerializer<OrasShowSingleOption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(
              OrasShowSingleOption node,
              Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The Choice writes itself, and CreateObject reads it back with Choice.Read.
                node.ShowOption.Serialize(ctx);
            }

            protected override OrasShowSingleOption CreateObject(
              Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Deserialized choices go through the filler constructor, without the null check.
                return new OrasShowSingleOption(
                    Choice<OrasShowOptionKeyword, OrasLiteralExpr>.Read(ctx),
                    0);
            }
        }
          
        /// <summary>
        /// <para>The token text can be accessed by using the <see cref="Artinsoft.Common.AST.Sequence`1.ToString"/> method.</para>
        /// <para>Syntax family: Privilege option.</para>
        /// <para>Required trait: multiple allowed.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder: CompoundBuilder<OrasShowSingleOption>
        {
            #region Members
            /// <summary>
            /// Current choice, taken from the origin when one is given.
            /// </summary>
            private Choice<OrasShowOptionKeyword, OrasLiteralExpr> showOption;
            /// <summary>
            /// Created lazily by ShowOptionBuilder from the current choice, and cleared whenever
            /// ShowOption is set.
            /// </summary>
            private ChoiceBuilder<OrasShowOptionKeyword, OrasLiteralExpr> showOptionBuilder = null;
            #endregion
            public Builder (OrasShowSingleOption origin = null) : base (origin)
            {
                if (origin != null)
                {
                    this.showOption = origin.ShowOption;
                }
            }

            public override int TypeId
            {
                get
                {
                    return ShowSingleOption;
                }
            }

            /// <summary>
            /// <para>Creates a new builder for the given field.</para>
            /// <para><see cref="Artinsoft.Common.AST.Factory`2.Undefined"/> can't be returned by this property.</para>
            /// <para><see cref="Artinsoft.Common.AST.Factory`2.Undefined.Instance"/> can't be passed to the setter of this property.</para>
            /// </summary>
            public ChoiceBuilder<OrasShowOptionKeyword, OrasLiteralExpr> ShowOptionBuilder
            {
                get
                {
                    // Built on first access from showOption and then reused until the ShowOption
                    // setter resets it.
                    return this.showOptionBuilder ?? (this.showOptionBuilder = this.CreateChoiceBuilder(this.showOption));
                }
            }

            public Choice<OrasShowOptionKeyword, OrasLiteralExpr> ShowOption
            {
                get
                {
                    return this.showOption;
                }
                set
                {
                    // A null Value is rejected only for new nodes. With an origin, it is accepted
                    // here and then passed to Copy.
                    if (this.Origin == null && value.Value == null)
                        throw new ArgumentNullException("value", "ShowOption value can't be null.");
                    this.showOption = value;
                    this.SetModified();
                    // Dropping the sub-builder makes BuildImpl use the value just set instead of
                    // an older builder's output.
                    this.showOptionBuilder = null;
                }
            }

            /// <summary>
            /// If a sub-builder exists, its result is built, stored back into showOption by the
            /// assignment expression, and used. Otherwise the stored choice is used as is.
            /// </summary>
            protected override OrasShowSingleOption BuildImpl()
            {
                // With an origin, the node is copied, so Copy's Kind test decides whether the
                // origin's choice is kept.
                if (this.Origin != null)
                    return this.Origin.Copy(
                            this.showOptionBuilder != null ? this.showOption = this.showOptionBuilder.Build() : this.showOption,
                            this.CopyTrackerToken);
                try
                {
                    return OrasEmit.Instance.ShowSingleOption(
                        this.showOptionBuilder != null ? this.showOption = this.showOptionBuilder.Build() : this.showOption);
                }
                catch(ArgumentNullException e)
                {
                    // A null-member failure from node creation becomes the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }

        }


    }
    /// <summary>
    /// <para>
    /// Class that represents the single name error argument.
    /// </para>
    /// </summary>
    
    public class OrasSingleNameErrorArgument : OrasShowErrorOptionArgument
    {

        /// <summary>
        /// <para>
        /// Syntax family: Error argument (Show option).
        /// </para>
        /// <para>
        /// Required trait: none.
        /// </para>
        /// </summary>
        public readonly OrasErrorObject Object = null; // OrasErrorObject

        public new const string NodeName = "SingleNameErrorArgument";
        /// <summary>
        /// Holds the single NodeFactory once the static Factory property first creates it.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276724018055578L;


        /// <summary>
        /// <para>Used by the <see cref="OrasSingleNameErrorArgument.Builder"/> class to initialize a node.</para>
        /// <para>Each argument will be validated and an exception will be raised if 
        /// one of them is invalid.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasSingleNameErrorArgument(
          OrasErrorObject @object) : this(
            MemberValidation(@object) ? @object : null, 
            0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming "Object" when the error object is null; otherwise it
        /// returns true, so callers always pass the argument on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
          OrasErrorObject @object)
        {
            #region OrasSingleNameErrorArgument Validation Code
            {
                var test0 = @object == null ? "Object" : null;
                if (test0 != null)
                    throw new ArgumentNullException(test0, "OrasSingleNameErrorArgument must not contain null members.");
            }
            #endregion
            return true;
        }

        /// <summary>
        /// Unvalidated; Serializer.CreateObject calls it with 0 as the distinguishing int.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasSingleNameErrorArgument(
          OrasErrorObject @object,
          int __filler) : base(0)
        {
            this.Object = @object;
        }

        /// <summary>
        /// <para>Used by <see cref="OrasSingleNameErrorArgument.Builder"/> class to initialize a node.</para>
        /// <para>Each argument will be validated and an exception will be raised if 
        /// one of them is invalid.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasSingleNameErrorArgument(
          OrasErrorObject @object,
          ref LocationInfo locationInfo) : this(
            ref locationInfo, 
            MemberValidation(@object) ? @object : null)
        {
        }

        /// <summary>
        /// Stores the member with its location; the base receives false, so the node is not an
        /// error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasSingleNameErrorArgument(
          ref LocationInfo locationInfo,
          OrasErrorObject @object) : base(ref locationInfo, false)
        {
            this.Object = @object;
        }

        /// <summary>
        /// Passes the caller's isError straight to the base; Object stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasSingleNameErrorArgument(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OrasSingleNameErrorArgument(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node for a location only; the base receives isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasSingleNameErrorArgument(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OrasSingleNameErrorArgument(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SingleNameErrorArgument;
            }
        }
                
        /// <summary>
        /// Only index 0, the error object, is valid, matching SlotCount of 1; any other index
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Object);
                    default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// <para>The node factory.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<OrasSingleNameErrorArgument, OrasSingleNameErrorArgument.Builder> Factory
        {
            get
            {
                // Created on first access and then reused from the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// <para>Reconstructs the node.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasSingleNameErrorArgument Copy(
          OrasErrorObject @object = null,
          ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument, the default, keeps this node's Object, so Copy() duplicates the
            // node with the same member.
            var ret = OrasEmit.Instance.CreateSingleNameErrorArgument(
              @object == null ? this.Object : @object);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// <para>Reconstructs the tree replacing the node members according the defined 
        /// context.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to the error object and emits a new node from it.
            return OrasEmit.Instance.CreateSingleNameErrorArgument(
                ctx.Apply(Object));
        }

        /// <summary>
        /// Supplies error nodes and builders for this type through the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OrasSingleNameErrorArgument, OrasSingleNameErrorArgument.Builder>
        {
            protected override OrasSingleNameErrorArgument CreateErrorNode(
                ref LocationInfo location)
            {
                return new OrasSingleNameErrorArgument(ref location);
            }

            protected override OrasSingleNameErrorArgument CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new OrasSingleNameErrorArgument(text);
            }

            /// <summary>
            /// <para>Creates a new builder for the given node.</para>
            /// <para>If the node is <c>null</c> the builder will create new nodes.</para>
            /// <para>The <paramref name="node"/> can't be an error node.</para>
            /// </summary>
            public override OrasSingleNameErrorArgument.Builder CreateBuilder(OrasSingleNameErrorArgument node)
            {
                return new OrasSingleNameErrorArgument.Builder(node);
            }

        }

        /// <summary>
        /// Registered through MEF as an ISerializerDelegate for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [stComposition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : 
          Compound.CompoundSerializer<OrasSingleNameErrorArgument>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(
              OrasSingleNameErrorArgument node,
              Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The single child is written here and cast back to OrasErrorObject in
                // CreateObject.
                ctx.Write(node.Object);
            }

            protected override OrasSingleNameErrorArgument CreateObject(
              Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Deserialized nodes use the filler constructor, so a null object is not rejected
                // here.
                return new OrasSingleNameErrorArgument(
                    (OrasErrorObject)ctx.Read(),
                    0);
            }
        }
          
        /// <summary>
        /// <para>The token text can be accessed by using the <see cref="Artinsoft.Common.AST.Sequence`1.ToString"/> method.</para>
        /// <para>Syntax family: Error argument (Show option).</para>
        /// <para>Required trait: none.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder: CompoundBuilder<OrasSingleNameErrorArgument>
        {
            #region Members
            /// <summary>
            /// Starts null for a new node; BuildImpl then fails with a missing-member exception
            /// unless the object is set.
            /// </summary>
            private OrasErrorObject @object = null;
            #endregion
            public Builder (OrasSingleNameErrorArgument origin = null) : base (origin)
            {
                if (origin != null)
                {
                    this.@object = origin.Object;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SingleNameErrorArgument;
                }
            }

            public OrasErrorObject Object
            {
                get
                {
                    return this.@object;
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null passes
                    // through BuildImpl to Copy, which then keeps the origin's Object.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException("value", "Object value can't be null.");
                    this.@object = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the node is copied and a null object keeps the origin's value.
            /// Without one, the object goes to OrasEmit, and a null there is reported as a missing
            /// member.
            /// </summary>
            protected override OrasSingleNameErrorArgument BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                            this.@object,
                            this.CopyTrackerToken);
                try
                {
                    // OrasEmit receives the object, and any ArgumentNullException it raises is
                    // caught below.
                    return OrasEmit.Instance.SingleNameErrorArgument(
                        this.@object);
                }
                catch(ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }

        }


    }
}
